/*
 * Runs the beach round for a single tooth: the tooth's parts fall off, and then the player drags
 * each part item back to its place on the tooth. GenerateTeeth sets up the tooth and its part
 * type. Half a second after the tooth reaches its start position, FallPartsItem drops each active
 * part bone and builds one Beach_Parts item for it. When every bone has landed the tooth plays its
 * shy animation, and the animation's triggers bring the items on screen as draggable objects.
 * OnTouchUp checks each drop against the part's place and counts wrong answers; when no items
 * remain, the tooth leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class Beach_General : Games_General 
{
	/// <summary>
	/// Part bones still falling; FallPartsItem fills this list and it empties by one as each bone
	/// lands.
	/// </summary>
	List<SmoothMoves.AnimationBone> list_BonePart;
	
	/// <summary>
	/// Called by each FallDownObject when its bone lands: the bone is made fully transparent and
	/// its rotation from the fall is reset. Only when the last bone has landed does the tooth turn
	/// shy.
	/// </summary>
	void OnFallDownObjectWithParam(FallDownObject fallenObject)
	{
		for (int i = 0; i< list_BonePart.Count;++i)
		{
			if (list_BonePart[i].gameObject != fallenObject.gameObject)
			{
				continue;
			}
			list_Teeths[0].script_Teeth_Skin.selfAnim.SetBoneColor(list_BonePart[i].boneName,new Color(1,1,1,0),1);
			list_BonePart[i].boneTransform.eulerAngles = Vector2.zero;
			list_BonePart.RemoveAt(i);
			break;
		}

		if (list_BonePart.Count  > 0)
		{
			return;
		}

		list_Teeths[0].script_Teeth_Skin.selfAnim.Play("BeachShy");
		list_Teeths[0].script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.shy;
	}

	/// <summary>
	/// shy_start does nothing here. Both shy_stop and none reach the loop, but only shy_stop also
	/// calls AddTeethToWatch.
	/// </summary>
	void OnTeethAction (Beach_TeethSkin.ACTION_TYPE actionType)
	{
		if (actionType == Beach_TeethSkin.ACTION_TYPE.shy_start)
		{
			return;
		}
		else if (actionType == Beach_TeethSkin.ACTION_TYPE.shy_stop)
		{
			AddTeethToWatch();
		}

		for (int i = 0; i < list_Items.Count;++i)
		{
			// Each item is registered for dragging and slides in, with item i starting 0.25 s
			// after item i-1.
			script_TouchableObjectController.AddWatchObject(list_Items[i].gameObject,list_Items[i],true);

			list_Items[i].Show(1,i * 0.25f,true);

			// Item i is paired with bone i+1, and that bone is moved back to its correct local
			// position. It stays transparent there until the matching item is dropped on it.
			SmoothMoves.AnimationBone boneToBack = Teeth_Skin_BeachSkin.GetBonePart(list_Teeths[0].script_Teeth_Skin.selfAnim,i + 1);
			boneToBack.boneTransform.localPosition = Teeth_Skin_BeachSkin.GetPartTypePos(((Beach_Parts)list_Items[i]).TeethType,
			                                                                             ((Beach_Parts)list_Items[i]).PartType,
			                                                                             ((Beach_Parts)list_Items[i]).PartId);

		}
	}

	/// <summary>
	/// Lays the items out in two columns beside the tooth, one slot per item, then hands the slots
	/// out in random order.
	/// </summary>
	void GenerateItemPos()
	{
		List<Vector3> list_PossiblePositions = new List<Vector3>();
		
		// Rows take equal shares of the view height. For example, 4 items and a height of 768 give
		// 2 rows 384 apart, centred at y 192 and y -192.
		float spaceBetweenItems = UsefulFeatures.CameraSize.y / (list_Items.Count / 2);
		// This is half the width of each side margin the tooth leaves, so each column sits in the
		// middle of its margin. For example, a view width of 1024 and a tooth width of 512 put the
		// columns at x -384 and x 384.
		float xpos = (UsefulFeatures.CameraSize.x - list_Teeths[0].script_Teeth_Skin.selfAnim.mRenderer.bounds.size.x) / 4;

		for (int i =0;i < list_Items.Count;++i)
		{
			int row = i / 2;

			// Even indexes fill the left column and odd indexes the right, two items per row.
			Vector3 pos = new Vector3( i % 2 == 0 ? - UsefulFeatures.CameraSize.x/2 + xpos : UsefulFeatures.CameraSize.x / 2 - xpos,
			                           UsefulFeatures.CameraSize.y / 2 - spaceBetweenItems / 2 - spaceBetweenItems * row,
			                           -2);


			list_PossiblePositions.Add(pos);
		}

		for (int i =0;i<list_Items.Count;++i)
		{
			// Slots are drawn without replacement, so each item gets a different slot.
			int index = Random.Range(0,list_PossiblePositions.Count);
			list_Items[i].ShowPos = list_PossiblePositions[index];
			// HidePos keeps the same height but lies just outside the view edge on the item's own
			// side, so the item slides in from that side.
			list_Items[i].HidePos = new Vector3(list_Items[i].ShowPos.x < 0 ? - UsefulFeatures.CameraSize.x/2 - list_Items[i].selfSprite.size.x/2 :
			                        UsefulFeatures.CameraSize.x/2 + list_Items[i].selfSprite.size.x/2, list_Items[i].ShowPos.y,list_Items[i].ShowPos.z);
			list_PossiblePositions.RemoveAt(index);
		}
	}

	void FallPartsItem()
	{
		list_BonePart = new List<SmoothMoves.AnimationBone>();

		SmoothMoves.BoneAnimation teethAnim = list_Teeths[0].script_Teeth_Skin.selfAnim;
  	        AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BUCKET);

		// Checks bone parts 1 to 8 and skips inactive ones, so one item is made per active bone.
		for (int i = 1; i <= 8; ++i)
		{
			SmoothMoves.AnimationBone bonePart = Teeth_Skin_BeachSkin.GetBonePart(teethAnim,i);

			if (bonePart.active == false)
			{
				continue;
			}

			list_BonePart.Add(bonePart);

			FallDownObject script_Fall = bonePart.gameObject.AddComponent<FallDownObject>();
			script_Fall.IsRotate = true;
			script_Fall.MoveEaseType = iTween.EaseType.easeInBack;
			script_Fall.OnFallDownObjectWithParam = OnFallDownObjectWithParam;
			script_Fall.FallDown(new Vector3(bonePart.boneTransform.position.x,
			                                 -UsefulFeatures.CameraSize.y + teethAnim.mRenderer.bounds.size.y / 4,
			                                 bonePart.boneTransform.position.y));

			// Each item is created from the prefab, scaled like the tooth and textured for its
			// part, then added to list_Items for GenerateItemPos to lay out.
			Beach_Parts part = Instantiate(prefab_Item) as Beach_Parts;
			part.SetScale(teethAnim.transform.localScale);
			part.SetItemPart(list_Teeths[0].script_Teeth_Skin,list_Teeths[0].script_Teeth_Skin.CurrentBeachPart,i);

			list_Items.Add(part);
		}

		GenerateItemPos();
	}

	protected override void OnTeethTouchActions (Teeth_General teeth, TouchPhase touchPhase)
	{
		Debug.Log(teeth.script_Teeth_Skin.CurrentEmotion);
	}

	protected override int GetTeethCount()
	{
		return 1;
	}

	protected override void GenerateTeeth (int count)
	{
		base.GenerateTeeth(count);

		// Incisors get sex type 1; every other tooth type gets 0.
		list_Teeths[0].script_Teeth_Skin.CurrentSex = (Teeth_Skin_Sex.SEX_TYPE)(list_Teeths[0].script_Teeth_Skin.CurrentTeeth != Teeth_Skin_Teeth.TEETH_TYPE.incisor ?  0 : 1);
		list_Teeths[0].script_Teeth_Skin.CurrentBeachNaked = Teeth_Skin_BeachSkin.NAKED_TYPE.naked;

		Beach_TeethSkin teethSkin = list_Teeths[0].gameObject.AddComponent<Beach_TeethSkin>();
		teethSkin.OnTeethAction = OnTeethAction;
		teethSkin.OnInit(list_Teeths[0].script_Teeth_Skin.selfAnim);

		// This starting value is always overwritten: a level difficulty below 2 gives four parts,
		// and anything else gives six.
		Teeth_Skin_BeachSkin.PART_TYPE partType = Teeth_Skin_BeachSkin.PART_TYPE.eight;
		if (levelDifficult < 2)
		{
			partType = Teeth_Skin_BeachSkin.PART_TYPE.four;
		}
		else
		{
			partType = Teeth_Skin_BeachSkin.PART_TYPE.six;
		}
		list_Teeths[0].script_Teeth_Skin.CurrentBeachPart = partType;
	}

	protected override List<Vector3> GetTeethStartShowPos ()
	{
		List<Vector3> showPositions = base.GetTeethStartShowPos();

		for (int i = 0; i < showPositions.Count;++i)
		{
			showPositions[i] = new Vector3(showPositions[i].x,-300,showPositions[i].z);
		}

		return showPositions;
	}

	protected override void TeethStartPosComplete ()
	{
		Invoke("FallPartsItem",0.5f);
	}


	protected override void OnTouchDown()
	{
		CheckTeathTouchDown();

		if (script_TouchableObjectController.List_moving_objects.Count == 0)
		{
			return;
		}

		// The first moving object is taken as the dragged part. Help blinking on its bone starts
		// only once the total wrong count has passed MAX_WRONG_ANSWER_TOTAL_COUNT.
		Beach_Parts script_Curr = (Beach_Parts)script_TouchableObjectController.List_moving_objects[0].SelfComponent;

		if (wrongAnswerTotalCount > MAX_WRONG_ANSWER_TOTAL_COUNT)
		{
			script_Curr.StartHelp();
		}
	}

	protected override void OnTouchUp()
	{
		if (script_TouchableObjectController.List_untouched_objects.Count == 0)
		{
			return;
		}

		Beach_Parts script_Curr = (Beach_Parts)script_TouchableObjectController.List_untouched_objects[0].SelfComponent;

		// The part's place is stored relative to the tooth, so it is scaled and offset by the
		// tooth's transform. For example, place (10,20), scale 0.5 and a tooth at (100,-50) give
		// (105,-40).
		Vector2 rightPos = Teeth_Skin_BeachSkin.GetPartTypePos(script_Curr.TeethType,
		                                                       script_Curr.PartType,
		                                                       script_Curr.PartId);
		rightPos = new Vector2(rightPos.x*list_Teeths[0].transform.localScale.x + list_Teeths[0].transform.position.x,
		                       rightPos.y*list_Teeths[0].transform.localScale.y + list_Teeths[0].transform.position.y);

		// Help blinking stops on every drop, right or wrong.
		script_Curr.StopHelp();

		float dist = Vector2.Distance(rightPos,script_Curr.transform.position) ;
		// A drop more than 40 units from the place is wrong: the item snaps back to its ShowPos
		// and the tooth turns sad, or agly once the consecutive count exceeds
		// MAX_WRONG_ANSWER_CONSECUTIVE_COUNT.
		if (dist > 40)
		{
			wrongAnswerConsecutiveCount ++;
			wrongAnswerTotalCount ++;
			script_Curr.transform.position = script_Curr.ShowPos;

			if (wrongAnswerConsecutiveCount > MAX_WRONG_ANSWER_CONSECUTIVE_COUNT)
			{
				list_Teeths[0].script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.agly;
			}
			else
			{
				list_Teeths[0].script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.sad;
			}
		}
		else
		{
			SmoothMoves.AnimationBone bone = Teeth_Skin_BeachSkin.GetBonePart(list_Teeths[0].script_Teeth_Skin.selfAnim,
			                                                                  script_Curr.PartId);
			// A right drop makes the part bone fully opaque again. The item is then destroyed and
			// the consecutive count is reset, while the total count is kept.
			list_Teeths[0].script_Teeth_Skin.selfAnim.SetBoneColor(bone.boneName,new Color(1,1,1,1),1);

			list_Teeths[0].script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy;
		        AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BELL);
			

			list_Items.Remove(script_Curr);
			Destroy(script_Curr.gameObject);
			wrongAnswerConsecutiveCount = 0;

			// After the last part, the tooth is removed from the touch controller's watch list and
			// MoveAway runs 2 s later.
			if (list_Items.Count == 0)
			{
				script_TouchableObjectController.RemoveWatchObject(list_Teeths[0].gameObject);
				Invoke ("MoveAway",2);
			}
		}
	}
}
