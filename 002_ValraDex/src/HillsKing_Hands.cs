/*
 * Animates one of the two hands. It sets a rest pose per side, moves to a holster pose to draw or
 * return the gun, spins the gun and aims at shot targets. Only a hand given the game reference
 * does the shared work: the accessory swap, the microbe timer and ending the game. Drawing goes
 * GetGun, then OnGetGunComplete, then the rest pose. Holstering goes GetGunBack, then
 * OnGetGunBackComplete, then the rest pose, then CompleteShot.
 */
using UnityEngine;

public class HillsKing_Hands : MonoBehaviour
{
	public enum HAND_TYPE
	{
		left,
		right
	}
	
	public SmoothMoves.Sprite spriteGun;
	public HillsKing_Puf script_Puf;
	
	private HAND_TYPE handType;
	public HAND_TYPE HandType
	{
		get
		{
			return handType;
		}
	}
	
	private HillsKing_General script_HillsKingGeneral;                

	private Vector3 startPos;
	private Vector3 startAngle;
	
	private void CompleteShot()
	{
		Games_General.instance.GameComplete();
	}
	
	public void Shot(Vector2 pos)
	{
		float angle = UsefulFeatures.GetAngle(pos, transform.position);
		// The hand is aimed with the angle from GetAngle. The left hand adds -270 and the mirrored
		// right hand adds 270.
		angle += (handType==HAND_TYPE.left ? -270 : 270);
		transform.localEulerAngles = new Vector3(0,0,angle);
		script_Puf.Puf();
	}	

	public void SetHand(HAND_TYPE _handType, HillsKing_General _script_HillsKingGeneral)
	{
		script_HillsKingGeneral = _script_HillsKingGeneral;
		
		handType = _handType;
		if(handType==HAND_TYPE.left)
		{
			transform.localScale = new Vector3(1,1,1);
			transform.localPosition = new Vector3(-610, 863, 0.2f);
			transform.localEulerAngles = new Vector3(0,0,62);
		}
		else
		{
			// A negative x scale mirrors the right hand.
			transform.localScale = new Vector3(-1,1,1);
			transform.localPosition = new Vector3(614, 799, 0.2f);
			transform.localEulerAngles = new Vector3(0,0,310);
		}
		
		// Saved as the rest pose that SetHandFirstPos returns to.
		startPos = transform.localPosition;
		startAngle = transform.localEulerAngles;
	}
	
	private void OnGetGunComplete()
	{
		
		if(script_HillsKingGeneral!=null)
		    script_HillsKingGeneral.script_Teeth_General.script_Teeth_Skin.ShowSuitPart(Teeth_Skin_Suits.SUITS_PART.accesory, false);
		
		// Returns to rest over 1 s after a 0.25 s delay. The gun spins during the first half of
		// that time.
		float time = 1f;
		float delay = 0.25f;
		
		spriteGun.gameObject.SetActive(true); 

		SetHandFirstPos(time,delay);
		RotateGun(time/2f,delay);
	}
	
	private void OnGetGunBackComplete()
	{
		if(script_HillsKingGeneral!=null)
		    script_HillsKingGeneral.script_Teeth_General.script_Teeth_Skin.ShowSuitPart(Teeth_Skin_Suits.SUITS_PART.accesory, true);
		
		float time = 1f;
		float delay = 0.25f;
		
		spriteGun.gameObject.SetActive(false); 

		SetHandFirstPos(time,delay);
		
		// Completes the game 1 s after holstering, while the hand is still settling back.
		if(script_HillsKingGeneral!=null)
		    Invoke("CompleteShot",1f);
	}
	
	private void OnSetHandFirstPosComplete()
	{
		// Runs at the end of every return to the rest pose, after drawing and after holstering
		// alike.
		if(script_HillsKingGeneral!=null)
		    script_HillsKingGeneral.script_HillsKing_MicrobeController.GenerationMicrobeTimer();
	}

	private void RotateGun(float time, float delay)
	{  
		// Skipped while the sound is already playing, so two hands spinning together play it once.
		if(!AudioController.Instance.IsSoundPlayNow(SOUND_TYPE.BUCKET))
			AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BUCKET); 
		// Three full spins backwards; RotateBy counts whole turns, where RotateTo would take the
		// short way to the same angle and not spin at all.
		iTween.RotateBy(spriteGun.gameObject,iTween.Hash("delay",delay,"time",time,"z",-3f,"easetype",iTween.EaseType.linear));
	}
	
	private void SetHandFirstPos(float time, float delay)
	{
		// Both tweens use the same delay and time, so move and rotation land together. Only the
		// rotation reports completion.
		iTween.MoveTo(gameObject,iTween.Hash("delay",delay,"time",time,"islocal",true,"x",startPos.x,"y",startPos.y,"easetype",iTween.EaseType.easeOutBack));
		iTween.RotateTo(gameObject,iTween.Hash("delay",delay,"time",time,"z",startAngle.z,"easetype",iTween.EaseType.easeOutBack,"oncomplete","OnSetHandFirstPosComplete")); 
	}
	
	private void MoveToGun(string completeFun, float time, float delay)
	{
		float posX = 0f;
		float posY = 0f;
		float angle = 0f;
		
		if(handType==HAND_TYPE.left)
		{	
			posX = -522;
			posY = 771;
			angle = 82;
		}
		else
		{
			posX = 619;
			posY = 815;
			angle = 265;
		}
		
		// Local coordinates in the Body bone's space. The move carries the completion callback,
		// and the rotation ends at the same moment.
		iTween.MoveTo(gameObject,iTween.Hash("delay",delay,"time",time,"x",posX,"y",posY,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete",completeFun));
		iTween.RotateTo(gameObject,iTween.Hash("delay",delay,"time",time,"z",angle,"islocal",true,"easetype",iTween.EaseType.linear));
	}
	
	public void GetGunBack()
	{
		float time = 1f;
		float delay = 0.5f;
		
		// The gun spins over the first 0.5 s of the 1 s move.
		MoveToGun("OnGetGunBackComplete",time,delay);
		RotateGun(time/2f,delay);
	}

	public void GetGun()
	{ 
		// The 1 s delay comes on top of the teeth' fall time before the hand reaches for the gun.
		float time = 0.5f;
		float delay = 1.0f;
		
		MoveToGun("OnGetGunComplete",time,delay);
	}
	
	void Start()
	{
		// Applied to the hand, the puff sprite and the gun sprite.
		SpriteTexturesController.ChangeTextures(gameObject);
		SpriteTexturesController.ChangeTextures(script_Puf.spritePuf.gameObject);
		SpriteTexturesController.ChangeTextures(spriteGun.gameObject);
	}
}
