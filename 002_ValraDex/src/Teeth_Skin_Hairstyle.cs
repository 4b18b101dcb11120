/*
 * Puts hair on the "Skin1" bone or a beard on the "Skin2" bone: a style from 1 to 7 and the sex
 * give both the image name and a hardcoded local position, and style 0 hides the bone through
 * SetBone. GetHairstyleRect measures that same image, and GetSubItemIdArray lists the style
 * numbers on offer.
 */
using UnityEngine;
using SmoothMoves;

public class Teeth_Skin_Hairstyle : Teeth_Skin_General
{
	public enum HAIRSTYLE_TYPE
	{
		none,
		hair,
		beard,
		COUNT
	}

	/// <summary>
	/// hair and beard each have 7 styles; none and COUNT give 0.
	/// </summary>
	public static int GetStyleCount( HAIRSTYLE_TYPE hairType )
	{
		int hairstyleCount = 0;
		
		switch( hairType )
		{
			case HAIRSTYLE_TYPE.hair:
				hairstyleCount = 7;
				break;
			case HAIRSTYLE_TYPE.beard:
				hairstyleCount = 7;
				break;
		}

		return hairstyleCount;
	}
	
	/// <summary>
	/// hair shares "Skin1" with the flower and fruit skins; none gives an empty name.
	/// </summary>
	public static string GetBoneStr( HAIRSTYLE_TYPE hairType )
	{
		if( hairType == HAIRSTYLE_TYPE.beard )
			return "Skin2";

		if( hairType == HAIRSTYLE_TYPE.hair )
			return "Skin1";
		
		return string.Empty;
	}

	private static AnimationBone GetHairstyleBone( BoneAnimation selfAnim, HAIRSTYLE_TYPE hairType )
	{
		return SmoothMoviesController.GetBone( selfAnim, GetBoneStr( hairType ) );
	}

	/// <summary>
	/// Style 0, and any beard for famale, give an empty name so the bone gets hidden. Otherwise the
	/// name joins "man" or "woman", the kind and the style: a male beard in style 3 gives
	/// "man_beard_3".
	/// </summary>
	public static string GetHairStr( int style, Teeth_Skin_Sex.SEX_TYPE sex, HAIRSTYLE_TYPE hairType )
	{
		string returnStr = string.Empty;

		if( style == 0 )
			return returnStr;

		if( hairType == HAIRSTYLE_TYPE.beard )
			if( sex == Teeth_Skin_Sex.SEX_TYPE.famale )
				return returnStr;

		if( sex == Teeth_Skin_Sex.SEX_TYPE.famale )
			returnStr = "woman";
		else
			returnStr = "man";
		
		if( hairType == HAIRSTYLE_TYPE.beard )
			returnStr += "_" + "beard" + "_";
		else
			returnStr += "_" + "hair" + "_";

		return returnStr + style;					
	}
	
	/// <summary>
	/// For famale only the style is used, whatever the hair type; a style outside 1 to 7 gives
	/// Vector3.zero.
	/// </summary>
	private static Vector3 GetHairstyleLocalPosition( int style, Teeth_Skin_Sex.SEX_TYPE sex, HAIRSTYLE_TYPE hairType )
	{
		if( sex == Teeth_Skin_Sex.SEX_TYPE.famale )
		{
			switch( style )
			{
				case 1:
					return new Vector3( 0.0f, 1278.991f, 0.0f );
				case 2:
					return new Vector3( 0.0f, 1272.336f, 0.0f );
				case 3:
					return new Vector3( 0.0f, 1293.101f, 0.0f );
				case 4:
					return new Vector3( 0.0f, 1289.64f, 0.0f );
				case 5:
					return new Vector3( 0.0f, 1232.571f, 0.0f );
				case 6:
					return new Vector3( 0.0f, 1304.703f, 0.0f );
				case 7:
					return new Vector3( 0.0f, 1304.703f, 0.0f );
			}
		}
		else
		{
			if( hairType == HAIRSTYLE_TYPE.hair )
			{
				switch( style )
				{
					case 1:
						return new Vector3( 0.0f, 1253.232f, 0.0f );
					case 2:
						return new Vector3( 0.0f, 1290.966f, 0.0f );
					case 3:
						return new Vector3( 0.0f, 1333.647f, 0.0f );
					case 4:
						return new Vector3( 0.0f, 1251.334f, 0.0f );
					case 5:
						return new Vector3( 0.0f, 1290.243f, 0.0f );
					case 6:
						return new Vector3( 0.0f, 1290.243f, 0.0f );
					case 7:
						return new Vector3( 0.0f, 1285.089f, 0.0f );
				}
			}
			else
			{
				switch( style )
				{
					case 1:
						return new Vector3( 0.0f, 471.8337f, 0.0f );
					case 2:
						return new Vector3( 0.0f, 739.0658f, 0.0f );
					case 3:
						return new Vector3( 0.0f, 570.9682f, 0.0f );
					case 4:
						return new Vector3( 0.0f, 532.1765f, 0.0f );
					case 5:
						return new Vector3( 0.0f, 678.7231f, 0.0f );
					case 6:
						return new Vector3( 0.0f, 721.825f, 0.0f );
					case 7:
						return new Vector3( 0.0f, 454.5929f, 0.0f );
				}
			}
		}
		
		return Vector3.zero;
	}

	public static void SetHairstyle( BoneAnimation selfAnim, int style, Teeth_Skin_Sex.SEX_TYPE sex, HAIRSTYLE_TYPE hairType )
	{
		// The position is set even when the name below is empty and the bone gets hidden.
		GetHairstyleBone( selfAnim, hairType ).boneTransform.localPosition = GetHairstyleLocalPosition( style, sex, hairType );
		
		SetBone( selfAnim, new BoneImagesStruct( GetBoneStr( hairType ), GetHairStr( style, sex, hairType ), TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.hairstyle ) ) );
	}
	
	public static Rect GetHairstyleRect( BoneAnimation selfAnim, int style, Teeth_Skin_Sex.SEX_TYPE sex, HAIRSTYLE_TYPE hairType )
	{
		TextureAtlas textureAtlas = TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.hairstyle );
		string textureName = Teeth_Skin_Hairstyle.GetHairStr( style, sex, hairType );
		string boneName = Teeth_Skin_Hairstyle.GetBoneStr( hairType );

		return Teeth_Skin_Hairstyle.GetBoneTextureRect( selfAnim, textureName, boneName, textureAtlas );
	}

	public static int[] GetSubItemIdArray( int itemGroupID, Teeth_Skin_Sex.SEX_TYPE sexType )
	{
		int[] intArr = null;

		// A beard group for famale gives null rather than an empty array.
		if( itemGroupID == (int)HAIRSTYLE_TYPE.beard )
			if( sexType == Teeth_Skin_Sex.SEX_TYPE.famale )
				return null;

		// The group id is read as a HAIRSTYLE_TYPE: hair gives {1, 2, ..., 7}, and none gives an
		// empty array.
		intArr = new int[GetStyleCount( (HAIRSTYLE_TYPE)itemGroupID )];

		for( int i = 0; i < intArr.Length; i++ )
			intArr[i] = i + 1;

		return intArr;
	}
}
