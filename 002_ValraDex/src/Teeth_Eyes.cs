using UnityEngine;

/// <summary>
/// Blinks on a random timer and turns the pupils toward the pointer while it is held or a touch
/// moves.
/// </summary>
public class Teeth_Eyes : MonoBehaviour {

	public Teeth_Skin script_Teeth_Skin;
	public SmoothMoves.BoneAnimation selfAnim;

	private string GetEyeClipAnimStr()
	{
		Teeth_Skin_Emotion.EMOTION_TYPE et = script_Teeth_Skin.CurrentEmotion;
		// Any emotion other than normal uses the small blink clip.
		if (et != Teeth_Skin_Emotion.EMOTION_TYPE.normal)
			return "EyeClip_Small";
		return "EyeClip_Big";
	}

	private bool isButtonDown;

	private void PupilMove( Vector3 pos, TouchPhase tType )
	{
		// Pupil offset radius from the eye centre; smaller when not in the normal emotion.
		float dist = 22;
		if( script_Teeth_Skin.CurrentSex == Teeth_Skin_Sex.SEX_TYPE.famale )
		{
			if( script_Teeth_Skin.CurrentEmotion == Teeth_Skin_Emotion.EMOTION_TYPE.normal )
				dist = 22;
			else
				dist = 14;
		}
		else
		{
			if( script_Teeth_Skin.CurrentEmotion == Teeth_Skin_Emotion.EMOTION_TYPE.normal )
				dist = 20;
			else
				dist = 14;
		}

		SmoothMoves.AnimationBone aBoneL = SmoothMoviesController.GetBone( selfAnim, "PupilL" );
		SmoothMoves.AnimationBone aBoneR = SmoothMoviesController.GetBone( selfAnim, "PupilR" );

		if (tType == TouchPhase.Ended)
		{
			aBoneL.boneTransform.eulerAngles = Vector3.zero;
			aBoneR.boneTransform.eulerAngles = Vector3.zero;

			// On release the pupils glide back to the eye centre at constant speed.
			iTween.MoveTo(aBoneL.gameObject, iTween.Hash ("speed" , 150, "x", 0, "y", 0, 
				"islocal", true,
				"easetype", iTween.EaseType.linear));
			iTween.MoveTo(aBoneR.gameObject, iTween.Hash ("speed" , 150, "x", 0, "y", 0, 
				"islocal", true,
				"easetype", iTween.EaseType.linear));
			return;
		}

		// Stops the return glide so direct placement is not overwritten.
		iTween.Stop (aBoneL.gameObject);
		iTween.Stop (aBoneR.gameObject);

		float dl = Vector2.Distance(pos, aBoneL.boneTransform.position);
		float dr = Vector2.Distance(pos, aBoneR.boneTransform.position);
		// A pointer inside the radius of either pupil leaves them where they are, avoiding jitter
		// near the centre.
		if( dl < dist || dr < dist )
			return;
		float theta_l = Mathf.Atan2( pos.y - aBoneL.boneTransform.position.y, pos.x - aBoneL.boneTransform.position.x );
		float theta_r = Mathf.Atan2( pos.y - aBoneR.boneTransform.position.y, pos.x - aBoneR.boneTransform.position.x );

		// Sign of the tooth's scale mirrors the offset when the tooth is flipped.
		aBoneL.boneTransform.localPosition = new Vector3(dist*Mathf.Cos(theta_l)*Mathf.Sign(transform.localScale.x), 
		                                                 dist*Mathf.Sin(theta_l)*Mathf.Sign(transform.localScale.y), aBoneL.boneTransform.localPosition.z);
		aBoneR.boneTransform.localPosition = new Vector3(dist*Mathf.Cos(theta_r)*Mathf.Sign(transform.localScale.x), 
		                                                 dist*Mathf.Sin(theta_r)*Mathf.Sign(transform.localScale.y), aBoneR.boneTransform.localPosition.z);

		// Rotation follows the pointer angle with a fixed 130 degree offset.
		aBoneL.boneTransform.eulerAngles = new Vector3(0, 0, theta_l * 180 / Mathf.PI - 130);
		aBoneR.boneTransform.eulerAngles = new Vector3(0, 0, theta_r * 180 / Mathf.PI - 130);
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
			// Only the first touch is used, because the loop breaks after one pass.
			foreach( Touch e in Input.touches )
			{
				if (e.phase == TouchPhase.Moved) {
					PupilMove (Camera.main.ScreenToWorldPoint (e.position), TouchPhase.Moved);
				} else if (e.phase == TouchPhase.Ended) {
					PupilMove (Camera.main.ScreenToWorldPoint (e.position), TouchPhase.Ended);
				}
				break;
			}
		}
	}
}
