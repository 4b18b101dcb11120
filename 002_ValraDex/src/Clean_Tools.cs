/*
 * Base behaviour for the cleaning tools: sliding in from one side of the screen, a pulsing red
 * hint, growing and shrinking on touch, and falling away before being destroyed.
 */
using UnityEngine;

public class Clean_Tools : MonoBehaviour {

	public enum SHOW_SIDE {left = -1, right = 1};
	
	public SmoothMoves.Sprite 	selfSprite;
	public SmoothMoves.Sprite spriteAditional;

	public FallDownObject script_FallDownObject;

	protected bool isShow;

	public bool IsShow
	{
		get{return isShow;}
	}

	protected virtual void OnShowComplete()
	{
		isShow	= true;
	}

	public virtual void Show()
	{ }

	/// <summary>
	/// Starts just beyond the chosen edge and, after 1 s, slides in to 30 units inside it. For
	/// example, a camera width of 1024 and a scaled sprite width of 100 give x 562 then 432 on the
	/// right, negated on the left. IsShow becomes true on arrival.
	/// </summary>
	protected void Show(SHOW_SIDE showSide, float posY)
	{
		this.transform.position					= new Vector3((UsefulFeatures.CameraSize.x / 2 + selfSprite.size.x * gameObject.transform.localScale.x / 2) * (int)showSide, posY, -8);
		
		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.BELL, 1.5f);
		
		iTween.MoveTo(gameObject, iTween.Hash(	"delay"				, 1.0f,
												"time"				, 1.0f, 
												"x"					, ((UsefulFeatures.CameraSize.x / 2 - (selfSprite.size.x * gameObject.transform.localScale.x / 2)) - 30) * (int)showSide, 
												"easetype"			, iTween.EaseType.easeOutBack, 
												"oncomplete"		, "OnShowComplete"));
	}
	
	public void Hide()
	{}

	void OnHelpUpdate(float val)
	{
		// As val drops, the colour (1, val, val) shifts from white toward red.
		selfSprite.SetColor(new Color(1, val, val));
	}
	
	public void HelpStart()
	{
		iTween.ValueTo(gameObject, iTween.Hash(	"time"				, 0.5f, 
														"from"				, 1.0f, 
														"to"				, 0.0f, 
														"easetype"			, iTween.EaseType.linear,
														"looptype"			, iTween.LoopType.pingPong, 
														"onupdate"			, "OnHelpUpdate"));
	}
	
	public void HelpStop()
	{
		// Stops only value tweens and resets the colour to white.
		iTween.Stop(gameObject, "value");
		OnHelpUpdate(1.0f);
	}

	void OnSizeUpdate()
	{
	}

	public virtual void OnTouchDown()
	{
		// Stopping all tweens also ends a running slide-in or hint pulse before the tool grows to
		// 0.5.
		iTween.Stop(gameObject);
		iTween.ScaleTo(gameObject, iTween.Hash(	"speed"			, 1.0f, 
												"x"				, 0.5f, 
												"y"				, 0.5f, 
												"easetype"		, iTween.EaseType.linear));
	}

	public virtual void OnTouchUp()
	{
		iTween.Stop(gameObject);
		iTween.ScaleTo(gameObject, iTween.Hash(	"speed"			, 1.0f, 
												"x"				, 0.4f, 
												"y"				, 0.4f, 
												"easetype"		, iTween.EaseType.linear));
	}

	protected virtual void OnFallDownObjectComplete()
	{
		Destroy(gameObject);
	}

	public void FallDown()
	{
		script_FallDownObject.OnFallDownObjectComplete 	= OnFallDownObjectComplete;
		script_FallDownObject.FallDown(selfSprite.size);
	}

	void Start () {
		SpriteTexturesController.ChangeTexturesAllChild(gameObject);
	}
}
