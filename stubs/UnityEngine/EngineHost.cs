// Stand-in for the Unity player loop: the host (example/ and the tests) gives the build list and a
// builder per scene, then steps frames. Each frame runs Start, Update, due Invokes, coroutines,
// LateUpdate, scene loading, end-of-frame coroutines, deferred Destroy and the scene switch, in that
// order, as the engine does. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(Object obj, float at)> delayedDestroy = new List<(Object, float)>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int suspend;
        static bool inEndOfFrame;

        /// <summary>Exceptions that game code threw inside engine callbacks (logged, as Unity does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Build list: scene names in build order with the builder of each scene's objects.</summary>
        public static readonly List<(string name, Action build)> BuildList = new List<(string, Action)>();
        /// <summary>Every scene that became active, in order.</summary>
        public static readonly List<string> ActivatedScenes = new List<string>();
        public static int FrameCount { get; private set; }

        class InvokeEntry { public MonoBehaviour target; public string method; public float due; public float repeat; }

        /// <summary>Forgets every object, scene and timer: a fresh start of the player (PlayerPrefs stay on disk).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) go.destroyed = true;
            objects.Clear(); behaviours.Clear(); pendingDestroy.Clear(); delayedDestroy.Clear();
            invokes.Clear(); coroutines.Clear(); tickers.Clear(); posted.Clear(); Exceptions.Clear(); BuildList.Clear(); ActivatedScenes.Clear(); Debug.Messages.Clear();
            suspend = 0; FrameCount = 0;
            Time.Reset();
            Input.Reset();
            SceneManager.Reset();
            PlayerPrefs.Reload();
            Application.Reset();
            Screen.Reset();
            ResetHooks?.Invoke();
            ResetStatics(Assembly.Load("Game"));
        }

        /// <summary>Static state of other stand-ins that a restart clears.</summary>
        public static event Action ResetHooks;

        static IEnumerable<Assembly> GameAssemblies() =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == "Stubs"));

        static IEnumerable<Type> TypesOf(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static List<(FieldInfo field, Func<object> value)> initialStatics;

        /// <summary>
        /// A restart of the player process: the static fields of the game (assembly Game) go back to
        /// the values their types started with (collections as fresh copies of their first contents).
        /// </summary>
        static void ResetStatics(Assembly a)
        {
            if (initialStatics == null)
            {
                initialStatics = new List<(FieldInfo, Func<object>)>();
                foreach (Type t in TypesOf(a))
                {
                    if (t.IsGenericTypeDefinition) continue;
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsLiteral || f.IsInitOnly) continue;
                        object v = f.GetValue(null);
                        Func<object> initial = () => v;
                        if (v is IList list && !(v is Array)) { var items = list.Cast<object>().ToList(); Type lt = v.GetType(); initial = () => { var l = (IList)Activator.CreateInstance(lt); foreach (object i in items) l.Add(i); return l; }; }
                        else if (v is IDictionary) { Type dt = v.GetType(); initial = () => Activator.CreateInstance(dt); }
                        else if (v is Array arr) initial = () => arr.Clone();
                        initialStatics.Add((f, initial));
                    }
                }
            }
            foreach (var (field, value) in initialStatics) field.SetValue(null, value());
        }

        /// <summary>Loads build index 0, then runs the [RuntimeInitializeOnLoadMethod] methods.</summary>
        public static void Boot()
        {
            SceneManager.SwitchTo(0);
            // Every method with the attribute runs after build index 0 has loaded, whatever load
            // type the attribute names; Unity runs the ones marked BeforeSceneLoad before the
            // first scene loads.
            foreach (Assembly a in GameAssemblies())
                foreach (Type t in TypesOf(a))
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null)
                            Guard(() => m.Invoke(null, null));
        }

        /// <summary>Loads one scene of the build list directly, as pressing play on it in the editor (no start-up methods).</summary>
        public static void Open(string scene) => SceneManager.SwitchTo(BuildList.FindIndex(b => b.name == scene));

        /// <summary>Runs a builder with waking held back, then wakes what it made (as a scene load does).</summary>
        public static void Build(Action build)
        {
            int before = objects.Count;
            suspend++;
            try { build(); }
            finally { suspend--; }
            foreach (GameObject go in objects.Skip(before).Where(g => g.transform.parent == null).ToList()) Sync(go);
        }

        /// <summary>Makes a template (prefab) of an object: it is never woken and is not part of a scene.</summary>
        public static T Prefab<T>(T obj) where T : Object
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            MarkAsset(go, true);
            return obj;
        }

        internal static void MarkAsset(GameObject go, bool asset)
        {
            go.asset = asset;
            foreach (Transform c in go.transform.children) MarkAsset(c.gameObject, asset);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            Sync(go);
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && !g.asset).ToList();
        internal static IEnumerable<GameObject> LiveObjectsTagged(string tag) => objects.Where(g => g.tag == tag && !g.destroyed && !g.asset && g.activeInHierarchy);

        static readonly List<Action> posted = new List<Action>();
        /// <summary>Runs an action on the next frame (replies from the native side arrive this way).</summary>
        public static void Post(Action a) => posted.Add(a);

        static readonly List<(Object owner, Func<bool> tick)> tickers = new List<(Object, Func<bool>)>();
        /// <summary>Engine-side work of a built-in component, run each frame after Update while it returns true.</summary>
        internal static void EveryFrame(Object owner, Func<bool> tick) { if (!tickers.Any(t => t.owner == owner)) tickers.Add((owner, tick)); }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour m)
            {
                behaviours.Add(m);
                if (c.gameObject.live) Wake(m);
            }
        }

        static void Wake(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            if (!m.destroyed && m.gameObject.live && m.enabled && !m.onEnabled)
            {
                m.onEnabled = true;
                Call(m, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour m)
        {
            if (!m.onEnabled) return;
            m.onEnabled = false;
            Call(m, "OnDisable");
        }

        /// <summary>Brings the lifecycle of a subtree in line with its active state.</summary>
        internal static void Sync(GameObject go)
        {
            if (suspend > 0 || go.destroyed) return;
            bool should = !go.asset && go.activeInHierarchy;
            if (should != go.live)
            {
                go.live = should;
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (go.live != should || m.destroyed) break;
                    if (should) Wake(m);
                    else
                    {
                        Disable(m);
                        StopCoroutines(m, c => true);
                    }
                }
                if (go.live != should) return;
            }
            foreach (Transform c in go.transform.children.ToList()) Sync(c.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour m && m.gameObject.live && m.awoken)
            {
                if (m.enabled) Wake(m);
                else Disable(m);
            }
        }

        // ---- destroy ----
        internal static void MarkDestroy(Object o)
        {
            if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o);
        }
        internal static void DestroyLater(Object o, float t) => delayedDestroy.Add((o, Time.time + t));

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // Destroying a Transform destroys its whole game object here, while Unity refuses to
            // destroy a Transform component and logs an error instead.
            if (o is GameObject go) DestroyObject(go, true);
            else if (o is Transform t) DestroyObject(t.gameObject, true);
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyObject(GameObject go, bool detach)
        {
            if (go.destroyed) return;
            foreach (Transform ch in go.transform.children.ToList()) DestroyObject(ch.gameObject, false);
            foreach (Component c in go.components.ToList()) DestroyComponent(c);
            go.destroyed = true;
            go.live = false;
            if (detach && go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour m)
            {
                if (m.gameObject.live) Disable(m);
                if (m.awoken) Call(m, "OnDestroy");
                StopCoroutines(m, x => true);
                invokes.RemoveAll(i => i.target == m);
                behaviours.Remove(m);
            }
            c.destroyed = true;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type t, string name, int argCount)
        {
            var key = (t, name, argCount);
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo best = null;
            for (Type cur = t; cur != null && cur != typeof(object); cur = cur.BaseType)
            {
                foreach (MethodInfo m in cur.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.GetParameters().Length > 1 || m.IsGenericMethodDefinition) continue;
                    if (m.GetParameters().Length == argCount) { best = m; break; }
                    best ??= m;
                }
                if (best != null && best.GetParameters().Length == argCount) break;
            }
            methodCache[key] = best;
            return best;
        }

        /// <summary>Calls a method by name, 0 or 1 argument (converted to the parameter's type).</summary>
        internal static bool Call(object target, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = FindMethod(target.GetType(), name, hasArg ? 1 : 0);
            if (m == null) return false;
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1) args = new[] { Convert(arg, ps[0].ParameterType) };
            object result = null;
            Guard(() => result = m.Invoke(target, args));
            if (result is IEnumerator routine && target is MonoBehaviour mb && !mb.destroyed) StartCoroutine(mb, routine);
            return true;
        }

        static object Convert(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            if (v is IConvertible && (t.IsPrimitive || t.IsEnum))
                return t.IsEnum ? Enum.ToObject(t, System.Convert.ToInt32(v)) : System.Convert.ChangeType(v, t);
            return v;
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Exceptions.Add(e);
                Debug.LogException(e);
            }
        }

        internal static void SendMessage(GameObject go, string name, object value, bool require)
        {
            bool any = false;
            // Components on an inactive object still receive the message, because only destroyed
            // ones are skipped; Unity sends no messages to inactive objects.
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed) any |= Call(m, name, value, value != null);
            if (!any && require) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- invoke ----
        internal static void AddInvoke(MonoBehaviour m, string name, float t, float repeat) =>
            invokes.Add(new InvokeEntry { target = m, method = name, due = Time.time + Math.Max(0, t), repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour m, string name) => invokes.RemoveAll(i => i.target == m && (name == null || i.method == name));
        internal static bool IsInvoking(MonoBehaviour m, string name) => invokes.Any(i => i.target == m && (name == null || i.method == name));

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            if (!owner.gameObject.live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more = false;
                Guard(() => more = top.MoveNext());
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = cur;
                c.yieldFrame = FrameCount;
                c.yieldTime = Time.time;
                c.yieldedAtEnd = inEndOfFrame;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.waitFor;
            if (w is WaitForEndOfFrame) return endOfFrame && (c.yieldFrame < FrameCount || !c.yieldedAtEnd);
            if (endOfFrame) return false;
            switch (w)
            {
                case WaitForSeconds s: return Time.time >= c.yieldTime + s.seconds;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return c.yieldFrame < FrameCount;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.live) { c.done = true; coroutines.Remove(c); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }

        // ---- the frame ----
        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale for game time).</summary>
        public static void Step(float dt = 1f / 30f)
        {
            FrameCount++;
            Time.Advance(dt);
            Input.BeginFrame();
            try
            {
                var snapshot = behaviours.ToList();
                foreach (MonoBehaviour m in snapshot)
                    if (!m.destroyed && !m.started && m.awoken && m.enabled && m.gameObject.live)
                    {
                        m.started = true;
                        Call(m, "Start");
                    }
                // No frame sends a FixedUpdate message, unlike Unity, which calls it at its fixed
                // time step.
                foreach (MonoBehaviour m in snapshot)
                    if (!m.destroyed && m.started && m.enabled && m.gameObject.live) Call(m, "Update");

                foreach (InvokeEntry i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
                {
                    if (!invokes.Contains(i)) continue;
                    if (i.target.destroyed) { invokes.Remove(i); continue; }
                    if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                    if (!Call(i.target, i.method))
                        Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                }

                foreach (Action a in posted.ToList()) { posted.Remove(a); Guard(a); }
                foreach (var t in tickers.ToList())
                {
                    bool more = false;
                    if (!t.owner.destroyed) Guard(() => more = t.tick());
                    if (!more) tickers.Remove(t);
                }

                RunCoroutines(false);

                foreach (MonoBehaviour m in behaviours.ToList())
                    if (!m.destroyed && m.started && m.enabled && m.gameObject.live) Call(m, "LateUpdate");

                // OnGUI is called once per frame, while Unity calls it at least twice per frame,
                // for its layout and repaint events, and again for each input event.
                foreach (MonoBehaviour m in behaviours.ToList())
                    if (!m.destroyed && m.started && m.enabled && m.gameObject.live) Call(m, "OnGUI");

                SceneManager.TickAsync();

                inEndOfFrame = true;
                RunCoroutines(true);
                inEndOfFrame = false;

                foreach (var d in delayedDestroy.Where(d => d.at <= Time.time).ToList())
                {
                    delayedDestroy.Remove(d);
                    MarkDestroy(d.obj);
                }
                while (pendingDestroy.Count > 0)
                {
                    Object o = pendingDestroy[0];
                    pendingDestroy.RemoveAt(0);
                    DestroyNow(o);
                }
                SceneManager.ProcessPending();
            }
            finally
            {
                inEndOfFrame = false;
                Input.EndFrame();
            }
        }

        /// <summary>Steps frames until the condition holds; false if it never did within the time limit (game seconds of frames).</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 60f, float dt = 1f / 30f)
        {
            int frames = (int)(maxSeconds / dt);
            for (int i = 0; i < frames; i++)
            {
                if (condition()) return true;
                Step(dt);
            }
            return condition();
        }

        /// <summary>Steps frames for the given time.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        // ---- scene switch (called by SceneManager) ----
        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.asset && !g.keepOnLoad && !g.destroyed).ToList())
                DestroyObject(go, true);
            pendingDestroy.RemoveAll(o => o.destroyed);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            suspend++;
            try
            {
                copy = CloneTree(src, map);
                copy.name = src.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component sc && !(sc is Transform)) Serializer.CopyFields(sc, (Component)pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { suspend--; }
            Sync(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                if (c is Behaviour b) ((Behaviour)nc).enabledRaw = b.enabled;
                map[c] = nc;
                ComponentAdded(nc);
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cc = CloneTree(ch.gameObject, map);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            Serializer.CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }

    /// <summary>Copies serialized fields the way Unity serializes them for Instantiate.</summary>
    static class Serializer
    {
        static readonly HashSet<Type> stopAt = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(object) };

        public static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && !stopAt.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || !IsSerialized(f)) continue;
                    f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
                }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            if (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) return true;
            return t.IsSerializable;
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                // A null field stays null in the copy, while Unity's serializer fills a null field
                // of a plain serializable class with a new instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    {
                        Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                        return copy;
                    }
                case IList list when v.GetType().IsGenericType:
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object item in list) copy.Add(CloneValue(item, map, depth));
                        return copy;
                    }
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))) return v;
            if (depth > 7) return t.IsValueType ? v : null;
            object dst = t.IsValueType ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                dst = Activator.CreateInstance(t, true);
            CopyFields(v, dst, map, depth + 1);
            return dst;
        }
    }
}
