/*
 * Gathers microbes into a bottle. Each microbe goes to pointGO, is parented to the bottle, then
 * moves to a random unused point. When no points remain, the cup fades in and rises, and the
 * bottle hides 1 s later and destroys itself after reporting.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gym_ItemBottle : Gym_Item
{
	public GameObject pointGO = null;

	public Gym_Color colorCup = null;
	
	public List<GameObject> list_Points;

	protected override void OnHideComplete()
	{
		base.OnHideComplete();
		Destroy(gameObject);
	}
	

	
	void OnMoveComplete(Gym_Microbe microbe)
	{
		microbe.StartIdleTimer();
		
		// Only the arrival that empties list_Points finishes the bottle.
		if(list_Points.Count > 0)
			return;

		colorCup.SetAlphaColor(0, 1, 1);

		iTween.MoveTo(colorCup.gameObject, iTween.Hash("time", 1.0f, "islocal", true, "y", 134, "easetype", iTween.EaseType.easeInSine));
		Invoke("Hide", 1);
	}

	void OnMoveMiddleComplete(Gym_Microbe microbe)
	{
		microbe.transform.position = pointGO.transform.position;
		microbe.transform.parent = transform;
		
		
		// Each point is removed once taken, so no two microbes share one.
		int pointIndex = Random.Range(0, list_Points.Count);
		
		GameObject point = list_Points[pointIndex];
		
		iTween.MoveTo(microbe.gameObject, iTween.Hash("speed", 800, "x", point.transform.position.x, "y", point.transform.position.y, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncompleteparams", microbe, "oncomplete", "OnMoveComplete"));
		
		list_Points.RemoveAt(pointIndex);
	}

	public void AddMicrobe(Gym_Microbe microbe)
	{
		iTween.MoveTo(microbe.gameObject, iTween.Hash("speed", 800, "x", pointGO.transform.position.x, "y", pointGO.transform.position.y, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncompleteparams", microbe, "oncomplete", "OnMoveMiddleComplete"));
	}
}
