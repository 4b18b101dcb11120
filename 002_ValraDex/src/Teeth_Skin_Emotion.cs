/*
 * Picks a facial emotion for a tooth character: SetEmotion draws a random variant number, stops an
 * eye clip, resets cheeks and mouth, may add blush or naked cheeks, and for some emotions starts a
 * body animation. The variant sits in the static currentEmotionNumber, which GetCurrentEmotionStr
 * reads to build a clip name, so that name matches a SetEmotion call only when read after it.
 * SetCunningEyes works on its own and swaps happy eye images at random.
 */
using System;
using UnityEngine;
using SmoothMoves;

public class Teeth_Skin_Emotion : MonoBehaviour
{
	public enum EMOTION_TYPE
	{
		normal = 0,
		think,
		happy,
		sad,
		agly,
		shy,
		happy_without_jump,
		laugh,
		COUNT
	}

	/// <summary>
	/// Number of variants per emotion; SetEmotion draws from 1 up to this count.
	/// </summary>
	private const int emotionNormalCount = 3;
	private const int emotionHappyCount = 2;
	private const int emotionThinkCount = 3;
	private const int emotionSadCount = 4;
	private const int emotionAglyCount = 1;
	private const int emotionShyCount = 1;
	private const int emotionLaughCount = 1;

	/// <summary>
	/// Static, so shared by every character; it is 1 until SetEmotion first runs.
	/// </summary>
	private static int currentEmotionNumber = 1;

	/// <summary>
	/// Builds the clip name from the last drawn variant, e.g. sad with variant 3 gives "Sad_3".
	/// happy_without_jump shares the Happy names, shy and laugh always give "Sad_4" and "Think_3",
	/// and any other value gives "Normal" with no suffix.
	/// </summary>
	public static string GetCurrentEmotionStr( EMOTION_TYPE type )
	{
		switch( type )
		{
			case EMOTION_TYPE.normal:
				return "Normal" + "_" + currentEmotionNumber;
			case EMOTION_TYPE.happy:
				return "Happy" + "_" + currentEmotionNumber;
			case EMOTION_TYPE.happy_without_jump:
				return "Happy" + "_" + currentEmotionNumber;
			case EMOTION_TYPE.sad:
				return "Sad" + "_" + currentEmotionNumber;
			case EMOTION_TYPE.think:
				return "Think" + "_" + currentEmotionNumber;
			case EMOTION_TYPE.agly:
				return "Agly" + "_" + currentEmotionNumber;
			case EMOTION_TYPE.shy:
				return "Sad" + "_4";
			case EMOTION_TYPE.laugh:
				return "Think" + "_3";
		}
		
		return "Normal";
	}

	private static int GetEmotionNumber( EMOTION_TYPE type )
	{
		switch( type )
		{
			case EMOTION_TYPE.happy:
				return emotionHappyCount;
			case EMOTION_TYPE.happy_without_jump:
				return emotionHappyCount;
			case EMOTION_TYPE.normal:
				return emotionNormalCount;
			case EMOTION_TYPE.think:
				return emotionThinkCount;
			case EMOTION_TYPE.sad:
				return emotionSadCount;
			case EMOTION_TYPE.agly:
				return emotionAglyCount;
			case EMOTION_TYPE.shy:
				return emotionShyCount;
			case EMOTION_TYPE.laugh:
				return emotionLaughCount;
		}

		return -1;
	}

