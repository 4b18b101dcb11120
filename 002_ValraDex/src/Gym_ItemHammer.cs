/*
 * Runs the hammer tool that knocks stones off the teeth. Touching tilts it up, and dragging it
 * over a standing stone swings it down and removes that stone. Releasing sends it back to its show
 * position. The two flags let a swing finish before the release takes effect. After the last
 * stone, the hammer is unwatched and hides when it gets home. iTween calls each oncomplete method
 * by its name, so those names must match.
 */
using UnityEngine;

public class Gym_ItemHammer : Gym_Item
{
	public GameObject pointTouchGO;
	
	private bool isKnockDown;
	private bool isTouchDown;
	private bool isNeedHide;
	
	private void OnKnockDownStoneComplete()
	{
		// Ends the swing. If the finger was lifted during the swing, OnTouchUp returned early at
		// that point, so the return home runs here instead.
		isKnockDown = false;
		if(isTouchDown)
			return;
		
		OnTouchUp();
	}
	
	private void OnKnockDownStoneMiddle(Gym_TeethStone stone)
	{
		// Lifts the hammer back to the touch-down tilt of 25, the same angle OnTouchDown sets.
		iTween.RotateTo(gameObject, iTween.Hash("time",0.25f,"z",25f, "easetype", iTween.EaseType.easeOutSine,"oncomplete","OnKnockDownStoneComplete"));
		int rest = ((Gym_General)Games_General.instance).script_TeethStoneController.RemoveStone(stone);
		
		// No stones left standing, so hide after the next return home.
		if(rest==0)
		{
			isNeedHide = true;
			((Gym_General)Games_General.instance).script_Teeth_General.script_Teeth_Skin.SetEmotion(Teeth_Skin_Emotion.EMOTION_TYPE.happy);
		}
	}
	
	private void KnockDownStone(Gym_TeethStone stone)
	{
		isKnockDown = true;
		
		// Cancels the touch-down tilt or a move home, so only the swing tween runs.
		iTween.Stop(gameObject);
		iTween.RotateTo(gameObject, iTween.Hash("time",0.25f,"z",-10f, "easetype", iTween.EaseType.easeInSine,"oncompleteparams",stone,"oncomplete","OnKnockDownStoneMiddle"));
		
	}
	
	private void OnMoveBackComplete()
	{
		if(isNeedHide)
			Hide();
	}
		
	public override void OnTouchDown()
	{
		isTouchDown = true;
		iTween.RotateTo(gameObject, iTween.Hash("speed",100f, "z",25f, "easetype", iTween.EaseType.easeInOutSine));
	}

	public override void OnTouchUp()
	{
		// Unwatch first, so the hammer can't be grabbed again while it flies back to hide.
		if(isNeedHide)
			Games_General.instance.script_TouchableObjectController.RemoveWatchObject(gameObject);
			
		isTouchDown = false;
		if(isKnockDown)
			return;
		
		iTween.RotateTo(gameObject, iTween.Hash("speed",100f, "z",0f, "easetype", iTween.EaseType.easeInOutSine));
		
		iTween.MoveTo(gameObject, iTween.Hash("speed",800, "x",ShowPos.x, "y",ShowPos.y,"z",ShowPos.z, "easetype", iTween.EaseType.easeInOutSine,"oncomplete","OnMoveBackComplete"));
	}

	public override void OnTouchMove (Vector3 pos)
	{
		if(isKnockDown)
			return;
		
		Gym_TeethStone stone = ((Gym_General)Games_General.instance).script_TeethStoneController.Check(pos);
		
		if(stone==null)
			return;
		
		KnockDownStone(stone);
	}
}
