/*
 * Runs a tooth's scripted actions: walking, jumping out, falling in, opening the mouth and eating,
 * plus idle think and jump gestures. CurrentAction is the shared state. Setting it to none
 * schedules the random idle timers, and any other value cancels them. Each action sets
 * CurrentAction, schedules iTween motion and SmoothMoves clips, and finishes through EndAction,
 * called after a computed delay or from a tween callback. EndAction reports the finished action
 * through OnTeethActionComplete before resetting to none. The public actions return their expected
 * duration so callers can sequence teeth.
 */
using UnityEngine;

public class Teeth_Action : MonoBehaviour {

	public enum ACTION_TYPE
	{
		none,
		move,
		eat,
		mouth_open,
	}

	private enum MOUTH_COLOR
	{
		none,
		red,
		brown
	}

	/// <summary>
	/// Count of numbered Move_/MoveStart_/MoveStop_ clip sets. curMoveAnim is drawn from 1 to this
	/// value.
	/// </summary>
	private int moveAnimCount = 2;
	/// <summary>
	/// Seconds between idle gestures: x is the minimum and y the maximum delay.
	/// </summary>
	private Vector2 thinkTimeRange = new Vector2(7, 10);
	private Vector2 jumpTimeRange = new Vector2(8, 14);
	private bool isCanJump = true;
	private bool isCanThink = true;
	/// <summary>
	/// Emotion applied after eating, for the length of the Eat clip.
	/// </summary>
	private Teeth_Skin_Emotion.EMOTION_TYPE eatEmotionComplete = Teeth_Skin_Emotion.EMOTION_TYPE.happy;

	public bool IsCanJump
	{
		get {
			return isCanJump;
		}
		set {
			isCanJump = value;
		}
	}

	public bool IsCanThink
	{
		get {
			return isCanThink;
		}
		set {
			isCanThink = value;
		}
	}
	
	public Teeth_Skin_Emotion.EMOTION_TYPE EatEmotionComplete
	{
		get {
			return eatEmotionComplete;
		}
		set {
			eatEmotionComplete = value;
		}
	}

	/// <summary>
	/// Receives the action that just ended. It is read before CurrentAction is reset.
	/// </summary>
	public delegate void actionTeethActionComplete( Teeth_General teeth, ACTION_TYPE actionType );
	public actionTeethActionComplete OnTeethActionComplete;

	public SmoothMoves.BoneAnimation selfAnim;
	public Teeth_General script_Teeth_General;
	private ACTION_TYPE currentAction;

	public ACTION_TYPE CurrentAction
	{
		get
		{
			return currentAction;
		}
		set
		{
			currentAction = value;
			if( currentAction == ACTION_TYPE.none )
				StartCalmInvoke();
			else
				StopCalmInvoke();
		}
	}

	private float PlayMoveStart()
	{
		return SmoothMoviesController.PlayAnimation( selfAnim, "MoveStart_" + curMoveAnim );
	}

	/// <summary>
	/// Runs as the move tween's oncomplete. EndAction waits for the MoveStop clip, so listeners
	/// hear of the move only after the stop pose finishes.
	/// </summary>
	private float PlayMoveStop()
	{
		selfAnim.Stop ("Move_" + curMoveAnim);

		float time = SmoothMoviesController.PlayAnimation( selfAnim, "MoveStop_" + curMoveAnim );

		Invoke("EndAction", time);

		return time;
	}

	private float PlayMove()
	{
		return SmoothMoviesController.PlayAnimation( selfAnim, "Move_" + curMoveAnim );
	}

	private int curMoveAnim;
	/// <summary>
	/// Returns -1 without doing anything if a move is already running. The tween time is rounded to
	/// whole loops of the Move clip. Example: distance 600, speed 200, clip 1 s gives (int)3 = 3
	/// loops over 3 s. A distance of 100 gives (int)0.5 = 0, which is raised to 1 loop. The actual
	/// speed therefore differs from moveSpeed.
	/// </summary>
	public float MoveAction( Vector2 moveTo, float moveSpeed, float delay )
	{
		if( CurrentAction == ACTION_TYPE.move )
			return -1;

		CurrentAction = ACTION_TYPE.move;

		curMoveAnim = Random.Range( 1, moveAnimCount + 1 );

		float moveAnimTime = SmoothMoviesController.GetAnimationTime( selfAnim, "Move_" + curMoveAnim );

		float dist = Vector2.Distance(transform.position, moveTo);
		int moveCount = (int)(dist / moveSpeed / moveAnimTime);
		moveCount = moveCount == 0 ? 1 : moveCount;
		float timeToMove = moveAnimTime * moveCount;

		// Pushes the tween start back by the MoveStart clip length, so walking begins once the
		// start pose ends.
		delay += PlayMoveStart();
		iTween.MoveTo(gameObject, iTween.Hash ("delay", delay, "time" , timeToMove, "x", moveTo.x, "y", moveTo.y, "easetype", iTween.EaseType.linear, 
		                                       "onstart", "PlayMove", "oncomplete", "PlayMoveStop") );

		float allTime = timeToMove + delay + SmoothMoviesController.GetAnimationTime( selfAnim, "MoveStop_" + curMoveAnim );
		return allTime;
	}
	public float MoveAction( Vector2 moveTo, float speed)
	{
		return MoveAction( moveTo, speed, 0 );
	}