	public static void SetEmotion( BoneAnimation selfAnim, EMOTION_TYPE emotionType, Teeth_Skin_BeachSkin.NAKED_TYPE nakedType )
	{
		// Random.Range with ints excludes the upper bound, so the added 1 makes the count
		// reachable: sad draws 1 to 4.
		currentEmotionNumber = UnityEngine.Random.Range( 1, GetEmotionNumber(emotionType) + 1 );
		
		// At most one eye clip is stopped, and "EyeClip_Big" is checked first.
		if( selfAnim.IsPlaying( "EyeClip_Big" ) )
		{
			selfAnim.Stop( "EyeClip_Big" );
		}
		else if( selfAnim.IsPlaying( "EyeClip_Small" ) )
		{
			selfAnim.Stop( "EyeClip_Small" );
		}
		
		selfAnim.RestoreBoneTexture( "CheekL" );
		selfAnim.RestoreBoneTexture( "CheekR" );
		selfAnim.RestoreBoneTexture( "Mouth" );
		
		if( emotionType == EMOTION_TYPE.sad && currentEmotionNumber == 2 )
		{
			selfAnim.RestoreBoneTexture( "Mouth" );
			// Range(0, 100) yields 0 to 99, so the mouth swap happens for 51 to 99, 49 chances in
			// 100.
			if( UnityEngine.Random.Range( 0, 100 ) > 50 )
				SmoothMoviesController.ChangeImages( selfAnim, "Mouth", "sad" + "_2", "sad" + "_3" );
		}

		bool changedBlush = false;
		if( emotionType == EMOTION_TYPE.sad || emotionType == EMOTION_TYPE.shy || ( emotionType == EMOTION_TYPE.think && currentEmotionNumber == 2 ) )
		{
			// Sad, and think variant 2, blush for 71 to 99, 29 chances in 100; shy always blushes.
			if( UnityEngine.Random.Range( 0, 100 ) > 70 || emotionType == EMOTION_TYPE.shy )
			{
				SmoothMoviesController.ChangeImages( selfAnim, "CheekL", "cheek", "cheek_red" );
				SmoothMoviesController.ChangeImages( selfAnim, "CheekR", "cheek", "cheek_red" );
				changedBlush = true;
			}
		}

		// Blush takes priority over naked cheeks; both start from the cheeks restored above.
		if( nakedType == Teeth_Skin_BeachSkin.NAKED_TYPE.naked && !changedBlush )
		{
			SmoothMoviesController.ChangeImages( selfAnim, TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.beach_skin ), "CheekL", "cheek", "cheek_naked" );
			SmoothMoviesController.ChangeImages( selfAnim, TeethSkinInInformation.Instance.GetSkinAtlas( SKIN_INFORMATION_TYPE.beach_skin ), "CheekR", "cheek", "cheek_naked" );
		}

		// Only these four emotions start a body animation here.
		if( emotionType == Teeth_Skin_Emotion.EMOTION_TYPE.sad )
		{
			selfAnim.Play( "Stay_1" );
		}
		else if( emotionType == Teeth_Skin_Emotion.EMOTION_TYPE.happy )
		{
			selfAnim.Play( "Stay_3" );
		}
		else if( emotionType == Teeth_Skin_Emotion.EMOTION_TYPE.shy )
		{
			selfAnim.Play( "Sad_4" );
		}
		else if( emotionType == Teeth_Skin_Emotion.EMOTION_TYPE.happy_without_jump )
		{
			selfAnim.Play( "Stay_4" );
		}
	}

	public static void SetCunningEyes( BoneAnimation selfAnim, EMOTION_TYPE type )
	{
		string[] whiteEyes = new string[]{ "EyeL", "EyeR" };
		string[] pupilEyes = new string[]{ "PupilL", "PupilR" };
		
		// True for draws 0 to 29, 30 chances in 100, and only for happy.
		bool needSetCunningEyes = type == Teeth_Skin_Emotion.EMOTION_TYPE.happy && UnityEngine.Random.Range( 0, 100 ) < 30;
		if( needSetCunningEyes )
		{
			foreach( string curBoneName in whiteEyes )
			{
				SmoothMoviesController.ChangeImages( selfAnim, curBoneName, "white_eye_small", "eye_happy" );
			}
		}
		
		// Runs on every call, so pupils are hidden with cunning eyes and shown again otherwise;
		// the white eye images are not changed back here.
		foreach( string curBoneName in pupilEyes )
		{
			SmoothMoviesController.GetBone( selfAnim, curBoneName ).active = !needSetCunningEyes;
		}
	}
}
