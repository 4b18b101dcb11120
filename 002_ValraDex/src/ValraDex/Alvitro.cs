/*
 * Static front end that sends each SDK call to AlvitroAndroid on Android or to BugoiOS on iPhone.
 * On any other platform, including the editor, it only logs "Unsupported platform!". Each callback
 * is given as a MonoBehaviour plus a Callback delegate. The Android side sends only the GameObject
 * name and the delegate's method name across, so the target is identified by name. On Android,
 * Init has to run before the other calls, because until then they do nothing.
 */
using UnityEngine;

namespace ValraDex {
    public class Alvitro {
        public delegate void Callback(string s);

        /// <summary>
        /// Registers the callback for later replies and, on Android, creates the Java object that
        /// the other calls depend on.
        /// </summary>
        public static void Init(MonoBehaviour obj, Callback callbackMethod) {
            if (Application.platform == RuntimePlatform.Android) {
                AlvitroAndroid.Init(obj, callbackMethod);
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                BugoiOS.Init(obj, callbackMethod);
            } else {
                Debug.Log("Unsupported platform!");
            }
        }

    	public static void Login(MonoBehaviour obj, Callback callbackMethod) {
            if (Application.platform == RuntimePlatform.Android) {
                AlvitroAndroid.Login(obj, callbackMethod);
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                BugoiOS.Login(obj, callbackMethod);
            } else {
                Debug.Log("Unsupported platform!");
            }
        }

        /// <summary>
        /// type is passed unchanged as an int to the platform implementation.
        /// </summary>
        public static void Auth(int type, MonoBehaviour obj, Callback callbackMethod) {
            if (Application.platform == RuntimePlatform.Android) {
                AlvitroAndroid.Auth(type, obj, callbackMethod);
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                BugoiOS.Auth(type, obj, callbackMethod);
            } else {
                Debug.Log("Unsupported platform!");
            }
        }

        public static void Show() {
            if (Application.platform == RuntimePlatform.Android) {
                AlvitroAndroid.Show();
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                BugoiOS.Show();
            } else {
                Debug.Log("Unsupported platform!");
            }
        }

        public static void ShowMarket() {
            if (Application.platform == RuntimePlatform.Android) {
                AlvitroAndroid.ShowMarket();
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                BugoiOS.ShowMarket();
            } else {
                Debug.Log("Unsupported platform!");
            }
        }
    }
}
