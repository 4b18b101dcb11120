using UnityEngine;

/// <summary>
/// One object that a TouchableObjectController watches: the object, the component that stands for
/// it, how touches are tested against it and the state of its current touch or drag. The parts a
/// touch is tested against are looked up once, so a watched object destroyed later reads as null.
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
	private BoxCollider selfBoxCollider;
	private BoxCollider2D selfBoxCollider2D;
	private MeshRenderer selfMeshRenderer;
	private SkinnedMeshRenderer selfSkinnedMeshRenderer;
	private objectSizeGetter selfObjectSizeGetter;

	public WatchTouchableObjects(GameObject obj, touchType touchType, MonoBehaviour component, bool isMove)
	{
		selfObj = obj;
		selfTouchType = touchType;
		selfComponent = component;
		isMoving = isMove;

		selfBoxCollider = obj.GetComponent<BoxCollider>();
		selfBoxCollider2D = obj.GetComponent<BoxCollider2D>();
		selfMeshRenderer = obj.GetComponent<MeshRenderer>();
		// A tooth's mesh lies below the watched root: it is the renderer of its bone animation.
		selfSkinnedMeshRenderer = obj.GetComponent<SkinnedMeshRenderer>();
		SmoothMoves.BoneAnimation anim = obj.GetComponent<SmoothMoves.BoneAnimation>();
		if (selfSkinnedMeshRenderer == null && anim != null)
			selfSkinnedMeshRenderer = anim.mRenderer;
		selfObjectSizeGetter = obj.GetComponent<objectSizeGetter>();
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
		get { return selfBoxCollider; }
	}

	public BoxCollider2D SelfBoxCollider2D
	{
		get { return selfBoxCollider2D; }
	}

	public MeshRenderer SelfMeshRenderer
	{
		get { return selfMeshRenderer; }
	}

	public SkinnedMeshRenderer SelfSkinnedMeshRenderer
	{
		get { return selfSkinnedMeshRenderer; }
	}

	public objectSizeGetter SelfObjectSizeGetter
	{
		get { return selfObjectSizeGetter; }
	}
}
