/*
 * Runs a find-the-extra-tooth round. Each round gives most teeth one skin type and a single tooth
 * a different one. Skin types avoid the picks of the last two rounds. The common teeth are
 * rerolled until none looks identical to an earlier one. Tapping a common tooth counts as a wrong
 * answer, and tapping the extra tooth ends the round.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindExtra_General : Games_General
{
	SKIN_TYPE rightSkinType;

	SKIN_TYPE extraSkinType;
	int extraTeethIndex;

	List<SKIN_TYPE> list_prevRightSkinType = new List<SKIN_TYPE>();
	List<SKIN_TYPE> list_prevExtraSkinType = new List<SKIN_TYPE>();
	/// <summary>
	/// With four skin types and two remembered picks, at least two choices remain for the common
	/// type and at least one for the extra type.
	/// </summary>
	int countHistoryMemory = 2;
	

	protected override void SetTeethRndSkin(Teeth_General teeth)
	{
		// The tooth generated when the list holds extraTeethIndex teeth becomes the extra one, so
		// its index is random in 0..count-1.
		if(list_Teeths.Count == extraTeethIndex)
		{
			SetExtraSkinType(teeth);
		}
		else
		{
			SetRightSkinType(teeth);
		}
	}

	bool IsSkinTypeInMemory(SKIN_TYPE type, List<SKIN_TYPE> memoryList)
	{
		for(int i = 0; i < memoryList.Count; i++)
		{
			if(memoryList[i] == type)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Rerolls a variant within rightSkinType until it matches no tooth already in list_Teeths, so
	/// common teeth share a type but differ in look.
	/// </summary>
	void SetRightSkinType(Teeth_General teeth)
	{
		SkinTypeStruct skinType = new SkinTypeStruct();
		bool isDuplicate = false;
		do{
			isDuplicate = false;

			skinType.GenerateRandomSkinType(rightSkinType);

			for(int i = 0; i < list_Teeths.Count; i++)
			{
				SkinTypeStruct skinTeeth = new SkinTypeStruct(list_Teeths[i]);
				isDuplicate = skinTeeth.IsTheSame(skinType);

				if(isDuplicate == true)
					break;
			}
		}while(isDuplicate == true);
		

		skinType.SetTeethType(teeth);
	}

	void SetExtraSkinType(Teeth_General teeth)
	{
		SkinTypeStruct skinType = new SkinTypeStruct();
		skinType.GenerateRandomSkinType(extraSkinType);
		skinType.SetTeethType(teeth);
	}
	
	void GetRightSkinType()
	{
		// не повторяемся дважды в истории
		do{
			// Integer Random.Range excludes the max, so types 1 to 4 are drawn. For example,
			// history [3,1] allows only 2 or 4; picking 2 gives [2,3,1], which is trimmed to
			// [2,3].
			rightSkinType = (SKIN_TYPE)Random.Range(1, 5);
		}while(IsSkinTypeInMemory(rightSkinType, list_prevRightSkinType));
		list_prevRightSkinType.Insert(0, rightSkinType);

		// усекаем список по необходимости
		if(list_prevRightSkinType.Count > countHistoryMemory)
			list_prevRightSkinType.RemoveAt(list_prevRightSkinType.Count - 1);
	}

	void GetExtraSkinType()
	{
		// This also excludes rightSkinType, which is why GenerateTeeth picks the common type
		// first.
		do{
			extraSkinType = (SKIN_TYPE)Random.Range(1, 5);
		}while(IsSkinTypeInMemory(extraSkinType, list_prevExtraSkinType) || (extraSkinType == rightSkinType));
		list_prevExtraSkinType.Insert(0, extraSkinType);

		// усекаем список по необходимости
		if(list_prevExtraSkinType.Count > countHistoryMemory)
			list_prevExtraSkinType.RemoveAt(list_prevExtraSkinType.Count - 1);
	}

	protected override void GenerateTeeth(int count)
	{
		GetRightSkinType();
		GetExtraSkinType();
		
		base.GenerateTeeth(count);
	}


	protected override int GetTeethCount()
	{
		int count = 3;

		switch(levelDifficult)
		{
		case LEVEL_DIFFICULT_TYPE.easy:
			count = 3;
			break;
		case LEVEL_DIFFICULT_TYPE.medium:
			count = 4;
			break;
		default:
			count = 5;
			break;
		}

		// A new extra index is drawn with every count, so each round places the extra tooth
		// afresh.
		extraTeethIndex = Random.Range(0, count);

		return count;
	}
	

	protected override void TeethStartPosComplete()
	{
		AddTeethToWatch();
	}

	protected override void OnTouchDown()
	{
		if(script_TouchableObjectController.List_touched_objects.Count == 0)
			return;

		Teeth_General teeth = (Teeth_General)script_TouchableObjectController.List_touched_objects[0].SelfComponent;

		SkinTypeStruct skinTeeth = new SkinTypeStruct(teeth);

		// A common tooth is a wrong tap. After more than MAX_WRONG_ANSWER_CONSECUTIVE_COUNT wrong
		// taps in a row the tooth turns agly instead of sad.
		if(skinTeeth.SkinType == rightSkinType)
		{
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
		wrongAnswerConsecutiveCount = 0;

		// On the right tap, watching stops and the tooth leaves list_Teeths. It fades through
		// FindExtra_TeethHide over a 2 s delay plus 1 s, and MoveAway follows 4 s after the tap.
		script_TouchableObjectController.RemoveAllWatchObject();

		teeth.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy;
		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BELL);
				
		list_Teeths.Remove(teeth);
		script_TouchableObjectController.RemoveWatchObject(teeth.gameObject);

		FindExtra_TeethHide teethHide = teeth.gameObject.AddComponent<FindExtra_TeethHide>();
		teethHide.HideStart(teeth.script_Teeth_Action.selfAnim);

		Invoke("MoveAway", 4);
	}
}
