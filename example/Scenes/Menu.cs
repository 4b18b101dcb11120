// Builders of the Menu scene (level buttons with tooth faces on a scroll list, the functional
// buttons, the popup prefabs, the cross-promotion banner) and of the Loading scene; the games'
// in-game menu button prefab.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Sprite = SmoothMoves.Sprite;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>Distance between the level buttons on the panel.</summary>
        const float MenuLevelStep = 280;

        /// <summary>
        /// Builds the Menu scene: a horizontal scroll list, a level panel with one button per game,
        /// the functional buttons with their popups, the ads controller, and the SDK lock objects.
        /// </summary>
        public static void Menu()
        {
            MainCamera();
            var general = Obj<MainMenu_General>("MainMenu_General");

            var scroll = Obj<UIScrollController>("ScrollController");
            // Horizontal scrolling that settles centred, with a border of 100 on the x axis.
            scroll.scrollDirectionType = UIScrollController.UIScrollDirection.horisontal;
            scroll.scrollAlignType = UIScrollController.UIScrollAlign.center;
            scroll.scrollingType = UIScrollController.UIScrollingType.soft;
            scroll.borderScrollSize = new Vector2(100, 0);
            scroll.UIScrollView = Obj<UIScrollView>("ScrollView", scroll.gameObject);
            // The item template is stored as a prefab of its GameObject.
            scroll.prefab_ScrollItem = EngineHost.Prefab(Obj<UIScrollItem>("ScrollItem").gameObject);
            general.script_ScrollController = scroll;

            // The panel is as wide as the buttons plus the 350 that InitScroll takes off.
            var panel = Obj<MainMenu_LevelPanel>("LevelPanel", general.gameObject);
            panel.selfRectSize = panel.gameObject.AddComponent<BoxCollider2D>();
            panel.selfRectSize.size = new Vector2(MenuLevelStep * (int)GAMES_LEVEL.COUNT + 350, 400);
            general.script_LevelPanel = panel;
            // One face template is shared by every level button.
            Teeth_General face = ToothPrefab();
            // One button is made for each level from FindItem up to, but not including, COUNT.
            for (var level = GAMES_LEVEL.FindItem; level < GAMES_LEVEL.COUNT; level++)
            {
                // Buttons are spaced 280 apart around index 4.5, so index 4 sits at x -140 and
                // index 5 at x 140.
                var button = MenuButton<MainMenu_LevelButton>(level.ToString(), panel.gameObject, MenuLevelStep * ((int)level - 4.5f), 0, 240, 240);
                button.selfLevel = level;
                // The sex alternates with the level's number: even levels get SEX_TYPE value 0 and
                // odd levels get value 1.
                button.curSex = (Teeth_Skin_Sex.SEX_TYPE)((int)level % 2);
                button.prefab_FaceTeeth = face;
                button.facePosGO = Obj("FacePos", button.gameObject, 0, -100, -1);
                // At 0.12 the tooth's 1400 x 1600 bounds shrink to about 168 x 192, small enough
                // to fit the 240 x 240 button.
                button.facePosGO.transform.localScale = Vector3.one * 0.12f;
                // The lock sits in the upper right of the button at z -2, in front of the button
                // at z -1.
                button.spriteLock = Obj<Sprite>("Lock", button.gameObject, 80, 80, -2);
                button.spriteLock.TextureSize = new Vector2(60, 60);
            }

            var buttons = Obj<MainMenu_ButtonsController>("ButtonsController");
            var icons = SmoothMoves.TextureAtlas.Create("MenuButtons", "music_on", "music_off", "fb", "vk", "app", "email", "rate");
            buttons.list_Buttons = new List<MainMenu_FunctionalButton>();
            foreach (var type in new[] { MainMenu_FunctionalButton.BUTTON_TYPE.MUSIC, MainMenu_FunctionalButton.BUTTON_TYPE.FB, MainMenu_FunctionalButton.BUTTON_TYPE.VK,
                                         MainMenu_FunctionalButton.BUTTON_TYPE.APP, MainMenu_FunctionalButton.BUTTON_TYPE.EMAIL, MainMenu_FunctionalButton.BUTTON_TYPE.RATE })
            {
                // Every functional button starts at the same spot, (0, -300, -5).
                var button = Obj<MainMenu_FunctionalButton>(type.ToString(), buttons.gameObject, 0, -300, -5);
                button.selfButtonType = type;
                button.selfSprite = button.gameObject.AddComponent<Sprite>();
                button.selfSprite.SetAtlas(icons);
                // MUSIC starts on "music_on"; every other button uses its type name in lower case
                // (FB becomes "fb", RATE becomes "rate"), and each of these names is in the
                // MenuButtons atlas.
                button.selfSprite.SetTextureName(type == MainMenu_FunctionalButton.BUTTON_TYPE.MUSIC ? "music_on" : type.ToString().ToLower());
                buttons.list_Buttons.Add(button);
            }
            // The same parent-lock template is handed to both the buttons controller and the ads
            // controller.
            PopUp_ParentLock parentLock = ParentLockPrefab();
            buttons.prefab_PopUpParentLock = parentLock;
            buttons.prefab_PopUpRate = RatePrefab();
            buttons.prefab_PopUpBuy = BuyPrefab();
            general.script_MainMenu_ButtonsController = buttons;

            var ads = Obj<AdsController>("AdsController");
            // Ads are placed at the top right and shown horizontally.
            ads.adsPos = AdsController.ADS_POSITION.TOP_RIGHT;
            ads.adsShow = AdsController.ADS_SHOW.HORISONTAL;
            ads.prefab_PopUpParentLock = parentLock;
            ads.prefab_Ads = Obj<AdsObject>("Ads");
            // A plane (10 x 10) turned to the camera; UpdateImage scales it to the picture's pixels.
            ads.prefab_Ads.gameObject.AddComponent<MeshRenderer>().localBounds = new Bounds(Vector3.zero, new Vector3(10, 0, 10));
            ads.prefab_Ads.transform.localRotation = Quaternion.Euler(-90, 0, 0);
            EngineHost.Prefab(ads.prefab_Ads);

            MenuLocks();
        }

        public static void Loading()
        {
            MainCamera();
            Obj<Loading_General>("Loading_General");
            // The loading picture on a plane (10 x 10) turned to the camera.
            var background = Obj<PlaneTextureController>("Background", null, 0, 0, 10);
            background.gameObject.AddComponent<MeshRenderer>().localBounds = new Bounds(Vector3.zero, new Vector3(10, 0, 10));
            background.transform.localRotation = Quaternion.Euler(-90, 0, 0);
            // The picture is given by a name that the controller loads.
            background.pngName = "bg_loading";
        }

        /// <summary>The games' menu button (top left corner): back to the Menu through Loading.</summary>
        public static PopUp_Buttons MenuButtonPrefab()
        {
            // A 100 x 100 button at the origin; its menu type sends the player back through
            // Loading.
            var button = MenuButton<PopUp_Buttons>("ButtonMainMenu", null, 0, 0, 100, 100);
            button.buttonType = PopUp_Buttons.POPUP_BUTTONS_TYPE.menu;
            return EngineHost.Prefab(button);
        }

        /// <summary>A touchable button with a sprite of the given size.</summary>
        static T MenuButton<T>(string name, GameObject parent, float x, float y, float w, float h) where T : ButtonsMain
        {
            // Every button made here sits at z -1.
            var button = Obj<T>(name, parent, x, y, -1);
            // The sprite is added to the button's own object, at the given size.
            button.gameObject.AddComponent<Sprite>().TextureSize = new Vector2(w, h);
            return button;
        }

        /// <summary>
        /// Texts sit at z -2, in front of the buttons at z -1.
        /// </summary>
        static EasyFontTextMesh MenuText(string name, GameObject parent, float x = 0, float y = 0) => Obj<EasyFontTextMesh>(name, parent, x, y, -2);

        /// <summary>A popup's root with the children every popup looks up: "bg" and "buttonClose".</summary>
        static T MenuPopUp<T>(string name) where T : PopUp_Controller
        {
            var popup = Obj<T>(name);
            // Each popup gets its own fade controller.
            popup.script_PopUp_FadeController = popup.gameObject.AddComponent<PopUp_FadeController>();
            Obj<Sprite>("bg", popup.gameObject).TextureSize = new Vector2(900, 600);
            // The background is 900 x 600, so its corner is at (450, 300); the 80 x 80 close
            // button centred at (420, 270) reaches 10 past both edges.
            MenuButton<ButtonsMain>("buttonClose", popup.gameObject, 420, 270, 80, 80);
            return popup;
        }

        /// <summary>"a+b=" with the number buttons "1".."10" in a row below.</summary>
        static PopUp_ParentLock ParentLockPrefab()
        {
            var popup = MenuPopUp<PopUp_ParentLock>("PopUpParentLock");
            popup.captionTxt = MenuText("caption", popup.gameObject, 0, 200);
            popup.sampleTxt = MenuText("sample", popup.gameObject, 0, 50);
            popup.numBtnArr = new ButtonsMain[10];
            // Button i is named i + 1 and placed at x -405 + 90i, so "1" sits at -405 and "10" at
            // 405; at 70 wide, neighbours leave a 20 gap.
            for (int i = 0; i < 10; i++) popup.numBtnArr[i] = MenuButton<ButtonsMain>((i + 1).ToString(), popup.gameObject, -405 + 90 * i, -150, 70, 70);
            return EngineHost.Prefab(popup);
        }

        static PopUp_RateApp RatePrefab()
        {
            var popup = MenuPopUp<PopUp_RateApp>("PopUpRate");
            popup.descriptionTxt = MenuText("description", popup.gameObject, 0, 100);
            // The three buttons are 250 apart, left to right: rate, remind, decline.
            popup.rateBtn = MenuButton<ButtonsMain>("rate", popup.gameObject, -250, -150, 200, 80);
            popup.remindBtn = MenuButton<ButtonsMain>("remind", popup.gameObject, 0, -150, 200, 80);
            popup.declideBtn = MenuButton<ButtonsMain>("decline", popup.gameObject, 250, -150, 200, 80);
            // Each label is a child named "text" of its button, at the button's centre.
            popup.rateBtnTxt = MenuText("text", popup.rateBtn.gameObject);
            popup.remindBtnTxt = MenuText("text", popup.remindBtn.gameObject);
            popup.declideBtnTxt = MenuText("text", popup.declideBtn.gameObject);
            return EngineHost.Prefab(popup);
        }

        static PopUp_Buy BuyPrefab()
        {
            var popup = MenuPopUp<PopUp_Buy>("PopUpBuy");
            popup.txtCaption = MenuText("caption", popup.gameObject, 0, 100);
            // The buy and no-buy buttons sit at x -150 and 150.
            popup.buttonBuy = MenuButton<ButtonsMain>("buy", popup.gameObject, -150, -150, 200, 80);
            popup.buttonNoBuy = MenuButton<ButtonsMain>("nobuy", popup.gameObject, 150, -150, 200, 80);
            popup.txtBuy = MenuText("text", popup.buttonBuy.gameObject);
            popup.txtNoBuy = MenuText("text", popup.buttonNoBuy.gameObject);
            return EngineHost.Prefab(popup);
        }
    }
}
