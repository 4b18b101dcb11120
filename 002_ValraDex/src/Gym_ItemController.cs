/*
 * Shows gym items by type and passes each hide to the matching scene callback; hides of microbe
 * and waterpan items are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gym_ItemController : MonoBehaviour
{
	public delegate void actionItemController();

	public actionItemController OnItemControllerHammerHide;
	public actionItemController OnItemControllerBottleHide;
	public actionItemController OnItemControllerLeafHide;
	
	public List<Gym_Item> list_Items;

	void OnItemShowComplete(Gym_Item item)
	{
		if(item.selfItemType == Gym_Item.ITEMS_TYPE.hammer || item.selfItemType == Gym_Item.ITEMS_TYPE.leaf)
		{
			// Only the hammer and leaf become touchable, once their show tween ends, and touches
			// are tested against their mesh.
			Games_General.instance.script_TouchableObjectController.AddWatchObject(item.gameObject, item, touchType.touchTestBy_mesh, true);
		}
	}
	
	void OnItemHideComplete(Gym_Item item)
	{
		switch(item.selfItemType)
		{
			case Gym_Item.ITEMS_TYPE.hammer:
				OnItemControllerHammerHide();
				break;
			case Gym_Item.ITEMS_TYPE.bottle:
				OnItemControllerBottleHide();
				break;
			case Gym_Item.ITEMS_TYPE.leaf:
				OnItemControllerLeafHide();
				break;
		}
	}

	/// <summary>
	/// Returns the first item of the type, or null if there is none.
	/// </summary>
	public Gym_Item GetItem(Gym_Item.ITEMS_TYPE type)
	{
		foreach(Gym_Item item in list_Items)
		{
			if(item.selfItemType == type)
			{
				return item;
			}
		}

		return null;
	}

	public void ShowItem(Gym_Item.ITEMS_TYPE type)
	{
		foreach(Gym_Item item in list_Items)
		{
			if(item.selfItemType == type)
			{
				// Callbacks are set on every item of the type before Show, so completion reaches
				// this controller.
				item.OnItemShowComplete = OnItemShowComplete;
				item.OnItemHideComplete = OnItemHideComplete;
				item.Show();
			}
		}
	}
}
