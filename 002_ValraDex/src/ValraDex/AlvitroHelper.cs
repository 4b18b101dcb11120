/*
 * Bridges the game to the Alvitro SDK for login and premium authorization. Awake stores the single
 * instance and registers the message handler. On iPhone or Android, the static Login and Auth
 * calls send a request, mark it in progress and schedule a 5-second reset; the reply handlers
 * record the outcome and cancel that reset. In the Windows editor both calls finish at once
 * without the SDK. Every premium result goes through the IsPremiumAccount setter, which notifies
 * the one-shot callback and AuthEvent.
 */
using UnityEngine;
using System;

namespace ValraDex
{
    public class AlvitroHelper : MonoBehaviour
    {
        public delegate void OnAuthEventHandler(bool isPremium);

        /// <summary>
        /// Set in Awake; while it is null, Login and Auth do nothing on mobile.
        /// </summary>
        static private AlvitroHelper _instance;

        // Login
        static private bool _isLoggedIn = false;
        private bool _isLoginInProgress = false;

        // Auth

        // UnityTest
        // Only use in Unity Editor, dont calling it in build project
        static public bool _DebugAuthReturn = true; //setting the default auth return value

        static private bool _isPremiumAccount = false;
        private bool _isAuthInProgress = false;

        /// <summary>
        /// Only one callback is held: registering replaces the previous one, and it is cleared
        /// after every set of IsPremiumAccount.
        /// </summary>
        static private Action<bool> _AuthCallBack = null;

        static public event OnAuthEventHandler AuthEvent;

        public void Awake()
        {
            _instance = this;
            Alvitro.Init(this, OnReceiveAlvitroMessage);
        }

        private void OnReceiveAlvitroMessage(string message)
        {
            Debug.Log("receive alvitro message: " + message);

            // Only the code is read first, to pick the case. Code 100 (EVENT_CHECK_IAP) is then
            // parsed as an event carrying an auth result, and a null data object leaves the state
            // and listeners untouched.
            AlvitroEventCode eventCode = AlvitroEventCode.CreateFromJson(message);
            switch (eventCode.code)
            {
                case AlvitroEventCode.EVENT_CHECK_IAP:
                    {
                        AlvitroEvent<AlvitroAuthResult> result = AlvitroEvent<AlvitroAuthResult>.CreateFromJson(message);
                        if (result.data != null) {
                            IsPremiumAccount = result.data.IsPremium();
                        }
                        break;

                    }
            }

        }

        static public bool IsLogged
        {
            get
            {
                return _isLoggedIn;
            }
        }

        static public void Login()
        {
            if(_isLoggedIn == false)
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                {
                    if ((_instance != null) &&
                        (_instance._isLoginInProgress == false))
                    { 
                        Alvitro.Login(_instance, _instance.OnGetLoginMessage);
                        _instance._isLoginInProgress = true;

                        // If no reply arrives, the flag clears after 5 seconds so a later Login
                        // can try again; the request is not resent.
                        _instance.Invoke("ResetLoginState", 5.0f);
                    }

                }
                else if(Application.platform == RuntimePlatform.WindowsEditor)
                {
                    _isLoggedIn = true;
                }
            }
        }

        private void OnGetLoginMessage(string message)
        {
            Debug.Log("receive alvitro info (login): " + message);
            AlvitroObject<AlvitroUser> info = AlvitroObject<AlvitroUser>.CreateFromJson(message);
           
            // A failed reply leaves the user logged out but still ends the in-progress state
            // below.
            if (info.Success() == true)
            {
                _isLoggedIn = true;
            }

            if (_isLoginInProgress == true)
            {
                _isLoginInProgress = false;
                CancelInvoke("ResetLoginState");
            }
        }

        private void ResetLoginState()
        {
            _isLoginInProgress = false;
        }

        //  付費版判斷
        static public bool IsPremiumAccount
        {
            get
            {
                return _isPremiumAccount;
            }
            set
            {
                // Runs on every set, even when the value is unchanged: the callback is called
                // before AuthEvent, then removed.
                _isPremiumAccount = value;

                // 如果有註冊callback，會自動叫
                if(_AuthCallBack != null)
                {
                    _AuthCallBack(_isPremiumAccount);
                }

                if (AuthEvent != null)
                {
                    AuthEvent(_isPremiumAccount);
                }

                //每次呼叫都會執行，所以結束後 移除Callback，下次會在重新註冊
                RemoveAuthCallBack();
            }
        }

        static public void DebugAuthReturnSet(bool returnValue)
        {
            _DebugAuthReturn = returnValue;
        }

        static public void DebugAuthChange(bool authValue)
        {
            IsPremiumAccount = authValue;
        }

        // 提供callback function
        static public void RegisterAuthCallBack(Action<bool> callback)
        {
            _AuthCallBack = callback;
        }

        static public void RemoveAuthCallBack()
        {
            _AuthCallBack = null;
        }

        static public void Auth()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if ((_instance != null) &&
                    (_instance._isAuthInProgress == false))
                {

                    // Type 0 is the only request type sent from here.
                    Alvitro.Auth(0, _instance, _instance.OnGetAuthMessage);
                    _instance._isAuthInProgress = true;

                    _instance.Invoke("ResetAuthState", 5.0f);
                }

            }
            else if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                // In the editor the result comes from _DebugAuthReturn and is applied
                // synchronously, so listeners fire inside this call.
                IsPremiumAccount = _DebugAuthReturn;
            }

        }

        private void OnGetAuthMessage(string message)
        {
            Debug.Log("receive alvitro info (auth): " + message);
            AlvitroAuthResult info = AlvitroAuthResult.CreateFromJson(message);

            // IsPremium is true only for result 0, so a reply without the field keeps the default
            // -1 and counts as not premium.
            IsPremiumAccount = info.IsPremium();

            if (_isAuthInProgress == true)
            {
                _isAuthInProgress = false;
                CancelInvoke("ResetAuthState");
            }
        }

        private void ResetAuthState()
        {
            _isAuthInProgress = false;
        }
    }
}
