/*
 * Plays the "Dirty" animation to move a tooth between two dirt levels: the current level's image
 * goes on Dirty_Item1 and the target's on Dirty_Item2, both swapped inside that animation before
 * it restarts.
 */
using UnityEngine;
using SmoothMoves;

public class Teeth_Skin_Dirty : MonoBehaviour
{
	private static int DIRTY_STATE_COUNT = 5;

	/// <summary>
	/// Returns false with no change when needDepth is outside 0 to 5, or when isDirtyIfPlay is set
	/// and "Dirty" is playing; curDepth is clamped instead, so 7 becomes 5.
	/// </summary>
	public static bool SetDirty( int needDepth, int curDepth, Teeth_Skin_Teeth.TEETH_TYPE teethType, BoneAnimation teethAnim, bool isDirtyIfPlay, float speedKoef )
	{
		if( needDepth < 0 || needDepth > DIRTY_STATE_COUNT )
			return false;
		
		if( isDirtyIfPlay && teethAnim.IsPlaying( "Dirty" ) )
			return false;
		
		if( curDepth < 0 )
			curDepth = 0;
		
		if( curDepth > DIRTY_STATE_COUNT )
			curDepth = DIRTY_STATE_COUNT;
		
		string needStr = string.Format( "{0}_" + "dirty" + "_{1}", Teeth_Skin_Teeth.GetTeethBodyStr( teethType ), needDepth );
		string curStr = string.Format( "{0}_" + "dirty" + "_{1}", Teeth_Skin_Teeth.GetTeethBodyStr( teethType ), curDepth );
		
		teethAnim.RestoreBoneTexture( "Dirty_Item1" );
		teethAnim.RestoreBoneTexture( "Dirty_Item2" );
		
		SmoothMoviesController.ChangeAnimationImages( teethAnim, "Dirty", TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.dirty ), "Dirty_Item1", "_EmptyTexture", curStr );
		SmoothMoviesController.ChangeAnimationImages( teethAnim, "Dirty", TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.dirty ), "Dirty_Item2", "_EmptyTexture", needStr );
		
		teethAnim.Stop( "Dirty" );
		SmoothMoviesController.PlayAnimation( teethAnim, speedKoef, "Dirty" );
		return true;
	}

	/// <summary>
	/// Never skips a running "Dirty" and uses speed 1.
	/// </summary>
	public static bool SetDirty( int needDepth, int curDepth, Teeth_Skin_Teeth.TEETH_TYPE teethType, BoneAnimation teethAnim )
	{
		return SetDirty( needDepth, curDepth, teethType, teethAnim, false, 1.0f );
	}
}
