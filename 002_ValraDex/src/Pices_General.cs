/*
 * Runs a round in which each tooth is reskinned with a missing piece, stones fly in and knock the
 * pieces off, and the player drags each piece back to a tooth it fits. After generation,
 * ChangeSkin adds a Pices_TeethSkinMaker to every tooth; the teeth then scale in, and StonePush
 * launches one stone per tooth. Each stone's arrival drops that tooth's piece. IsWait blocks touch
 * input until every piece has landed and been added to list_Items. Each correct drop reattaches a
 * piece and removes it from list_Items; when the list is empty the teeth hide and OnRoundComplete
 * is invoked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Pices_General : Games_General
{
	/*
	*	VARIABLES
	*/
	public Pices_Part prefab_Pices_Part;
	public Pices_Stone prefab_Pices_Stone;
	public SmoothMoves.TextureAtlas atlasPicesPart;
	public GameObject prefab_Explose;

	/*
	*	PRIVATE METHODS
	*/

	void OnStoneMoveComplete (Pices_Stone stone) {
		// CreateStone parented the stone to its tooth, so the parent carries the skin maker that
		// owns the piece to drop.
		Pices_TeethSkinMaker picesTeethMaker = stone.transform.parent.gameObject.GetComponent<Pices_TeethSkinMaker>();
		picesTeethMaker.TeethGeneral.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.sad;

		// PLAY STONE SOUND EFFECT
		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.STONE);
		ItemsFallDown(picesTeethMaker.script_Pices_Part);

		GameObject objExplose = Instantiate(prefab_Explose);
		objExplose.transform.position = stone.transform.position;
		// The explosion's x and y are both scaled by three times the tooth's x scale, so smaller
		// teeth get a smaller burst; z is left unchanged.
		objExplose.transform.localScale = new Vector3(objExplose.transform.localScale.x * picesTeethMaker.transform.localScale.x * 3f, 
													  objExplose.transform.localScale.y * picesTeethMaker.transform.localScale.x * 3f, 
													  objExplose.transform.localScale.z);
	}

	void CreateStone (Teeth_General teeth, float delay, Vector3 startPos) {
		Pices_TeethSkinMaker picesTeethMaker = teeth.gameObject.GetComponent<Pices_TeethSkinMaker>();

		Pices_Stone stone = Instantiate(prefab_Pices_Stone);
		stone.transform.parent = teeth.transform;
		// The stone flies to the piece's world x and y. The z given here is dropped, because
		// StartMove takes a Vector2 end point.
		stone.StartMove(startPos, new Vector3(picesTeethMaker.script_Pices_Part.transform.position.x, picesTeethMaker.script_Pices_Part.transform.position.y, teeth.transform.position.z - 0.1f), delay);
		stone.OnStoneMoveComplete = OnStoneMoveComplete;
		AddTeethToWatch();
	}

	List<float> GenerateStoneDelay () {
		List<float> stone_delay = new List<float>();
		for (int i = 0; i < list_Teeths.Count; i++) {
			stone_delay.Add(i * 0f);
		}
		return stone_delay;
	}

	/// <summary>
	/// Picks one start point per tooth just outside the screen. When the random flag is true, the
	/// point lies past the left or right edge at a random height; otherwise it lies past the top or
	/// bottom at a random x. Either way it is pushed out by the stone size. A candidate within 400
	/// units (x and y only) of an earlier pick is rejected and drawn again.
	/// </summary>
	List<Vector3> GenerateStoneRndPos (Vector2 size) {
		List<Vector3> stonePos = new List<Vector3>();
		for (int i = 0; i < list_Teeths.Count; i++) {
			Vector3 picePos;
			bool founded = false;
			do {
				founded = false;
				
				bool _isTopBottom = UsefulFeatures.GenerateRndBool();
				int sign = UsefulFeatures.GetSign();

				float ofset = (_isTopBottom ? UsefulFeatures.CameraSize.y : UsefulFeatures.CameraSize.x) / 2;

				float rndSize = UnityEngine.Random.Range(-ofset, ofset);

				picePos = new Vector3((_isTopBottom ? (UsefulFeatures.CameraSize.x / 2 + size.x) * sign : rndSize), 
									  (!_isTopBottom ? (UsefulFeatures.CameraSize.y / 2 + size.y) * sign : rndSize), -2);

				foreach (Vector3 pos in stonePos) {
					if (Vector2.Distance(pos, picePos) < 400f)
					{
						founded = true;
						break;
					}
				}
			} while (founded);
			stonePos.Add(picePos);
		}

		return stonePos;
	}

	/// <summary>
	/// Pairs each tooth with a random unused start point and a random unused delay. Removing the
	/// picked entries means no two stones share a start point.
	/// </summary>
	void StonePush () {
		List<Vector3> stone_rnd_pos = GenerateStoneRndPos(prefab_Pices_Stone.selfSprite.size);
		List<float> stone_delay = GenerateStoneDelay();

		for (int i = 0; i < list_Teeths.Count; i++) {
			int posIndex = UnityEngine.Random.Range(0, stone_rnd_pos.Count);
			int delayIndex = UnityEngine.Random.Range(0, stone_delay.Count);

			CreateStone(list_Teeths[i], stone_delay[delayIndex], stone_rnd_pos[posIndex]);

			stone_rnd_pos.RemoveAt(posIndex);
			stone_delay.RemoveAt(delayIndex);
		}
	}

	void ChangeSkin () {
		// Touch handling waits until every piece has fallen; OnFallDownObjectWithParam clears the
		// flag.
		script_TouchableObjectController.IsWait = true;

		for (int i = 0; i < list_Teeths.Count; i++) {
			Pices_TeethSkinMaker picesSkinMaker = list_Teeths[i].gameObject.AddComponent<Pices_TeethSkinMaker>();
			// TeethGeneral must be set before ChangeSkin, because ChangeSkin reads it to pick the
			// sprite and place the piece.
			picesSkinMaker.TeethGeneral = list_Teeths[i];

			picesSkinMaker.script_Pices_Part = Instantiate(prefab_Pices_Part);

			picesSkinMaker.ChangeSkin(atlasPicesPart);
		}
	}

	/// <summary>
	/// Called once for each landed piece. The piece is unparented from the tooth bone, straightened
	/// and made draggable. When list_Items reaches the tooth count, every piece is down, so input
	/// is released and the items are shown.
	/// </summary>
	void OnFallDownObjectWithParam (FallDownObject self) {

		Pices_Part piece = self.GetComponent<Pices_Part>();

		piece.transform.localEulerAngles = Vector3.zero;
		piece.gameObject.transform.parent = null;
		list_Items.Add(piece);
		script_TouchableObjectController.AddWatchObject(piece.gameObject, piece, true);

		if (list_Items.Count == list_Teeths.Count) {
			script_TouchableObjectController.IsWait = false;
			ShowItems();
		}
	}

	/// <summary>
	/// Starts the fall of a knocked-out piece with an ease-in-back curve at speed 350. The landing
	/// comes back through OnFallDownObjectWithParam.
	/// </summary>
	void ItemsFallDown (Pices_Part item) {
		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BUCKET, 0.5f);

		item.script_FallDownObject.MoveEaseType = iTween.EaseType.easeInBack;
		item.script_FallDownObject.OnFallDownObjectWithParam = OnFallDownObjectWithParam;
		item.script_FallDownObject.Speed = 350f;
		item.script_FallDownObject.FallDown(item.selfSprite.size);
	}

	void OnShowComplete () {
		StonePush();
	}

	void OnHideComplete () {
		// On the last round the teeth are kept rather than destroyed. In both cases
		// OnRoundComplete runs one second later.
		if (levelCompleteCount < MAX_ROUND_COUNT - 1) {
			foreach (Teeth_General teeth in list_Teeths) {
				script_TouchableObjectController.RemoveWatchObject(teeth.gameObject);
				Destroy(teeth.gameObject);
			}
			list_Teeths.Clear();
		}
		
		Invoke("OnRoundComplete", 1f);
	}

	void ShowTeeth () {
		float time = 0f;
		for (int i = 0; i < list_Teeths.Count; i++) {
			// Every tooth plays ScaleShow. The wait uses the duration returned for the last tooth,
			// and then the stones are launched.
			time = SmoothMoviesController.PlayAnimation(list_Teeths[i].script_Teeth_Skin.selfAnim, "ScaleShow");
		}
		Invoke("OnShowComplete", time);
	}

	void HideTeeth () {
		// On the last round the hide animation is skipped and OnHideComplete runs at once.
		if (levelCompleteCount >= MAX_ROUND_COUNT - 1) {
			OnHideComplete();
			return ;
		}

		float time = 0f;
		for (int i = 0; i < list_Teeths.Count; i++) {
			time = SmoothMoviesController.PlayAnimation(list_Teeths[i].script_Teeth_Skin.selfAnim, "ScaleHide");
		}
		Invoke("OnHideComplete", time);
	}


	/*
	* 	OVERRIDES
	*/
	protected override void GenerateTeeth (int count) {
		base.GenerateTeeth(count);
		ChangeSkin();
	}

	protected override void GetTeethStartHidePos () {
		for (int i = 0; i < list_Teeths.Count; i++) {
			// The hide position is set equal to the show position so the teeth appear in place.
			// ScaleHideFinalPos puts them in their hidden pose before ShowTeeth scales them in.
			list_Teeths[i].HidePos = list_Teeths[i].ShowPos;
			list_Teeths[i].transform.position = list_Teeths[i].ShowPos;
			list_Teeths[i].ScaleTeeth = list_Teeths[i].transform.localScale;
			list_Teeths[i].script_Teeth_Skin.selfAnim.Play("ScaleHideFinalPos");
		}
		ShowTeeth();
	}

	protected override List<Vector3> GetTeethStartShowPos () {
		List<Vector3> start_show_pos = base.GetTeethStartShowPos();

		for (int i = 0; i < start_show_pos.Count; i++) {
			// Every tooth starts at y = -250 and keeps its x and z.
			start_show_pos[i] = new Vector3(start_show_pos[i].x, -250, start_show_pos[i].z);
		}
		return start_show_pos;
	}

	protected override void OnInit ()
	{
		isStartGameAfterFadeOut = false;
		delayGenerateTeethPos = 0.25f;
	}

	protected override int GetTeethCount ()
	{
		// Difficulty 0 gives 2 teeth, 1 and 2 give 3, and 3 or any other value gives 4.
		switch (levelDifficult) {
		case 0 :
			return 2;
		case 1 :
			return 3;
		case 2 :
			return 3;
		case 3 :
			return 4;
		}
		return 4;
	}

	protected override void OnTouchDown ()
	{
		CheckTeathTouchDown();
	}

	protected override void OnTouchUp()
	{
		if (script_TouchableObjectController.List_untouched_objects.Count == 0)
			return;

		// Only the first released object is handled, and the cast assumes only pieces are watched.
		Pices_Part piece = (Pices_Part)script_TouchableObjectController.List_untouched_objects[0].SelfComponent;
		Teeth_General teeth = CheckTeethPosition(piece.transform.position);
		Pices_TeethSkinMaker skin = null;

		if (teeth != null)
			skin = teeth.GetComponent<Pices_TeethSkinMaker>();

		// ChechTeeth returns false for a null skin, so skin is dereferenced only when a tooth was
		// hit. The match goes by tooth type and hole id, not by the tooth the piece came from, so
		// any tooth of that type with the same hole accepts the piece. IsPicesAdd keeps a second
		// piece out of a filled tooth.
		if (piece.ChechTeeth(skin) && !skin.IsPicesAdd)
		{
			wrongAnswerConsecutiveCount = 0;
			piece.SetPart(teeth, skin.PicesId);
			teeth.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy;
			skin.IsPicesAdd = true;

			list_Items.Remove(piece);
			script_TouchableObjectController.RemoveWatchObject(piece.gameObject);
		}
		else
		{
			// A miss returns the piece to its shown spot. Mistakes count only when the piece was
			// dropped on a tooth.
			piece.transform.position = piece.ShowPos;
			if (teeth != null)
			{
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
			}
		}

		// The bell plays after every release, hit or miss.
		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BELL);
		// TIME TO END ROUND
		if (list_Items.Count == 0)
		{
			Invoke("HideTeeth", 2f);
		}
	}

	protected override void OnMoveObject()
	{
		if (script_TouchableObjectController.List_moving_objects.Count == 0)
			return;

		Pices_Part piece = (Pices_Part)script_TouchableObjectController.List_moving_objects[0].SelfComponent;
		Teeth_General teeth = CheckTeethPosition(piece.transform.position);

		// Passes the tooth under the dragged piece, or null, to MouthOpenClose.
		MouthOpenClose(teeth);
	}
}
