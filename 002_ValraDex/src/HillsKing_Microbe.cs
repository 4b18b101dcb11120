/*
 * A pooled microbe that walks along a Bézier curve from one end until it crosses StopPositionX. It
 * stays there and repeats one action every 1 to 3 s: it throws dirt if it has a Throw clip,
 * otherwise it jumps. The animation's user triggers drive each step. After four jumps it plays
 * Disappearance and returns to the pool. Setup needs SelfBezierCurve first, because the
 * SelfDirectionType setter reads it, then SelfSpeed and StopPositionX, then Move. Being shot stops
 * it at once.
 */
using UnityEngine;
using SmoothMoves;

public class HillsKing_Microbe : ObjectPoolItemList
{
	public enum DIRECTION_TYPE
	{
		from_left,
		from_right,
	}
	
	public delegate void actionOnMicrobeDestry(HillsKing_Microbe self);
	public actionOnMicrobeDestry OnMicrobeDestry;
	
	public BoneAnimation selfAnim;
	public HillsKing_Dirty prefab_Dirty;
	
	private BezierCurve selfBezierCurve;
	private DIRECTION_TYPE selfDirectionType;
	public DIRECTION_TYPE SelfDirectionType
	{
		get
		{
			return selfDirectionType;
		}
		set
		{
			// Puts the microbe at the start end of the curve: 0 from the left, 1 from the right.
			selfDirectionType = value;
			if(selfDirectionType == DIRECTION_TYPE.from_left)
				transform.position = selfBezierCurve.GetPointAt(0);
			else
				transform.position = selfBezierCurve.GetPointAt(1);
		}
	}

	private float selfSpeed;
	public float SelfSpeed
	{
		get
		{
			return selfSpeed;
		}
		set
		{
			// Spreads speeds ±10%. Example: 100 gives a value from 90 to 110. The getter never
			// returns the value that was set.
			selfSpeed = Random.Range(value*0.9f,value*1.1f);
		}
	}
	
	private float jumpHeight = 120;
	
	private float stopPositionX;
	public float StopPositionX
	{
		get
		{
			return stopPositionX;
		}
		set
		{
			stopPositionX = value;
		}
	}
	
	
	private int jumpCount;
	private float jumpStartPosY;
	
	public BezierCurve SelfBezierCurve
	{
		get
		{
			return selfBezierCurve;
		}
		set
		{
			selfBezierCurve = value;
		}
	}
	
	private void OnJump()
	{
		
		SmoothMoviesController.PlayAnimation(selfAnim,1, "Jump");
		
	}
	
	private void OnThrow()
	{
        SmoothMoviesController.PlayAnimation(selfAnim, "Throw");
	}
	
	private void StartActionTimer()
	{
		string funName = "OnJump";
		Vector2 delayRange = new Vector2(1f,3f);
		
		// A microbe with a Throw clip only throws and never jumps.
		if(SmoothMoviesController.CheckAnimationClip(selfAnim, "Throw"))
		{
			funName = "OnThrow";
		}
		
		Invoke(funName,Random.Range(delayRange.x,delayRange.y));
	}
	
	private void OnMoveUpdate(float val)
	{
		transform.position = selfBezierCurve.GetPointAt(val);	
						
		// The stop test depends on direction: rightward walkers stop at or past StopPositionX,
		// leftward ones at or before it.
		if( (selfDirectionType == DIRECTION_TYPE.from_left && transform.position.x >= StopPositionX) || (selfDirectionType == DIRECTION_TYPE.from_right && transform.position.x <= StopPositionX) )
		{
			iTween.Stop(gameObject);
			// The walking height becomes the baseline each jump returns to.
			jumpStartPosY = transform.position.y;
			
			selfAnim.Stop();
			selfAnim.Play("Normal");
			StartActionTimer();
		}
	}
	
