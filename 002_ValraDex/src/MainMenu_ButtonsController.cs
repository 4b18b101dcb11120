/*
 * Runs the main menu's row of function buttons. It spaces the active buttons evenly across the
 * camera width and sends each click to a handler by button type. Links, email, rating and buying
 * are gated behind a parent-lock popup, and the real action runs as that popup's apply callback.
 * Rating and buying first show their own popup, whose callbacks then open the parent lock. The
 * music button flips the stored setting, swaps its sprite and fades the main-menu music in or out.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenu_ButtonsController : MonoBehaviour {
	
	public PopUp_RateApp prefab_PopUpRate;
	public PopUp_ParentLock prefab_PopUpParentLock;
	public PopUp_Buy prefab_PopUpBuy;
	
	public List<MainMenu_FunctionalButton> list_Buttons;
	
	#region Action

	string MyEscapeURL(string url) {
		return WWW.EscapeURL(url).Replace("+", "%20");
	}
	
	/// <summary>
	/// The signature matches the popup callback type so it can be passed to ShowPopUpParentLock.
	/// </summary>
	void OnEmail(PopUp_Controller self) {
		string email = "support@samplestudio.example";
		string subject = MyEscapeURL("Funny Alphabet");
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	
	void OnBuy(PopUp_Controller self) { ConfigMain.BuyApp(); }
	void OnRate(PopUp_Controller self) { ConfigMain.RateApp(); }
	void OnFB(PopUp_Controller self) { Application.OpenURL("https://www.facebook.com/sample.studio.page"); }
	void OnBK(PopUp_Controller self) { Application.OpenURL("http://vk.com/sample.studio.page"); }
	/// <summary>
	/// Uses the market: scheme, so the device needs an app that handles it.
	/// </summary>
	void OnApp(PopUp_Controller self) {
		string link = string.Empty;
		link = "market://search?q=pub:Sample+Studio";
		Application.OpenURL(link);
	}
	
	/// <summary>
	/// Returns without doing anything while any popup is open, so repeated taps never stack popups.
	/// Otherwise it stores the given action as the lock popup's apply callback.
	/// </summary>
	void ShowPopUpParentLock(PopUp_Controller.actionPopUpEvent popupEvent) {
		if (PopUp_Controller.isPopUpOpen) { return; }
		PopUp_ParentLock inst = (PopUp_ParentLock)Instantiate(prefab_PopUpParentLock);
		inst.OnPopUpParentLockApply = popupEvent;
	}
	
	void OnButtonFbClick() { ShowPopUpParentLock(OnFB); }
	void OnButtonVkClick() { ShowPopUpParentLock(OnBK); }
	void OnButtonAppClick() { ShowPopUpParentLock(OnApp); }
	void OnButtonEmailClick() { ShowPopUpParentLock(OnEmail); }
	
	/// <summary>
	/// Public so the menu scene can open it after its fade-out. Unlike OnButtonRateClick, it does
	/// not check for an open popup.
	/// </summary>
	public void Rate() {
		PopUp_RateApp inst = (PopUp_RateApp)Instantiate(prefab_PopUpRate);
		inst.OnPopUpRateApply = OnRateParentCheck;
		inst.OnPopUpRateDecide = OnRateDecideParentCheck;
	}
	
	void OnButtonRateClick() {
		if (PopUp_Controller.isPopUpOpen) { return; }
		Rate();
	}
	
	/// <summary>
	/// Applying the rate popup leads, through the parent lock, to the store rating.
	/// </summary>
	void OnRateParentCheck(PopUp_Controller self) {
		ShowPopUpParentLock(OnRate);
	}
	/// <summary>
	/// The other choice in the rate popup leads, through the parent lock, to the email draft.
	/// </summary>
	void OnRateDecideParentCheck(PopUp_Controller self) {
		ShowPopUpParentLock(OnEmail);
	}
	
	void OnButtonMusicClick() {
		// If music is off in settings but main-menu music is still reported as playing, the tap is
		// ignored and the setting is not flipped.
		if (!ConfigMain.IsPlayMusic && AudioController.Instance.IsMusicPlayNow(MUSIC_TYPE.MAIN_MENU)) return;
		ConfigMain.IsPlayMusic = !ConfigMain.IsPlayMusic;
		SetMusic(ConfigMain.IsPlayMusic);
		if (ConfigMain.IsPlayMusic) {
			AudioController.Instance.PlayMusic(MUSIC_TYPE.MAIN_MENU, 1f);
			AudioController.Instance.FadeAudioByType(PlaySoundClass.AUDIO_TYPE.music, VOICE_TYPE.NONE, SOUND_TYPE.NONE, MUSIC_TYPE.MAIN_MENU, AudioController.FADE_TYPE.fadeIn, -1f, 0f);
		} else {
			AudioController.Instance.FadeAudioByType(PlaySoundClass.AUDIO_TYPE.music, VOICE_TYPE.NONE, SOUND_TYPE.NONE, MUSIC_TYPE.MAIN_MENU, AudioController.FADE_TYPE.fadeOut, -1f, 0f);
		}
	}
	
	/// <summary>
	/// Works only in the free build and when no popup is open. The purchase itself is reached only
	/// through the parent lock.
	/// </summary>
	public void OnBuyFullVervsion() {
		if (!ConfigMain.FREE_VERSION_APP) { return; }
		if (PopUp_Controller.isPopUpOpen) { return; }
		PopUp_Buy inst = (PopUp_Buy)Instantiate(prefab_PopUpBuy);
		inst.OnPopUpBuyApply = OnBuyParentCheck;
	}
	
	void OnBuyParentCheck(PopUp_Controller self) {
		ShowPopUpParentLock(OnBuy);
	}
	#endregion
	
	#region ButtonsController
	
	/// <summary>
	/// GetButtonType returns APP when no button matches, so a click from an unknown object acts as
	/// the APP button.
	/// </summary>
	void OnButtonClick(ButtonsMain self) {
		switch (GetButtonType(self.gameObject)) {
		case MainMenu_FunctionalButton.BUTTON_TYPE.APP:		{	OnButtonAppClick();		break;	}
		case MainMenu_FunctionalButton.BUTTON_TYPE.EMAIL:	{	OnButtonEmailClick();	break;	}
		case MainMenu_FunctionalButton.BUTTON_TYPE.FB:		{	OnButtonFbClick();		break;	}
		case MainMenu_FunctionalButton.BUTTON_TYPE.MUSIC:	{	OnButtonMusicClick();	break;	}
		case MainMenu_FunctionalButton.BUTTON_TYPE.RATE:	{	OnButtonRateClick();	break;	}
		case MainMenu_FunctionalButton.BUTTON_TYPE.VK:		{	OnButtonVkClick();		break;	}
		}
	}
	
	#endregion
	
	#region Music
	void SetMusic(bool isEnable) {
		MainMenu_FunctionalButton button = GetButtonByType(MainMenu_FunctionalButton.BUTTON_TYPE.MUSIC);
		if (isEnable) {
			// The sprite texture name follows the music state.
			button.selfSprite.SetTextureName("music_on");
		} else {
			button.selfSprite.SetTextureName("music_off");
		}
	}
	
	#endregion
	
	#region AlligningButtons
	/// <summary>
	/// Runs once from Start. It positions the active buttons and sets the click handler on every
	/// listed button, inactive ones too.
	/// </summary>
	void Allign() {
		float width = 0;
		int count = 0;
		foreach (MainMenu_FunctionalButton button in list_Buttons) {
			if (!button.gameObject.activeSelf) continue;
			width += button.selfSprite.size.x;
			count++;
		}
		
		// The width left over is split into count+1 equal gaps, counting active buttons only. A
		// 1000-wide view with buttons totalling 600 and 4 buttons gives 80 per gap.
		float space = (UsefulFeatures.CameraSize.x - width) / (count + 1);
		float offset = -UsefulFeatures.CameraSize.x/2;

		foreach (MainMenu_FunctionalButton button in list_Buttons) {
			if (button.gameObject.activeSelf) {
					// With the 80 gap above, starting at -500, a first button 150 wide gets its
					// centre at -500+75+80=-345. The offset then moves to its right edge at -270.
					offset += button.selfSprite.size.x/2 + space;
					button.transform.position = new Vector3(offset, button.transform.position.y, button.transform.position.z);
					offset += button.selfSprite.size.x/2;
			}
			button.OnButtonClick = OnButtonClick;
		}
	}
	
	/// <summary>
	/// Returns the first button of that type in list order, or null if there is none.
	/// </summary>
	MainMenu_FunctionalButton GetButtonByType(MainMenu_FunctionalButton.BUTTON_TYPE type) {
		foreach (MainMenu_FunctionalButton button in list_Buttons) {
			if (button.selfButtonType == type) {
				return button;
			}
		}
		return null;
	}
	
	#endregion
	
	#region Getter/Setter
	
	MainMenu_FunctionalButton.BUTTON_TYPE GetButtonType(GameObject buttonGO) {
		foreach (MainMenu_FunctionalButton button in list_Buttons) {
			if (button.gameObject == buttonGO) { return button.selfButtonType; }
		}
		return MainMenu_FunctionalButton.BUTTON_TYPE.APP;
	}
	
	#endregion
	
	#region Unity
	void Start() {
		// Allign runs first so the buttons are placed and wired before the music sprite is set.
		Allign();
		SetMusic(ConfigMain.IsPlayMusic);
	}
	
	void Update() {
	}
	#endregion
}
