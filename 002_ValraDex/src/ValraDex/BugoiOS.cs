/*
 * Forwards SDK requests to a native function linked into the app through the __Internal import,
 * which is used on iOS builds. Each request passes an event name, an optional parameter string,
 * and the callback GameObject's name with the handler method's name, so the native side can
 * address its reply by name.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Reflection.Emit;

namespace ValraDex
{
    public class BugoiOS : MonoBehaviour
    {
        [DllImport("__Internal")]
        private static extern void EldatecSDKUnityDispatchEvent(string eventName, string param, string callbackObjName, string callbackMethodName);

        public static void Init(MonoBehaviour obj, Alvitro.Callback callbackMethod)
        {
            if (obj != null && callbackMethod != null)
            {
                GameObject callbackObj = obj.gameObject;
                if (callbackObj != null)
                {
                    // Nothing is sent when obj or callbackMethod is null; only the names are
                    // passed, not the delegate itself.
                    EldatecSDKUnityDispatchEvent("Init", null, callbackObj.name, callbackMethod.Method.Name);
                }
            }
        }

        public static void Login(MonoBehaviour obj, Alvitro.Callback callbackMethod)
        {
            if (obj != null && callbackMethod != null)
            {
                GameObject callbackObj = obj.gameObject;
                if (callbackObj != null)
                {
                    EldatecSDKUnityDispatchEvent("Login", null, callbackObj.name, callbackMethod.Method.Name);
                }
            }
        }

        public static void Auth(int type, MonoBehaviour obj, Alvitro.Callback callbackMethod)
        {
            if (obj != null && callbackMethod != null)
            {
                GameObject callbackObj = obj.gameObject;
                if (callbackObj != null)
                {
                    // The type is passed as text; for example, 0 becomes "0".
                    EldatecSDKUnityDispatchEvent("Auth", type.ToString(), callbackObj.name, callbackMethod.Method.Name);
                }
            }
        }

        public static void Show()
        {
            // No callback names are passed, so no reply target is given.
            EldatecSDKUnityDispatchEvent("ShowParentControl", null, null, null);
        }

        public static void ShowMarket()
        {
             EldatecSDKUnityDispatchEvent("ShowMarket", null, null, null);
        }
    }
}
