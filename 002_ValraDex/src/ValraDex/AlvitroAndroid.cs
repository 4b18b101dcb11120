/*
 * Android bridge that creates one AndroidJavaObject for the adapter class and calls static Java
 * methods on it by name. Init creates the object the first time and registers the callback, and
 * every other call silently does nothing before that. The callback overloads act only when the
 * object, the callback and the GameObject are all non-null. They send the GameObject's name and
 * the callback method's name as strings.
 */
using UnityEngine;

namespace ValraDex {
    public class AlvitroAndroid {
        private static AndroidJavaObject _javaObject;

        public static void Init(MonoBehaviour obj, Alvitro.Callback callbackMethod) {
            // Repeated Init calls reuse the existing object but register the callback again each
            // time.
            if (_javaObject == null) {
                _javaObject = new AndroidJavaObject("com.netease.alvitro.sdk.open.AlvitroUnityAdapter");
            }
            Call("registerCallback", obj, callbackMethod);
        }

    	public static void Login(MonoBehaviour obj, Alvitro.Callback callbackMethod) {
            Call("login", obj, callbackMethod);
        }

        public static void Auth(int type, MonoBehaviour obj, Alvitro.Callback callbackMethod) {
            Call("auth", type, obj, callbackMethod);
        }

        public static void Show() {
            Call("show");
        }

        public static void ShowMarket() {
            Call("showMarket");
        }
        
        private static void Call(string methodName) {
            if (_javaObject != null) {
                // Every call here uses CallStatic, so the object serves only to name the class
                // whose static methods run.
                _javaObject.CallStatic(methodName);
            }
        }

        private static void Call(string methodName, MonoBehaviour obj, Alvitro.Callback callbackMethod) {
            if (_javaObject != null && obj != null && callbackMethod != null) {
                GameObject gameObject = obj.gameObject;
                if (gameObject != null) {
                    // Only the delegate's method name is sent, not its target instance, so the
                    // method must be reachable by name on this GameObject.
                    _javaObject.CallStatic(methodName, gameObject.name, callbackMethod.Method.Name);
                }
            }
        }

        private static void Call(string methodName, int intValue, MonoBehaviour obj, Alvitro.Callback callbackMethod) {
            if (_javaObject != null && obj != null && callbackMethod != null) {
                GameObject gameObject = obj.gameObject;
                if (gameObject != null) {
                    _javaObject.CallStatic(methodName, intValue, gameObject.name, callbackMethod.Method.Name);
                }
            }
        }
    }
}
