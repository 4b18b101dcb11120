/*
 * Flies a stone from its start point to a target with iTween while spinning and scaling it. On
 * arrival it reports through OnStoneMoveComplete and destroys itself.
 */
using System;
using UnityEngine;

public class Pices_Stone : MonoBehaviour
{
	public delegate void actionOnStoneMoveComplete (Pices_Stone self);
	public actionOnStoneMoveComplete OnStoneMoveComplete;

	public SmoothMoves.Sprite selfSprite;

	void OnMoveComplete () {
		// Called by the MoveTo tween. The callback runs before Destroy, so the receiver can still
		// read the stone's position and parent.
		iTween.Stop(gameObject);

		if (OnStoneMoveComplete != null) {
			OnStoneMoveComplete(this);
		}
		
		Destroy(gameObject);
	}

	public void StartMove (Vector3 startPos, Vector2 endPos, float delay) {
		transform.position = startPos;
		// The int overload gives a speed from 500 to 699, and the flight time is distance divided
		// by speed; a 1200-unit flight at 600 takes 2 s.
		float speed = UnityEngine.Random.Range(500, 700);
		float time = Vector2.Distance(startPos, endPos) / speed;

		// The spin has no delay, so it starts at once while the scale and move wait out the delay.
		iTween.RotateBy(gameObject, iTween.Hash("time", time, 
                                              "z", UnityEngine.Random.Range(-1f, 1f), 
                                              "easetype", iTween.EaseType.linear));

		iTween.ScaleTo(gameObject, iTween.Hash("time", time, 
                                             "delay", delay, 
                                             "x", 1f, 
                                             "y", 1f, 
                                             "islocal", true, 
                                             "easetype", iTween.EaseType.linear));

		iTween.MoveTo(gameObject, iTween.Hash("time", time, 
                                            "delay", delay, 
                                            "x", endPos.x, 
                                            "y", endPos.y, 
                                            "easetype", iTween.EaseType.linear, 
                                            "oncomplete", "OnMoveComplete"));
	}

	void Start () {
		SpriteTexturesController.ChangeTextures(gameObject);

		// The int Range yields 1 or 2, choosing between two stone sprites.
		selfSprite.SetTextureName("stone_" + UnityEngine.Random.Range(1, 3));
	}
}
