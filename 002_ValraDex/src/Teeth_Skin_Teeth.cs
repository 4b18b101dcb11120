/*
 * Picks a tooth body image by tooth type and a random pupil image shared by both eyes. The Body
 * and pupil bones are restored first, so each swap starts from its base texture.
 */
using UnityEngine;
using SmoothMoves;

public class Teeth_Skin_Teeth : MonoBehaviour
{
    public enum TEETH_TYPE
    {
        molar,
        incisor,
        fang,

        COUNT
    }

    public static string GetTeethBodyStr(TEETH_TYPE teethType)
    {
        switch (teethType)
        {
            case TEETH_TYPE.fang:
                return "fang";
            case TEETH_TYPE.incisor:
                return "incisor";
            case TEETH_TYPE.molar:
                return "molar";
        }
        return "molar";
    }

    //---------------------------------------------------------------------------------------------
    public static void SetTeeth(BoneAnimation selfAnim, TEETH_TYPE type)
    {
        // Unity's integer Random.Range excludes the upper bound, so this yields 1 to 7; for
        // example, 4 gives pupil_4 on both eyes.
        int pupilNumber = UnityEngine.Random.Range(1, 8);
        selfAnim.RestoreBoneTexture("Body");
        selfAnim.RestoreBoneTexture("PupilL");
        selfAnim.RestoreBoneTexture("PupilR");
        SmoothMoviesController.ChangeImages(selfAnim, "Body", "molar", GetTeethBodyStr(type));
        SmoothMoviesController.ChangeImages(selfAnim, "PupilL", "pupil_1", "pupil_" + pupilNumber);
        SmoothMoviesController.ChangeImages(selfAnim, "PupilR", "pupil_1", "pupil_" + pupilNumber);
    }
};
