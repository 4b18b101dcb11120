/*
 * Sways a cloud: it starts tilted a random 3 to 7 degrees to one side and ping-pongs to the
 * opposite tilt over 3 to 6 seconds with a sine ease.
 */
using System;
using UnityEngine;

public class Suits_Cloud : MonoBehaviour
{
	Vector2 angleRang = new Vector2(3f, 7f);
	Vector2 timeRang = new Vector2(3f, 6f);

	void Start () {
		float angle = UnityEngine.Random.Range(angleRang.x, angleRang.y);
		float time = UnityEngine.Random.Range(timeRang.x, timeRang.y);

		int sign = UsefulFeatures.GetSign();

		transform.eulerAngles = new Vector3(0, 0, angle * sign);
		iTween.RotateTo(gameObject, iTween.Hash("time", time, "z", -angle * sign, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
	}
	
	void Update () {

	}
}
