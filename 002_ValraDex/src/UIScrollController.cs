/*
 * Drives a drag-to-scroll list in world space. Each frame, Update converts the pointer to a world
 * point and sends it through three handlers: press, move and release. After release, an autoscroll
 * step eases the content toward a target. Dragging moves the UIScrollView transform directly, kept
 * within the bounds from CornerCoords plus an overshoot border. Release turns the gesture's speed
 * into a target position, either directly (soft) or through the view (hard). The add, remove and
 * resize methods create items from the prefab, edit the view's item list and realign it. Listeners
 * get touch, scroll and removal events through OnUIScrollEvent, and with isSavePosition set, the
 * view position is kept in a static list by scrollName between controllers.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScrollController : MonoBehaviour
{

	/// <summary>
	/// Возвращает список  созданных итемов 
	/// </summary>
	/// <returns></returns>
	public List<UIScrollItem> GetItemsList(){
		return UIScrollView.list_Items;	
	}
	/// <summary>
	/// Возвращает длину ленты в процентах где: 0 - вся левая/верхняя сторона; 1 - вся правая/нижняя сторона соотвественно.
	/// </summary>
	/// <returns> Расстояние в процентах </returns>
	public float GetScrolPositionInPercent(){
		Rect scrollSize = UIScrollView.ScrollViewSize;
		float contentSize= 0;
		float containerSize =0;
        if (scrollDirectionType == UIScrollDirection.horisontal)
        {
			contentSize = scrollSize.width;
            containerSize = rectScrollConteiner.width;
        }
        else if (scrollDirectionType == UIScrollDirection.vertical)
        {
			contentSize = scrollSize.height;
			containerSize = rectScrollConteiner.height;
        }
		if(contentSize <= containerSize)return 0;
		float scrollRange = contentSize - containerSize;
		
		//==================================================
		float scrollMove = 0;
		//=====================
                if (scrollDirectionType == UIScrollDirection.horisontal)
                {
					// How far the view's origin has moved left of the container's left edge, divided
					// by the extra length; results outside 0..1 are clamped. Content no larger than
					// the container returns 0.
					scrollMove = rectScrollConteiner.center.x - rectScrollConteiner.width/2 - UIScrollView.transform.position.x;
                }
                else if (scrollDirectionType == UIScrollDirection.vertical)
                {
					// The vertical offset is the view origin's height above the container's top
					// edge (center.y + height/2). For example, a container at y 0 with height 100
					// and content 300 tall, with the view at y 200, gives 100 of a 200 range, so
					// 0.5.
					scrollMove = UIScrollView.transform.position.y - rectScrollConteiner.center.y - rectScrollConteiner.height/2;                    
                }
		
		//==================================================
		float percent = scrollMove/scrollRange;
		if(percent <0)return 0;
		if(percent >1) percent = 1;				
		return percent;
	}

	//=============================================
	public void RemoveItemAll()
	{
		// The list is cleared only after the loop, because changing a List during foreach throws.
		foreach (var item in GetItemsList())
		{
			Destroy(item.gameObject);
		}
		GetItemsList().Clear();
		// Puts the view at a fixed local position built from the container's x and negated y,
		// keeping z, so a later refill does not keep the old scroll offset.
		UIScrollView.transform.localPosition = new Vector3(rectScrollConteiner.x, -rectScrollConteiner.y, UIScrollView.transform.localPosition.z);
	}
	public void ChangeItemSize(int index, Vector2 size, float shiftTime = -1)
	{
		// An unchanged size is a no-op, so no realignment runs. index must be inside the list, or
		// the indexer throws.
		if(GetItemsList()[index].ItemSize == size)return;
		GetItemsList()[index].ItemSize = size;
		UIScrollView.Align(scrollAlignType, shiftTime);
	}
	public void RemoveItem(int index, float shiftTime = -1)
	{
		if(GetItemsList().Count <= index)return;
		// Dragging is switched off while the item goes away. In this class only OnRemoveComplete
		// switches it back on.
		IsScrollEnable = false;
		Destroy(GetItemsList()[index].gameObject);
		GetItemsList().RemoveAt(index);
		UIScrollView.Align(scrollAlignType, shiftTime);
	}

	/// <summary>
	/// Добавляет в конец списка нескхолько итемов с разным размером
	/// </summary>
	/// <param name="list_sizes"></param>
	public void AddItems(List<Vector2> list_sizes)
	{
		// An empty list adds nothing but still realigns and reloads the saved position.
		foreach (var size in list_sizes)
		{
			GameObject newObj = GameObject.Instantiate(prefab_ScrollItem);	
			UIScrollItem newItem = newObj.GetComponent<UIScrollItem>();		 
			newItem.ItemSize = size;	
			UIScrollView.AddItem(newItem);
		}	
		// Align runs once after the whole batch; then the per-page count is refreshed and any
		// saved position for scrollName is restored onto the final content.
		UIScrollView.Align(scrollAlignType, -1);
		ItemsCountInPage = UIScrollView.GetItemsCountInPage();
		LoadScrollPosition();
	}
	/// <summary>
	/// Добаляет итем нужного размера с указанным количество и если указывать индекс, то добавит его по индексу из списка.
	/// </summary>
	/// <param name="index"></param>
	public void AddItems(int count, Vector2 size	, int index, float shiftTime)
	{
		// Every new item is inserted at the same index. All share one size, so the batch ends up
		// as count identical items starting at index. A count of zero or less adds nothing but
		// still realigns.
		for(int i = 0; i < count; i++)
		{
			GameObject newObj = GameObject.Instantiate(prefab_ScrollItem);	
			UIScrollItem newItem = newObj.GetComponent<UIScrollItem>();		 
			newItem.ItemSize = size;
			UIScrollView.AddItem(newItem, index);
		}	
		UIScrollView.Align(scrollAlignType, shiftTime);
		ItemsCountInPage = UIScrollView.GetItemsCountInPage();
		LoadScrollPosition();
	}

	public void AddItems(int count, Vector2 size	, int index)
	{		
		AddItems(count, size, index, -1);
	}
	public void AddItems(int count, Vector2 size)
	{		
		// Appends by inserting at the current item count.
		AddItems(count, size, UIScrollView.list_Items.Count);
	}

	public Vector2 ItemsCountInPage
	{
		get{return itemsCountInPage;}
		set{itemsCountInPage = value;}
	}

	/// <summary>
	/// Restarts the fling start point and time from the current pointer, turns dragging back on and
	/// fires removeComplete.
	/// </summary>
	public void OnRemoveComplete()
	{
		Vector2 posMouse = Input.mousePosition;
		Vector3 mousePositionInWorld = Camera.main.ScreenToWorldPoint(new Vector3(posMouse.x, posMouse.y, this.gameObject.GetComponent<Transform>().position.z));
		beginTouchPosition = new Vector2(mousePositionInWorld.x, mousePositionInWorld.y);
		beginTouchTime = Time.fixedTime;
		IsScrollEnable = true;
		if (OnUIScrollEvent != null) { OnUIScrollEvent(UISCROLL_EVENT.removeComplete); }
	}
	
	//===========================================
	private float scroll_direction = 0;
	public float Scroll_direction
	{
		get { return scroll_direction; }
	}
	public bool isSavePosition;
	/// <summary>
	/// Static, so saved positions outlive the controllers and are shared by every instance. Entries
	/// are matched by scrollName; with duplicate names only the first entry is read or updated.
	/// </summary>
	private static List<UIScrollControllerSavePosition> list_ScrollControllerSavePosition = new List<UIScrollControllerSavePosition>();

	public enum UIScrollingType{soft, hard}	
	public enum UIScrollDirection{horisontal = 1, vertical = 2}
	public enum UIScrollAlign{none, center, fill}
	/// <summary>
	/// touchBegin fires on a press inside the touch rect, and touchEnd only on a release without a
	/// drag. scrollBegin fires when a drag passes its threshold, scrollUpdate after each view move,
	/// and scrollEnd when autoscroll reaches its target.
	/// </summary>
	public enum UISCROLL_EVENT{touchBegin, touchEnd, scrollBegin, scrollEnd, removeComplete, scrollUpdate}
	public UIScrollController.actionUIScrollEvent OnUIScrollEvent;
	public delegate void actionUIScrollEvent(UIScrollController.UISCROLL_EVENT eventType);

	public string scrollName;

	public UIScrollDirection scrollDirectionType;
	public UIScrollAlign scrollAlignType;
	public UIScrollingType scrollingType;

    
    /// <summary>
    /// True from the moment a drag passes the threshold until autoscroll ends. While it is true and
    /// no touch is down, Update runs OnAutoScroll every frame.
    /// </summary>
    private bool isScrolling = false;
    public bool IsScrolling { get { return isScrolling; } set { isScrolling = value; } }
	/// <summary>
	/// The start point and time of the current fling measurement. They are reset when a drag
	/// begins, on drag frames with no axis movement, and in OnRemoveComplete.
	/// </summary>
	private Vector2 beginTouchPosition;
	private Vector2 endTouchPosition;
	private float beginTouchTime;

	[HideInInspector]
	public Rect rectScrollConteiner;
	public Rect RectScrollConteiner{ get{return rectScrollConteiner;}set{rectScrollConteiner = value;} }
	
	[HideInInspector]
	public Rect rectScrollTouch;
	public Rect RectScrollTouch{get{return rectScrollTouch;}set{rectScrollTouch = value;
			// Setting the touch rect also puts the view origin at the container's top-left corner
			// (x, y + height) at this object's z, so the container rect has to be assigned first.
			UIScrollView.transform.position = new Vector3(rectScrollConteiner.x,rectScrollConteiner.y+rectScrollConteiner.height,transform.position.z);
		}	
	}
	
	public Vector2 distanceBetweenItems;	
	/// <summary>
	/// How far a drag may push the view past its bounds on each axis. Release pulls it back inside.
	/// </summary>
	public Vector2 borderScrollSize;
	
	public UIScrollView UIScrollView;
	
	private bool isScrollEnable = true;
	public bool IsScrollEnable
	{
		get{return isScrollEnable;}
		set{isScrollEnable = value;}
	}
	public GameObject prefab_ScrollItem;

    [HideInInspector]
    public bool isTouchDown = false;
    
    private Vector2 freezTouchPosition;
    /// <summary>
    /// -1 means no pause is being tracked. Otherwise it is the fixedTime at which the pointer went
    /// nearly still during a drag, and freezTouchPosition is where that happened.
    /// </summary>
    private float freezMoveTime = -1;
    
    /// <summary>
    /// Set on release as the autoscroll start and target. OnAutoScroll reads them to measure
    /// progress and to stop.
    /// </summary>
    private Vector2 beginAutoscrollPos;
	private Vector2 endAutoscrollPos;
	
	private Vector2 itemsCountInPage = Vector2.zero;
	
	/// <summary>
	/// Before a drag starts it stays at the press point, so the threshold is measured from there.
	/// Once scrolling, it moves every frame, which makes shiftTap a per-frame delta.
	/// </summary>
	private Vector2 tapPosition;//позиция косания с начала свайпа
	

		
	private void SaveScrollPosition()
	{
		// Stores the world position, updating the entry for scrollName or adding a new one.
		if(!isSavePosition)return;
		for (int i = 0; i < list_ScrollControllerSavePosition.Count; i++)
		{
			if (list_ScrollControllerSavePosition[i].ScrollName == scrollName)
			{
				list_ScrollControllerSavePosition[i].ScrollPosition = UIScrollView.transform.position;
				return;
			}
		}
		list_ScrollControllerSavePosition.Add(new UIScrollControllerSavePosition(scrollName, UIScrollView.transform.position));
	}
	private void LoadScrollPosition()
	{
		// With no stored entry, the position stays where Align left it.
		if(!isSavePosition)return;
		for (int i = 0; i < list_ScrollControllerSavePosition.Count; i++)
		{
			if (list_ScrollControllerSavePosition[i].ScrollName == scrollName)
			{
				UIScrollView.transform.position = list_ScrollControllerSavePosition[i].ScrollPosition;
				return;
			}
		}
	}
    //-------------------------------------
    void OnDrawGizmos()
    {
        // Editor outlines: the container in yellow and the touch area in green, both drawn at z 0.
        Gizmos.color = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, 1);
        Gizmos.DrawWireCube(new Vector3(rectScrollConteiner.center.x, rectScrollConteiner.center.y, 0), new Vector3(rectScrollConteiner.width, rectScrollConteiner.height, 10));
        Gizmos.color = new Color(0, Color.yellow.g, 0, 1);
        Gizmos.DrawWireCube(new Vector3(rectScrollTouch.center.x, rectScrollTouch.center.y, 0), new Vector3(rectScrollTouch.width, rectScrollTouch.height, 10));
    }
    void OnDestroy()
	{
		// Saving on destroy lets a later controller with the same scrollName restore the offset
		// once its items are added.
		SaveScrollPosition();
	}
	// Use this for initialization
	void Start () {
	
	}
	
    public Vector4 CornerCoords()
    {
		Vector2 itemsCountInPage = ItemsCountInPage;
        UIScrollView.GetItemSize();
        float startTheX = 0;
		float startTheY = 0;
		
		for (int i = (int)(UIScrollView.GridSize.x - itemsCountInPage.x); i < (int)UIScrollView.GridSize.x; i++)
		{
			startTheX += UIScrollView.GetItemSize(new Vector2(i,0)).x;	
		}
		for (int k = (int)(UIScrollView.GridSize.y - itemsCountInPage.y); k < (int)UIScrollView.GridSize.y; k++)
		{
			startTheY += UIScrollView.GetItemSize(new Vector2(0,k)).y;	
		}
		// Allowed range of the view origin: x is the largest x (content left at the container's
		// left) and y the smallest x (content right at the container's right). z is the smallest y
		// (content top at the container's top) and w the largest y (content bottom at the
		// container's bottom). For a 100 by 100 container at 0,0 with 300 by 300 content: 0, -200,
		// 100, 300.
		return new Vector4(Mathf.Ceil(rectScrollConteiner.x), 
		                    Mathf.Floor(rectScrollConteiner.x+rectScrollConteiner.width - UIScrollView.ScrollViewSize.width), 
		                   Mathf.Floor(rectScrollConteiner.y+rectScrollConteiner.height), 
		                   Mathf.Ceil(rectScrollConteiner.y + UIScrollView.ScrollViewSize.height));
    }

    void SetOffset(Vector2 shiftMove)
    {

		// The view moves opposite to shiftMove, so a pointer moving right (negative shift) carries
		// the content right with it.
		Vector3 newPos = new Vector3(UIScrollView.transform.position.x - shiftMove.x, UIScrollView.transform.position.y - shiftMove.y, UIScrollView.transform.position.z);
        Vector4 corners = CornerCoords();
        // Only one axis is handled, x first. Clamping allows the border overshoot beyond
        // CornerCoords. If the content fits along that axis, nothing moves and no scrollUpdate
        // fires.
        if (shiftMove.x != 0)
        {
            if (UIScrollView.ScrollViewSize.width <= rectScrollConteiner.width) return;
            if (newPos.x > corners.x + borderScrollSize.x)
            {
                newPos.x = corners.x + borderScrollSize.x;
            }
            else if (newPos.x < corners.y - borderScrollSize.x)
            {
                newPos.x = corners.y - borderScrollSize.x;
            }
        }
        else if (shiftMove.y != 0)
        {
            if (UIScrollView.ScrollViewSize.height <= rectScrollConteiner.height) return;
            if (newPos.y < corners.z - borderScrollSize.y)
            {
                newPos.y = corners.z - borderScrollSize.y;
            }
            else if (newPos.y > corners.w + borderScrollSize.y)
            {
                newPos.y = corners.w + borderScrollSize.y;
            }
        }
        
        UIScrollView.transform.position = newPos;
		
		if (OnUIScrollEvent != null) { OnUIScrollEvent(UISCROLL_EVENT.scrollUpdate); } 
    }

    private void OnScrollComplete()
    {
        IsScrolling = false;
		if (OnUIScrollEvent != null) { OnUIScrollEvent(UISCROLL_EVENT.scrollEnd); } 

    }

    private void OnTouchDown(Vector3 mousePositionInWorld)
    {

        // Presses outside rectScrollTouch are ignored, so isTouchDown stays false and OnMove never
        // runs for them.
        if (rectScrollTouch.Contains(mousePositionInWorld) == false) return;
        if (OnUIScrollEvent != null) { OnUIScrollEvent(UIScrollController.UISCROLL_EVENT.touchBegin); } 
        
        isTouchDown = true;
        tapPosition = new Vector2(mousePositionInWorld.x, mousePositionInWorld.y);
    }
	private void OnMove(Vector3 mousePositionInWorld)
	{
        //Проверка на недостаточность размера списка
        if ((UIScrollView.ScrollViewSize.width < RectScrollConteiner.size.x && scrollDirectionType == UIScrollDirection.horisontal)||
	        (UIScrollView.ScrollViewSize.height < RectScrollConteiner.size.y && scrollDirectionType == UIScrollDirection.vertical))
	        {
		         // IsScrolling is not cleared here.
		         IsScrollEnable = false;
		        return;	
		    }
        if (isScrollEnable == false)
        {
            IsScrolling = false;
            return;
        }
      
        // Only the scroll axis is filled. The value is positive when the pointer has moved left or
        // down from tapPosition.
        Vector2 shiftTap = Vector2.zero;
        if (scrollDirectionType == UIScrollDirection.horisontal)
        {
            shiftTap = new Vector2(tapPosition.x - mousePositionInWorld.x, 0);//дистанция от предыдущего косания
        }
        else {
            shiftTap = new Vector2(0, tapPosition.y - mousePositionInWorld.y);//дистанция от предыдущего косания
        }

        if (IsScrolling == false)
        {
            // A drag starts only once the pointer is more than 10 units from the press point. That
            // first movement is not applied: tapPosition and the fling start jump to the current
            // point, so the content does not leap.
            if (Mathf.Abs(shiftTap.x) > 10 || Mathf.Abs(shiftTap.y) > 10)
            {
                IsScrolling = true;
                tapPosition = new Vector2(mousePositionInWorld.x, mousePositionInWorld.y);
                
                beginTouchPosition = new Vector2(mousePositionInWorld.x, mousePositionInWorld.y);
                beginTouchTime = Time.fixedTime;
				
                if (OnUIScrollEvent != null) { OnUIScrollEvent(UIScrollController.UISCROLL_EVENT.scrollBegin); } 
            }
        }
        else {

            float axisShift = 0;
            if (scrollDirectionType == UIScrollDirection.horisontal)
            {
                axisShift = shiftTap.x;//дистанция от предыдущего косания
            }
            else
            {
                axisShift = shiftTap.y;//дистанция от предыдущего косания
            }

            // A frame with no axis movement restarts the fling measurement, so release speed
            // counts only movement since the pointer last stood still.
            if (axisShift != 0)
            {
                this.scroll_direction = axisShift;
            }
            else
            {
                beginTouchPosition = new Vector2(mousePositionInWorld.x, mousePositionInWorld.y);
                beginTouchTime = Time.fixedTime;
            }
            // A frame moving under 0.25 units starts a pause, recording its time and place once,
            // and moves nothing. While paused, moves stay dropped until one frame exceeds 5 units
            // or the pointer gets over 10 units from the pause point. For example, after a pause
            // at x 50, steps of 1 are dropped until x reaches 61.
            if (Mathf.Abs(axisShift) < 0.25f)
            {
                if (freezMoveTime == -1)
                {
                    freezMoveTime = Time.fixedTime;
                    freezTouchPosition = mousePositionInWorld;
                }
                shiftTap = Vector2.zero;
            }
            else if (Mathf.Abs(axisShift) > 5 ||
                     freezMoveTime == -1 || (freezMoveTime != -1 && Vector2.Distance(freezTouchPosition, mousePositionInWorld) > 10))
            {
                freezMoveTime = -1;
            }
            else {
                shiftTap = Vector2.zero;
            }
            
            // tapPosition advances even when a move is dropped, so dropped distance is never
            // applied later.
            tapPosition = new Vector2(mousePositionInWorld.x, mousePositionInWorld.y);
            //--
            SetOffset(shiftTap);
        }

	}
	private void OnTouchUp(Vector3 mousePositionInWorld)
    {
        if (IsScrolling == false)
        {
            if (OnUIScrollEvent != null) { OnUIScrollEvent(UIScrollController.UISCROLL_EVENT.touchEnd); } 
            isTouchDown = false;
            return;
        }
        //------
        float dragDistance = 0;
        // The absolute angle of the whole gesture (0 to 180 degrees) decides the measure. A
        // gesture within 45 degrees of the scroll axis uses its full length with the sign of
        // scroll_direction; otherwise only the axis component counts. For example, horizontal from
        // (100, 0) to (40, 10) gives about 9.5 degrees and a length of about 60.8.
        float angle = Mathf.Atan2(beginTouchPosition.y - mousePositionInWorld.y, beginTouchPosition.x - mousePositionInWorld.x) * 180 / Mathf.PI;
        angle = Mathf.Abs(angle);
        if ((angle < 45 || angle > 135) && scrollDirectionType == UIScrollDirection.horisontal ||
            (angle > 45 && angle < 135) && scrollDirectionType == UIScrollDirection.vertical)
        {
            dragDistance = Mathf.Sqrt(Mathf.Pow(beginTouchPosition.x - mousePositionInWorld.x, 2) + Mathf.Pow(beginTouchPosition.y - mousePositionInWorld.y, 2)) * Mathf.Sign(scroll_direction);
        }
        else if (scrollDirectionType == UIScrollDirection.horisontal)
        {
            dragDistance = beginTouchPosition.x - mousePositionInWorld.x;
        }
        else
        {
            dragDistance = beginTouchPosition.y - mousePositionInWorld.y;
        }
        //------
        float Velocity = dragDistance / (Time.fixedTime - beginTouchTime);
        if (dragDistance == 0)//Если скрол был без направления значит на одном месте
        {
            Velocity = 0;
        }
        Velocity *= 0.15f;
        if (Mathf.Abs(Velocity) > 2000) Velocity = 2000 * Mathf.Sign(Velocity);

        //================================================
		
		Vector2 shiftMove = Vector2.zero;
        if (scrollingType == UIScrollingType.hard)
        {
			// In hard mode the view computes the shift from the direction and speed.
			shiftMove = UIScrollView.GetDistanceToScroll(scroll_direction,Velocity);
        }
		
		//=================================================
		else if (scrollingType == UIScrollingType.soft){
			
			if(scrollDirectionType == UIScrollDirection.horisontal)
			{
				shiftMove = new Vector2(Velocity,0);
			}
			else {
				shiftMove = new Vector2(0,Velocity);
			}
			// In soft mode the speed is the shift, but a pause of more than 0.1 s before release
			// cancels the fling.
			if(freezMoveTime != -1 && Time.fixedTime - freezMoveTime > 0.1f)shiftMove = Vector2.zero;
		}
        //============================================================

        Vector3 targetPos = new Vector3(UIScrollView.transform.position.x - shiftMove.x, UIScrollView.transform.position.y - shiftMove.y, UIScrollView.transform.position.z);
        Vector4 corners = CornerCoords();
        if (targetPos.x > corners.x)
        {
            if (UIScrollView.transform.position.x > corners.x)
            {
                scroll_direction = (UIScrollView.transform.position.x - corners.x) / 8;
            }
            targetPos = new Vector3(corners.x, targetPos.y, targetPos.z);
        }
        else if (targetPos.x < corners.y)
        {
            if (UIScrollView.transform.position.x < corners.y)
            {
                scroll_direction = (UIScrollView.transform.position.x - corners.y) / 8;
            }
            targetPos = new Vector3(corners.y, targetPos.y, targetPos.z);
        }
        else if (targetPos.y < corners.z)
        {
            if (UIScrollView.transform.position.y < corners.z)
            {
                scroll_direction = (UIScrollView.transform.position.y - corners.z) / 8;
            }
            targetPos = new Vector3(targetPos.x, corners.z, targetPos.z);
        }
        else if (targetPos.y > corners.w)
        {
            if (UIScrollView.transform.position.y > corners.w)
            {
                scroll_direction = (UIScrollView.transform.position.y - corners.w) / 8;
            }
            targetPos = new Vector3(targetPos.x, corners.w, targetPos.z);
        }
        
        // IsScrolling stays true, so from the next frame Update runs OnAutoScroll from here to the
        // target.
        beginAutoscrollPos = new Vector2(UIScrollView.transform.position.x, UIScrollView.transform.position.y);
        endAutoscrollPos = new Vector2(targetPos.x, targetPos.y);
        
        isTouchDown = false;
	}


	private void OnAutoScroll()
	{
        Vector2 itemSize = UIScrollView.GetItemSize();
        // Distance covered so far and total distance, using x + y because only one axis ever
        // moves. progress is the fraction done and stays 0 when either is zero or NaN, which makes
        // Lerp return the raw step.
        float coveredLength =  Mathf.Abs( beginAutoscrollPos.x - UIScrollView.transform.position.x + beginAutoscrollPos.y - UIScrollView.transform.position.y);
        float totalLength = Mathf.Abs(endAutoscrollPos.x - beginAutoscrollPos.x + endAutoscrollPos.y - beginAutoscrollPos.y);
        float progress = 0;
        if(coveredLength != 0 && totalLength != 0 && !float.IsNaN(coveredLength) && !float.IsNaN(totalLength))
        	progress = coveredLength/ totalLength;
        // Caps the step at three quarters of the trip. When start and target coincide the step
        // becomes 0, and Mathf.Sign(0) is 1. With a positive item size, the minimum-step rule
        // below then makes a positive step that snaps to the target and completes in the same
        // frame.
        if (Mathf.Abs(scroll_direction) >= 0.75f * totalLength)
        {
            scroll_direction = Mathf.Sign(scroll_direction) * 0.75f * totalLength;
        }

        // Steps above 1.5 item widths or below a tenth of one become width/25 with the same sign;
        // with width 100, a step of 200 or 5 becomes 4. Otherwise, a step that would pass the
        // target becomes half the remaining distance. The vertical branch uses a fifth of the item
        // height.
        if (scrollDirectionType == UIScrollDirection.horisontal)
        {
            if (Mathf.Abs(scroll_direction) > 1.5 * itemSize.x || Mathf.Abs(scroll_direction) < (float)(itemSize.x * 0.1f))
            {
                scroll_direction = Mathf.Sign(scroll_direction) * itemSize.x/25;
            }
            else
            {
                if (UIScrollView.transform.position.x - scroll_direction < endAutoscrollPos.x && scroll_direction > 0)
                {
                    scroll_direction = (UIScrollView.transform.position.x - endAutoscrollPos.x) / 2;
                }
                else if (UIScrollView.transform.position.x - scroll_direction > endAutoscrollPos.x && scroll_direction < 0)
                {
                    scroll_direction = (UIScrollView.transform.position.x - endAutoscrollPos.x) / 2;
                }
            }
        }
        else {
            if (Mathf.Abs(scroll_direction) > 1.5 * itemSize.y || Mathf.Abs(scroll_direction) < (float)(itemSize.y * 0.1f))
            {
                scroll_direction = Mathf.Sign(scroll_direction) * itemSize.y * 0.2f;
            }
            else
            {
                if (UIScrollView.transform.position.y - scroll_direction > endAutoscrollPos.y && scroll_direction < 0)
                {
                    scroll_direction = (UIScrollView.transform.position.y - endAutoscrollPos.y) / 2;
                }
                else if (UIScrollView.transform.position.y - scroll_direction < endAutoscrollPos.y && scroll_direction > 0)
                {
                    scroll_direction = (UIScrollView.transform.position.y - endAutoscrollPos.y) / 2;
                }
            }
        }

		float shiftX = 0;
        float shiftY = 0;

        if (scrollDirectionType == UIScrollDirection.horisontal)
        {
            // The step eases toward 5 units, keeping its sign, as progress rises from 0 to 1, so
            // the motion slows near the end.
            shiftX = Mathf.Lerp(scroll_direction, Mathf.Sign(scroll_direction) * 5, progress);
        }
        else {
            shiftY = Mathf.Lerp(scroll_direction, Mathf.Sign(scroll_direction) * 5, progress);
        }

        Vector3 newPos = new Vector3(UIScrollView.transform.position.x - shiftX, UIScrollView.transform.position.y - shiftY, UIScrollView.transform.position.z);

        // Passing the target in the direction of travel snaps the view onto it and ends scrolling.
        if ((shiftX < 0 && newPos.x > endAutoscrollPos.x) || (shiftX > 0 && newPos.x < endAutoscrollPos.x) || 
            (shiftY < 0 && newPos.y > endAutoscrollPos.y) || (shiftY > 0 && newPos.y < endAutoscrollPos.y))
        {
            newPos = new Vector3(endAutoscrollPos.x, endAutoscrollPos.y, UIScrollView.transform.position.z);
            OnScrollComplete();
        }
        if (isTouchDown) return;
        UIScrollView.transform.position = newPos;
		
		if (OnUIScrollEvent != null) { OnUIScrollEvent(UISCROLL_EVENT.scrollUpdate); }
    }
	
	// Update is called once per frame
	void Update () {
		// While the popup flag is set the whole update is skipped, so drags and autoscroll pause.
		if(PopUp_Controller.isPopUpOpen) return;
        Vector2 posMouse = Input.mousePosition;
        // Uses this object's z as the depth, so pointer, rects and view positions are all compared
        // in world coordinates.
        Vector3 mousePositionInWorld = Camera.main.ScreenToWorldPoint(new Vector3(posMouse.x, posMouse.y, this.gameObject.GetComponent<Transform>().position.z));
        //----
        if (isTouchDown == true)
        {
            OnMove(mousePositionInWorld);
        }
        if (Input.GetMouseButtonDown(0))
        {
            OnTouchDown(mousePositionInWorld);   
        }
        else if (Input.GetMouseButtonUp(0))
        {
            OnTouchUp(mousePositionInWorld);
        }
        else if (IsScrolling == true && isTouchDown == false)
        {
            OnAutoScroll();
        }
    }
}
