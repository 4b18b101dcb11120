/*
 * Tracks a registered list of game objects and, each frame, turns mouse or touch input into
 * touch-down, touch-up and drag behaviour for them. Update passes each pointer first to
 * MoveObjects, which drags objects already held by that finger. It then passes the pointer to the
 * phase-aware isTouched, which hit-tests every watched object, can narrow the hits to one, records
 * pointer data on each hit and registers draggable ones as moving. The touched, untouched and
 * moving lists are state that those calls rebuild or edit, and getter-only properties expose them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TouchableObjectController : MonoBehaviour
{
	/// <summary>
	/// Parameterless callback type used for every touch event, so the objects involved are only
	/// available from the list properties.
	/// </summary>
	public delegate void actionOnTouchAction();
	/// <summary>
	/// Lets a subscriber adjust a proposed drag position before it is applied; the returned value
	/// replaces it.
	/// </summary>
	public delegate Vector3 actionOnMoveObjectPosition(Vector3 newPos);
	public actionOnTouchAction OnTouchDown;
    public actionOnTouchAction OnTouchUp;
    /// <summary>
    /// Raised on release when the release point hit no watched object or the watch list is empty.
    /// </summary>
    public actionOnTouchAction OnTouchUpOutside;
    public actionOnTouchAction OnMoveObject;
	public actionOnMoveObjectPosition OnMoveObjectToPosition;

	/// <summary>
	/// Sets how many hits survive a touch test: all of them, the one with the smallest world z, or
	/// the one whose center is nearest the touch in world x,y.
	/// </summary>
	public enum TOUCH_OBJECT_RETURN
	{
		all = 0, 
		z_order_front, 
		distance_min
	}

	public touchType useTouchBy;
	public TOUCH_OBJECT_RETURN touchObjectReturn;
	/// <summary>
	/// When false, only the first entry of Input.touches is processed each frame.
	/// </summary>
	public bool isUseMultyTouch;
	/// <summary>
	/// While true, Update skips all input handling, including drags.
	/// </summary>
	private bool isWait;
	/// <summary>
	/// Base z for objects that start moving; each added moving object is placed 0.01 further below
	/// it.
	/// </summary>
	public float defZorder = ( - 10);

	private List<WatchTouchableObjects> list_objects = new List<WatchTouchableObjects>();
    /// <summary>
    /// Rebuilt on every phase-aware touch test, so it holds only the hits of the latest one.
    /// </summary>
    private List<WatchTouchableObjects> list_touched_objects = new List<WatchTouchableObjects>();
    /// <summary>
    /// Also rebuilt on every test; a release fills it with the objects that finger stopped
    /// dragging.
    /// </summary>
    private List<WatchTouchableObjects> list_untouched_objects = new List<WatchTouchableObjects>();
    /// <summary>
    /// Objects currently being dragged, each tagged with the finger id that holds it.
    /// </summary>
    private List<WatchTouchableObjects> list_moving_objects = new List<WatchTouchableObjects>();

    public bool IsWait
	{
		get
		{
			return this.isWait;
		}
		set
		{
			this.isWait = value;
		}
	}

	public List<WatchTouchableObjects> List_objects
	{
		get
		{
			return this.list_objects;
		}
		set
		{
			this.list_objects = value;
		}
	}

	public void AddWatchObject(GameObject obj, touchType touchType)
	{
		this.AddWatchObject(obj, null, touchType, false);
	}

	public void AddWatchObject(GameObject obj)
	{
		this.AddWatchObject(obj, null, this.useTouchBy, false);
	}

	public void AddWatchObject(GameObject obj, bool isMoving)
	{
		this.AddWatchObject(obj, null, this.useTouchBy, isMoving);
	}

	public void AddWatchObject(GameObject obj, MonoBehaviour component)
	{
		this.AddWatchObject(obj, component, this.useTouchBy, false);
	}

	public void AddWatchObject(GameObject obj, MonoBehaviour component, bool isMoving)
	{
		this.AddWatchObject(obj, component, this.useTouchBy, isMoving);
	}

	public void AddWatchObject(GameObject obj, MonoBehaviour component, touchType touchType)
	{
		this.AddWatchObject(obj, component, touchType, false);
	}

	public void AddWatchObject(GameObject obj, MonoBehaviour component, touchType touchType, bool isMove)
	{
		this.AddWatchObject(new WatchTouchableObjects(obj, touchType, component, isMove));
	}

	/// <summary>
	/// Registration is keyed by the game object: a second entry for an object already watched is
	/// ignored, even with different settings.
	/// </summary>
	public void AddWatchObject(WatchTouchableObjects touchObj)
	{
		foreach (WatchTouchableObjects current in this.list_objects)
		{
			if (current.SelfObj == touchObj.SelfObj)
			{
				return;
			}
		}
		this.list_objects.Add(touchObj);
	}

	public void RemoveAllWatchObject()
	{
		for (int i = this.list_objects.Count - 1; i >= 0; i--)
		{
			this.list_objects.RemoveAt(i);
		}
	}

	/// <summary>
	/// Removes only the first entry for the object; breaking right after Remove keeps the
	/// enumerator from stepping over the changed list.
	/// </summary>
	public void RemoveWatchObject(GameObject obj)
	{
		foreach (WatchTouchableObjects current in this.list_objects)
		{
			if (current.SelfObj == obj)
			{
				this.list_objects.Remove(current);
				break;
			}
		}
	}

	public List<WatchTouchableObjects> List_touched_objects
	{
		get
		{
			return this.list_touched_objects;
		}
	}

	public List<WatchTouchableObjects> List_moving_objects
	{
		get
		{
			return this.list_moving_objects;
		}
	}

	public List<WatchTouchableObjects> List_untouched_objects
	{
		get
		{
			return this.list_untouched_objects;
		}
	}

	/// <summary>
	/// Tests only x and y: the point's z is replaced by the bounds' own center z, so depth never
	/// excludes a hit.
	/// </summary>
	public static bool MeshContains(Bounds bounds, Vector3 v3Point)
	{
		return bounds.Contains(new Vector3(v3Point.x, v3Point.y, bounds.center.z));
	}

	/// <summary>
	/// For distance_min ranking: a world position. It gives the zero vector when no matching
	/// component exists.
	/// </summary>
	private Vector2 GetCenterObject(WatchTouchableObjects obj)
	{
		if (obj.SelfTouchType == touchType.touchTestBy_none)
		{
			return default(Vector2);
		}
		if (obj.SelfTouchType == touchType.touchTestBy_collider)
		{
			BoxCollider selfBoxCollider = obj.SelfBoxCollider;
			if (selfBoxCollider != null)
			{
				// Box colliders are checked before 2D ones, and the 3D center is narrowed to a
				// Vector2, dropping z.
				return selfBoxCollider.bounds.center;
			}
			BoxCollider2D selfBoxCollider2D = obj.SelfBoxCollider2D;
			if (selfBoxCollider2D != null)
			{
				return selfBoxCollider2D.bounds.center;
			}
		}
		else if (obj.SelfTouchType == touchType.touchTestBy_mesh)
		{
			MeshRenderer selfMeshRenderer = obj.SelfMeshRenderer;
			if (selfMeshRenderer != null)
			{
				return selfMeshRenderer.bounds.center;
			}
		}
		else if (obj.SelfTouchType == touchType.touchTestBy_skinnedmesh)
		{
			SkinnedMeshRenderer selfSkinnedMeshRenderer = obj.SelfSkinnedMeshRenderer;
			if (selfSkinnedMeshRenderer != null)
			{
				return selfSkinnedMeshRenderer.bounds.center;
			}
		}
		else if (obj.SelfTouchType == touchType.touchTestBy_objectSizeGetter)
		{
			objectSizeGetter selfObjectSizeGetter = obj.SelfObjectSizeGetter;
			if (selfObjectSizeGetter != null)
			{
				return selfObjectSizeGetter.ObjectRect.center;
			}
		}
		return default(Vector2);
	}

	/// <summary>
	/// Ends the drags held by a released finger and moves those objects into the untouched list;
	/// iterating backwards keeps indices valid while removing.
	/// </summary>
	private void RemoveMovingObjectFromList(int fingerId)
	{
		for (int i = this.list_moving_objects.Count - 1; i >= 0; i--)
		{
			if (this.list_moving_objects[i].TouchFingerId == fingerId)
			{
				this.list_untouched_objects.Add(this.list_moving_objects[i]);
				this.list_moving_objects.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// A repeat add only re-assigns the finger id. A new entry is pushed in z by the list count:
	/// with defZorder -10, the first moving object goes to z -10.01 and the second to -10.02, so
	/// the later one wins a z_order_front test.
	/// </summary>
	public void AddMovingObjectToList(WatchTouchableObjects obj)
	{
		for (int i = 0; i < this.list_moving_objects.Count; i++)
		{
			if (this.list_moving_objects[i].SelfObj == obj.SelfObj)
			{
				this.list_moving_objects[i].TouchFingerId = obj.TouchFingerId;
				return;
			}
		}
		this.list_moving_objects.Add(obj);
		obj.SelfObj.transform.position = new Vector3(obj.SelfObj.transform.position.x, obj.SelfObj.transform.position.y, this.defZorder - 0.01f * this.list_moving_objects.Count);
	}

	private bool isTouched(Vector3 v3Point, WatchTouchableObjects obj)
	{
		if (obj.SelfTouchType == touchType.touchTestBy_none)
		{
			return false;
		}
		if (obj.SelfTouchType == touchType.touchTestBy_collider)
		{
			// Collider hits use a physics ray from the main camera; only the nearest hit counts,
			// so an object behind another collider is reported as not touched.
			Ray ray = Camera.main.ScreenPointToRay(v3Point);
			RaycastHit raycastHit;
			if (Physics.Raycast(ray, out raycastHit))
			{
				return raycastHit.transform == obj.SelfObj.transform;
			}
		}
		else
		{
			if (obj.SelfTouchType == touchType.touchTestBy_mesh)
			{
				MeshRenderer selfMeshRenderer = obj.SelfMeshRenderer;
				if (selfMeshRenderer == null)
				{
					return false;
				}
				// The screen point is turned into world space because renderer bounds are in world
				// units.
				v3Point = Camera.main.ScreenToWorldPoint(v3Point);
				return TouchableObjectController.MeshContains(selfMeshRenderer.bounds, v3Point);
			}
			if (obj.SelfTouchType == touchType.touchTestBy_skinnedmesh)
			{
				SkinnedMeshRenderer selfSkinnedMeshRenderer = obj.SelfSkinnedMeshRenderer;
				if (selfSkinnedMeshRenderer == null)
				{
					return false;
				}
				v3Point = Camera.main.ScreenToWorldPoint(v3Point);
				return TouchableObjectController.MeshContains(selfSkinnedMeshRenderer.bounds, v3Point);
			}
			else if (obj.SelfTouchType == touchType.touchTestBy_objectSizeGetter)
			{
				objectSizeGetter selfObjectSizeGetter = obj.SelfObjectSizeGetter;
				if (selfObjectSizeGetter == null)
				{
					return false;
				}
				v3Point = Camera.main.ScreenToWorldPoint(v3Point);
				return selfObjectSizeGetter.ObjectRect.Contains(v3Point);
			}
		}
		return false;
	}

	private bool isTouched(Vector3 v3Point, int fingerId, TouchPhase touchPhase)
	{
		// New lists are created on every call, so lists obtained from an earlier call are left as
		// they were.
		this.list_touched_objects = new List<WatchTouchableObjects>();
		this.list_untouched_objects = new List<WatchTouchableObjects>();
		if (this.list_objects.Count == 0)
		{
			return false;
		}
		// A release ends that finger's drags before the hit test runs, so dropped objects reach
		// the untouched list even when the release point misses them.
		if (touchPhase == TouchPhase.Ended)
		{
			RemoveMovingObjectFromList(fingerId);
		}
		foreach (WatchTouchableObjects current in this.list_objects)
		{
			if (isTouched(v3Point, current))
			{
				current.PointTouchDown = v3Point;
				if (touchPhase == TouchPhase.Began)
				{
					// The start position is recorded only when a touch begins; PointPrevPosition
					// is the world anchor that OnMove measures drag deltas from.
					current.PointStartPosition = current.SelfObj.transform.position;
				}
				current.PointPrevPosition = Camera.main.ScreenToWorldPoint(v3Point);
				current.TouchFingerId = fingerId;
				this.list_touched_objects.Add(current);
			}
		}
		if (this.list_touched_objects.Count == 0)
		{
			return false;
		}
		// Ranking keeps a single hit. For example, with z_order_front, hits at z -10.01 and 0 keep
		// the object at -10.01.
		if (this.touchObjectReturn != TOUCH_OBJECT_RETURN.all)
		{
			float minDistance = float.MaxValue;
			float minZ = float.MaxValue;
			WatchTouchableObjects chosen = null;
			foreach (WatchTouchableObjects touched in this.list_touched_objects)
			{
				if (this.touchObjectReturn == TouchableObjectController.TOUCH_OBJECT_RETURN.z_order_front)
				{
					if (touched.SelfObj.transform.position.z < minZ)
					{
						chosen = touched;
						minZ = touched.SelfObj.transform.position.z;
					}
				}
				else if (this.touchObjectReturn == TOUCH_OBJECT_RETURN.distance_min)
				{
					// The touch point is taken to world space, where the centers are.
					float distance = Vector2.Distance(Camera.main.ScreenToWorldPoint(v3Point), this.GetCenterObject(touched));
					if (distance < minDistance)
					{
						chosen = touched;
						minDistance = distance;
					}
				}
			}
			this.list_touched_objects = new List<WatchTouchableObjects>();
			this.list_touched_objects.Add(chosen);
		}
		// Releases return here so a released object is not registered as moving again.
		if (touchPhase == TouchPhase.Ended)
		{
			return true;
		}
		for (int i = this.list_touched_objects.Count - 1; i >= 0; i--)
		{
			if (this.list_touched_objects[i].IsMoving)
			{
				AddMovingObjectToList(this.list_touched_objects[i]);
			}
		}
		return true;
	}

	private void MoveObjects(Vector2 inputPosition, int fingerId)
	{
		foreach (WatchTouchableObjects current in this.list_moving_objects)
		{
			if (current.TouchFingerId == fingerId)
			{
				OnMove(inputPosition, current);
			}
		}
	}

	private void OnMove(Vector2 inputPosition, WatchTouchableObjects obj)
	{
		if (obj.SelfObj == null)
		{
			return;
		}
		// The pointer is mapped to world space using this controller's own z as the depth.
		Vector3 pointerWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, (base.gameObject.GetComponent<Transform>().position).z));
		// Example: previous anchor (1,1) and pointer now at (1.5,1) give delta (-0.5,0);
		// subtracting it moves the object +0.5 in x while its z is kept.
		Vector2 delta = new Vector2( (obj.PointPrevPosition).x - pointerWorldPosition.x, (obj.PointPrevPosition).y - pointerWorldPosition.y);
		if (delta.x == 0f && delta.y == 0f)
		{
			return;
		}
		Vector3 newPosition = new Vector3((obj.SelfObj.transform.position).x - delta.x, obj.SelfObj.transform.position.y - delta.y, (obj.SelfObj.transform.position).z);
		if (this.OnMoveObjectToPosition != null)
		{
			// The hook's result is applied unchanged, so it fully decides the final position.
			newPosition = this.OnMoveObjectToPosition(newPosition);
		}
		obj.SelfObj.transform.position = newPosition;
		// The anchor is updated only after a real move, so each frame's delta is measured from the
		// last applied pointer position.
		obj.PointPrevPosition = pointerWorldPosition;
		if (this.OnMoveObject != null)
		{
			this.OnMoveObject();
		}
	}

	private void Update()
	{
		if (this.isWait)
		{
			return;
		}
		// Desktop treats the left mouse button as finger 0, and dragging runs every frame before
		// the press and release checks.
		if (SystemInfo.deviceType == DeviceType.Desktop)
		{
			MoveObjects(Input.mousePosition, 0);
			// The hit test runs before the subscriber check, so the lists update even when no one
			// listens to OnTouchDown.
			if (Input.GetMouseButtonDown(0) && isTouched(Input.mousePosition, 0, TouchPhase.Began) && this.OnTouchDown != null)
			{
				this.OnTouchDown();
			}
			if (Input.GetMouseButtonUp(0))
			{
				if (isTouched(Input.mousePosition, 0, TouchPhase.Ended))
				{
					if (this.OnTouchUp != null)
					{
						this.OnTouchUp();
					}
				}
				else if (this.OnTouchUpOutside != null)
				{
					this.OnTouchUpOutside();
				}
			}
		}
		else
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				// Each touch drags its own objects first; then the Began and Ended phases run the
				// same hit tests as the mouse path.
				MoveObjects(touch.position, touch.fingerId);
				if (touch.phase == TouchPhase.Began && isTouched(touch.position, touch.fingerId, touch.phase) && this.OnTouchDown != null)
				{
					this.OnTouchDown();
				}
				if (touch.phase == TouchPhase.Ended)
				{
					if (isTouched(touch.position, touch.fingerId, touch.phase))
					{
						if (this.OnTouchUp != null)
						{
							this.OnTouchUp();
						}
					}
					else if (this.OnTouchUpOutside != null)
					{
						this.OnTouchUpOutside();
					}
				}
				if (!this.isUseMultyTouch)
				{
					break;
				}
			}
		}
	}
}
