/*
 * Runs a round in which each tooth wears a different suit with one part missing, and the player
 * drags each loose part onto the tooth whose suit it belongs to. GenerateTeeth picks this round's
 * missing part, never the same as last round's. SetTeethRndSkin gives each tooth a suit no other
 * tooth has. GenerateTeethPos hides up to maxItemHideCount matching parts per tooth and records
 * their prefabs. CreateItems instantiates, sizes and registers those prefabs, and OnTouchUp either
 * shows the part on a matching tooth or sends the item back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Suits_General : Games_General
{
	public Suits_Item[] prefab_ItemsArr;

	private Teeth_Skin_Suits.SUITS_PART leftSuitPart;
	private Teeth_Skin_Suits.SUITS_PART prevLeftSuitPart;

	List<Suits_Item> list_HiddenPartPrefabs;

	private int maxItemHideCount = 1;

	protected override void SetTeethRndSkin (Teeth_General teeth) {
		Teeth_Skin_Suits.SUITS_TYPE rndSuit = Teeth_Skin_Suits.SUITS_TYPE.none;
		
		bool isSuitTaken = false;

		do {
			isSuitTaken = false;
			// The int overload draws a suit from 1 to 8. Teeth still at none are skipped when
			// checking for clashes.
			rndSuit = (Teeth_Skin_Suits.SUITS_TYPE)UnityEngine.Random.Range(1, 9);

			for (int i = 0; i < list_Teeths.Count; i++) {
				if (list_Teeths[i].script_Teeth_Skin.CurrentSuit != Teeth_Skin_Suits.SUITS_TYPE.none && list_Teeths[i].script_Teeth_Skin.CurrentSuit == rndSuit) {
					isSuitTaken = true;
					break;
				}
			}
		} while (isSuitTaken);

		teeth.script_Teeth_Skin.CurrentSuit = rndSuit;
	}

	protected override List<Vector3> GetTeethStartShowPos ()
	{
		List<Vector3> teeth_pos = base.GetTeethStartShowPos();

		for (int i = 0; i < teeth_pos.Count; i++) {
			teeth_pos[i] = new Vector3(teeth_pos[i].x, -90, teeth_pos[i].z);
		}
		return teeth_pos;
	}

	protected override void GenerateTeethPos ()
	{
		base.GenerateTeethPos();

		list_HiddenPartPrefabs = new List<Suits_Item>();

		for (int i = 0; i < list_Teeths.Count; i++) {
			List<Suits_Item> teeth_prefabs = new List<Suits_Item>();
			for (int j = 0; j < prefab_ItemsArr.Length; j++) {
				// Candidates are prefabs of this round's part and this tooth's suit; null slots in
				// the array are skipped.
				if (prefab_ItemsArr[j] == null)
					continue;
				if (prefab_ItemsArr[j].currentPart != leftSuitPart)
					continue ;
				if (prefab_ItemsArr[j].currentType != list_Teeths[i].script_Teeth_Skin.CurrentSuit)
					continue;
				teeth_prefabs.Add(prefab_ItemsArr[j]);
			}

			for (int k = 0; k < maxItemHideCount; k++) {
				int rndHideIndex = UnityEngine.Random.Range(0, teeth_prefabs.Count);
				Suits_Item itemPrefabHide = teeth_prefabs[rndHideIndex];

				// The chosen part's bones are hidden on the tooth and its prefab is remembered.
				// Removing it from the candidates keeps one part from being hidden twice.
				list_Teeths[i].script_Teeth_Skin.ShowSuitPart(itemPrefabHide.boneStringArr, false);

				// Cowboy and mexican accessories also hide the whole accessory part, and OnTouchUp
				// shows it again when the item is placed.
				if (itemPrefabHide.currentPart == Teeth_Skin_Suits.SUITS_PART.accesory) {
					if (itemPrefabHide.currentType == Teeth_Skin_Suits.SUITS_TYPE.cowboy || itemPrefabHide.currentType == Teeth_Skin_Suits.SUITS_TYPE.mexican) {
						list_Teeths[i].script_Teeth_Skin.ShowSuitPart(Teeth_Skin_Suits.SUITS_PART.accesory, false);
					}
				}

				list_HiddenPartPrefabs.Add(itemPrefabHide);

				teeth_prefabs.RemoveAt(rndHideIndex);

				if (teeth_prefabs.Count == 0)
					break;
			}
		}
	}

	protected override void GenerateTeeth (int count) {
		do {
			// The int overload draws a part from 1 to 3. On the first round prevLeftSuitPart holds
			// its default value 0, so any draw is accepted.
			leftSuitPart = (Teeth_Skin_Suits.SUITS_PART)UnityEngine.Random.Range(1, 4);
		} while (leftSuitPart == prevLeftSuitPart);
		prevLeftSuitPart = leftSuitPart;

		base.GenerateTeeth(count);
		AddTeethToWatch();
	}

	protected override void CreateItems ()
	{
		// Each slot is an equal share of the screen width, and its height is half the screen
		// height plus the first tooth's y; both sides lose two offsets, and the height is capped
		// at 200. With a 1200-wide screen, 3 teeth and an x offset of 20, the width is 400 - 40 =
		// 360.
		Vector2 itemSize = new Vector2(
			UsefulFeatures.CameraSize.x / list_Teeths.Count - CUR_OFFSET.x * 2, 
			UsefulFeatures.CameraSize.y / 2 + list_Teeths[0].transform.position.y - CUR_OFFSET.y * 2
		);

		itemSize.y = itemSize.y > 200 ? 200 : itemSize.y;

		for (int i = 0; i < list_HiddenPartPrefabs.Count; i++) {
			Games_GeneralItem item = Instantiate(list_HiddenPartPrefabs[i]);
			SetItemSize((Suits_Item)item, itemSize);
			list_Items.Add(item);
			script_TouchableObjectController.AddWatchObject(item.gameObject, item, true);
		}
	}

	void SetItemSize (Suits_Item item, Vector2 rectSize) {
		// Each ratio is the item's rect size over the slot size; a ratio above 1 means that side
		// is too big.
		float xSize = Mathf.Abs( item.script_objectSizeGetter.ObjectRect.width / rectSize.x);
		float ySize = Mathf.Abs( item.script_objectSizeGetter.ObjectRect.height / rectSize.y);

		if (item.transform.localScale.x / xSize > 1) {
			xSize = item.transform.localScale.x;
		}

		if (item.transform.localScale.y / ySize > 1) {
			ySize = item.transform.localScale.y;
		}

		// Dividing by the larger ratio keeps the aspect and fits both sides. For example, a 300x100
		// item in a 150x200 slot gives ratios 2 and 0.5. The 0.5 is replaced by the current scale
		// (1 at start), so the divisor is 2 and the item becomes 150x50.
		float sizeValue = xSize > ySize ? xSize : ySize;

		item.transform.localScale = new Vector3(item.transform.localScale.x / sizeValue, item.transform.localScale.y / sizeValue, item.transform.localScale.z);
	}

	protected override void OnTouchDown ()
	{
		CheckTeathTouchDown();
	}

	protected override void OnTouchUp ()
	{
		if (script_TouchableObjectController.List_untouched_objects.Count == 0)
			return;
		
		Suits_Item item = (Suits_Item)script_TouchableObjectController.List_untouched_objects[0].SelfComponent;

		// Only the first released item is handled; its x and y are tested against the teeth.
		Teeth_General teeth = CheckTeethPosition(new Vector2(item.transform.position.x, item.transform.position.y));

		//CHECK CAN WE PUT ITEM
		if (teeth != null && item.currentType != teeth.script_Teeth_Skin.CurrentSuit) {
			// Dropped on a tooth with another suit, the item goes back and counts as a mistake.
			// More than MAX_WRONG_ANSWER_CONSECUTIVE_COUNT mistakes in a row turns the tooth to
			// agly instead of sad.
			item.transform.position = item.ShowPos;

			wrongAnswerTotalCount++;
			wrongAnswerConsecutiveCount++;

			if (wrongAnswerConsecutiveCount > MAX_WRONG_ANSWER_CONSECUTIVE_COUNT)
			{
				teeth.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.agly;
			}
			else
			{
				teeth.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.sad;
			}

			return ;
		}

		// A drop on empty space only returns the item and counts no mistake.
		if (teeth == null) {
			item.transform.position = item.ShowPos;
			return ;
		}

		// A correct drop resets the streak, shows the part's bones again, then removes and
		// destroys the item.
		wrongAnswerConsecutiveCount = 0;

		teeth.script_Teeth_Skin.ShowSuitPart(item.boneStringArr, true);
		if (item.currentPart == Teeth_Skin_Suits.SUITS_PART.accesory) {
			if (item.currentType == Teeth_Skin_Suits.SUITS_TYPE.cowboy || item.currentType == Teeth_Skin_Suits.SUITS_TYPE.mexican) {
				teeth.script_Teeth_Skin.ShowSuitPart(Teeth_Skin_Suits.SUITS_PART.accesory, true);
			}
		}

		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BELL);

		teeth.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy;
		RemoveItem(item);
		Destroy(item.gameObject);
	}

	protected override void OnMoveObject ()
	{
		if (script_TouchableObjectController.List_moving_objects.Count == 0)
			return;

		Suits_Item item = (Suits_Item)script_TouchableObjectController.List_moving_objects[0].SelfComponent;
		Teeth_General teeth = CheckTeethPosition(new Vector2(item.transform.position.x, item.transform.position.y));

		// Passes the tooth under the dragged item, or null, to MouthOpenClose.
		MouthOpenClose(teeth);
	}
}
