/*
 * Shows a fruit image on the "Skin1" bone from the fruits atlas, or hides that bone for none,
 * through SetBone of Teeth_Skin_General.
 */
using UnityEngine;
using SmoothMoves;

public class Teeth_Skin_Fruits : Teeth_Skin_General
{
	public enum FRUITS_TYPE
	{
		none = 0,
		apple,
		lemon,
		orange,
		pear,
		COUNT
	}

	public static string GetFruitsStr( FRUITS_TYPE type )
	{
		switch( type )
		{
			case FRUITS_TYPE.apple:
				return "apple";
			case FRUITS_TYPE.lemon:
				return "lemon";
			case FRUITS_TYPE.orange:
				return "orange";
			case FRUITS_TYPE.pear:
				return "pear";
		}
		
		// none and COUNT give an empty name, so SetBone hides the bone.
		return string.Empty;
	}

	public static void SetFruits( BoneAnimation selfAnim, FRUITS_TYPE type )
	{
		SetBone( selfAnim, new BoneImagesStruct( "Skin1", GetFruitsStr( type ), TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.fruits ) ) );
	}
}
