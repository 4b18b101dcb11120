/*
 * Handles a draggable microbe that plays random idle clips. If it is dropped within 200 units of
 * the bottle's point, it leaves the watch list and the controller and goes into the bottle.
 * Otherwise it flies back to its show position and resumes idling.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;

public class Gym_Microbe : Gym_Item
{	
	public BoneAnimation selfAnim;
	public List<string> list_IdleAnim;
	
	private void OnMoveBackComplete()
	{
		// The move tween set only x and y, so this snaps z back as well.
		transform.position = ShowPos;
		StartIdleTimer();
	}
	
	public override void OnTouchDown()
	{
		// Stops idle clips from playing while the microbe is held.
		CancelInvoke("IdleAnim");
	}

	public override void OnTouchUp()
	{
		Gym_ItemBottle bottle = (Gym_ItemBottle)((Gym_General)Games_General.instance).script_ItemController.GetItem(ITEMS_TYPE.bottle);
		float distance = Vector2.Distance(bottle.pointGO.transform.position, transform.position);
		
		if(distance>200)
		{
			iTween.MoveTo(gameObject, iTween.Hash("speed",1200, "x",ShowPos.x, "y",ShowPos.y, "easetype", iTween.EaseType.linear,"oncomplete","OnMoveBackComplete"));
		}
		else
		{
			Games_General.instance.script_TouchableObjectController.RemoveWatchObject(gameObject);
			((Gym_General)Games_General.instance).script_MicrobeController.RemoveMicrobe(this);
			bottle.AddMicrobe(this);
		}
	}
	
	public void StartIdleTimer()
	{
		// Each idle clip schedules the next one, making a loop with a random gap of 3 to 7 s. The
		// loop is cancelled only by a touch.
		Invoke("IdleAnim",Random.Range(3f,7f));
	}
	
	private void IdleAnim()
	{
		// The integer Random.Range excludes its upper bound, so any index is valid. The list needs
		// at least one entry.
		selfAnim.Play(list_IdleAnim[Random.Range(0,list_IdleAnim.Count)]);
		StartIdleTimer();
	}
}
