/*
 * Tests the Menu: level buttons, music and sound settings, link buttons behind the parent lock,
 * the rating prompt, language choice, returning to the Menu from a game, the free-build offer and
 * the debug screen. Saved settings are read straight from the JSON prefs file in Host.DataPath,
 * and reopening with restart: true checks that they are read back. AnswerParentLock solves, or
 * deliberately fails, the lock's sum shown as "a+b=".
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class MenuTests
{
    static string PrefsFile => Path.Combine(Host.DataPath, "playerprefs.json");
    /// <summary>
    /// Parses the prefs file fresh on every call and reads an integer; it throws if the key is
    /// absent.
    /// </summary>
    internal static int Saved(string key) => JsonDocument.Parse(File.ReadAllText(PrefsFile)).RootElement.GetProperty(key).GetInt32();
    static string Active => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Finds an object by name; if no object has that name, GameObject.Find returns null and the
    /// call throws.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static void Tap(string name) => Host.Tap(GameObject.Find(name).transform.position);

    /// <summary>Waits for the parent lock to drop in, taps the sum of its "a+b=" (or a wrong number) and waits for it to leave.</summary>
    internal static void AnswerParentLock(bool right)
    {
        var popup = Object.FindObjectOfType<PopUp_ParentLock>();
        EngineHost.Run(1);
        // The text "3+4=" loses its "=", splits into "3" and "4", and sums to 7.
        int sum = popup.sampleTxt.Text.TrimEnd('=').Split('+').Sum(int.Parse);
        // The number buttons are children named by their value. A wrong answer is sum % 10 + 1,
        // which is never the sum: 7 gives 8, and 10 gives 1.
        Host.Tap(popup.transform.Find((right ? sum : sum % 10 + 1).ToString()).position);
        EngineHost.Run(1);
    }

    [Fact]
    public void LevelButtonsOpenTheGameThroughLoadingOrAskForThePurchase()
    {
        Host.Start();
        Assert.True(EngineHost.RunUntil(() => Active == "Menu", 60));
        EngineHost.Run(1);

        var trash = Find<MainMenu_LevelButton>("Trash");
        // Trash is locked. Tapping it calls the "auth" adapter method and stays on the Menu, still
        // locked.
        Assert.True(trash.spriteLock.gameObject.activeSelf);
        Host.Tap(trash.transform.position);
        EngineHost.Run(1);
        Assert.Contains("auth", AlvitroUnityAdapter.Calls);
        Assert.Equal("Menu", Active);
        Assert.True(trash.spriteLock.gameObject.activeSelf);

        var findItem = Find<MainMenu_LevelButton>("FindItem");
        Assert.False(findItem.spriteLock.gameObject.activeSelf);
        Host.Tap(findItem.transform.position);
        EngineHost.Step();
        // An open level shows a happy_without_jump tooth one frame after the tap. Loading follows
        // within 1 s and lasts at least 2 s of game time.
        Assert.Equal(Teeth_Skin_Emotion.EMOTION_TYPE.happy_without_jump, findItem.Script_SelfTeeth.script_Teeth_Skin.CurrentEmotion);
        Assert.True(EngineHost.RunUntil(() => Active == "Loading", 1));
        float loadingSince = Time.time;
        Assert.True(EngineHost.RunUntil(() => Active == "FindItem", 5));
        Assert.True(Time.time - loadingSince >= 2);

        // The last game ends with COUNT: Loading goes back to the Menu.
        Loading_General.loadingLevel = GAMES_LEVEL.COUNT;
        SceneManager.LoadScene("Loading");
        Assert.True(EngineHost.RunUntil(() => Active == "Menu", 5));
        EngineHost.Run(1);

        // A drag scrolls the list; the release on an open level does not open it.
        Transform view = Object.FindObjectOfType<UIScrollView>().transform;
        float viewX = view.position.x;
        Vector3 clean = GameObject.Find("Clean").transform.position;
        // A 300-unit drag to the left moves the view more than 250 and gives a scroll percent
        // above 0, while the release on Clean opens nothing.
        Host.Drag(clean, clean + Vector3.left * 300);
        EngineHost.Run(1);
        Assert.True(view.position.x < viewX - 250);
        Assert.True(Object.FindObjectOfType<UIScrollController>().GetScrolPositionInPercent() > 0);
        Assert.Equal("Menu", Active);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MusicButtonSwitchesTheMusicAndTheSettingSurvivesARestart()
    {
        Host.Open("Menu");
        EngineHost.Run(1);
        Tap("MUSIC");
        EngineHost.Run(1);
        Assert.Equal(0, Saved("isPlayMusic"));
        Assert.Equal("music_off", Find<MainMenu_FunctionalButton>("MUSIC").selfSprite.TextureName);
        Assert.False(AudioController.Instance.IsMusicPlayNow());

        Host.Open("Menu", restart: true);
        EngineHost.Run(1);
        Assert.Equal("music_off", Find<MainMenu_FunctionalButton>("MUSIC").selfSprite.TextureName);
        Assert.False(AudioController.Instance.IsMusicPlayNow());
        Tap("MUSIC");
        EngineHost.Run(1);
        Assert.Equal(1, Saved("isPlayMusic"));
        Assert.Equal("music_on", Find<MainMenu_FunctionalButton>("MUSIC").selfSprite.TextureName);
        Assert.True(AudioController.Instance.IsMusicPlayNow(MUSIC_TYPE.MAIN_MENU));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LinkButtonsOpenTheirLinkOnlyForTheRightSum()
    {
        Host.Open("Menu");
        EngineHost.Run(1);
        Tap("FB");
        EngineHost.Run(1);
        // The lock popup freezes time. A second link tap while it is up leaves a single popup.
        Assert.Equal(0, Time.timeScale);
        Tap("VK");
        Assert.Single(Object.FindObjectsOfType<PopUp_ParentLock>());
        // A wrong answer closes the popup, restores timeScale 1 and opens no link.
        AnswerParentLock(false);
        Assert.Null(Object.FindObjectOfType<PopUp_ParentLock>());
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Application.OpenedUrls);

        Tap("EMAIL");
        AnswerParentLock(true);
        // With the right sum, exactly one link is opened: the mail link.
        Assert.Equal(new[] { "mailto:support@samplestudio.example?subject=Funny%20Alphabet&body=" }, Application.OpenedUrls);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ThirdMenuStartAsksForARating()
    {
        for (int start = 1; start <= 3; start++)
        {
            // The first open is a fresh start and the later ones are restarts. The rating popup
            // shows only on the third start.
            Host.Open("Menu", restart: start > 1);
            EngineHost.Run(1);
            Assert.Equal(start == 3, Object.FindObjectOfType<PopUp_RateApp>() != null);
        }
        var popup = Object.FindObjectOfType<PopUp_RateApp>();
        Assert.Equal("Rate", popup.rateBtnTxt.Text);
        Host.Tap(popup.remindBtn.transform.position);
        EngineHost.Run(1);
        Assert.Null(Object.FindObjectOfType<PopUp_RateApp>());
        // The remind button closes the popup and saves EventsUntilPrompt as 0.
        Assert.Equal(0, Saved("EventsUntilPrompt"));

        Tap("RATE");
        EngineHost.Run(1);
        Host.Tap(Object.FindObjectOfType<PopUp_RateApp>().rateBtn.transform.position);
        EngineHost.Run(1);
        // The rate path goes through the parent lock before the store link opens, then saves
        // RateNotShow as 1.
        AnswerParentLock(true);
        Assert.Equal(new[] { "market://details?id=com.sample.teethgame" }, Application.OpenedUrls);
        Assert.Equal(1, Saved("RateNotShow"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TextsComeInTheDeviceLanguageOrElseInEnglish()
    {
        Host.Open("Menu");
        Application.systemLanguage = SystemLanguage.German;
        // The finally block resets the language to English, so later tests are not affected even
        // if an assertion fails.
        try
        {
            EngineHost.Run(1);
            Tap("APP");
            EngineHost.Run(1);
            var popup = Object.FindObjectOfType<PopUp_ParentLock>();
            // The language is "de" but the caption is English, so missing texts fall back to
            // English. Unknown keys give "[NULL]".
            Assert.Equal("For parents: solve", popup.captionTxt.Text);
            Assert.Equal(45, popup.captionTxt.Size);
            Assert.Equal("de", ConfigMain.CurrentLanguage);
            Assert.Equal("Drag the item to the tooth", Localization.getLocalizedString("Tutorial_DragItem"));
            Assert.Equal("[NULL]", Localization.getLocalizedString("No_Such_Key"));
        }
        finally { Application.systemLanguage = SystemLanguage.English; }
        Assert.Empty(EngineHost.Exceptions);

        // The language is kept: after a restart it is there before any text is shown.
        Host.Open("Menu", restart: true);
        // Checked before any time runs, so the saved language is restored at start-up.
        Assert.Equal("de", ConfigMain.CurrentLanguage);
    }

    [Fact]
    public void SoundEffectsFollowTheSfxSetting()
    {
        Host.Open("Menu");
        EngineHost.Run(1);
        AudioController audio = AudioController.Instance;
        ConfigMain.IsPlaySfx = false;
        // PlaySoundEffect returns 0 with sfx off, and about 1 (to two decimals) with sfx on.
        Assert.Equal(0, audio.PlaySoundEffect(SOUND_TYPE.CLAPPING));
        ConfigMain.IsPlaySfx = true;
        Assert.Equal(1, audio.PlaySoundEffect(SOUND_TYPE.CLAPPING), 2);
        EngineHost.Step();
        Assert.Single(audio.GetComponents<AudioSource>(), s => s.clip.name == "clapping" && s.isPlaying);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AStackedSoundPlaysOnceAndFadesKeepTheirDelay()
    {
        Host.Open("Menu");
        EngineHost.Run(1);
        AudioController audio = AudioController.Instance;
        Assert.True(audio.IsMusicPlayNow());
        // The true argument is the stacked flag checked below: the clapping must play only once.
        audio.PlaySoundEffect(SOUND_TYPE.CLAPPING, true);
        EngineHost.Step();
        AudioSource clapping = audio.GetComponents<AudioSource>().Single(s => s.clip.name == "clapping");
        Assert.True(audio.IsSoundPlayNow());

        // A gun shot fading out after 0.3 s ends while the stacked clapping plays.
        audio.PlaySoundEffect(SOUND_TYPE.GUN);
        // Still playing at 0.25 s and stopped by 0.65 s, while the clapping is never restarted
        // (PlayCount 1).
        audio.FadeAudioByType(SOUND_TYPE.GUN, AudioController.FADE_TYPE.fadeOut, 0.2f, 0.3f);
        EngineHost.Run(0.25f);
        Assert.True(audio.IsSoundPlayNow(SOUND_TYPE.GUN));
        EngineHost.Run(0.4f);
        Assert.False(audio.IsSoundPlayNow(SOUND_TYPE.GUN));
        Assert.Equal(1, clapping.PlayCount);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void GameMenuButtonGoesBackToTheMenu()
    {
        Host.Open("FindItem");
        EngineHost.Run(1);
        Host.Tap(Object.FindObjectOfType<PopUp_Buttons>().transform.position);
        Assert.True(EngineHost.RunUntil(() => Active == "Menu", 5));
        // The game's menu button goes through Loading before reaching the Menu.
        Assert.Equal(new[] { "FindItem", "Loading", "Menu" }, EngineHost.ActivatedScenes);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FreeBuildOffersTheFullVersionAfterTheFreeGames()
    {
        // The free build (not this one): finishing game index FREE_GAME_COUNT - 1 leads to the Menu's buy offer.
        Host.Open("Beach");
        // The flag is set after Beach opens and one Step runs before GameComplete. The Menu then
        // shows the buy offer with time frozen.
        ConfigMain.FREE_VERSION_APP = true;
        EngineHost.Step();
        Games_General.instance.GameComplete();
        Assert.True(EngineHost.RunUntil(() => Active == "Menu", 10));
        EngineHost.Run(1);
        var offer = Object.FindObjectOfType<PopUp_Buy>();
        Assert.Equal("BUY", offer.txtBuy.Text);
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DebugScreenLoadsTheGameItNames()
    {
        Host.Open("Loading");
        // Registers a builder for a "Debug" scene holding only a camera and the Test component,
        // then opens it.
        EngineHost.BuildList.Add(("Debug", () => { Scenes.MainCamera(); Scenes.Obj<Test>("Test"); }));
        EngineHost.Open("Debug");
        EngineHost.Step();

        // GUI rect (530, 130, 130, 20) from the top: "Trash".
        Input.AddTouch(TouchPhase.Began, new Vector2(590, Screen.height - 140));
        EngineHost.Step();
        Assert.Equal("Trash", Active);
        Assert.Empty(EngineHost.Exceptions);
    }
}
