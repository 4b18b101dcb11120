/*
 * A tappable microbe that jumps from a start point to an end point, waits 1–1.5 s, then either
 * runs off screen or jumps back to its start. Its jump moves are started by the OnJumpUp and
 * OnJumpDown triggers of the Jump animation. The isJumpUp and isJumpDown flags let only the
 * trigger of the current phase act. Escaping, returning and being tapped all end in
 * OnMoveAwayComplete, which reports to OnMikrobeDestroy and destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

using SmoothMoves;

public class Clean_Microbe : touchableItem {

	public delegate void actionOnMikrobeDestroy();

	public actionOnMikrobeDestroy OnMikrobeDestroy;

	public BoneAnimation selffAnim;
	public GameObject	explosionContainer;
	Vector3 			startPos;
	Vector3 			endPos;

	bool isJumpUp 	= false;
	bool isJumpDown = false;

	float animTime = 0;

	void OnMicrobeAction(UserTriggerEvent triggerEvent)
	{
		// Each jump move takes 30% of the time returned by PlayAnimation; for example, 2.0 gives
		// 0.6 s.
		float	jumpTime	= ((animTime / 10.0f) * 3.0f);
		if (triggerEvent.tag == "OnJumpUp" && isJumpUp)
		{
			isJumpUp		= false;

			iTween.MoveTo(gameObject, iTween.Hash(	"time"				, jumpTime, 
													"x"					, endPos.x,
													"y"					, endPos.y,
													"easetype"			, iTween.EaseType.linear, 
													"oncomplete"		, "OnJumpUpComplete"));
		}
		else if (triggerEvent.tag == "OnJumpDown" && isJumpDown)
		{
			isJumpDown		= false;

			// Restores the start z before moving back.
			transform.position	= new Vector3(transform.position.x, transform.position.y, startPos.z);
			iTween.MoveTo(gameObject, iTween.Hash(	"time"				, jumpTime, 
													"x"					, startPos.x,
													"y"					, startPos.y,
													"easetype"			, iTween.EaseType.linear, 
													"oncomplete"		, "OnMoveAwayComplete"));
		}
	}

	public void Show(Vector3 _startPos, Vector3 _endPos)
	{
		isJumpUp	= true;
		startPos	= _startPos;
		endPos		= _endPos;
		transform.position	= startPos;

		selffAnim.RegisterUserTriggerDelegate(OnMicrobeAction);
		animTime = SmoothMoviesController.PlayAnimation(selffAnim, "Jump");
	}

	void OnJumpUpComplete()
	{
		transform.position		= endPos;
		Invoke("OnShowComplete", ((animTime / 10.0f) * 3.0f));
	}

	void OnShowComplete()
	{
		float delay		= UnityEngine.Random.Range(1.0f, 1.5f);

		// Values 34–99 (66 of 100) run away; values 0–33 jump back.
		if(UnityEngine.Random.Range(0, 100) > 33)
		{
			Invoke("MoveAway", delay);
		}else{
			Invoke("JumpAway", delay);
		}
			
	}

	void JumpAway()
	{
		isJumpDown			= true;

		animTime = SmoothMoviesController.PlayAnimation(selffAnim, "Jump");
	}

	void MoveAway()
	{
		Vector2 moveTo;
		Vector2 cameraSize 	= UsefulFeatures.CameraSize;

		// The target x lies a full camera width plus the sprite width from the centre, with its
		// sign taken from GetSign. The target y lies between the camera's lower bound and the
		// current height. Speed uses the int overload of Random.Range, so it is 225–274.
		moveTo = new Vector2((-cameraSize.x - selffAnim.mRenderer.bounds.size.x) * UsefulFeatures.GetSign()
		                               			, Random.Range(-UsefulFeatures.CameraSize.y, transform.position.y));

		iTween.MoveTo(gameObject, iTween.Hash(	"speed"				, Random.Range(225, 275), 
												"x"					, moveTo.x,
												"y"					, moveTo.y,
												"easetype"			, iTween.EaseType.linear,
												"onstart"			, "OnMoveBegin",
												"oncomplete"		, "OnMoveAwayComplete"));
	}

	void OnMoveBegin()
	{
		selffAnim.Play("Move");
	}

	void OnMoveAwayComplete()
	{
		if(OnMikrobeDestroy != null)
		{
			OnMikrobeDestroy();
		}

		Destroy(gameObject);
	}

	protected override void touchDown(){
		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.MICROB);

		// Picks a random direct child of explosionContainer, skipping the container itself and
		// deeper descendants; at least one such child must exist. The child is detached so it
		// outlives this object's Destroy.
		Transform[] children = explosionContainer.GetComponentsInChildren<Transform>(true);
		
		List<GameObject> childrenList = new List<GameObject>();
		for (int i = 0; i < children.Length; ++i)
		{
			if (children[i].gameObject == explosionContainer)
				continue;
			
			if (children[i].transform.parent != explosionContainer.transform)
				continue;
			
			childrenList.Add (children[i].gameObject);
		}

		GameObject explosion 		 = childrenList[Random.Range (0, childrenList.Count)];
		
		explosion.transform.parent   = null;
		explosion.SetActive(true);
		
		// A tap counts as a removal, the same as an escape.
		OnMoveAwayComplete();
	}

	void Start () {
		SpriteTexturesController.ChangeMaterials(gameObject);
	}
}
