/*
 * Dresses a bone-animated tooth character for the beach: SetBeachSkin swaps the body, cheek and
 * hand images for a naked variant, and SetBeachParts shows up to eight "BeachPart_Item" bones,
 * giving each an image and a hardcoded local position. Image names are built from the tooth body
 * string of Teeth_Skin_Teeth, so both setters depend on that naming matching the entries in the
 * beach atlases. Each setter first restores the textures of the bones it touches, so calling it
 * again with another choice replaces the previous look instead of stacking on it.
 */
using UnityEngine;
using SmoothMoves;

public class Teeth_Skin_BeachSkin : Teeth_Skin_General
{
	/// <summary>
	/// Each value equals the number of parts shown, and SetBeachParts compares part ids against
	/// that number directly, so none (0) shows no parts.
	/// </summary>
	public enum PART_TYPE
	{
		none = 0,
		four = 4,
		six = 6,
		eight = 8
	}

	/// <summary>
	/// Only naked changes images in SetBeachSkin; none keeps the restored textures.
	/// </summary>
	public enum NAKED_TYPE
	{
		none = 0,
		naked,
		COUNT
	}

	/// <summary>
	/// Maps a part layout to the index used in image names, not to its count: four gives "1", six
	/// "2", eight "3", and none or any other value gives "0".
	/// </summary>
	public static string GetPartTypeStr( PART_TYPE partType )
	{
		switch( partType )
		{
			case PART_TYPE.four:
				return "1";
			case PART_TYPE.six:
				return "2";
			case PART_TYPE.eight:
				return "3";
		}

		return "0";
	}

	/// <summary>
	/// Looks up the fixed local position of one part for a tooth type and part layout; part ids run
	/// from 1 to the part count. Any combination without an entry, such as partId 7 with four,
	/// partType none or another tooth type, falls through to Vector2.zero.
	/// </summary>
	public static Vector2 GetPartTypePos( Teeth_Skin_Teeth.TEETH_TYPE teethType, PART_TYPE partType, int partId )
	{
		if( teethType == Teeth_Skin_Teeth.TEETH_TYPE.molar )
		{
			if( partType == PART_TYPE.four )
			{
				switch( partId )
				{
					case 1:
						return new Vector2( -206.0634f, 962.0184f );
					case 2:
						return new Vector2( 332.916f, 893.6741f );
					case 3:
						return new Vector2( -327.9583f, 441.3824f );
					case 4:
						return new Vector2( 294.3289f, 330.3854f );
				}
			}
			else if( partType == PART_TYPE.six )
			{
				switch( partId )
				{
					case 1:
						return new Vector2( -285.4843f, 1025.614f );
					case 2:
						return new Vector2( 235.6778f, 954.2266f );
					case 3:
						return new Vector2( 384.2079f, 704.8488f );
					case 4:
						return new Vector2( 262.9454f, 320.9446f );
					case 5:
						return new Vector2( -240.0361f, 391.7749f );
					case 6:
						return new Vector2( -406.2218f, 800.8636f );
				}
			}
			else if( partType == PART_TYPE.eight )
			{
				switch( partId )
				{
					case 1:
						return new Vector2( -379.5893f, 1014.026f );
					case 2:
						return new Vector2( 63.42542f, 971.6986f );
					case 3:
						return new Vector2( 355.8307f, 974.1995f );
					case 4:
						return new Vector2( 355.003f, 673.5181f );
					case 5:
						return new Vector2( 298.9099f, 340.3488f );
					case 6:
						return new Vector2( -268.3929f, 202.7974f );
					case 7:
						return new Vector2( -254.2085f, 484.1793f );
					case 8:
						return new Vector2( -428.1152f, 716.4891f );
				}
			}
		}
		else if( teethType == Teeth_Skin_Teeth.TEETH_TYPE.fang )
		{
			if( partType == PART_TYPE.four )
			{
				switch( partId )
				{
					case 1:
						return new Vector2( -332.4437f, 1005.034f );
					case 2:
						return new Vector2( 279.8389f, 1090.969f );
					case 3:
						return new Vector2( 309.5627f, 447.2275f );
					case 4:
						return new Vector2( -282.4408f, 367.2558f );
				}
			}
			else if( partType == PART_TYPE.six )
			{
				switch( partId )
				{
					case 1:
						return new Vector2( -337.0026f, 1174.728f );
					case 2:
						return new Vector2( 318.0379f, 1144.532f );
					case 3:
						return new Vector2( 321.4094f, 667.8367f );
					case 4:
						return new Vector2( 314.5946f, 248.5182f );
					case 5:
						return new Vector2( -274.7164f, 248.4608f );
					case 6:
						return new Vector2( -313.6403f, 676.923f );
				}
			}
			else if( partType == PART_TYPE.eight )
			{
				switch( partId )
				{
					case 1:
						return new Vector2( -323.3475f, 1080.311f );
					case 2:
						return new Vector2( 186.549f, 1219.511f );
					case 3:
						return new Vector2( 376.2745f, 960.3303f );
					case 4:
						return new Vector2( 345.1423f, 544.8805f );
					case 5:
						return new Vector2( 272.6899f, 282.4996f );
					case 6:
						return new Vector2( -133.9516f, 362.4055f );
					case 7:
						return new Vector2( -434.4038f, 383.9514f );
					case 8:
						return new Vector2( -194.9499f, 913.0225f );
				}
			}

		}
		else if( teethType == Teeth_Skin_Teeth.TEETH_TYPE.incisor )
		{
			if( partType == PART_TYPE.four )
			{
				switch( partId )
				{
					case 1:
						return new Vector2( -5.430137f, 967.51447f );
					case 2:
						return new Vector2( 321.46783f, 684.3276f );
					case 3:
						return new Vector2( 40.892174f, 344.56842f );
					case 4:
						return new Vector2( -336.50946f, 623.97644f );
				}
			}
			else if( partType == PART_TYPE.six )
			{
				switch( partId )
				{
					case 1:
						return new Vector2( -279.5265f, 915.6255f );
					case 2:
						return new Vector2( -60.61857f, 1020.943f );
					case 3:
						return new Vector2( 379.5628f, 995.606f );
					case 4:
						return new Vector2( 282.1493f, 496.1603f );
					case 5:
						return new Vector2( 36.92282f, 297.4071f );
					case 6:
						return new Vector2( -352.4278f, 387.0149f );
				}
			}
			else if( partType == PART_TYPE.eight )
			{
				switch( partId )
				{
					case 1:
						return new Vector2( -440.7422f, 1043.316f );
					case 2:
						return new Vector2( 58.04954f, 1058.65f );
					case 3:
						return new Vector2( 455.02f, 992.3853f );
					case 4:
						return new Vector2( 319.126f, 600.2867f );
					case 5:
						return new Vector2( 289.3965f, 222.7428f );
					case 6:
						return new Vector2( 13.28301f, 640.3354f );
					case 7:
						return new Vector2( -302.9026f, 278.7921f );
					case 8:
						return new Vector2( -327.7071f, 640.0386f );
				}
			}
		}
		
		return Vector2.zero;
	}

