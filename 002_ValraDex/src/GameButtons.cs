/*
 * Slides a corner button (back at top-left, skip at top-right) off the top of the screen and back,
 * in local coordinates worked out from the camera size. Show and Hide change isShow and IsDisable
 * together and stop any running tween first, so a quick Hide then Show reverses the move instead
 * of stacking two tweens.
 */
using UnityEngine;

public class GameButtons : ButtonsMain {

	public enum POPUP_BUTTONS_TYPE{
		none,
		back,
		skip
	}
	public SmoothMoves.Sprite selfSprite;

	public POPUP_BUTTONS_TYPE buttonType;
	/// <summary>
	/// Starts true, so Show does nothing until Hide has run once.
	/// </summary>
	private bool isShow = true;

	public void Show(){
		if(isShow)return;
		
		isShow = true;
		IsDisable = false;
		
		iTween.Stop(gameObject);
		
		// Puts the button back at its corner so that MoveFrom ends there, even if a Hide was cut
		// off halfway.
		SetPosition();
		
		iTween.MoveFrom(gameObject, iTween.Hash("speed", 200, "islocal", true, 
		                                        "y", UsefulFeatures.CameraSize.y / 2 + selfSprite.size.y / 2, "easetype", iTween.EaseType.easeOutBack));
	}
	public void Hide(){
		if(!isShow)return;
		
		
		isShow = false;
		IsDisable = true;
		
		iTween.Stop(gameObject);
		
		iTween.MoveTo(gameObject, iTween.Hash("speed", 200, "islocal", true, 
		                                        "y", UsefulFeatures.CameraSize.y / 2 + selfSprite.size.y / 2, "easetype", iTween.EaseType.easeInBack));
	}
	
	void SetPosition(){
		float border = 10;
		if(buttonType == POPUP_BUTTONS_TYPE.back)
		{
			Vector2 size = GetComponent<MeshRenderer>().bounds.size;
			// With CameraSize (1024, 768) and a 100×80 button: x = -512 + 50 + 10 = -452 and y =
			// 384 - 40 - 10 = 334, which is 10 units in from the top-left corner.
			transform.localPosition = new Vector3(-UsefulFeatures.CameraSize.x / 2 + size.x / 2 + border, UsefulFeatures.CameraSize.y / 2 - size.y / 2 - border, 5);
		}else if(buttonType == POPUP_BUTTONS_TYPE.skip)
		{
			Vector2 size = GetComponent<MeshRenderer>().bounds.size;
			transform.localPosition = new Vector3(UsefulFeatures.CameraSize.x / 2 - size.x / 2 - border, UsefulFeatures.CameraSize.y / 2 - size.y / 2 - border, 5);
		}
	}
	
	void Awake(){
		SpriteTexturesController.ChangeTextures(gameObject);
	}
	
	void Start(){
		base.Start();
		
		SetPosition();
	}
}
