/*
 * Maps a music type to a playback volume and a short track key. Both lookups are static and keep
 * no state, so they can be called in any order.
 */
using UnityEngine;

public class MusicDefine
{
    public static float GetVolume(MUSIC_TYPE type)
    {
        switch (type)
        {
            // MUSIC_4 is the only type given a louder volume; every other type, including
            // MAIN_MENU, gets 0.3.
            case MUSIC_TYPE.MUSIC_4: return 0.5f;
            default: return 0.3f;
        }
    }

    public static string GetMusicStrByType(MUSIC_TYPE type)
    {
        string soundStr = string.Empty;
        switch (type)
        {
            case MUSIC_TYPE.MUSIC_1:
                soundStr = "1";
                break;
            case MUSIC_TYPE.MUSIC_2:
                soundStr = "2";
                break;
            case MUSIC_TYPE.MUSIC_3:
                soundStr = "3";
                break;
            case MUSIC_TYPE.MUSIC_4:
                soundStr = "4";
                break;
            // MAIN_MENU reuses key "1", the same as MUSIC_1. Any type not listed returns an empty
            // string.
            case MUSIC_TYPE.MAIN_MENU:
                soundStr = "1";
                break;
            default:
                break;
        }
        return soundStr;
    }
}
