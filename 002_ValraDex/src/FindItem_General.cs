/*
 * Runs a matching round. Each tooth gets one picture from flowers, fruits or vegetables, and the
 * items get the same pictures. The player drags an item onto a tooth. A wrong tooth sends the item
 * back and counts a miss, no tooth just sends it back, and a match lets the tooth eat the item.
 * While an item is dragged, the tooth under it opens or closes its mouth.
 */
using UnityEngine;

public class FindItem_General : Games_General
{
	protected override void SetTeethRndSkin(Teeth_General teeth)
	{
		Teeth_Skin_Flowers.FLOWERS_TYPE rightFlowers = Teeth_Skin_Flowers.FLOWERS_TYPE.none;
		Teeth_Skin_Fruits.FRUITS_TYPE rightFruits = Teeth_Skin_Fruits.FRUITS_TYPE.none;
		Teeth_Skin_Vegetables.VEGETABLES_TYPE rightVegetables = Teeth_Skin_Vegetables.VEGETABLES_TYPE.none;
		
		bool isPictureTaken = false;
		do{
			isPictureTaken = false;
			
			rightFlowers = Teeth_Skin_Flowers.FLOWERS_TYPE.none;
			rightFruits = Teeth_Skin_Fruits.FRUITS_TYPE.none;
			rightVegetables = Teeth_Skin_Vegetables.VEGETABLES_TYPE.none;
			
			// The integer overload yields 0 to 98, so each category gets 33 of the 99 values. The
			// chosen category gets a value from 1 to 4, and the other two stay none.
			float rnd = Random.Range(0, 99);
			if(rnd < 33)
			{
				rightFlowers = (Teeth_Skin_Flowers.FLOWERS_TYPE)Random.Range(1, 5);
			}
			else if(rnd < 66)
			{
				rightFruits = (Teeth_Skin_Fruits.FRUITS_TYPE)Random.Range(1, 5);
			}
			else
			{
				rightVegetables = (Teeth_Skin_Vegetables.VEGETABLES_TYPE)Random.Range(1, 5);
			}

		// Rerolls while an earlier tooth already shows the same picture, so no two teeth share
		// one; none never counts as a match.
		for(int i = 0; i < list_Teeths.Count; i++)
		{
			if
			(
			(((list_Teeths[i].script_Teeth_Skin.CurrentFlowers != Teeth_Skin_Flowers.FLOWERS_TYPE.none) && (list_Teeths[i].script_Teeth_Skin.CurrentFlowers == rightFlowers))
			 || ((list_Teeths[i].script_Teeth_Skin.CurrentFruits != Teeth_Skin_Fruits.FRUITS_TYPE.none) && (list_Teeths[i].script_Teeth_Skin.CurrentFruits == rightFruits))
			 || ((list_Teeths[i].script_Teeth_Skin.CurrentVegetable != Teeth_Skin_Vegetables.VEGETABLES_TYPE.none) && (list_Teeths[i].script_Teeth_Skin.CurrentVegetable == rightVegetables))
				)
			)
			{
				isPictureTaken = true;
				break;
			}
		}
		
		}while(isPictureTaken == true);

		if(rightFlowers != Teeth_Skin_Flowers.FLOWERS_TYPE.none)
			teeth.script_Teeth_Skin.CurrentFlowers = rightFlowers;
		else if(rightFruits != Teeth_Skin_Fruits.FRUITS_TYPE.none)
			teeth.script_Teeth_Skin.CurrentFruits = rightFruits;		
		else if(rightVegetables != Teeth_Skin_Vegetables.VEGETABLES_TYPE.none)
			teeth.script_Teeth_Skin.CurrentVegetable = rightVegetables;
	}

	// фоновые зубы нафрашены, теперь инициализируем целевые объекты
	protected override void SetItemRndSkin()
	{
		// Item i copies tooth i's picture, so the two lists are paired by index and list_Items
		// must not be longer than list_Teeths.
		for(int i = 0; i < list_Items.Count; i ++)
		{
			((FindItem_Item)list_Items[i]).SetType(list_Teeths[i].script_Teeth_Skin.CurrentFlowers, list_Teeths[i].script_Teeth_Skin.CurrentFruits, list_Teeths[i].script_Teeth_Skin.CurrentVegetable);
		}
	
		AddTeethToWatch();
	}
	
	protected override void OnTouchDown()
	{
		CheckTeathTouchDown();
		base.OnTouchUp();
	}

	protected override void OnTouchUp()
	{
		if(script_TouchableObjectController.List_untouched_objects.Count == 0)
			return;

		FindItem_Item item = (FindItem_Item)script_TouchableObjectController.List_untouched_objects[0].SelfComponent;
		
		Teeth_General teeth = CheckTeethPosition(new Vector2(item.transform.position.x, item.transform.position.y));

		// A wrong drop returns the item to ShowPos and counts a miss. After more than
		// MAX_WRONG_ANSWER_CONSECUTIVE_COUNT misses in a row the tooth turns agly.
		if(teeth != null && item.CheckItem(teeth.script_Teeth_Skin) == false)
		{
			item.transform.position = item.ShowPos;
			wrongAnswerTotalCount ++;
			wrongAnswerConsecutiveCount ++;
			if(wrongAnswerConsecutiveCount > MAX_WRONG_ANSWER_CONSECUTIVE_COUNT)
			{
				teeth.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.agly;
			}
			else
			{
				teeth.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.sad;
			}
			
			return;
		}
		else if(teeth == null)
		{
			item.transform.position = item.ShowPos;
			return;
		}
		
		wrongAnswerConsecutiveCount = 0;
		
		teeth.script_Teeth_Action.EatItem(item.gameObject);
		RemoveItem(item);
	}

	protected override void MoveAway()
	{
		RemoveTeethFromWatch();
		base.MoveAway();
	}

	protected override void OnMoveObject()
	{
		if(script_TouchableObjectController.List_moving_objects.Count == 0)
			return;
		
		FindItem_Item item = (FindItem_Item)script_TouchableObjectController.List_moving_objects[0].SelfComponent;
			
		Teeth_General teeth = CheckTeethPosition(new Vector2(item.transform.position.x, item.transform.position.y));

		// The tooth found is null when no tooth is under the item, and it is passed on as is.
		MouthOpenClose(teeth);
	}
}
