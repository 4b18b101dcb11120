/*
 * Dresses a character as a vegetable by handing the base class one image entry for the Skin1 bone.
 * That entry pairs _EmptyTexture with the vegetable's name, drawn from the vegetables atlas.
 */
using UnityEngine;
using SmoothMoves;

public class Teeth_Skin_Vegetables : Teeth_Skin_General
{
    public enum VEGETABLES_TYPE
    {
        none,

        broccoli,
        cucumber,
        pumpkin,
        tomato,

        COUNT
    }

    /// <summary>
    /// Names come straight from the enum labels; none and COUNT fall to the default and give an
    /// empty string.
    /// </summary>
    public static string GetVegetableStr(VEGETABLES_TYPE type)
    {
        switch (type)
        {
            case VEGETABLES_TYPE.broccoli:
                return "broccoli";
            case VEGETABLES_TYPE.cucumber:
                return "cucumber";
            case VEGETABLES_TYPE.pumpkin:
                return "pumpkin";
            case VEGETABLES_TYPE.tomato:
                return "tomato";
            default:
                return string.Empty;
        }
    }

    //---------------------------------------------------------------------------------------------------
    public static void SetVegetable(BoneAnimation selfAnim, VEGETABLES_TYPE type)
    {
        SetBone(selfAnim, new BoneImagesStruct("Skin1", "_EmptyTexture", GetVegetableStr(type), TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.vegetables)));
    }
};
