/*
 * Starts the game from nothing and checks that it passes through its start-up scenes into the
 * Menu: the first-load scene, an init scene, the first-load scene again, then the Menu. It also
 * checks that a single global object was made and the first-load camera's size.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void StartGoesThroughTheIntroToTheMenu()
    {
        Host.Start();
        // The third activation is the return to FirstLoad, and the main camera at that moment is
        // kept for the size check.
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActivatedScenes.Count == 3, 30));
        Camera firstLoadCamera = Camera.main;

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 60));
        Assert.Equal(new[] { "FirstLoad", "AlvitroInit", "FirstLoad", "Menu" }, EngineHost.ActivatedScenes);
        Assert.True(ValraDex.AlvitroGlobal._alvitroGlobal != null);
        // Only one object carries this tag, so returning to FirstLoad did not make a second one.
        Assert.Single(GameObject.FindGameObjectsWithTag("alvitro"));
        Assert.Equal(140f, firstLoadCamera.orthographicSize);
        Assert.Empty(EngineHost.Exceptions);
    }
}
