/*
 * Tutorial pointer that fades in and then loops. After 1 s it moves linearly to the target object,
 * waits 2 s, returns faster to the position it had when Show was called, and repeats. Each iTween
 * oncomplete starts the next leg, so the loop keeps running until Hide stops the tweens and
 * deactivates the object.
 */
using UnityEngine;

public class TutorialObject : MonoBehaviour {

	public SmoothMoves.Sprite selfSprite;
	Vector3 startPos;
	GameObject endPosObject;

	void OnColorUpdate(float val){
		selfSprite.SetColor(new Color(1, 1, 1, val));
	}
	
	void OnShowComplete(){
		Move();
	}
	
	void OnMoveComplete(){
		SetStartPos();
	}

	void SetStartPos(){
		iTween.MoveTo(gameObject, iTween.Hash("delay", 2f, "speed", 450, "x", startPos.x, "y", startPos.y, "oncomplete", "Move"));
	}
	void Move(){
		// Reads the target's position at the start of each leg, so the pointer follows a target
		// that has moved.
		iTween.MoveTo(gameObject, iTween.Hash("delay", 1f, "speed", 200, "x", endPosObject.transform.position.x, "y", endPosObject.transform.position.y, 
		                                      "easetype", iTween.EaseType.linear, "oncomplete", "OnMoveComplete"));
	}
	
	public void Hide () {
		iTween.Stop(gameObject);
		gameObject.SetActive (false);
		
	}

	public void Show (GameObject _endPosObj) {
		if(_endPosObj == null) return;
		startPos = transform.position;
		endPosObject = _endPosObj;
		
		// Sets alpha to 0 before activation so the sprite never flashes fully opaque.
		OnColorUpdate(0f);
		gameObject.SetActive(true);
		
		iTween.ValueTo(gameObject, iTween.Hash("time", 0.5f, "from", 0f, "to", 1f, 
		                                       "easetype", iTween.EaseType.linear, "onupdate", "OnColorUpdate", "oncomplete", "OnShowComplete"));
	}

	void Awake(){
		SpriteTexturesController.ChangeTextures(gameObject);
	}
}
