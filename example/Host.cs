// The host's part, shared by the start and the tests: the build list with a builder per scene,
// and touches given in world points as a finger on the phone's screen would give them.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    public static class Host
    {
        static readonly (string name, Action build)[] buildList =
        {
            ("FirstLoad", Scenes.FirstLoad),
            ("AlvitroInit", Scenes.AlvitroInit),
            ("Menu", Scenes.Menu),
            ("Loading", Scenes.Loading),
            ("FindItem", Scenes.FindItem),
            ("Clean", Scenes.Clean),
            ("Trash", Scenes.Trash),
            ("Beach", Scenes.Beach),
            ("Suits", Scenes.Suits),
            ("HillsKing", Scenes.HillsKing),
            ("ExtraItem", Scenes.ExtraItem),
            ("Image", Scenes.Image),
            ("Pices", Scenes.Pices),
            ("Memory", Scenes.Memory),
            ("Gym", Scenes.Gym),
        };

        /// <summary>The phone's data folder (PlayerPrefs live there); kept across restarts.</summary>
        public static string DataPath = Path.Combine(Path.GetTempPath(), "teeth-game-data");

        /// <summary>Starts the player: index 0, then the start-up methods, as on the phone. A fresh install unless it is a restart (PlayerPrefs kept).</summary>
        public static void Start(bool restart = false)
        {
            Prepare(restart);
            EngineHost.Boot();
        }

        /// <summary>Starts the player directly in one scene (as from the editor, without the start-up methods).</summary>
        public static void Open(string scene, bool restart = false)
        {
            Prepare(restart);
            EngineHost.Open(scene);
        }

        static void Prepare(bool restart)
        {
            EngineHost.Reset();
            Application.persistentDataPath = DataPath;
            if (!restart) PlayerPrefs.DeleteAll();
            AndroidNative.PackageName = "com.sample.TeethGame";
            // The ad service's host is this machine (the local ad server stand-in, if it runs).
            WWW.HostMap.TryAdd("ads.example", "http://127.0.0.1:8090");
            foreach (var entry in buildList) EngineHost.BuildList.Add(entry);
        }

        // ---- touches (one frame each) ----
        public static Vector2 Screen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

        public static void Press(Vector3 world, int finger = 0) { Input.AddTouch(TouchPhase.Began, Screen(world), finger); EngineHost.Step(); }
        public static void Move(Vector3 world, int finger = 0) { Input.AddTouch(TouchPhase.Moved, Screen(world), finger); EngineHost.Step(); }
        public static void Release(Vector3 world, int finger = 0) { Input.AddTouch(TouchPhase.Ended, Screen(world), finger); EngineHost.Step(); }
        public static void Tap(Vector3 world) { Press(world); Release(world); }

        /// <summary>Presses at one world point, moves in steps to another and releases there.</summary>
        public static void Drag(Vector3 from, Vector3 to, int steps = 8)
        {
            Press(from);
            for (int i = 1; i <= steps; i++) Move(Vector3.Lerp(from, to, (float)i / steps));
            Release(to);
        }
    }
}
