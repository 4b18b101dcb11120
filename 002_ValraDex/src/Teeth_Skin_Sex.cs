/*
 * Switches a character's eye images between a default set and a female set on the two eye bones.
 * Each bone's texture is restored first, and only the famale type then swaps three eye image names
 * for their female counterparts.
 */
using UnityEngine;
using SmoothMoves;

public class Teeth_Skin_Sex : MonoBehaviour
{
    public enum SEX_TYPE
    {
        male,
        famale,

        COUNT
    }

    //-----------------------------------------------------------------
    public static void SetSex(BoneAnimation selfAnim, SEX_TYPE type, Teeth_Skin_Emotion.EMOTION_TYPE emotion)
    {
        string[] arrBoneName = { "EyeL", "EyeR" };
        foreach (string boneName in arrBoneName)
        {
            // Restoring before any swap means a male call leaves both eyes at their base textures.
            selfAnim.RestoreBoneTexture(boneName);
            if (type == SEX_TYPE.famale)
            {
                SmoothMoviesController.ChangeImages(selfAnim, boneName, "white_eye_big", "white_eye_big_female");
                SmoothMoviesController.ChangeImages(selfAnim, boneName, "white_eye_small", "white_eye_small_female");
                SmoothMoviesController.ChangeImages(selfAnim, boneName, "eye_close", "eye_close_female");
            }
        }
    }
};
