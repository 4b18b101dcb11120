/*
 * Turns a sound effect type into a clip key, picking a random numbered variant for some types.
 * Every type gets volume 1. Types not listed give an empty string.
 */
using UnityEngine;

public class SoundDefines
{
    /// <summary>
    /// The volume is the same for every type.
    /// </summary>
    public static float GetVolume(SOUND_TYPE type)
    {
        return 1f;
    }

    public static string GetSoundStrByType(SOUND_TYPE type)
    {
        string soundStr = string.Empty;

        int NumberOfEmotionNeutral = 4;
        int NumberOfEmotionNo = 5;
        int NumberOfEmotionYes = 6;
        switch (type)
        {
            case SOUND_TYPE.BELL:
                // Unity's integer Random.Range excludes its upper bound, so this picks bell_1 to
                // bell_5.
                soundStr = string.Format("bell_{0}",Random.Range(1,6));
                break;
            case SOUND_TYPE.BUCKET:
                soundStr = "bucket";
                break;
            case SOUND_TYPE.CLOTH:
                soundStr = "cloth";
                break;
            case SOUND_TYPE.EAT:
                soundStr = string.Format("eat_{0}", Random.Range(1, 6));
                break;
            case SOUND_TYPE.EMOTION_NEUTRAL:
                // Adding 1 makes the count inclusive: neutral picks 1 to 4, "no" picks 1 to 5, and
                // "yes" picks 1 to 6.
                soundStr = string.Format("Emotion_neutral_{0}", Random.Range(1, NumberOfEmotionNeutral+1));
                break;
            case SOUND_TYPE.EMOTION_NO:
                soundStr = string.Format("Emotion_no_{0}", Random.Range(1, NumberOfEmotionNo+1));
                break;
            case SOUND_TYPE.EMOTION_YES:
                soundStr = string.Format("Emotion_yes_{0}", Random.Range(1, NumberOfEmotionYes+1));
                break;
            case SOUND_TYPE.MICROB:
                // microb and bubble pick 1 to 3; step and laugh pick 1 to 4.
                soundStr = string.Format("microb_{0}", Random.Range(1, 4));
                break;
            case SOUND_TYPE.STEP:
                soundStr = string.Format("step_{0}", Random.Range(1, 5));
                break;
            case SOUND_TYPE.TOOTH_CLEAN:
                soundStr = "tooth_clean";
                break;
            case SOUND_TYPE.BUBBLE:
                soundStr = string.Format("bubble_{0}", Random.Range(1, 4));
                break;
            case SOUND_TYPE.AHH:
                soundStr = "ahh";
                break;
            case SOUND_TYPE.LAUGH:
                soundStr = string.Format("laugh_{0}", Random.Range(1, 5));
                break;
            case SOUND_TYPE.GUN:
                soundStr = "gun";
                break;
            case SOUND_TYPE.MOCKING:
                soundStr = "mocking";
                break;
            case SOUND_TYPE.CLAPPING:
                soundStr = "clapping";
                break;
            case SOUND_TYPE.STONE:
                soundStr = "stone";
                break;
            // Types not listed leave the key empty.
            default:
                break;
        }
        return soundStr;
    }
}
