/*
 * Shared base for the tooth skin setters: a BoneImagesStruct names a bone, the image to swap from,
 * the image to swap to and the atlas, and SetBone applies a batch of them. GetBoneTextureRect
 * measures where an atlas texture sits on a bone, and GetSubItemIdArray hands off to the per-skin
 * id lists.
 */
using UnityEngine;
using SmoothMoves;

public class BoneImagesStruct
{
	public string strBone;
	public string strImgFrom;
	public string strImgTo;
	public TextureAtlas atlasTo;

	/// <summary>
	/// Uses "_EmptyTexture" as the image to swap from.
	/// </summary>
	public BoneImagesStruct( string _strBone, string _strImgTo, TextureAtlas _atlasTo )
	{
		SetVar( _strBone, "_EmptyTexture", _strImgTo, _atlasTo );
	}
	
	public BoneImagesStruct( string _strBone, string _strImgFrom, string _strImgTo, TextureAtlas _atlasTo )
	{
		SetVar( _strBone, _strImgFrom, _strImgTo, _atlasTo );
	}

	private void SetVar( string _strBone, string _strImgFrom, string _strImgTo, TextureAtlas _atlasTo )
	{
		strBone = _strBone;
		strImgFrom = _strImgFrom;
		strImgTo = _strImgTo;
		atlasTo = _atlasTo;
	}
}

public class Teeth_Skin_General : MonoBehaviour
{
	protected static void SetBone( BoneAnimation selfAnim, BoneImagesStruct boneStruct )
	{
		SetBone( selfAnim, new BoneImagesStruct[]{ boneStruct } );
	}
	
	/// <summary>
	/// An empty target name hides the bone and skips the swap; any other name shows the bone,
	/// restores its texture and swaps in the new image. Null entries are skipped.
	/// </summary>
	protected static void SetBone( BoneAnimation selfAnim, BoneImagesStruct[] boneStructArr )
	{
		for( int i = 0; i < boneStructArr.Length; i++ )
		{
			if( boneStructArr[i] == null )
				continue;

			selfAnim.HideBone( boneStructArr[i].strBone, boneStructArr[i].strImgTo == string.Empty );

			if( boneStructArr[i].strImgTo == string.Empty )
				continue;
			
			selfAnim.RestoreBoneTexture( boneStructArr[i].strBone );
			
			SmoothMoviesController.ChangeImages( selfAnim, boneStructArr[i].atlasTo, boneStructArr[i].strBone, boneStructArr[i].strImgFrom, boneStructArr[i].strImgTo );
		}
	}
	
	/// <summary>
	/// Returns an all-zero rect when the bone or the texture is not found. The origin is offset by
	/// pivot and sprite scale, but width and height stay unscaled: a 200 by 100 texture with pivot
	/// (0.5, 0.5) and scale 1 gives (-100, -50, 200, 100).
	/// </summary>
	protected static Rect GetBoneTextureRect( BoneAnimation selfAnim, string strTexture, string strBone, TextureAtlas textureAtlas )
	{
		AnimationBone animBone = SmoothMoviesController.GetBone( selfAnim, strBone );
		if( animBone == null )
			return new Rect( 0.0f, 0.0f, 0.0f, 0.0f );
		
		string textureGUID = textureAtlas.GetTextureGUIDFromName( strTexture );
		int textureIndex = textureAtlas.GetTextureIndex( textureGUID );
		if( textureIndex == -1 )
			return new Rect( 0.0f, 0.0f, 0.0f, 0.0f );
		
		Vector2 pivotOffset = textureAtlas.defaultPivotOffsets[textureIndex];
		
		Vector2 textureSize = textureAtlas.GetTextureSize( textureIndex );
		Vector2 scale = (Vector2)animBone.spriteTransform.localScale;
		
		Rect textureRect = new Rect( -textureSize.x * pivotOffset.x * scale.x, -textureSize.y * pivotOffset.y * scale.y, textureSize.x, textureSize.y );
		
		return textureRect;
	}

	/// <summary>
	/// Any other skin type gives null.
	/// </summary>
	public static int[] GetSubItemIdArray( SKIN_TYPE skinType, int itemGroupID, Teeth_Skin_Sex.SEX_TYPE sexType )
	{
		switch( skinType )
		{
			case SKIN_TYPE.HAIRSTYLE:
				return Teeth_Skin_Hairstyle.GetSubItemIdArray( itemGroupID, sexType );
			case SKIN_TYPE.ACCESSORY:
				return Teeth_Skin_Accessory.GetSubItemIdArray( itemGroupID, sexType );
			case SKIN_TYPE.SUITS:
				return Teeth_Skin_Suits.GetSubItemIdArray( itemGroupID, sexType );
			case SKIN_TYPE.ANIMALS:
				return Teeth_Skin_Animals.GetSubItemIdArray( itemGroupID, sexType );
		}
		
		return null;
	}
}
