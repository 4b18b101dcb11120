/*
 * Lays out UIScrollItem children of a UIScrollController in a grid and answers grid and scrolling
 * queries about them. Items are kept in list_Items in layout order. GetItemPosition places each
 * new item after the last one in that list, wrapping to a new row or column at the controller's
 * container edge, and grows ScrollViewSize to cover it. AddItem appends or inserts one item, while
 * Align rebuilds every position from a start point and spacing, shifts the whole view to fit the
 * container, and can tween items from their old spots. GridSize, GetItem and GetItemsCountInPage
 * recover rows and columns from item positions, so they depend on that order, and OnInit must have
 * resolved the parent controller first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIScrollView : MonoBehaviour {
	
	/// <summary>
	/// Content bounds: x and y hold the layout start point relative to this view's position, width
	/// extends right and height extends downward from it. GetItemPosition enlarges it and Align
	/// zeroes it first.
	/// </summary>
	private Rect scrollViewSize;
	[HideInInspector]
	public List<UIScrollItem> list_Items = new List<UIScrollItem>();
	
	/// <summary>
	/// Set once by OnInit from the parent object's UIScrollController; supplies the container rect,
	/// spacing and scroll direction that all layout code reads.
	/// </summary>
	private UIScrollController parentController;

	/// <summary>
	/// Holds the last value computed by the GridSize getter; Align shadows it with a local of the
	/// same name.
	/// </summary>
	private Vector2 gridSize;
	
	private bool isInit;

	/// <summary>
	/// Counts columns and rows by walking items in list order: a new column starts whenever x grows
	/// past the previous item, and rows are counted as distinct y offsets below the origin within
	/// that column; the tallest column gives the row count. For example, items at x 0,0,10,10 with
	/// y offsets 0,5,0,5 give (2,2). This relies on list order matching layout order.
	/// </summary>
	public Vector2 GridSize
	{
		get
		{
			if(list_Items.Count == 0)
				return Vector2.zero;

			float prevPosX = float.MinValue;
			float prevPosY = float.MinValue;

			float columnCount = 0;
			float rowCount = 0;
			float maxRowCount = 0;
			
			for(int i = 0; i < list_Items.Count;i++)
			{
				UIScrollItem item = list_Items[i];
				if(item.gameObject.transform.position.x > prevPosX)
				{
					prevPosX = item.gameObject.transform.position.x;
					columnCount ++;

					rowCount = 0;
					prevPosY = float.MinValue;
				}

				if(Mathf.Abs(this.transform.position.y - item.gameObject.transform.position.y) > prevPosY)
				{
					prevPosY = Mathf.Abs(this.transform.position.y - item.gameObject.transform.position.y);
					rowCount ++;
				}
				maxRowCount = Mathf.Max(maxRowCount, rowCount);

			}

			gridSize = new Vector2(columnCount,maxRowCount);
			return gridSize;
		}
	}

	public Rect ScrollViewSize
	{
		get{return scrollViewSize;}
		set{scrollViewSize = value;}
	}

	/// <summary>
	/// Named as the iTween onupdate callback in Align, so it runs on each tween frame and raises
	/// the controller's scrollUpdate event when a listener is attached.
	/// </summary>
	private void OnScrollingAllignUpdate(float val)
	{
		if(parentController.OnUIScrollEvent != null)
			parentController.OnUIScrollEvent(UIScrollController.UISCROLL_EVENT.scrollUpdate);
	}

	/// <summary>
	/// Rebuilds every item position from scratch, then moves the view so the content fits the
	/// container; a shiftTime above zero animates items from where they were.
	/// </summary>
	public void Align(UIScrollController.UIScrollAlign alignType, float shiftTime = -1)
	{
		// GetItemPosition only ever enlarges ScrollViewSize, so zeroing it here lets the bounds
		// shrink to the new layout.
		ScrollViewSize = new Rect(0, 0, 0, 0);
		if(list_Items.Count == 0)
			return;

		Vector2 startAlligmentPos = Vector2.zero;
		Vector2 distance_btw_itmes = Vector2.zero;

		// The first item's size is used for every cell when measuring the grid.
		Vector2 sizeItem = list_Items[0].ItemSize;
		Vector2 gridSize = GridSize;
		// Total grid extent is cells plus the gaps between them: 3 columns of width 2 with a gap
		// of 1 give 3*2 + 2*1 = 8.
		Vector2 sizeArea = new Vector2((gridSize.x * sizeItem.x + (gridSize.x-1) * parentController.distanceBetweenItems.x), 
		                               (gridSize.y * sizeItem.y + (gridSize.y-1) * parentController.distanceBetweenItems.y));

		if(alignType == UIScrollController.UIScrollAlign.center)
		{
			distance_btw_itmes = parentController.distanceBetweenItems;

			if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.vertical)
			{
				// The start point is the grid's top-left corner, so centering puts it half the
				// grid width left of the container center: a grid 8 wide with center x 0 starts at
				// x -4.
				startAlligmentPos = new Vector2(parentController.rectScrollConteiner.center.x - sizeArea.x/2, this.transform.position.y);
			}
			else
			{
				// Here the top edge goes half the grid height above the container center instead.
				startAlligmentPos = new Vector2(this.transform.position.x, parentController.rectScrollConteiner.center.y + sizeArea.y/2);
			}
			
		}
		else if(alignType == UIScrollController.UIScrollAlign.fill)
		{
			startAlligmentPos = new Vector2(this.transform.position.x, this.transform.position.y);

			if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.vertical)
			{
				// Spreads columns so the outer items touch both container sides: width 10 and 3
				// columns of width 2 give (10 - 6) / 2 = 2 between them.
				distance_btw_itmes = new Vector2((parentController.rectScrollConteiner.width - gridSize.x * sizeItem.x)/(gridSize.x-1), 
				                                 parentController.distanceBetweenItems.y);
			}
			else
			{
				distance_btw_itmes = new Vector2(parentController.distanceBetweenItems.x,
				                                 (parentController.rectScrollConteiner.height - gridSize.y * sizeItem.y)/(gridSize.y-1));
			}
			
		}
		else // left align
		{
			startAlligmentPos = new Vector2(this.transform.position.x, this.transform.position.y);
			distance_btw_itmes = parentController.distanceBetweenItems;
		}

		// GetItemPosition places each item after the last one in list_Items and uses the start
		// point when the list is empty, so the list is emptied and refilled one item at a time in
		// the old order.
		List<UIScrollItem> items = new List<UIScrollItem>(list_Items);
		List<Vector3> prevPositions = new List<Vector3>();
		list_Items.Clear();

		Vector2 gridPosition;
		for(int i = 0; i < items.Count;i++)
		{
			gridPosition = GetItemPosition(items[i], startAlligmentPos, distance_btw_itmes);
			// Old world positions are kept for the MoveFrom tween below.
			prevPositions.Add(items[i].transform.position);
			
			items[i].transform.position = new Vector3(gridPosition.x, gridPosition.y, this.transform.position.z);
			list_Items.Add(items[i]);
		}
	
		// Only shiftToEndX, shiftToCenterX, shiftToEndY and the inline expression below are used;
		// they move the whole view so that a short grid is centred and a long one does not leave
		// empty space at the trailing edge.
		float shiftToEndX = (parentController.RectScrollConteiner.center.x + parentController.RectScrollConteiner.size.x/2) - (ScrollViewSize.size.x + this.transform.position.x);
		float shiftToCenterX = (parentController.RectScrollConteiner.center.x - ScrollViewSize.size.x/2) - this.transform.position.x;
		float shiftToCenterY = -(parentController.RectScrollConteiner.size.y - ScrollViewSize.size.y)/2;
		float shiftToEndY = (parentController.RectScrollConteiner.center.y - parentController.RectScrollConteiner.size.y/2) - (this.transform.position.y - ScrollViewSize.size.y);
		
		if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.horisontal)
		{
			// Narrower content is centered: shiftToCenterX moves its start to the container center
			// minus half the content width.
			if(ScrollViewSize.size.x < parentController.RectScrollConteiner.size.x)
			{
				this.transform.position = new Vector3(this.transform.position.x + shiftToCenterX, this.transform.position.y, this.transform.position.z);
			}
			else
			{
				// Wider content whose right end (view x plus width) falls short of the container's
				// right edge is pushed right until they meet: right edge 5, width 12 and view x -8
				// give a shift of 5 - 4 = 1.
				if(ScrollViewSize.size.x >= parentController.RectScrollConteiner.size.x && shiftToEndX > 0)
				{
					this.transform.position = new Vector3(this.transform.position.x + shiftToEndX, this.transform.position.y, this.transform.position.z);
				}
			}
		}
		else if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.vertical)
		{
			// When the content fits, the view's y makes the gaps above and below equal: container
			// center y 0, height 10 and content height 6 put the top at 5 - 2 = 3.
			if(parentController.RectScrollConteiner.size.y >= ScrollViewSize.size.y)
			{
				this.transform.position = new Vector3(this.transform.position.x, 
				                                      parentController.RectScrollConteiner.center.y + parentController.RectScrollConteiner.size.y/2 - (parentController.RectScrollConteiner.size.y - ScrollViewSize.size.y)/2,
				                                      this.transform.position.z);
			}
			else
			{			
				if(ScrollViewSize.size.y < parentController.RectScrollConteiner.size.y)
				{
					this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + shiftToCenterY, this.transform.position.z);
				}
				else
				{
					// Taller content whose bottom edge (view y minus height) sits above the
					// container's bottom is moved down by the negative shiftToEndY, so the two
					// bottoms line up.
					if(this.transform.position.y - ScrollViewSize.size.y > parentController.RectScrollConteiner.center.y - parentController.RectScrollConteiner.size.y/2 && shiftToEndY < 0)
					{
						this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + shiftToEndY, this.transform.position.z);
					}
				}
			}
		}

		// The default shiftTime of -1 takes this path: positions are final and the controller is
		// told at once.
		if(shiftTime <= 0)
		{
			OnRemoveComplete();
			return;
		}

		float time = shiftTime;
		for(int i = 0; i < list_Items.Count;i++)
		{
			// MoveFrom puts each item back at its old position and eases it to the new one, so the
			// new layout is already in place when the tween starts.
			iTween.MoveFrom(items[i].gameObject, iTween.Hash("time", time, 
			                                                 "x", prevPositions[i].x,
			                                                 "y", prevPositions[i].y,
			                                                 "easetype",iTween.EaseType.easeOutBack));
		}	
		
		// A 0 to 1 value tween of the same length drives OnScrollingAllignUpdate every frame.
		iTween.ValueTo(this.gameObject, iTween.Hash("time", time, "from", 0, "to", 1,
		                                            "easetype", iTween.EaseType.easeOutBack,
		                                            "onupdate", "OnScrollingAllignUpdate"));
		
		// Completion is reported 0.1 s after the tweens are due to end.
		Invoke("OnRemoveComplete", time + 0.1f);
	}
	
	/// <summary>
	/// Places one item at _index without moving the others; Align reflows the rest.
	/// </summary>
	public void AddItem(UIScrollItem _item, int _index)
	{
		// Resolves parentController here, so items can be added before Start has run.
		OnInit();
		
		_item.transform.parent = this.gameObject.transform;
		// Computes the next slot after the current last item, which also grows ScrollViewSize to
		// include it.
		Vector3 gridPos = (Vector3)GetItemPosition(_item, 
		                                           new Vector2(this.transform.position.x, this.transform.position.y), 
		                                           parentController.distanceBetweenItems);
		
		// Inserting inside the list reuses the position of the item now at that index, and the
		// displaced item keeps its place until Align runs; an _index above Count makes List.Insert
		// throw.
		if(_index < list_Items.Count)
			gridPos = list_Items[_index].transform.position;
		
		_item.transform.position = gridPos;

		list_Items.Insert(_index, _item);
	}
	
	public void AddItem(UIScrollItem _item)
	{
		AddItem(_item, list_Items.Count);
	}
	
	/// <summary>
	/// Returns the offset along the scroll axis only, from the container's left edge (horizontal)
	/// or its top, y + height (vertical), to the item edge picked as the snap target for the given
	/// direction sign and velocity; zero when none qualifies.
	/// </summary>
	public Vector2 GetDistanceToScroll(float scroll_direction, float velocity)
	{
		if(list_Items.Count == 0)
			return Vector2.zero;
		
		// Starts at the opposite extreme of the sought value so the first candidate always
		// replaces it; a scroll_direction of zero leaves it 0.
		float distance = 0;
		
		if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.horisontal && scroll_direction > 0)
			distance = float.MaxValue;
		else if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.horisontal && scroll_direction < 0)
			distance = float.MinValue;
		else if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.vertical && scroll_direction < 0)
			distance = float.MinValue;
		else if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.vertical && scroll_direction > 0)
			distance = float.MaxValue;

		foreach(UIScrollItem item in list_Items)
		{
			if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.horisontal)
			{
				// An item edge exactly on the container's left side means the view is already
				// snapped, so zero is returned at once.
				if(item.transform.position.x + item.ItemSize.x/2 == parentController.rectScrollConteiner.x ||
				   item.transform.position.x - item.ItemSize.x/2 == parentController.rectScrollConteiner.x)
					return Vector2.zero;
			
				if(scroll_direction < 0)
				{
					// If the target point, container x + velocity, lies before the first item's
					// left edge, the first item is the limit and the search stops.
					if(parentController.rectScrollConteiner.x + velocity < list_Items[0].transform.position.x - list_Items[0].ItemSize.x/2)
					{
						distance = list_Items[0].transform.position.x - list_Items[0].ItemSize.x/2 - parentController.rectScrollConteiner.x;
						break;
					}
					else
					{
						// Otherwise the greatest left-edge offset among items before the target
						// wins, which is the nearest one behind it.
						if(item.transform.position.x - item.ItemSize.x/2 < parentController.rectScrollConteiner.x + velocity)
						{
							if(item.transform.position.x - item.ItemSize.x/2 - parentController.rectScrollConteiner.x> distance)
							{
								distance = item.transform.position.x - item.ItemSize.x/2 - parentController.rectScrollConteiner.x;
							}
						}
					}
				}
				else if(scroll_direction > 0)
				{
					// Mirror case: past the last item's left edge the last item is the limit,
					// otherwise the smallest offset beyond the target wins. Container x 0,
					// velocity 5 and left edges 1, 4, 7 give 7.
					if(parentController.rectScrollConteiner.x + velocity > list_Items[list_Items.Count-1].transform.position.x - list_Items[list_Items.Count-1].ItemSize.x/2)
					{
						distance = list_Items[list_Items.Count-1].transform.position.x - list_Items[list_Items.Count-1].ItemSize.x/2 - parentController.rectScrollConteiner.x;
						break;
					}
					else
					{
						if(item.transform.position.x - item.ItemSize.x/2 > parentController.rectScrollConteiner.x + velocity)
						{
							if(item.transform.position.x - item.ItemSize.x/2 - parentController.rectScrollConteiner.x < distance)
							{
								distance = item.transform.position.x - item.ItemSize.x/2 - parentController.rectScrollConteiner.x;
							}
						}
					}
				}

			}
			else
			{	
				// The vertical case compares top edges, y plus half height, with the container's
				// top; negative direction is limited by the last item and positive by the first.
				if(item.transform.position.y - item.ItemSize.y/2 == parentController.rectScrollConteiner.y + parentController.rectScrollConteiner.height ||
				   item.transform.position.y + item.ItemSize.y/2 == parentController.rectScrollConteiner.y + parentController.rectScrollConteiner.height)
					return Vector2.zero;

				if(scroll_direction < 0)
				{			
					if(parentController.rectScrollConteiner.y + velocity + parentController.rectScrollConteiner.height < list_Items[list_Items.Count-1].transform.position.y + list_Items[list_Items.Count-1].ItemSize.y/2)
					{
						distance = list_Items[list_Items.Count-1].transform.position.y + list_Items[list_Items.Count-1].ItemSize.y/2 - parentController.rectScrollConteiner.y - parentController.rectScrollConteiner.height;

						break;
					}
					else
					{
						if(item.transform.position.y + item.ItemSize.y/2 < parentController.rectScrollConteiner.y + velocity + parentController.rectScrollConteiner.height)
						{
							if(item.transform.position.y + item.ItemSize.y/2 - parentController.rectScrollConteiner.y - parentController.rectScrollConteiner.height > distance)
							{
								distance = item.transform.position.y + item.ItemSize.y/2 - parentController.rectScrollConteiner.y - parentController.rectScrollConteiner.height;
							}
						}
					}

				}
				else if(scroll_direction > 0)
				{
					if(parentController.rectScrollConteiner.y + velocity + parentController.rectScrollConteiner.height > list_Items[0].transform.position.y + list_Items[0].ItemSize.y/2)
					{
						distance = list_Items[0].transform.position.y + list_Items[0].ItemSize.y/2 - parentController.rectScrollConteiner.y - parentController.rectScrollConteiner.height;
						break;
					}
					else
					{
						if(item.transform.position.y + item.ItemSize.y/2 > parentController.rectScrollConteiner.y + velocity + parentController.rectScrollConteiner.height)
						{
							if(item.transform.position.y + item.ItemSize.y/2 - parentController.rectScrollConteiner.y - parentController.rectScrollConteiner.height < distance)
							{
								distance = item.transform.position.y + item.ItemSize.y/2 - parentController.rectScrollConteiner.y - parentController.rectScrollConteiner.height;
							}
						}
					}
				}
			}
		}
		
		// A sentinel still in place means no item qualified, so nothing moves.
		if(distance == float.MaxValue || distance == float.MinValue)
			distance = 0;
		
		if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.horisontal)
		{
			return new Vector2(distance, 0);
		}
		else
		{
			return new Vector2(0, distance);
		}
	}
	
	/// <summary>
	/// Forwards the end of a layout pass to the controller; Align calls it directly or through
	/// Invoke.
	/// </summary>
	private void OnRemoveComplete()
	{
		parentController.OnRemoveComplete();
	}
	
	/// <summary>
	/// Walks items like GridSize but with zero-based column and row counters and returns the first
	/// item whose pair equals itemCoord, compared exactly. Items at x 0,0,10,10 with y offsets
	/// 0,5,0,5 give the fourth for (1,1); no match gives null.
	/// </summary>
	public UIScrollItem GetItem(Vector2 itemCoord)
	{
		if(list_Items.Count == 0)
			return null;

		float prevPosX = float.MinValue;
		float prevPosY = float.MinValue;
		
		float column = -1;
		float row = -1;
		
		for(int i = 0; i < list_Items.Count;i++)
		{
			UIScrollItem item = list_Items[i];
			if(item.gameObject.transform.position.x > prevPosX)
			{
				prevPosX = item.gameObject.transform.position.x;
				column ++;

				row = -1;
				prevPosY = float.MinValue;
			}
			
			if(Mathf.Abs(this.transform.position.y - item.gameObject.transform.position.y) > prevPosY)
			{
				prevPosY = Mathf.Abs(this.transform.position.y - item.gameObject.transform.position.y);
				row ++;
			}

			if(column == itemCoord.x && row == itemCoord.y)
			{
				return item;
			}
			
		}

		return null;
	}
	
	/// <summary>
	/// Same walk as GetItem, returning that item's ItemSize, or zero when the cell is absent.
	/// </summary>
	public Vector2 GetItemSize(Vector2 itemCoord)
	{
		if(list_Items.Count == 0)
			return Vector2.zero;

		float prevPosX = float.MinValue;
		float prevPosY = float.MinValue;
		
		float column = -1;
		float row = -1;
		
		for(int i = 0; i < list_Items.Count;i++)
		{
			UIScrollItem item = list_Items[i];
			if(item.gameObject.transform.position.x > prevPosX)
			{
				prevPosX = item.gameObject.transform.position.x;
				column ++;
				
				row = -1;
				prevPosY = float.MinValue;
			}
			
			if(Mathf.Abs(this.transform.position.y - item.gameObject.transform.position.y) > prevPosY)
			{
				prevPosY = Mathf.Abs(this.transform.position.y - item.gameObject.transform.position.y);
				row ++;
			}
			
			if(column == itemCoord.x && row == itemCoord.y)
			{
				return item.ItemSize;
			}
			
		}
		
		return Vector2.zero;
	}
	
	/// <summary>
	/// Size of the first item only, the same value Align uses for every cell.
	/// </summary>
	public Vector2 GetItemSize()
	{
		if(list_Items.Count == 0)
			return Vector2.zero;
		
		return list_Items[0].ItemSize;
	}

	/// <summary>
	/// Counts how many columns and rows fit in the container, walking backward from the last item
	/// and adding each newly met width or height plus spacing. Widths 2, gap 1, container width 7:
	/// 2 fits, 2+1+2 = 5 fits, 5+1+2 = 8 does not, so 2.
	/// </summary>
	public Vector2 GetItemsCountInPage()
	{
		if(list_Items.Count == 0)
			return Vector2.zero;

		int itmCountInWidth = 0;
		int itmCountInHeight = 0;

		float prevPosX = float.MaxValue;
		float prevPosY = float.MaxValue;

		float widthLenght = 0;
		float heightLenght = 0;

		for(int i = list_Items.Count-1; i >=  0;i--)
		{
			UIScrollItem item = list_Items[i];
			// A column counts only when its x is lower than every x seen so far, so a column
			// already passed in a later row is not counted again.
			if(item.gameObject.transform.position.x < prevPosX)
			{
				prevPosX = item.gameObject.transform.position.x;
				widthLenght += item.ItemSize.x;
				if(widthLenght <= parentController.rectScrollConteiner.width)
					itmCountInWidth ++;

				widthLenght += parentController.distanceBetweenItems.x;
			}

			// Rows count at each smaller distance from the view's y, so the items of one row,
			// sharing an offset, count once.
			if(Mathf.Abs(this.transform.position.y - item.gameObject.transform.position.y) < prevPosY)
			{
				prevPosY = Mathf.Abs(this.transform.position.y - item.gameObject.transform.position.y);
				heightLenght += item.ItemSize.y;

				if(heightLenght <= parentController.rectScrollConteiner.height)
					itmCountInHeight ++;

				heightLenght += parentController.distanceBetweenItems.y;
			}
			
		}
		
		
		return new Vector2(itmCountInWidth,itmCountInHeight);
	}
	
	
	/// <summary>
	/// Unlike GridSize, neither counter resets per column: it counts how often x and the y offset
	/// each exceed their largest value so far in list order.
	/// </summary>
	private Vector2 GetGridSize()
	{
		if(list_Items.Count == 0)
			return Vector2.zero;
		
		float prevPosX = float.MinValue;
		float prevPosY = float.MinValue;
		
		int columnCount = 0;
		int rowCount = 0;
		
		foreach(UIScrollItem item in list_Items)
		{
			if(item.gameObject.transform.position.x > prevPosX)
			{
				prevPosX = item.gameObject.transform.position.x;
				columnCount ++;
			}
			
			if(Mathf.Abs(this.transform.position.y - item.gameObject.transform.position.y) > prevPosY)
			{
				prevPosY = Mathf.Abs(this.transform.position.y - item.gameObject.transform.position.y);
				rowCount ++;
			}
			
		}
		
		return new Vector2(columnCount,rowCount);
	}

	/// <summary>
	/// Returns the center for _item placed after the current last item and widens ScrollViewSize to
	/// include it; startPos is the top-left corner and rows run downward as y falls.
	/// </summary>
	private Vector2 GetItemPosition(UIScrollItem _item, Vector2 startPos, Vector2 distanceBetweenItems)
	{
		Vector2 prevPos;
		Vector2 prevSize;

		// For the first item, the center lands half its size right of and below startPos.
		if(list_Items.Count == 0)
		{
			prevPos = new Vector2(startPos.x, startPos.y);
			prevSize = new Vector2(_item.ItemSize.x, _item.ItemSize.y);
		}
		else
		{
			prevPos = (Vector2)list_Items[list_Items.Count-1].gameObject.transform.position;
			prevSize = list_Items[list_Items.Count-1].gameObject.GetComponent<UIScrollItem>().ItemSize;

			// Vertical scrolling fills rows left to right and wraps to startPos.x past the
			// container's right edge: last center (1,-1), width 2, gap 1, new width 2 gives
			// 1+1+1+2 = 5, so with a right edge of 4 and start x 0 a height-2 item wraps to
			// (1,-4).
			if(parentController.scrollDirectionType == UIScrollController.UIScrollDirection.vertical)
			{
				if(prevPos.x + prevSize.x/2 + distanceBetweenItems.x + _item.ItemSize.x <= parentController.rectScrollConteiner.center.x + parentController.rectScrollConteiner.width/2)
				{
					prevPos = new Vector2(prevPos.x + prevSize.x/2 + distanceBetweenItems.x, prevPos.y);
					// Zero height keeps the new center on the previous item's row.
					prevSize = new Vector2(_item.ItemSize.x, 0);
				}
				else
				{
					prevPos = new Vector2(startPos.x, prevPos.y - prevSize.y/2 - distanceBetweenItems.y);
					prevSize = new Vector2(_item.ItemSize.x, _item.ItemSize.y);
				}
			}
			else
			{
				// Horizontal scrolling fills columns top to bottom and starts a new column at
				// startPos.y once the item would pass the container's bottom edge.
				if(prevPos.y - prevSize.y/2 - distanceBetweenItems.y - _item.ItemSize.y >= parentController.rectScrollConteiner.center.y - parentController.rectScrollConteiner.height/2)
				{
					prevPos = new Vector2(prevPos.x, prevPos.y - prevSize.y/2 - distanceBetweenItems.y);
					prevSize = new Vector2(0, _item.ItemSize.y);
				}
				else
				{
					prevPos = new Vector2(prevPos.x + prevSize.x/2 + distanceBetweenItems.x, startPos.y);
					prevSize = new Vector2(_item.ItemSize.x, _item.ItemSize.y);
				}
			}

		}
		
		Vector2 size = ScrollViewSize.size;
		Vector2 centerPos = new Vector2(prevPos.x + prevSize.x/2,
		                                prevPos.y - prevSize.y/2);

		// Bounds grow to the new item's right and bottom edges measured from startPos and never
		// shrink: a center 4 right of start with width 2 gives width 5.
		if(size.x < centerPos.x - startPos.x + _item.ItemSize.x/2)
			size.x = centerPos.x - startPos.x + _item.ItemSize.x/2;

		if(size.y < Mathf.Abs(centerPos.y - startPos.y - _item.ItemSize.y/2))
			size.y = Mathf.Abs(centerPos.y - startPos.y - _item.ItemSize.y/2);
		
		// The rect's position stores startPos relative to this view, so moving the view carries
		// the bounds with it.
		ScrollViewSize = new Rect(startPos.x - this.transform.position.x, startPos.y - this.transform.position.y, size.x,size.y);

		return centerPos;
	}
	
	/// <summary>
	/// Draws ScrollViewSize in red in the scene view, as a box hanging downward from its top edge
	/// and offset by the view position.
	/// </summary>
	private void OnDrawGizmos()
	{
		Gizmos.color = new Color(Color.yellow.r, 0, 0, 1);
		
		Gizmos.DrawWireCube(new Vector3(ScrollViewSize.center.x + this.transform.position.x, ScrollViewSize.center.y - ScrollViewSize.height + this.transform.position.y, 0), 
		                    new Vector3(ScrollViewSize.width, -ScrollViewSize.height, 10));
	}
	
	/// <summary>
	/// Looks up the controller on the parent object once; this view must be a child of one.
	/// </summary>
	private void OnInit()
	{
		if(isInit)
			return;
		
		isInit = true;
		parentController = this.transform.parent.gameObject.GetComponent<UIScrollController>();
	}
	
#region CALLBACKS
	void Start()
	{
		OnInit();
	}
	
	void Update()
	{

	}
#endregion
}
