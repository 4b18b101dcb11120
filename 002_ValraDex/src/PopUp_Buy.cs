/*
 * Remove-ads popup: Awake fills in uppercase localized captions and Start wires the buy and
 * decline buttons. Each click handler accepts only the first click and then starts the base
 * slide-out. Buy replaces OnPopUpHide with OnPopUpBuyApply, so that callback fires after the popup
 * has left the screen; decline keeps whatever OnPopUpHide already held.
 */
using UnityEngine;

public class PopUp_Buy : PopUp_Controller {

	public actionPopUpEvent OnPopUpBuyApply, OnPopUpNoBuyApply, OnPopUpRestoreApply;

	public EasyFontTextMesh txtCaption, txtBuy, txtNoBuy;
	public ButtonsMain buttonBuy, buttonNoBuy;
	private bool isButtonClick;

	void OnBuyBtnClick(ButtonsMain self){
		if(isButtonClick)return;
		isButtonClick = true;
		
		OnPopUpHide = OnPopUpBuyApply;
		Hide();
	}

	void OnNoBuyBtnClick(ButtonsMain self){
		if(isButtonClick)return;
		isButtonClick = true;
		
		Hide();
	}
	void OnRestoreBtnClick(ButtonsMain self){
		if(isButtonClick)return;
		isButtonClick = true;
		
		OnPopUpHide = OnPopUpRestoreApply;
		Hide();
	}

	void Awake() {
		// ToUpper turns the escaped line break into backslash-N, and Replace puts the lowercase
		// backslash-n text back.
		txtCaption.Text = Localization.getLocalizedString("PopUpBuy_RemoveAds", true).ToUpper().Replace("\\N", "\\n");
		txtBuy.Text = Localization.getLocalizedString("PopUpBuy_ButtonBuy", true).ToUpper().Replace("\\N", "\\n");
		txtNoBuy.Text = Localization.getLocalizedString("PopUpBuy_ButtonNoBuy", true).ToUpper().Replace("\\N", "\\n");
	}

	// Use this for initialization
	void Start () {
		base.Start();

		buttonBuy.OnButtonClick = OnBuyBtnClick;
		buttonNoBuy.OnButtonClick = OnNoBuyBtnClick;
	}
	

}
