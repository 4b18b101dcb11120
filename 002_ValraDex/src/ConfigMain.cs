/*
 * Static app settings: build flags, the target store, per-store Flurry keys, the Android package
 * name and persisted audio and language preferences. Each preference getter calls OnInit, which
 * loads all saved preferences from PlayerPrefs once and sets isInit. Each setter updates the
 * cached field and writes it to PlayerPrefs, saving at once through SaveSettings. Because setters
 * save immediately, a setter called before any getter stays consistent when OnInit later reloads
 * from PlayerPrefs.
 */
using System;
using UnityEngine;

public class ConfigMain : MonoBehaviour
{
    /// <summary>
    /// if this build is free version
    /// </summary>
    public static bool FREE_VERSION_APP = false;

    /// <summary>
    /// Explicit numbers keep each store's value fixed if members are reordered.
    /// </summary>
    public enum ANDROID_STORE
    { 
        GooglePlay = 0,
        SlideMe = 1,
        GetJar = 2,
        Mobile9 = 3,
        Mobango = 4,
        mobile1 = 5,
        torrents = 6,
        Amazon = 7,
        SamsungStore = 8
    }

    /// <summary>
    /// default store - google play
    /// </summary>
    public static ANDROID_STORE publishStore = ANDROID_STORE.GooglePlay;

    /// <summary>
    /// track: free games count before banner intersttitial
    /// </summary>
    public static int FREE_GAME_COUNT = 4;
    
    #region Flurry
    private static string FLURRY_KEY_GOOGLE_PLAY = "";
    private static string FLURRY_KEY_SLIDE_ME = "";
    private static string FLURRY_KEY_MOBILE9 = "";
    private static string FLURRY_KEY_MOBANGO = "";
    private static string FLURRY_KEY_TORRENTS = "";
    private static string FLURRY_KEY_GETJAR = "";
    #endregion
    private static string boundleID = string.Empty;
    /// <summary>
    /// Off Android this returns "test" without caching. On Android the package name is read once
    /// through the Unity player's current activity, lower-cased and cached.
    /// </summary>
    static public string BoundleID
    {
        get
        {
            if (Application.platform != RuntimePlatform.Android)
                return "test";
            // An empty field means the package name has not been fetched yet.
            if (boundleID == string.Empty)
            {
                using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject currentActivity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                    boundleID = currentActivity.Call<string>("getPackageName");
                    boundleID = boundleID.ToLower();
                }
            }
            return boundleID;
        }
    }

    private static string currentLanguage = string.Empty;
    public static string CurrentLanguage
    {
        get
        {
            // OnInit loads the saved language once; before any set this returns an empty string.
            OnInit();
            return currentLanguage;
        }
        set
        {
            currentLanguage = value;
            SetString("currentLanguage", currentLanguage);
        }
    }

    public static string GetCurrentAppID()
    {
        return BoundleID;
    }

    private static bool isPlayMusic = true;

    static public bool IsPlayVoice
    {
        get
        {
            OnInit();
            return isPlayVoice;
        }
        set
        {
            isPlayVoice = value;
            // Stored as an int, true as 1 and false as 0; OnInit reads it back with
            // Convert.ToBoolean, so any nonzero value means on.
            SetInt("isPlayVoice", Convert.ToInt16(isPlayVoice));
        }
    }
    private static bool isPlayVoice = true;
    static public bool IsPlayMusic
    {
        get
        {
            OnInit();
            return isPlayMusic;
        }
        set
        {
            isPlayMusic = value;
            SetInt("isPlayMusic", Convert.ToInt16(isPlayMusic));
        }
    }
    private static bool isPlaySfx = true;
    public static bool IsPlaySfx
    {
        get
        {
            OnInit();
            return isPlaySfx;
        }
        set
        {
            isPlaySfx = value;
            SetInt("isPlaySfx", Convert.ToInt16(isPlaySfx));
        }
    }

    /// <summary>
    /// Stores without their own case (GooglePlay, mobile1, Amazon, SamsungStore) fall to the
    /// default and use the Google Play key.
    /// </summary>
    public static string GetFluryID()
    {
        switch (publishStore)
        {
            case ANDROID_STORE.SlideMe:
                return FLURRY_KEY_SLIDE_ME;
            case ANDROID_STORE.Mobile9:
                return FLURRY_KEY_MOBILE9;
            case ANDROID_STORE.Mobango:
                return FLURRY_KEY_MOBANGO;
            case ANDROID_STORE.torrents:
                return FLURRY_KEY_TORRENTS;
            case ANDROID_STORE.GetJar:
                return FLURRY_KEY_GETJAR;
            default:
                return FLURRY_KEY_GOOGLE_PLAY;
        }
    }

    #region flurry&appsflayer functions
    public static void RateApp()
    {
        // The market: scheme opens the store listing for the package; off Android the ID is
        // "test".
        string url = "market://details?id=" + GetCurrentAppID();
        Application.OpenURL(url);
    }

    public static void BuyApp()
    {
    }
    #endregion

    #region upd: appsflayer integration to separate class
    private static void InitAppsFlyer()
    {
        if (Application.platform == RuntimePlatform.OSXEditor)
            return;
    }



    private static bool isInit = false;
    public static void OnInit()
    {
        // The guard makes the PlayerPrefs reads happen once per run.
        if (isInit)
            return;

        #region appsflyer init
        
        InitAppsFlyer();
        #endregion

        // A default of 1 means music, voice and sfx are on when no value was saved; the language
        // keeps its current field value if nothing was saved.
        isPlayMusic = Convert.ToBoolean(GetInt("isPlayMusic", 1));
        isPlayVoice = Convert.ToBoolean(GetInt("isPlayVoice", 1));
        isPlaySfx = Convert.ToBoolean(GetInt("isPlaySfx", 1));
        currentLanguage = GetString("currentLanguage", currentLanguage);

        isInit = true;
    }

    /// <summary>
    /// Every call saves PlayerPrefs at once, so several settings changed in a row each cost a save.
    /// </summary>
    public static void SetInt(string key, int val)
    {
        PlayerPrefs.SetInt(key, val);
        SaveSettings();
    }

    /// <summary>
    /// Returns -1 when the key is missing unless the caller gives another default.
    /// </summary>
    public static int GetInt(string key, int defVal = -1)
    {
        return PlayerPrefs.GetInt(key, defVal);
    }

    private static void SetString(string key, string val)
    {
        PlayerPrefs.SetString(key, val);
        SaveSettings();
    }

    private static string GetString(string key, string defVal = "")
    {
        return PlayerPrefs.GetString(key, defVal);
    }

    public static void SaveSettings()
    {
        PlayerPrefs.Save();
    }
    #endregion
}
