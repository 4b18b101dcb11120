/*
 * Runs a pairs memory round. StartGame picks a house count from the difficulty level, and
 * GenerateHouse builds two houses per distinct skin, registers them for touch and drops them into
 * shuffled slots. Every house reports its animation milestones back through OnHouseAction. Once
 * all houses have landed they are previewed open and then closed. After that, taps in OnTouchUp
 * open houses and the open callback compares each pair. When every pair is matched the houses are
 * hidden, and once the last one is destroyed OnRoundComplete is invoked. IsWait on the touch
 * controller is raised while a preview or an open pair is pending and cleared when the board
 * settles.
 */
using UnityEngine;
using System.Collections.Generic;

public class Memory_General : Games_General
{
	public Memory_House prefab_House;
	public GameObject roadGO;
	
	List<Memory_House> list_House = new List<Memory_House>();
	
	/// <summary>
	/// Counts houses already matched; compared against the list size to detect a finished board.
	/// </summary>
	private int GetSuccesCount ()
	{
		int result = 0;
		
		for (int i = 0; i < list_House.Count; i++) {
			if (list_House [i].IsSuccess) {
				result++;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Counts houses that are flipped face-up but not yet matched, which is the pair currently
	/// being tried.
	/// </summary>
	private int GetOpenHouseCount ()
	{
		int result = 0;
		
		for (int i = 0; i < list_House.Count; i++) {
			
			if (list_House [i].IsSuccess) {
				continue;
			}

			if (!list_House [i].IsFlip) {
				continue;
			}
			
			result++;
		}
		
		return result;
	}
	
	/// <summary>
	/// Central callback for every house event: show, open, close and hide. Any action other than
	/// close, show or hide falls through to the pair-matching logic below, so that part runs only
	/// for open.
	/// </summary>
	private void OnHouseAction (Memory_House self, Memory_House.ACTION_TYPE action)
	{
		if (action == Memory_House.ACTION_TYPE.close) {
			// Clears the wait flag only once every unmatched house has finished closing, both
			// after the preview and after a wrong pair.
			if (this.GetOpenHouseCount () == 0) {
				script_TouchableObjectController.IsWait = false;
			}
			
			return;
		}
		
		if (action == Memory_House.ACTION_TYPE.show) {
			// Waits until every house has finished its drop-in before starting the preview.
			for (int i = 0; i < list_House.Count; i++) {
				if(!list_House[i].IsShow)
				{
					return;
				}
			}
			
			for (int i = 0; i < list_House.Count; i++) {
				// Preview: each house opens after 0.5 s and closes after 2 s.
				list_House[i].Open(0.5f);
				list_House[i].Close(2);			
			}
			
			return;
		}
		
		// Removes, destroys and unwatches a hidden house. The round ends 0.5 s after the last one
		// goes.
		if (action == Memory_House.ACTION_TYPE.hide) {
			list_House.Remove(self);
			
			Destroy(self.gameObject);
			script_TouchableObjectController.RemoveWatchObject(self.spriteHouse.gameObject);
			
			if(this.list_House.Count == 0)
			{
				this.Invoke("OnRoundComplete", 0.5f);
			}
			
			return;
		}
		
		// During the preview every house has IsFlip set, so this count equals the list size and no
		// pairing is attempted.
		if (GetOpenHouseCount () == list_House.Count) {
			return;
		}
		
		if (self.IsSuccess) {
			return;
		}
		
		// Looks for the first other face-up, unmatched house whose flip has finished; break means
		// only that one is compared with self.
		for (int i = 0; i < list_House.Count; i++) {
			if (list_House [i].IsSuccess) {
				continue;
			}
			
			if (list_House [i] == self) {
				continue;
			}

			if (!list_House [i].IsFlip) {
				continue;
			}
			
			if (list_House [i].IsAnimationFlipPlay) {
				continue;
			}
			
			
			if (list_House [i].SkinInfo.iSubSkin == self.SkinInfo.iSubSkin && list_House [i].SkinInfo.skinType == self.SkinInfo.skinType) {
				list_House [i].IsSuccess = true;
				self.IsSuccess = true;
				
				script_TouchableObjectController.IsWait = false;
			}
			else
			{
				// A mismatch counts as a wrong answer, turns both faces sad and flips both back
				// after 1 s.
				wrongAnswerConsecutiveCount++;
				wrongAnswerTotalCount++;
			
				list_House [i].Script_Teeth_General.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.sad;
				self.Script_Teeth_General.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.sad;
			
				list_House [i].Close(1);		
				self.Close(1);		
			}
			
			break;
		}
		
		// When every house is matched they shrink away staggered, e.g. four houses start at 2.0,
		// 2.1, 2.2 and 2.3 s.
		if (GetSuccesCount () == list_House.Count) {
			for (int i = 0; i < list_House.Count; i++) {
				list_House [i].Hide(2 + i * 0.1f);
			}
		}
	}

	/// <summary>
	/// Fixed layouts for 4, 6, 8, 10 or 12 houses. Each set has an upper row with z from -1.1 and a
	/// lower row with z from -5.1, with the road at z -2 between them. Larger boards use a smaller
	/// house scale (0.65, 0.5, 0.45, 0.35).
	/// </summary>
	void SetHousePosition()
	{
		List<Vector3> listPos = new List<Vector3>();
		
		float scaleHome = 0.65f;
		
		if(list_House.Count == 4)
		{
			listPos.Add(new Vector3(-189f, 151f, -1.1f));
			listPos.Add(new Vector3(281f, 132f, -1.2f));
			
			listPos.Add(new Vector3(-239f, -222f, -5.1f));
			listPos.Add(new Vector3(209f, -192f, -5.2f));
			
			roadGO.transform.position = new Vector3(0, -106f, -2);
		}
		else if(list_House.Count == 6)
		{
			listPos.Add(new Vector3(-269f, 209f, -1.1f));
			listPos.Add(new Vector3(62f, 189, -1.2f));
			listPos.Add(new Vector3(348f, 196f, -1.3f));
			
			listPos.Add(new Vector3(-328f, -168f, -5.1f));
			listPos.Add(new Vector3(-7f, -141f, -5.2f));
			listPos.Add(new Vector3(305f, -157f, -5.3f));
			
			roadGO.transform.position = new Vector3(0, -106f, -2);
		}
		else if(list_House.Count == 8)
		{
			listPos.Add(new Vector3(351f, 163, -1.1f));
			listPos.Add(new Vector3(-29f, 256f, -1.2f));
			listPos.Add(new Vector3(-178f, 66f, -1.3f));
			listPos.Add(new Vector3(144f, 67f, -1.4f));
			listPos.Add(new Vector3(-385f, 134f, -1.5f));
			
			listPos.Add(new Vector3(269f, -233f, -5.1f));
			listPos.Add(new Vector3(-273f, -239f, -5.2f));
			listPos.Add(new Vector3(45, -250, -5.3f));
			
			scaleHome = 0.5f;
			
			roadGO.transform.position = new Vector3(0, -106f, -2);
		}
		else if(list_House.Count == 10)
		{
			listPos.Add(new Vector3(-213f, 214f, -1.1f));
			listPos.Add(new Vector3(418f, 186, -1.2f));
			listPos.Add(new Vector3(253f, 48f, -1.3f));
			listPos.Add(new Vector3(-71, 54, -1.4f));
			listPos.Add(new Vector3(103, 214, -1.5f));
			listPos.Add(new Vector3(-398, 82, -1.6f));
			
			listPos.Add(new Vector3(-383f, -246f, -5.1f));
			listPos.Add(new Vector3(72, -266, -5.2f));
			listPos.Add(new Vector3(-162, -233, -5.3f));
			listPos.Add(new Vector3(319, -199, -5.4f));
			
			scaleHome = 0.45f;
			
			roadGO.transform.position = new Vector3(0, -106f, -2);
		}
		else if(list_House.Count == 12)
		{
			listPos.Add(new Vector3(417f, 173, -1.1f));
			listPos.Add(new Vector3(-332, 228, -1.2f));
			listPos.Add(new Vector3(289, 35, -1.3f));
			listPos.Add(new Vector3(85, 52, -1.4f));
			listPos.Add(new Vector3(-119, 44, -1.5f));
			listPos.Add(new Vector3(-360, 39, -1.6f));
			listPos.Add(new Vector3(-105, 219, -1.7f));
			listPos.Add(new Vector3(165, 231, -1.8f));
			
			listPos.Add(new Vector3(-68f, -255f, -5.1f));
			listPos.Add(new Vector3(-298f, -251, -5.2f));
			listPos.Add(new Vector3(384, -194, -5.3f));
			listPos.Add(new Vector3(140, -240, -5.4f));
			
			scaleHome = 0.35f;
			
			roadGO.transform.position = new Vector3(0, -106f, -2);
		}
		
		for (int i = 0; i < list_House.Count; i++) {
			// Drawing a random remaining slot and removing it gives every house a distinct slot,
			// so pair members land in random places.
			int randomIndex = Random.Range(0, listPos.Count);
			list_House [i].ScaleHouse = scaleHome;
			// The handler must be set before Show finishes, because OnShowComplete calls it
			// without a null check.
			list_House [i].OnHouseAction = OnHouseAction;
			
			list_House [i].Show(listPos [randomIndex], i * 0.1f);
			
			listPos.RemoveAt(randomIndex);
		}
	}

	/// <summary>
	/// Returns count/2 skins with no two alike in both iSubSkin and skinType; an odd count is
	/// truncated, e.g. 5 gives 2.
	/// </summary>
	List<Memory_SkinInfo> GetLevelSkin (int count)
	{
		List<Memory_SkinInfo> result = new List<Memory_SkinInfo> ();
		

		for (int i = 0; i < count/2; i++) {
			Memory_SkinInfo tmp = null;
			
			// Keeps constructing new Memory_SkinInfo instances and discards any that duplicate an
			// earlier pick; it exits only when one differs from all of them.
			while(tmp == null)
			{
				tmp = new Memory_SkinInfo();
				
				foreach(Memory_SkinInfo item in result)
				{
					if(item.iSubSkin == tmp.iSubSkin && item.skinType == tmp.skinType)
					{
						tmp = null;
						break;
					}
				}
			}
			
			result.Add(tmp);
		}	
			
		return result;
	}
	
	private void GenerateHouse (int count)
	{
		List<Memory_SkinInfo> listSkins = GetLevelSkin (count);

		this.list_House = new List<Memory_House> ();
		
		for (int i = 0; i < listSkins.Count; i++) {
			// Two instances per skin form each matching pair; they sit next to each other in the
			// list, but SetHousePosition scatters them on screen.
			for (int k = 0; k < 2; k++) {
				Memory_House newHouse = Instantiate (this.prefab_House)as Memory_House;
				
				newHouse.GenerateHouse (listSkins [i]);
				
				this.list_House.Add (newHouse);
				
				script_TouchableObjectController.AddWatchObject (newHouse.spriteHouse.gameObject, newHouse, false);
			}
		}
		
		this.SetHousePosition ();
	}

	protected override int GetTeethCount ()
	{
 	   return 0;
	}

	protected override void StartGame ()
	{
		// Levels 0, 1 and 2 give 4, 6 and 8 houses; every other level gives 10.
		int houseCount = 6;
		
		switch (levelDifficult) {
		case 0:
			houseCount = 4;
			break;
		case 1:
			houseCount = 6;
			break;
		case 2:
			houseCount = 8;
			break;
		default:
			houseCount = 10;
			break;
		}
		
		wrongAnswerConsecutiveCount = 0;
		wrongAnswerTotalCount = 0;
		
		// Held until the preview closes every house.
		script_TouchableObjectController.IsWait = true;
		
		GenerateHouse (houseCount);
	}

	protected override void OnTouchUp ()
	{
		if (script_TouchableObjectController.List_touched_objects.Count == 0) {
			return;
		}
		
		Memory_House touchedHouse = script_TouchableObjectController.List_touched_objects [0].SelfComponent as Memory_House;
	
		// A face-up or matched house is not reopened. Matched houses are happy and ignore the tap,
		// while others show a thinking face and a neutral sound.
		if(touchedHouse.IsFlip || touchedHouse.IsSuccess)
		{
			if(touchedHouse.Script_Teeth_General.script_Teeth_Skin.CurrentEmotion == Teeth_Skin_Emotion.EMOTION_TYPE.happy)
			{
				return;
			}
			
			touchedHouse.Script_Teeth_General.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.think;
			AudioController.Instance.PlaySoundEffect(SOUND_TYPE.EMOTION_NEUTRAL);
			
			return;
		}
		
		
		touchedHouse.Open ();
		
		// A second open house blocks further input until the pair is resolved.
		if (GetOpenHouseCount () == 2) {
			script_TouchableObjectController.IsWait = true;
		}
	}
}
