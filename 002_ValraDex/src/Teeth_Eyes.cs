/*
 * Animates a tooth's eyes. Blinks repeat every 2 to 5 seconds, and the clip used depends on
 * emotion. Update turns mouse-drag or first-touch input into PupilMove calls. Moved places each
 * pupil on a circle around its bone, facing the pointer. Ended tweens both pupils back to centre.
 */
using UnityEngine;

public class Teeth_Eyes : MonoBehaviour {

	public Teeth_Skin script_Teeth_Skin;
	public SmoothMoves.BoneAnimation selfAnim;

	/// <summary>
	/// Any emotion other than normal uses the small blink clip.
	/// </summary>
	private string GetEyeClipAnimStr()
	{
		Teeth_Skin_Emotion.EMOTION_TYPE emotion = script_Teeth_Skin.CurrentEmotion;
		if (emotion != Teeth_Skin_Emotion.EMOTION_TYPE.normal)
			return "EyeClip_Small";
		return "EyeClip_Big";
	}

	private bool isButtonDown;

	/// <summary>
	/// Radius is 22 for famale with normal emotion, 20 for other sexes with normal emotion, and 14
	/// for any other emotion.
	/// </summary>
	private void PupilMove( Vector3 pos, TouchPhase phase )
	{
		float radius = 22;
		if( script_Teeth_Skin.CurrentSex == Teeth_Skin_Sex.SEX_TYPE.famale )
		{
			if( script_Teeth_Skin.CurrentEmotion == Teeth_Skin_Emotion.EMOTION_TYPE.normal )
				radius = 22;
			else
				radius = 14;
		}
		else
		{
			if( script_Teeth_Skin.CurrentEmotion == Teeth_Skin_Emotion.EMOTION_TYPE.normal )
				radius = 20;
			else
				radius = 14;
		}

		SmoothMoves.AnimationBone pupilBoneL = SmoothMoviesController.GetBone( selfAnim, "PupilL" );
		SmoothMoves.AnimationBone pupilBoneR = SmoothMoviesController.GetBone( selfAnim, "PupilR" );

		// On release the rotation resets at once and the position tweens back to the local origin
		// at speed 150.
		if (phase == TouchPhase.Ended)
		{
			pupilBoneL.boneTransform.eulerAngles = Vector3.zero;
			pupilBoneR.boneTransform.eulerAngles = Vector3.zero;

			iTween.MoveTo(pupilBoneL.gameObject, iTween.Hash ("speed" , 150, "x", 0, "y", 0, 
				"islocal", true,
				"easetype", iTween.EaseType.linear));
			iTween.MoveTo(pupilBoneR.gameObject, iTween.Hash ("speed" , 150, "x", 0, "y", 0, 
				"islocal", true,
				"easetype", iTween.EaseType.linear));
			return;
		}

		// Stops a running return tween so it does not fight the placement below.
		iTween.Stop (pupilBoneL.gameObject);
		iTween.Stop (pupilBoneR.gameObject);

		float distL = Vector2.Distance(pos, pupilBoneL.boneTransform.position);
		float distR = Vector2.Distance(pos, pupilBoneR.boneTransform.position);
		// A pointer within the radius of either pupil leaves both where they are.
		if( distL < radius || distR < radius )
			return;
		// Example: a pointer straight to the right gives theta 0, so the pupil sits at local
		// (radius, 0) rotated -130 degrees. The scale signs mirror the offset when the tooth is
		// flipped.
		float theta_l = Mathf.Atan2( pos.y - pupilBoneL.boneTransform.position.y, pos.x - pupilBoneL.boneTransform.position.x );
		float theta_r = Mathf.Atan2( pos.y - pupilBoneR.boneTransform.position.y, pos.x - pupilBoneR.boneTransform.position.x );

		pupilBoneL.boneTransform.localPosition = new Vector3(radius*Mathf.Cos(theta_l)*Mathf.Sign(transform.localScale.x), 
		                                                     radius*Mathf.Sin(theta_l)*Mathf.Sign(transform.localScale.y), pupilBoneL.boneTransform.localPosition.z);
		pupilBoneR.boneTransform.localPosition = new Vector3(radius*Mathf.Cos(theta_r)*Mathf.Sign(transform.localScale.x), 
		                                                     radius*Mathf.Sin(theta_r)*Mathf.Sign(transform.localScale.y), pupilBoneR.boneTransform.localPosition.z);

		pupilBoneL.boneTransform.eulerAngles = new Vector3(0, 0, theta_l * 180 / Mathf.PI - 130);
		pupilBoneR.boneTransform.eulerAngles = new Vector3(0, 0, theta_r * 180 / Mathf.PI - 130);
	}

	private void EyeClipStart()
	{
		Invoke ("EyeClip", Random.Range(2f, 5f));
	}

	private void EyeClip()
	{
		string clipAnimStr = GetEyeClipAnimStr();
		SmoothMoviesController.PlayAnimation( selfAnim, clipAnimStr );

		EyeClipStart();
	}

	private void Start()
	{
		EyeClipStart();
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		if( SystemInfo.deviceType == DeviceType.Desktop )
		{
			if (Input.GetMouseButtonDown (0))
			{
				isButtonDown = true;
			}
			else if( Input.GetMouseButtonUp(0) )
			{
				isButtonDown = false;
				PupilMove (Camera.main.ScreenToWorldPoint (Input.mousePosition), TouchPhase.Ended);
			}

			if( isButtonDown )
				PupilMove (Camera.main.ScreenToWorldPoint (Input.mousePosition), TouchPhase.Moved);
		}
		else
		{
			foreach( Touch touch in Input.touches )
			{
				if (touch.phase == TouchPhase.Moved) {
					PupilMove (Camera.main.ScreenToWorldPoint (touch.position), TouchPhase.Moved);
				} else if (touch.phase == TouchPhase.Ended) {
					PupilMove (Camera.main.ScreenToWorldPoint (touch.position), TouchPhase.Ended);
				}
				break;
			}
		}
	}
}
