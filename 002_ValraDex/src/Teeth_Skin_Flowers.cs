/*
 * Shows a flower image on the "Skin1" bone from the flowers atlas, or hides that bone for none,
 * through SetBone of Teeth_Skin_General.
 */
using UnityEngine;
using SmoothMoves;

public class Teeth_Skin_Flowers : Teeth_Skin_General
{
	public enum FLOWERS_TYPE
	{
		none = 0,
		bellflower,
		chrysanthemum,
		rose,
		sunflower,
		COUNT
	}

	public static string GetFlowersStr( FLOWERS_TYPE type )
	{
		switch( type )
		{
			case FLOWERS_TYPE.bellflower:
				return "bellflower";
			case FLOWERS_TYPE.chrysanthemum:
				return "chrysanthemum";
			case FLOWERS_TYPE.rose:
				return "rose";
			case FLOWERS_TYPE.sunflower:
				return "sunflower";
		}
		
		// none and COUNT give an empty name, which SetBone turns into hiding the bone.
		return string.Empty;
	}

	public static void SetFlowers( BoneAnimation selfAnim, FLOWERS_TYPE type )
	{
		SetBone( selfAnim, new BoneImagesStruct( "Skin1", GetFlowersStr( type ), TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.flowers ) ) );
	}
}
