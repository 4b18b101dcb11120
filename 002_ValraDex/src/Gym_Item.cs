/*
 * Base for gym items. Start picks show and hide positions by item type and parks the item at the
 * hide position. Show and Hide tween there in 1 s and report through the two delegates. The touch
 * methods do nothing here, so subclasses can fill them in.
 */
using UnityEngine;
using SmoothMoves;

public class Gym_Item : MonoBehaviour
{
	public delegate void actionItem(Gym_Item self);

	public enum ITEMS_TYPE{hammer, bottle, microbe, waterpan, leaf}

	public actionItem OnItemShowComplete = null;
	public actionItem OnItemHideComplete = null;

	public ITEMS_TYPE selfItemType;

	public SmoothMoves.Sprite selfSprite = null;
	Vector3 showPos;
	Vector3 hidePos;
	
	public Vector3 ShowPos
	{
		get{return showPos;}
	}

	public virtual void OnTouchDown(){}
	public virtual void OnTouchUp(){}
	public virtual void OnTouchMove(Vector3 pos){}

	protected virtual void OnHideComplete()
	{
		if(OnItemHideComplete != null)
			OnItemHideComplete(this);
	}

	protected virtual void OnShowComplete()
	{
		if(OnItemShowComplete != null)
			OnItemShowComplete(this);
	}

	public void Show()
	{
		iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "x", showPos.x, "y", showPos.y, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "OnShowComplete"));
	}
	public void Hide()
	{
		iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "x", hidePos.x, "y", hidePos.y, "easetype", iTween.EaseType.easeInBack, "oncomplete", "OnHideComplete"));
	}

	void Start ()
	{
		if(selfItemType == ITEMS_TYPE.hammer)
		{
			// The hammer hides with its centre half a width past the left edge and shows fully
			// inside with 15 units to spare. For example, with camera width 1024 and sprite width
			// 100, hide x is -562 and show x is -447.
			showPos = hidePos = new Vector3(-UsefulFeatures.CameraSize.x / 2 - Mathf.Abs(selfSprite.size.x) / 2, 0, -5);

			showPos.x = -UsefulFeatures.CameraSize.x / 2 + Mathf.Abs(selfSprite.size.x) / 2 + 15;
		}
		else if(selfItemType == ITEMS_TYPE.bottle)
		{
			showPos = hidePos = transform.position;
			hidePos.y = -UsefulFeatures.CameraSize.y / 2 - 200;
		}
		else if(selfItemType == ITEMS_TYPE.microbe || selfItemType == ITEMS_TYPE.waterpan)
		{
			// Show and hide positions are equal, so Show and Hide do not move these items.
			showPos = hidePos = transform.position;
		}
		else if(selfItemType == ITEMS_TYPE.leaf)
		{
			showPos = hidePos = new Vector3(UsefulFeatures.CameraSize.x / 2 + Mathf.Abs(selfSprite.size.x) / 2, 0, -5);
			
			showPos.x = UsefulFeatures.CameraSize.x / 2 - Mathf.Abs(selfSprite.size.x) / 2 - 55;
		}


		transform.position = hidePos;
	}
}
