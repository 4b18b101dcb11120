using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using ValraDex;

public class MainMenu_General : MonoBehaviour 
{
	#region Fields
	
	// Скроллер
	public UIScrollController script_ScrollController;

	// Панель с уровнями
	public MainMenu_LevelPanel script_LevelPanel;
	
	// Вывести попап покупки в конце заставки
	public static bool isShowBuyPopUp;
	
	//Покупка игры в маркете
	public MainMenu_ButtonsController script_MainMenu_ButtonsController;
	
	// Список кнопок на панели уровней
	List<MainMenu_LevelButton> list_LevelButton = new List<MainMenu_LevelButton>();
	
	#endregion
	
	#region Interactive
	
	void ActivateScene() {
		SceneManager.LoadScene("Loading");
	}
	
	void OnButtonClick(MainMenu_LevelButton button) {
		if (button.selfLevel == GAMES_LEVEL.none) { return; }
		// No level opens while the panel is scrolling.
		if (script_ScrollController.IsScrolling) { return; }

		// define action to call when test for level access is done positively
		System.Action EnterGame;
		EnterGame = () => {
			button.Script_SelfTeeth.script_Teeth_Skin.SetEmotion(Teeth_Skin_Emotion.EMOTION_TYPE.happy_without_jump);
			foreach (MainMenu_LevelButton button_level in list_LevelButton) {
				// Every button is disabled so nothing else can be clicked during the 0.25 s before
				// the Loading scene replaces this one.
				button_level.IsDisable = true;
			}
			foreach (MainMenu_FunctionalButton button_MainMenu in script_MainMenu_ButtonsController.list_Buttons) {
				button_MainMenu.IsDisable = true;
			}
			script_ScrollController.IsScrollEnable = false;
			// Loading_General reads this static when the Loading scene starts.
			Loading_General.loadingLevel = button.selfLevel;
			Invoke("ActivateScene", 0.25f);
		};

		// deal the callback when paid version check is done
		System.Action<bool> PaidCheckDone;
		PaidCheckDone = (isPremium) => {
			// and unlock the locked levels if paid version
			foreach (MainMenu_LevelButton button_level in list_LevelButton) {
				// Levels whose enum value is 0 or 1 are always open. Higher ones stay locked
				// unless premium, the same rule as in DealLocks and InitLevelButtons.
				if((int)button_level.selfLevel > 1) {
					button_level.IsLockGame = !isPremium;
				} else {
					button_level.IsLockGame = false;
				}
			}

			// A non-premium result only refreshes the locks and does not enter the game.
			if(isPremium) {
				EnterGame();
			}
		};

		// unlocked level can be just entered at once
		if (button.IsLockGame) {
			// wait the result
			AlvitroHelper.RegisterAuthCallBack(PaidCheckDone);
			// perform the auth
			AlvitroHelper.Auth();
		} else {
			EnterGame();
		}
	}
	#endregion
	
	#region Scroller
	/// <summary>
	/// Установка кнопоки в панель уровней
	/// </summary>
	void InitLevelButtons() {
		MainMenu_LevelButton[] all_LevelButton = gameObject.GetComponentsInChildren<MainMenu_LevelButton>(false);
		foreach (MainMenu_LevelButton levelButton in all_LevelButton) {
			// if it is not completed version lock all levels > PLAYGROUND
			levelButton.IsLockGame = false;
			if(!AlvitroHelper.IsPremiumAccount && ((int)levelButton.selfLevel) > 1) {
				levelButton.IsLockGame = true;
			}

			list_LevelButton.Add(levelButton);
			levelButton.OnButtonClick = OnButtonClick;
		}

		// if premium version enabled unlock all levels
		AlvitroHelper.AuthEvent += DealLocks;
	}

	void OnDestroy() {
		// we should remove our handler from the event queue
		AlvitroHelper.AuthEvent -= DealLocks;
	}

	void DealLocks (bool isPremium)
	{

		// if premium version enabled unlock all levels
		foreach (MainMenu_LevelButton levelButton in list_LevelButton) {
			// unlock the locked levels if paid version
			if((int)levelButton.selfLevel > 1) {
				levelButton.IsLockGame = !isPremium;
			} else {
				levelButton.IsLockGame = false;
			}
		}
	}

	void InitScroll() {
		// The scroll and touch areas both cover the whole camera view, centred on the origin.
		script_ScrollController.RectScrollConteiner = new Rect(-UsefulFeatures.CameraSize.x/2, -UsefulFeatures.CameraSize.y/2, UsefulFeatures.CameraSize.x, UsefulFeatures.CameraSize.y);
		script_ScrollController.RectScrollTouch = script_ScrollController.RectScrollConteiner;
		
		// A single item holds the whole level panel and is 350 narrower than the panel bounds.
		script_ScrollController.AddItems(1, new Vector2(script_LevelPanel.selfRectSize.bounds.size.x - 350, script_LevelPanel.selfRectSize.bounds.size.y));
		
		List<UIScrollItem> list_Item = script_ScrollController.GetItemsList();
		list_Item[0].ChildObj = script_LevelPanel.gameObject;
		list_Item[0].ChildObj.transform.localPosition = new Vector3(0, 0, 0);
		list_Item[0].ChildComponent = script_LevelPanel;
		
		script_ScrollController.IsScrollEnable = true;
	}
	#endregion
	
	#region Unity
	void OnFadeOutComplete() {
		// Cleared first so the buy popup shows only once. Returning skips the rate prompt on this
		// start.
		if (isShowBuyPopUp) { 
			isShowBuyPopUp = false;

			// and buy it whatewer it is or not
			script_MainMenu_ButtonsController.OnBuyFullVervsion(); 
			return; 
		}
		if (PopUp_RateApp.IsRateNow()) { script_MainMenu_ButtonsController.Rate(); }
	}
	
	void OnUIScrollEvent(UIScrollController.UISCROLL_EVENT eventType) {
		if (eventType == UIScrollController.UISCROLL_EVENT.scrollBegin) {
			foreach(MainMenu_LevelButton button in list_LevelButton) {
				button.DeselectButton();
			}
		}
	}
	
	void Start() {
		SpriteTexturesController.ChangeAllTexturesInScene();
		OnFadeOutComplete();
		script_ScrollController.OnUIScrollEvent = OnUIScrollEvent;
		InitLevelButtons();
		InitScroll();
		
		// Sounds
		AudioController.Instance.PlaySoundEffect(SOUND_TYPE.MOCKING);
		AudioController.Instance.PlayMusic(MUSIC_TYPE.MAIN_MENU);
		// Music starts at volume 0 and fades in over 3 s.
		AudioController.Instance.SetVolume(PlaySoundClass.AUDIO_TYPE.music, VOICE_TYPE.NONE, SOUND_TYPE.NONE, MUSIC_TYPE.ALL, 0);
		AudioController.Instance.FadeAudioByType(MUSIC_TYPE.ALL, AudioController.FADE_TYPE.fadeIn, 3f, 0);
	}
	
	void Update() {
	}
	#endregion
}
