/*
 * Base class for modal popups. Show waits showDelay, then pauses the game with Time.timeScale = 0,
 * fades in the backdrop and drops the popup in from above the screen. Hide fades out and slides
 * the popup below the screen. When that finishes, OnHideComplete restores time, runs OnPopUpHide,
 * and then destroys or deactivates the object. The tweens ignore timescale because the game is
 * paused while a popup is open, and subclasses choose the outcome by assigning OnPopUpHide before
 * they call Hide.
 */
using UnityEngine;

public class PopUp_Controller : MonoBehaviour {
	public enum POPUP_HIDE_ACTION{
		Destroy 		= 0,
		SetInactive		= 1,
	};

	/// <summary>
	/// Static, so one flag is shared by every popup; Show sets it and any popup that finishes
	/// hiding clears it.
	/// </summary>
	public static bool isPopUpOpen;

	public POPUP_HIDE_ACTION popupHideAction; // action when popup is hided
	public PopUp_FadeController script_PopUp_FadeController;	// script that fade background out

	public delegate void actionPopUpEvent(PopUp_Controller self);
	public actionPopUpEvent OnPopUpShow, OnPopUpHide;	// action after popup is showed and hided

	private SmoothMoves.Sprite selfBgSprite;
	protected ButtonsMain buttonClose;

	/// <summary>
	/// Blocks repeated Hide calls, such as Escape pressed during the slide-out; only Show resets
	/// it.
	/// </summary>
	protected bool isPopUpHide;

	[HideInInspector]
	public float showDelay;

	protected void OnButtonCloseClick(ButtonsMain self){
		Hide();
	}

	void OnShowComplete(){
		if(OnPopUpShow != null)OnPopUpShow(this);
	}

	void OnHideComplete(){
		isPopUpOpen = false;

		// Undoes the pause set in ShowStart; OnPopUpHide runs after this line, so its handler sees
		// normal time.
		Time.timeScale = 1.0f;
		
		if(OnPopUpHide != null)OnPopUpHide(this);
		
		if(popupHideAction == POPUP_HIDE_ACTION.Destroy){
			Destroy(gameObject);
		}else{
			gameObject.SetActive(false);
			
			if(script_PopUp_FadeController != null)
				script_PopUp_FadeController.DeleteFadePlane();
		}
	}

	void ShowStart(){
		Time.timeScale = 0.0f;
		
		if(!gameObject.activeSelf)
			gameObject.SetActive(true);
		
		// Centered on the camera and 3 units in front of it on z; the fade plane goes 0.1 further
		// back.
		transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 3);

		GetComponent<PopUp_FadeController>().FadeIn(transform.position.z + 0.1f);
		
		iTween.MoveFrom(gameObject, iTween.Hash("ignoretimescale", true, 
		                                        "time", 0.5f, "y", Camera.main.transform.position.y + UsefulFeatures.CameraSize.y / 2, 
		                                        "easetype", iTween.EaseType.easeOutBack));
	}

	public void Show(){
		isPopUpOpen = true;

		isPopUpHide = false;

		Invoke("ShowStart", showDelay);
	}
	
	protected void Hide(){
		if(isPopUpHide)return;
		isPopUpHide = true;

		GetComponent<PopUp_FadeController>().FadeOut();

		// The popup ends below the bottom edge by half the background height plus 30, so no part
		// of it stays visible.
		iTween.MoveTo(gameObject, iTween.Hash("ignoretimescale", true, 
		                                      "time", 0.5f, "y", Camera.main.transform.position.y - UsefulFeatures.CameraSize.y / 2 - selfBgSprite.size.y / 2 - 30, 
		                                      "easetype", iTween.EaseType.easeInBack, 
		                                      "oncomplete", "OnHideComplete"));
	}

	// Use this for initialization
	protected void Start () {
		SpriteTexturesController.ChangeTexturesAllChild(gameObject);

		// Needs children named "bg" and "buttonClose"; if one is missing, Find returns null and
		// the .gameObject access throws.
		selfBgSprite = transform.Find("bg").gameObject.GetComponent<SmoothMoves.Sprite>();
		
		buttonClose = transform.Find("buttonClose").gameObject.GetComponent<ButtonsMain>();
		if(buttonClose != null) buttonClose.OnButtonClick = OnButtonCloseClick;
		
		// Destroy-type popups are shown as soon as they are created; SetInactive ones stay hidden
		// until Show is called.
		if(popupHideAction == POPUP_HIDE_ACTION.Destroy){
			Show();
		}else{
			gameObject.SetActive(false);
		}
		
	}

	protected void Update(){
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)){
			Hide();
		}
	}
}
