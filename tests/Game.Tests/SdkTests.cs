/*
 * Drives the booted game through the engine host to check the SDK layer that the menu talks to.
 * Each test boots to the Menu scene and counts what reached the native side through the names
 * recorded in AlvitroUnityAdapter.Calls. The first test follows the menu's button group: it is
 * shown after login, its buttons send calls, it is hidden on other scenes, and it survives a
 * second AlvitroInit load. The second test checks that auth answers and pushed JSON messages set
 * the premium state, and that the lock button, the lock object and the level locks follow it.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using ValraDex;
using Xunit;

public class SdkTests
{
    /// <summary>
    /// Starts the host and waits, with a limit of 60 in RunUntil's units, until the active scene is
    /// "Menu"; the test fails if it never gets there.
    /// </summary>
    static void BootToMenu()
    {
        Host.Start();
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 60));
    }

    /// <summary>
    /// Counts the recorded adapter calls that equal the given name exactly, so repeated sends add
    /// up.
    /// </summary>
    static int Sent(string call) => AlvitroUnityAdapter.Calls.Count(c => c == call);

    [Fact]
    public void MenuShowsTheButtonGroupAndLogsInWhoseButtonsReachTheNativeSide()
    {
        BootToMenu();
        GameObject group = AlvitroGlobal._alvitroGlobal.valraDexUI.valraDexUI.gameObject;
        Assert.True(group.activeInHierarchy);
        // Login must finish within a limit of 1 and must have been sent exactly once.
        Assert.True(EngineHost.RunUntil(() => AlvitroHelper.IsLogged, 1));
        Assert.Equal(1, Sent("login"));
        Assert.Equal("com.sample.teethgame", ConfigMain.GetCurrentAppID());

        ValraDexButtons buttons = group.GetComponent<ValraDexButtons>();
        buttons.parentButton.Click();
        buttons.appstoreButton.Click();
        // TakeLast(2) checks the order as well: the parent button sends "show" and then the
        // appstore button sends "showMarket".
        Assert.Equal(new[] { "show", "showMarket" }, AlvitroUnityAdapter.Calls.TakeLast(2));

        DebugTools debug = null;
        EngineHost.Build(() => debug = Scenes.DebugToolsPanel());
        Assert.False(debug.gameObject.activeSelf);

        SceneManager.LoadScene("Loading");
        EngineHost.Step();
        // The group object still exists, since it is compared again after the next load, but it is
        // inactive in the Loading scene.
        Assert.False(group.activeInHierarchy);

        // A second AlvitroInit: its own AlvitroGlobal gives way to the kept one.
        SceneManager.LoadScene("AlvitroInit");
        EngineHost.Step();
        Assert.True(AlvitroGlobal._alvitroGlobal != null);
        Assert.Same(group, AlvitroGlobal._alvitroGlobal.valraDexUI.valraDexUI.gameObject);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AuthAndPushedMessagesSetPremiumAndTheLocksFollow()
    {
        BootToMenu();
        EngineHost.Step();
        MainMenu_LevelButton[] levels = Object.FindObjectsOfType<MainMenu_LevelButton>();
        GameObject lockButton = Object.FindObjectOfType<AlvitroLockButton>().lockButton.gameObject;
        GameObject lockObject = Object.FindObjectOfType<AlvitroLockGameObject>().lockGameObject;
        // Counts as locked only while both the lock button and the lock object are active.
        bool Locked() => lockButton.activeSelf && lockObject.activeSelf;
        Assert.True(Locked());
        Assert.Contains(levels, level => level.IsLockGame);

        var callbacks = new List<bool>();
        var events = new List<bool>();
        AlvitroHelper.AuthEvent += events.Add;
        AlvitroHelper.RegisterAuthCallBack(callbacks.Add);
        lockButton.GetComponent<UnityEngine.UI.Button>().Click();
        // No paid answer has been set yet, so this auth reports false to both listeners and
        // everything stays locked.
        AlvitroHelper.Auth();
        Assert.Equal(1, Sent("auth"));
        EngineHost.Step();
        Assert.Equal(new[] { false }, callbacks);
        Assert.Equal(new[] { false }, events);
        Assert.True(Locked());

        // After AnswerPaid(true) the next auth reports true; the callback list must then read
        // false,true and every level lock is cleared.
        AlvitroUnityAdapter.AnswerPaid(true);
        AlvitroHelper.RegisterAuthCallBack(callbacks.Add);
        AlvitroHelper.Auth();
        EngineHost.Step();
        Assert.Equal(2, Sent("auth"));
        Assert.Equal(new[] { false, true }, callbacks);
        Assert.False(lockButton.activeSelf || lockObject.activeSelf);
        Assert.DoesNotContain(levels, level => level.IsLockGame);

        // Delivers the message and steps one frame so that it is handled before the asserts.
        void Push(string json) { AlvitroUnityAdapter.Push(json); EngineHost.Step(); }
        // Code 100 with result 1 locks again and result 0 unlocks and sets premium; a message with
        // no data leaves premium set.
        Push("{\"code\":100,\"data\":{\"result\":1}}");
        Assert.True(Locked());
        Push("{\"code\":100,\"data\":{\"result\":0}}");
        Assert.True(AlvitroHelper.IsPremiumAccount);
        Assert.False(lockButton.activeSelf || lockObject.activeSelf);
        Push("{\"code\":100}");
        Assert.True(AlvitroHelper.IsPremiumAccount);
        Assert.Empty(EngineHost.Exceptions);
    }
}
