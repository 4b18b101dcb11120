using UnityEngine;

/// <summary>
/// One object that a TouchableObjectController watches: the object, the component that stands for
/// it, how touches are tested against it and the state of its current touch or drag.
/// </summary>
public class WatchTouchableObjects
{
	private GameObject selfObj;
	private MonoBehaviour selfComponent;
	private touchType selfTouchType;
	private bool isMoving;
	private int touchFingerId = 0;
	private Vector3 pointTouchDown;
	private Vector3 pointStartPosition;
	private Vector3 pointPrevPosition;

	public WatchTouchableObjects(GameObject obj, touchType touchType, MonoBehaviour component, bool isMove)
	{
		selfObj = obj;
		selfTouchType = touchType;
		selfComponent = component;
		isMoving = isMove;
	}

	public GameObject SelfObj
	{
		get { return selfObj; }
	}

	public MonoBehaviour SelfComponent
	{
		get { return selfComponent; }
	}

	public touchType SelfTouchType
	{
		get { return selfTouchType; }
	}

	/// <summary>
	/// Whether a touch on the object starts dragging it.
	/// </summary>
	public bool IsMoving
	{
		get { return isMoving; }
		set { isMoving = value; }
	}

	public int TouchFingerId
	{
		get { return touchFingerId; }
		set { touchFingerId = value; }
	}

	/// <summary>
	/// Screen point of the last touch that hit the object.
	/// </summary>
	public Vector3 PointTouchDown
	{
		get { return pointTouchDown; }
		set { pointTouchDown = value; }
	}

	/// <summary>
	/// World position of the object when the touch began.
	/// </summary>
	public Vector3 PointStartPosition
	{
		get { return pointStartPosition; }
		set { pointStartPosition = value; }
	}

	/// <summary>
	/// World point of the finger at the previous drag step.
	/// </summary>
	public Vector3 PointPrevPosition
	{
		get { return pointPrevPosition; }
		set { pointPrevPosition = value; }
	}

	public BoxCollider SelfBoxCollider
	{
		get { return selfObj.GetComponent<BoxCollider>(); }
	}

	public BoxCollider2D SelfBoxCollider2D
	{
		get { return selfObj.GetComponent<BoxCollider2D>(); }
	}

	public MeshRenderer SelfMeshRenderer
	{
		get { return selfObj.GetComponent<MeshRenderer>(); }
	}

	/// <summary>
	/// The object's own skinned renderer, or else the renderer of its bone animation (a tooth's
	/// mesh lies below the watched root).
	/// </summary>
	public SkinnedMeshRenderer SelfSkinnedMeshRenderer
	{
		get
		{
			SkinnedMeshRenderer renderer = selfObj.GetComponent<SkinnedMeshRenderer>();
			if (renderer == null)
			{
				SmoothMoves.BoneAnimation anim = selfObj.GetComponent<SmoothMoves.BoneAnimation>();
				if (anim != null)
					renderer = anim.mRenderer;
			}
			return renderer;
		}
	}

	public objectSizeGetter SelfObjectSizeGetter
	{
		get { return selfObj.GetComponent<objectSizeGetter>(); }
	}
}