	/// <summary>
	/// Fetches the bone named "BeachPart_Item" plus the id, e.g. "BeachPart_Item3" for 3.
	/// </summary>
	public static AnimationBone GetBonePart( BoneAnimation selfAnim, int partId )
	{
		return SmoothMoviesController.GetBone( selfAnim, "BeachPart_Item" + partId );
	}
	
	/// <summary>
	/// Walks all eight part bones on every call, so a smaller layout also hides the bones left over
	/// from a larger one.
	/// </summary>
	public static void SetBeachParts( BoneAnimation selfAnim, Teeth_Skin_Teeth.TEETH_TYPE teethType, PART_TYPE partType )
	{
		for( int partId = 1; partId <= 8; partId++ )
		{
			string curBoneName = "BeachPart_Item" + partId;
			AnimationBone curPart = GetBonePart( selfAnim, partId );
			
			// Bones past the part count are deactivated before the continue below, so they are
			// hidden but keep their old image and position. Example: six activates ids 1 to 6 and
			// deactivates 7 and 8.
			curPart.active = partId <= (int)partType;
			
			if( partId > (int)partType )
				continue;
			
			// Restoring first lets the swap start from "_EmptyTexture" again even after an earlier
			// call changed the bone. Example image name for six, part 3: the tooth body string
			// followed by "_2_3".
			selfAnim.RestoreBoneTexture( curBoneName );
			SmoothMoviesController.ChangeImages( selfAnim, TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.beach_parts ), curBoneName, "_EmptyTexture", Teeth_Skin_Teeth.GetTeethBodyStr( teethType ) + "_" + GetPartTypeStr( partType ) + "_" + partId );
			curPart.boneTransform.localPosition = GetPartTypePos( teethType, partType, partId );
		}
	}

	public static void SetBeachSkin( BoneAnimation selfAnim, Teeth_Skin_Teeth.TEETH_TYPE teethType, NAKED_TYPE nakedType )
	{
		// All five bones are restored before the early return, so calling with none undoes an
		// earlier naked skin.
		selfAnim.RestoreBoneTexture( "Body" );
		selfAnim.RestoreBoneTexture( "CheekL" );
		selfAnim.RestoreBoneTexture( "CheekR" );
		selfAnim.RestoreBoneTexture( "Beach_HandL" );
		selfAnim.RestoreBoneTexture( "Beach_HandR" );
		
		if( nakedType == NAKED_TYPE.none )
			return;
		
		// Body is swapped from the image named "molar" for every tooth type, to the tooth body
		// string plus "_naked".
		SmoothMoviesController.ChangeImages( selfAnim, TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.beach_skin ), "Body", "molar", Teeth_Skin_Teeth.GetTeethBodyStr( teethType ) + "_" + "naked" );
		SmoothMoviesController.ChangeImages( selfAnim, TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.beach_skin ), "CheekL", "cheek", "cheek_naked" );
		SmoothMoviesController.ChangeImages( selfAnim, TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.beach_skin ), "CheekR", "cheek", "cheek_naked" );
		// The left hand gets the body string plus "_arm_1", the right one "_arm_2".
		SmoothMoviesController.ChangeImages( selfAnim, TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.beach_skin ), "Beach_HandL", "_EmptyTexture", Teeth_Skin_Teeth.GetTeethBodyStr( teethType ) + "_" + "arm_1" );
		SmoothMoviesController.ChangeImages( selfAnim, TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.beach_skin ), "Beach_HandR", "_EmptyTexture", Teeth_Skin_Teeth.GetTeethBodyStr( teethType ) + "_" + "arm_2" );
	}
}
