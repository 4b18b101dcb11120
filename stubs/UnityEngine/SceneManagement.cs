// Stand-in for UnityEngine.SceneManagement: scenes come from the host's build list (name and
// builder). LoadScene switches at the end of the frame; LoadSceneAsync reports progress up to 0.9
// and holds there while allowSceneActivation is false.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        static int nextHandle = 1;
        static Scene active;
        static int? pending;
        static readonly List<(AsyncOperation op, int index)> loads = new List<(AsyncOperation, int)>();

        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => active;

        static int IndexOf(string name)
        {
            int i = EngineHost.BuildList.FindIndex(b => b.name == name);
            // An unknown scene name throws here; Unity only logs this message as an error and
            // loads nothing.
            if (i < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }

        public static void LoadScene(string name) => pending = IndexOf(name);
        public static void LoadScene(int index) => pending = index;

        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(IndexOf(name));
        public static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation();
            loads.Add((op, index));
            return op;
        }

        internal static void TickAsync()
        {
            foreach (var (op, index) in loads.ToList())
            {
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation && pending == null)
                {
                    loads.Remove((op, index));
                    pending = index;
                    completing = op;
                }
            }
        }
        static AsyncOperation completing;

        internal static void ProcessPending()
        {
            if (pending == null) return;
            int index = pending.Value;
            pending = null;
            SwitchTo(index);
            completing?.Complete();
            completing = null;
        }

        internal static void SwitchTo(int index)
        {
            Scene old = active;
            if (old.handle != 0) EngineHost.UnloadScene();
            var (name, build) = EngineHost.BuildList[index];
            active = new Scene { handle = nextHandle++, name = name };
            Time.LevelLoaded();
            EngineHost.ActivatedScenes.Add(name);
            Console.WriteLine("Scene active: " + name);
            EngineHost.Build(build);
            activeSceneChanged?.Invoke(old, active);
        }

        internal static void Reset()
        {
            active = default; pending = null; completing = null;
            loads.Clear();
            activeSceneChanged = null;
        }
    }
}
