/*
 * Turns the tooth animation's user triggers into actions for a listener. OnShyStart becomes
 * shy_start and plays a sound, OnShyComplete becomes shy_stop, and any other tag is sent as none.
 * OnInit must be given the tooth's BoneAnimation before any trigger arrives.
 */
using UnityEngine;
using SmoothMoves;
public class Beach_TeethSkin : MonoBehaviour 
{
	public enum ACTION_TYPE
	{
		none,
		shy_start,
		shy_stop
	}

	public delegate void actionOnTeethAction(ACTION_TYPE actionType);
	public actionOnTeethAction OnTeethAction;

	void OnUserDelegate(UserTriggerEvent triggerEvent)
	{
		ACTION_TYPE actionType = ACTION_TYPE.none;

		if (triggerEvent.tag == "OnShyStart")
		{
			actionType = ACTION_TYPE.shy_start;
			AudioController.Instance.PlaySoundEffect(SOUND_TYPE.EMOTION_NO);
		}
		else if (triggerEvent.tag == "OnShyComplete")
		{
			actionType = ACTION_TYPE.shy_stop;
		}

		if (OnTeethAction != null)
		{
			OnTeethAction(actionType);
		}
	}

	public void OnInit(SmoothMoves.BoneAnimation selfAnim)
	{
		selfAnim.RegisterUserTriggerDelegate(OnUserDelegate);
	}
}