	private void OnJumpActionStart()
	{
		AudioController.Instance.PlaySoundEffect( SOUND_TYPE.BELL );
	}

	/// <summary>
	/// A 0.25 s squash (10% wider and flatter) comes before an easeInBack move while the tooth
	/// stretches. The target is lowered by 10% of the renderer height. Example: distance 800 at
	/// speed 400 gives time 2, so EndAction fires at 2 + delay + 0.25.
	/// </summary>
	public float JumpAction( Vector2 fallTo, float speed, float delay )
	{
		CurrentAction = ACTION_TYPE.move;

		float squashFactor = 0.1f;
		float dist = Vector2.Distance(transform.position, fallTo);
		float time = dist / speed;
		iTween.MoveTo(gameObject, iTween.Hash ("delay", delay+0.25f, "time" , time, "x", fallTo.x, "y", fallTo.y - selfAnim.mRenderer.bounds.size.y * squashFactor, "easetype", iTween.EaseType.easeInBack, 
		                                       "onstart", "OnJumpActionStart") );

		Vector2 scale = transform.localScale;
		iTween.ScaleTo(gameObject, iTween.Hash ("delay", delay, "time" , 0.25f, "x", scale.x*(1+squashFactor), "y", scale.y*(1-squashFactor), "easetype", iTween.EaseType.easeOutQuad));
		iTween.ScaleTo(gameObject, iTween.Hash ("delay", delay+0.25f, "time" , time, "x", scale.x*(1-squashFactor), "y", scale.y*(1+squashFactor), "easetype", iTween.EaseType.easeOutQuad));

		float allTime = time + delay + 0.25f;
		Invoke ("EndAction", allTime );

		return allTime;
	}

	private void OnFallActionMoveComplete()
	{
		AudioController.Instance.PlaySoundEffect( SOUND_TYPE.STEP );
	}

	/// <summary>
	/// The tooth starts stretched (x 0.9, y 1.1) and squashes while it falls. After landing it
	/// springs back to its original scale over 1.5 s. EndAction fires at landing, so the returned
	/// time excludes that 1.5 s.
	/// </summary>
	public float FallAction( Vector2 fallTo, float speed, float delay )
	{
		CurrentAction = ACTION_TYPE.move;

		float dist = Vector2.Distance(transform.position, fallTo);

		float time = dist / speed;

		iTween.MoveTo(gameObject, iTween.Hash ("delay", delay, "time" , time, "x", fallTo.x, "y", fallTo.y, "easetype", iTween.EaseType.easeInCubic, "oncomplete", "OnFallActionMoveComplete") );

		float squashFactor = 0.1f;
		Vector2 scale = transform.localScale;
		transform.localScale = new Vector3(scale.x * (1 - squashFactor), scale.y * (1 + squashFactor), 1);
		iTween.ScaleTo(gameObject, iTween.Hash ("delay", delay, "time" , time, "x", scale.x*(1+squashFactor), "y", scale.y*(1-squashFactor), "easetype", iTween.EaseType.easeInCubic));
		iTween.ScaleTo(gameObject, iTween.Hash ("delay", delay + time, "time" , 1.5f, "x", scale.x, "y", scale.y, "easetype", iTween.EaseType.easeOutElastic));

		float allTime = time + delay;
		Invoke ("EndAction", allTime );

		return allTime;
	}

	/// <summary>
	/// Resets the emotion and ends the current action, which reports mouth_open if the mouth was
	/// open.
	/// </summary>
	public void MouthClose()
	{
		script_Teeth_General.script_Teeth_Skin.SetEmotion( Teeth_Skin_Emotion.EMOTION_TYPE.normal );
		EndAction();
	}

	private MOUTH_COLOR curMouthColor;
	/// <summary>
	/// Schedules no EndAction, so the mouth stays open until MouthClose or an eaten item ends it.
	/// </summary>
	public void MouthOpen()
	{
		CurrentAction = ACTION_TYPE.mouth_open;

		SmoothMoviesController.PlayAnimation( selfAnim, "MouthOpen" );
		selfAnim.RestoreAnimationBoneTexture( "MouthOpen", "Mouth" );

		curMouthColor = MOUTH_COLOR.brown;
		// Values 51 to 99 pass, 49 of the 100 possible, so red is slightly less likely than brown.
		if( Random.Range( 0, 100 ) > 50 )
		{
			curMouthColor = MOUTH_COLOR.red;
			SmoothMoviesController.ChangeAnimationImages( selfAnim, "MouthOpen", "Mouth", "eat_2", "eat_3" );
		}
	}