	public void Move()
	{
		jumpCount = 0;
		selfAnim.RegisterUserTriggerDelegate( OnMicrobeAction );
		
		selfAnim.Play("Move");
        // Tweens the curve parameter 0→1 from the left or 1→0 from the right. OnMoveUpdate
        // receives each value.
        iTween.ValueTo(gameObject, iTween.Hash("speed", selfSpeed, "from", selfDirectionType == DIRECTION_TYPE.from_left ? 0f : 1f, "to", selfDirectionType == DIRECTION_TYPE.from_left ? 1f : 0f, "easetype", iTween.EaseType.linear, "onupdate", "OnMoveUpdate"));
	}
	
	private float GetJumpTime()
	{
		// Three tenths of the time GetAnimationTime reports for Jump. It is used for both the rise
		// and the fall.
		return (SmoothMoviesController.GetAnimationTime(selfAnim, "Jump") / 10f) * 3f;
	}
	
	private void OnMicrobeAction( UserTriggerEvent triggerEvent )
	{
		if(triggerEvent.tag == "OnJumpUp")
		{
			// Each jump plays slower. jumpCount 0 to 3 gives speeds 0.9, about 0.79, about 0.68
			// and about 0.57. OnJumpDownComplete restores the speed to 1.
			SmoothMoviesController.SetAnimationSpeed(selfAnim, "Jump", 0.9f - (jumpCount/9f));
            iTween.MoveBy(gameObject, iTween.Hash("time", GetJumpTime(), "y", jumpHeight, "easetype", iTween.EaseType.linear));
		}		
		else if(triggerEvent.tag == "OnJumpDown")
		{
			// The count rises on each landing. The fourth landing makes it 4, so the microbe
			// disappears instead of scheduling another action.
			if(++jumpCount>3)
			{
				iTween.Stop(gameObject);
				selfAnim.Stop();
				selfAnim.Play("Disappearance");
				return;
			}
			
            iTween.MoveTo(gameObject, iTween.Hash("time", GetJumpTime(), "y", jumpStartPosY, "easetype", iTween.EaseType.linear, "oncomplete", "StartActionTimer"));
		}
		else if(triggerEvent.tag == "OnJumpDownComplete")
		{
			SmoothMoviesController.SetAnimationSpeed(selfAnim, "Jump", 1f);
		}
		else if(triggerEvent.tag == "OnDisappearanceComplete")
		{
			OnMicrobeDestroy(true);
		}
		else if(triggerEvent.tag == "Throw")
		{
            AnimationBone dirtyBone = SmoothMoviesController.GetBone(selfAnim, "Dirty");
			HillsKing_Dirty dirty = (HillsKing_Dirty)Instantiate(prefab_Dirty);   
            // Starts at the Dirty bone, 0.001 nearer the camera than the microbe.
            dirty.transform.position = new Vector3(dirtyBone.boneTransform.position.x, dirtyBone.boneTransform.position.y, transform.position.z - 0.001f);
			// The target is the teeth position offset by -100 to 99 in x and 50 to 249 in y, with
			// integer offsets, and 5 nearer the camera in z.
			dirty.Throw(new Vector3(((HillsKing_General)Games_General.instance).script_Teeth_General.transform.position.x + Random.Range(-100,100),((HillsKing_General)Games_General.instance).script_Teeth_General.transform.position.y + 150 + Random.Range(-100,100), ((HillsKing_General)Games_General.instance).script_Teeth_General.transform.position.z - 5f));
			
		}
		else if(triggerEvent.tag == "ThrowComplete")
		{
			// The next action is scheduled 1 s after the throw ends.
			Invoke("StartActionTimer",1f);
		}
		
		
	}
	
	private void OnMicrobeDestroy(bool isAtack = true)
	{
		if(OnMicrobeDestry!=null)
            OnMicrobeDestry(this);
		
		// The listener is told first, then the object goes back to the pool under its prefab id.
		ObjectPool.addObject(this, ObjectPrefabId);

	}
	
	/// <summary>
	/// Shooting stops all motion, animation and pending jumps or throws so nothing runs on after
	/// pooling.
	/// </summary>
	public void OnMicrobeTouch()
	{
		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.GUN); 
		CancelInvoke();
		iTween.Stop(gameObject);
		selfAnim.Stop();
		OnMicrobeDestroy(false);
	}
	
	void Start()
	{
		SpriteTexturesController.ChangeMaterials(gameObject);
	}
}
