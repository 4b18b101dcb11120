/*
 * Rate-the-app popup, together with the saved counters that decide when it appears. RateInit loads
 * the static state from ConfigMain on the first read, and each setter writes its value straight
 * back. IsRateNow counts one event per call and returns true once both the event and use counters
 * reach their thresholds, unless the player has already rated or declined. Remind and close reset
 * both counters so the countdown starts over; rate and decline set IsRateNotShow, which stays set.
 */
using UnityEngine;

public class PopUp_RateApp : PopUp_Controller {

	public static bool IsRateNotShow{
		get{
			RateInit();
			return isRateNotShow;
		}
		set{ 
			isRateNotShow = System.Convert.ToBoolean(value);
			ConfigMain.SetInt("RateNotShow", System.Convert.ToInt16(isRateNotShow));
		}
	}

    /// <summary>
    /// Replaced by the stored value the first time a getter runs RateInit.
    /// </summary>
    static bool isRateNotShow = true;
	static int needEventsUntilPrompt = 3;

	public static int CurEventsUntilPrompt{
		get{
			RateInit();
			return curEventsUntilPrompt;
		}
		set{
			curEventsUntilPrompt = value;
			ConfigMain.SetInt("EventsUntilPrompt", curEventsUntilPrompt);
		}
	}
	public static int CurUsesUntilPrompt{
		get{
			RateInit();
			return curUsesUntilPrompt;
		}
		set{

			// Once IsRateNotShow is set, uses are no longer tracked, so the resets from remind or
			// close are skipped as well.
			if(IsRateNotShow){	// remove show dialog every time after close game
				return;
			}

			curUsesUntilPrompt = value;
			ConfigMain.SetInt("UsesUntilPrompt", curUsesUntilPrompt);
		}
	}

	static bool isRateInit;
	static int curEventsUntilPrompt, curUsesUntilPrompt, needUsesUntilPrompt;
	
	public actionPopUpEvent OnPopUpRateApply, OnPopUpRateDecide;
	public EasyFontTextMesh descriptionTxt, rateBtnTxt, remindBtnTxt, declideBtnTxt;
	public ButtonsMain rateBtn, remindBtn, declideBtn;
	bool isButtonClick;
	
	new void OnButtonCloseClick(ButtonsMain self){
		CurEventsUntilPrompt = 0;
		CurUsesUntilPrompt = 0;
		base.OnButtonCloseClick(self);
	}
	
	void OnRate(ButtonsMain self){
		if(isButtonClick)return;
		isButtonClick = true;
		
		IsRateNotShow = true;
		OnPopUpHide = OnPopUpRateApply;
		Hide();
	}
	
	void OnRemind(ButtonsMain self){
		if(isButtonClick)return;
		isButtonClick = true;
		
		CurEventsUntilPrompt = 0;
		CurUsesUntilPrompt = 0;
		
		Hide();
	}
	
	void OnDeclide(ButtonsMain self){
		if(isButtonClick)return;
		isButtonClick = true;
		
		IsRateNotShow = true;
		OnPopUpHide = OnPopUpRateDecide;
		Hide();
	}

	static void RateInit() {
		if(isRateInit) return;

		// Stored as 0 or 1; a missing key gives 0, which means the prompt is still allowed.
		isRateNotShow = System.Convert.ToBoolean(ConfigMain.GetInt("RateNotShow", 0));
		
		curEventsUntilPrompt = ConfigMain.GetInt("EventsUntilPrompt", 0);
		curUsesUntilPrompt = ConfigMain.GetInt("UsesUntilPrompt", 0);

		isRateInit = true;
	}

	public static bool IsRateNow() {

		if (IsRateNotShow) {
			return false;
		} else {
			// Saved on each call. A stored 2 becomes 3, and 3 is not below needEventsUntilPrompt
			// (3), so the result then depends on the use count.
			++CurEventsUntilPrompt;
			if (CurEventsUntilPrompt < needEventsUntilPrompt
				|| CurUsesUntilPrompt < needUsesUntilPrompt) {
				return false;
			} else {
				return true;
			}
		}
	}
	
	void Awake () {
		string txt = Localization.getLocalizedString("PopUpRate_Description", true);
		txt = txt.ToUpper();
		// Unlike the other popups, this replaces the sequence with a real newline character.
		descriptionTxt.Text = txt.Replace("\\N", "\n");
		rateBtnTxt.Text = Localization.getLocalizedString("PopUpRate_ButtonRate", true);
		remindBtnTxt.Text = Localization.getLocalizedString("PopUpRate_ButtonRemind", true);

		if(ConfigMain.CurrentLanguage == "es" || ConfigMain.CurrentLanguage == "fr"){
			remindBtnTxt.Textanchor = EasyFontTextMesh.TEXT_ANCHOR.MiddleCenter;
			remindBtnTxt.Size = 45;
		}
			
		declideBtnTxt.Text = Localization.getLocalizedString("PopUpRate_ButtonDeclie", true);

	}
	
	new void Start () {
		base.Start();
		
		rateBtn.OnButtonClick = OnRate;
		remindBtn.OnButtonClick = OnRemind;
		declideBtn.OnButtonClick = OnDeclide;
		
		// Replaces the base close handler that base.Start assigned, so the close button also
		// resets the counters.
		buttonClose.OnButtonClick = OnButtonCloseClick;
	}

	new void Update(){
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)){
			// Hides the base Update, so Escape and Menu also reset the counters before the popup
			// closes.
			OnButtonCloseClick(null);
		}
	}
}
