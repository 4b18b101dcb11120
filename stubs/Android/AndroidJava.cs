// Stand-in for the phone's native side (UnityEngine.AndroidJavaObject / AndroidJavaClass): Java
// classes are reached by name and answered by the plain C# stand-ins below. The SDK adapter replies
// as the native side does: on a later frame, a JSON string sent to the named GameObject's named
// method. Auth answers unpaid; only a test's own call (AlvitroUnityAdapter.AnswerPaid) changes that.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void CallStatic(string method, params object[] args) => AndroidNative.Call(className, method, args);
        public T CallStatic<T>(string method, params object[] args) => (T)AndroidNative.Call(className, method, args);
        public void Call(string method, params object[] args) => AndroidNative.Call(className, method, args);
        public T Call<T>(string method, params object[] args) => (T)AndroidNative.Call(className, method, args);
        public T GetStatic<T>(string field) => (T)AndroidNative.Call(className, field, new object[0]);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>The Java classes the game reaches, by name.</summary>
    public static class AndroidNative
    {
        /// <summary>The app id of the installed package (the host sets it).</summary>
        public static string PackageName = "com.example.teeth";

        internal static object Call(string className, string method, object[] args)
        {
            switch (className + "." + method)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity": return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.getPackageName": return PackageName;
                case "com.netease.alvitro.sdk.open.AlvitroUnityAdapter.registerCallback": AlvitroUnityAdapter.registerCallback((string)args[0], (string)args[1]); return null;
                case "com.netease.alvitro.sdk.open.AlvitroUnityAdapter.login": AlvitroUnityAdapter.login((string)args[0], (string)args[1]); return null;
                case "com.netease.alvitro.sdk.open.AlvitroUnityAdapter.auth": AlvitroUnityAdapter.auth((int)args[0], (string)args[1], (string)args[2]); return null;
                case "com.netease.alvitro.sdk.open.AlvitroUnityAdapter.show": AlvitroUnityAdapter.show(); return null;
                case "com.netease.alvitro.sdk.open.AlvitroUnityAdapter.showMarket": AlvitroUnityAdapter.showMarket(); return null;
            }
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + method);
        }
    }

    /// <summary>Plain stand-in of the SDK's Unity adapter (not the vendor's SDK).</summary>
    public static class AlvitroUnityAdapter
    {
        static bool paid;
        static (string go, string method)? pushTarget;
        /// <summary>Every call that reached the adapter, e.g. "auth", "show".</summary>
        public static readonly List<string> Calls = new List<string>();

        static AlvitroUnityAdapter() => EngineHost.ResetHooks += () => { paid = false; pushTarget = null; Calls.Clear(); };

        /// <summary>Test only: the next auth replies answer paid (or unpaid again).</summary>
        public static void AnswerPaid(bool value) => paid = value;

        /// <summary>Test only: a message that the native side pushes to the registered callback.</summary>
        public static void Push(string json)
        {
            if (pushTarget is var (go, method)) Reply(go, method, json);
        }

        internal static void registerCallback(string go, string method) { Calls.Add("registerCallback"); pushTarget = (go, method); }
        internal static void login(string go, string method)
        {
            Calls.Add("login");
            Reply(go, method, "{\"errCode\":0,\"errMsg\":\"\",\"content\":{\"id\":1,\"gender\":0,\"type\":0,\"name\":\"player\"}}");
        }
        internal static void auth(int type, string go, string method)
        {
            Calls.Add("auth");
            Reply(go, method, "{\"result\":" + (paid ? 0 : 1) + "}");
        }
        internal static void show() { Calls.Add("show"); Console.WriteLine("native: parental screen shown"); }
        internal static void showMarket() { Calls.Add("showMarket"); Console.WriteLine("native: store screen shown"); }

        static void Reply(string go, string method, string json) =>
            EngineHost.Post(() => GameObject.Find(go)?.SendMessage(method, json));
    }
}