	/// <summary>
	/// Called with the item when it reaches the mouth. Cancelling the pending EndAction keeps an
	/// earlier action from ending the eat early. The colour check must run before CurrentAction
	/// becomes eat. An open red mouth stays red, a closed mouth rolls again, and an open brown one
	/// keeps the default images.
	/// </summary>
	private void OnEatItemStart( GameObject item )
	{
		iTween.Stop (item);
		Destroy( item );
		CancelInvoke ("EndAction");

		float time = SmoothMoviesController.PlayAnimation( selfAnim, "Eat" );

		selfAnim.RestoreAnimationBoneTexture( "Eat", "Mouth" );

		if( ( CurrentAction == ACTION_TYPE.mouth_open && curMouthColor == MOUTH_COLOR.red ) ||
			( CurrentAction != ACTION_TYPE.mouth_open && Random.Range( 0, 100 ) > 50 ) )
		{
			SmoothMoviesController.ChangeAnimationImages( selfAnim, "Eat", "Mouth", "eat_2", "eat_3" );
		}

		CurrentAction = ACTION_TYPE.eat;

		AudioController.Instance.PlaySoundEffect( SOUND_TYPE.EAT );

		Invoke ("EndAction", time);

		script_Teeth_General.script_Teeth_Skin.SetEmotion( eatEmotionComplete, time );
	}

	/// <summary>
	/// Parenting the item to the tooth puts it in the same local space as the mouth bone. Speed is
	/// 500 divided by the x scale. Example: scale 0.5 gives 1000 local units per second, so a
	/// distance of 250 takes 0.25 s while the item shrinks to zero.
	/// </summary>
	public void EatItem( GameObject item )
	{
		Vector3 mouthPos = SmoothMoviesController.GetBone( selfAnim, "Mouth" ).boneTransform.localPosition;
		item.transform.parent = transform;
		float dist = Vector2.Distance(item.transform.localPosition, mouthPos);
		float time = dist / (500 / selfAnim.transform.localScale.x);
		iTween.MoveTo(item.gameObject, iTween.Hash ("time" , time, "x", mouthPos.x, "y", mouthPos.y, 
		                                            "islocal",true, "easetype", iTween.EaseType.linear, 
		                                            "oncompletetarget", gameObject, "oncompleteparams", item,
		                                            "oncomplete","OnEatItemStart") );

		iTween.ScaleTo (item, iTween.Hash ("time", time, "x", 0, "y", 0, "easetype", iTween.EaseType.easeInQuad));
	}

	private void EndAction()
	{
		if( OnTeethActionComplete != null )
			OnTeethActionComplete( script_Teeth_General, CurrentAction );

		CurrentAction = ACTION_TYPE.none;
	}

	/// <summary>
	/// Reschedules itself first so the idle loop keeps running even when one of the checks below
	/// skips the gesture.
	/// </summary>
	public void CalmThink()
	{
		CalmThinkInvoke();

		if( script_Teeth_General.script_Teeth_Skin.CurrentEmotion != Teeth_Skin_Emotion.EMOTION_TYPE.normal )
			return;

		if( CurrentAction != ACTION_TYPE.none )
			return;

		if( !isCanThink )
			return;

		script_Teeth_General.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.think;
	}

	/// <summary>
	/// Same loop as CalmThink. It plays Stay_2 at a random speed between 0.9 and 1.1, with a random
	/// boolean passed to PlayAnimation.
	/// </summary>
	public void CalmJump()
	{
		CalmJumpInvoke();

		if( script_Teeth_General.script_Teeth_Skin.CurrentEmotion != Teeth_Skin_Emotion.EMOTION_TYPE.normal )
			return;

		if( CurrentAction != ACTION_TYPE.none )
			return;

		if( !isCanJump )
			return;

		SmoothMoviesController.PlayAnimation( selfAnim, "Stay_2", Random.Range(0.9f, 1.1f), UsefulFeatures.GenerateRndBool() );
	}

	private void CalmThinkInvoke()
	{
		Invoke ("CalmThink", Random.Range(thinkTimeRange.x,thinkTimeRange.y));
	}

	private void CalmJumpInvoke()
	{
		Invoke ("CalmJump", Random.Range(jumpTimeRange.x,jumpTimeRange.y));
	}

	private void StartCalmInvoke()
	{
		CalmThinkInvoke();

		CalmJumpInvoke();
	}

	private void StopCalmInvoke()
	{
		CancelInvoke ("CalmThink");

		CancelInvoke ("CalmJump");
	}

	/// <summary>
	/// Sets the state to none so the idle timers start.
	/// </summary>
	private void Start()
	{
		CurrentAction = ACTION_TYPE.none;
	}
}
