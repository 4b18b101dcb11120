/*
 * Builds the resource path of a voice clip from a voice type. It picks random numbered variants,
 * then appends "-" and the current language. Three switches run one after another, and each listed
 * type appears in only one of them, so one path is set at most. The static prevTrueId is shared
 * across calls so the TRUE praise clip never plays the same variant twice in a row.
 */
using UnityEngine;

public class VoiceDefines
{
    /// <summary>
    /// -1 so the first TRUE draw can return any variant.
    /// </summary>
    private static int prevTrueId = -1;

    public static float GetVolume()
    {
        // Every voice clip plays at volume 1.
        return 1f;
    }

    public static string GetVoiceStrByType(VOICE_TYPE type)
    {
        string soundStr = string.Empty;

        // Variant counts stay 0 unless the language is "ru". Unity's Random.Range(1, 1) returns 1,
        // so in other languages every numbered clip uses variant 1.
        int NumberOfVoiceTrue = 0;
        int NumberOfVoiceMenuHi = 0;
        int NumberOfVoiceMenuAbc = 0;
        int NumberOfVoiceHello = 0;
        int NumberOfVoiceMySound = 0;
        int NumberOfVoiceCatch = 0;
        int NumberOfVoicePaint = 0;
        int NumberOfVoicePaintReady = 0;
        int NumberOfVoiceEat = 0;
        int NumberOfVoiceNoEat = 0;
        int NumberOfVoicePlay = 0;
        // The counts apply only to "ru"; any other language string keeps all counts at 0.
        if (ConfigMain.CurrentLanguage == "ru")
        {
            NumberOfVoiceTrue = 8;
            NumberOfVoiceMenuHi = 3;
            NumberOfVoiceMenuAbc = 3;
            NumberOfVoiceHello = 4;
            NumberOfVoiceMySound = 2;
            NumberOfVoiceCatch = 2;
            NumberOfVoicePaint = 2;
            NumberOfVoicePaintReady = 2;
            NumberOfVoiceEat = 4;
            NumberOfVoiceNoEat = 4;
            NumberOfVoicePlay = 4;
        }

        // Fixed paths with no variants; types not listed leave the path unchanged for the next
        // switch.
        switch (type)
        {
            case VOICE_TYPE.CATCH_BAG:
                soundStr = "GeneralPhrases/catch_bag";
                break;
            case VOICE_TYPE.CATCH_BALL:
                soundStr = "GeneralPhrases/catch_ball";
                break;
            case VOICE_TYPE.CATCH_BURREL:
                soundStr = "GeneralPhrases/catch_burrel";
                break;
            case VOICE_TYPE.CATCH_CHIKEN:
                soundStr = "GeneralPhrases/catch_chiken";
                break;
            case VOICE_TYPE.CATCH_CLOUD:
                soundStr = "GeneralPhrases/catch_cloud";
                break;
            case VOICE_TYPE.CATCH_LAMP:
                soundStr = "GeneralPhrases/catch_lamp";
                break;
            case VOICE_TYPE.CATCH_MONKEY:
                soundStr = "GeneralPhrases/catch_monkey";
                break;
            case VOICE_TYPE.CATCH_RABBIT:
                soundStr = "GeneralPhrases/catch_rabbit";
                break;
            case VOICE_TYPE.CATCH_TRASH:
                soundStr = "GeneralPhrases/catch_trash";
                break;
            case VOICE_TYPE.CATCH_WATER:
                soundStr = "GeneralPhrases/catch_water";
                break;
            case VOICE_TYPE.CATCH_WORM:
                soundStr = "GeneralPhrases/catch_worm";
                break;
            case VOICE_TYPE.EAT_CATCH:
                soundStr = "GeneralPhrases/eat_catch";
                break;
            default:
                break;
        }

        switch (type)
        {
            case VOICE_TYPE.PAINT:
                // With the "ru" count of 2, this picks paint_1 or paint_2.
                soundStr = string.Format("GeneralPhrases/paint_{0}",Random.Range(1, NumberOfVoicePaint + 1)); 
                break;
            case VOICE_TYPE.PAINT_READY:
                soundStr = string.Format("GeneralPhrases/paint_ready_{0}", Random.Range(1, NumberOfVoicePaintReady + 1));
                break;
            case VOICE_TYPE.PAINT_LETTER:
                soundStr = "GeneralPhrases/paint_letter";
                break;
            case VOICE_TYPE.PAINT_NUMBER:
                soundStr = "GeneralPhrases/paint_number";
                break;
            case VOICE_TYPE.EAT:
                // Food clips sit in a separate "Food/" folder. With the "ru" counts, eat and
                // not_eat pick 1 to 4.
                soundStr = string.Format("Food/eat_{0}", Random.Range(1, NumberOfVoiceEat + 1));
                break;
            case VOICE_TYPE.NO_EAT:
                soundStr = string.Format("Food/not_eat_{0}", Random.Range(1, NumberOfVoiceNoEat + 1));
                break;
            case VOICE_TYPE.NO_EAT_CACTUS:
                soundStr = "Food/not_eat_cactus";
                break;
            case VOICE_TYPE.NO_EAT_TRASH:
                soundStr = "Food/not_eat_trash";
                break;
            case VOICE_TYPE.CATCH_HE:
                soundStr = "GeneralPhrases/catch_he";
                break;
            case VOICE_TYPE.CATCH_SHE:
                soundStr = "GeneralPhrases/catch_she";
                break;
            case VOICE_TYPE.CATCH_HIM:
                soundStr = "GeneralPhrases/catch_him";
                break;
            case VOICE_TYPE.CATCH_HER:
                soundStr = "GeneralPhrases/catch_her";
                break;
            default:
                break;
        }
        // Last switch; its default keeps any path set earlier.
        switch (type)
        {
            case VOICE_TYPE.LETTER:
                soundStr = "GeneralPhrases/letter";
                break;
            case VOICE_TYPE.REPEAT:
                soundStr = "GeneralPhrases/repeat";
                break;
            case VOICE_TYPE.NUMBER:
                soundStr = "GeneralPhrases/number";
                break;
            case VOICE_TYPE.NEXT_LETTER:
                soundStr = "GeneralPhrases/next_letter";
                break;
            case VOICE_TYPE.NEXT_NUMBER:
                soundStr = "GeneralPhrases/next_number";
                break;
            case VOICE_TYPE.ITEM_MOVE:
                soundStr = "GeneralPhrases/item_move";
                break;
            case VOICE_TYPE.PLAY:
                soundStr = string.Format("GeneralPhrases/play_{0}", Random.Range(1, NumberOfVoicePlay + 1));
                break;
            case VOICE_TYPE.CATCH:
                soundStr = string.Format("GeneralPhrases/catch_{0}", Random.Range(1, NumberOfVoiceCatch + 1));
                break;
            case VOICE_TYPE.FRUITS:
                soundStr = "GeneralPhrases/fruits";
                break;
            case VOICE_TYPE.HONEY:
                soundStr = "GeneralPhrases/honey";
                break;
            case VOICE_TYPE.LATE_HEE:
                soundStr = "GeneralPhrases/late_hee";
                break;
            case VOICE_TYPE.LATE_SHE:
                soundStr = "GeneralPhrases/late_she";
                break;
            case VOICE_TYPE.WHO:
                soundStr = "GeneralPhrases/who";
                break;
            case VOICE_TYPE.EAT_RIGHT_LETTER:
                soundStr = "GeneralPhrases/eat_right_letter";
                break;
            case VOICE_TYPE.CHOOSE:
                soundStr = "GeneralPhrases/choose";
                break;
            // Praise clip. With more than one variant it redraws until the pick differs from the
            // last one. Example: with 8 variants and previous 3, a draw of 3 is rejected and drawn
            // again.
            case VOICE_TYPE.TRUE:
                int trueId = 0;
                if (NumberOfVoiceTrue > 1)
                {
                    do
                    {
                        trueId = Random.Range(1, NumberOfVoiceTrue + 1);
                    }
                    while (trueId == prevTrueId);
                    prevTrueId = trueId;
                    prevTrueId = prevTrueId >= 1 ? prevTrueId : 1;

                }
                else {
                    // With 0 or 1 variants the pick is always 1, which gives "Good/good_01".
                    prevTrueId = 1;
                }
                // The "00" format pads to two digits, so 3 becomes "good_03".
                soundStr = string.Format("Good/good_{0:00}",prevTrueId);
                break;
            case VOICE_TYPE.HELLO:
                // HELLO and MENU_HI share the hi_ prefix but draw from different counts: 1 to 4
                // and 1 to 3 with the "ru" values.
                soundStr = string.Format("GeneralPhrases/hi_{0}",Random.Range(1, NumberOfVoiceHello + 1));
                break;
            case VOICE_TYPE.SOUND:
                soundStr = "GeneralPhrases/sound";
                break;
            case VOICE_TYPE.MY_SOUND:
                soundStr = string.Format("GeneralPhrases/my_sound_{0}", Random.Range(1, NumberOfVoiceMySound + 1));
                break;
            case VOICE_TYPE.MY_NUMBER:
                soundStr = "GeneralPhrases/my_number";
                break;
            case VOICE_TYPE.MENU_HI:
                soundStr = string.Format("GeneralPhrases/hi_{0}", Random.Range(1, NumberOfVoiceMenuHi + 1));
                break;
            case VOICE_TYPE.MENU_ABC:
                soundStr = string.Format("GeneralPhrases/abc_{0}", Random.Range(1, NumberOfVoiceMenuAbc + 1));
                break;
            default:
                break;
        }
        // The language suffix is added only when a path was set. An unlisted type returns an empty
        // string with no suffix.
        if (soundStr != string.Empty)
        {
            // Example: "GeneralPhrases/who" in "ru" becomes "GeneralPhrases/who-ru".
            soundStr = soundStr + "-" + ConfigMain.CurrentLanguage;
        }
        return soundStr;
    }
}
