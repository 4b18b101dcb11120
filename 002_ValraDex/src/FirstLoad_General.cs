/*
 * Runs the first-load scene. After the camera fades out, it loads the Menu scene in the background
 * with activation held and opens the mouth animation. It then moves and zooms the camera and
 * activates Menu once the camera has faded in. These steps chain through callbacks, so
 * ActivateScene can only run after LoadScene has set operation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class FirstLoad_General : MonoBehaviour
{
	public SmoothMoves.BoneAnimation mouthAnim;

	AsyncOperation operation;

	void ActivateScene()
	{
		operation.allowSceneActivation = true;
	}

	void OnCameraUpdate(int val)
	{
		Camera.main.orthographicSize = val;
	}

	void OnLoadSceneComplete()
	{
		mouthAnim.Play("Open");
        	AudioController.Instance.PlaySoundEffect(SOUND_TYPE.AHH);
        	AudioController.Instance.PlaySoundEffect(SOUND_TYPE.LAUGH,1);
	}

	void ChangeScene()
	{
		iTween.MoveTo(Camera.main.gameObject,iTween.Hash("time",1f,
		                                                 "y",-68,
		                                                 "easetype",iTween.EaseType.linear)); 
		// Orthographic size goes from 386 to 140 over the same second as the camera move, zooming
		// in while the camera drops to y -68.
		iTween.ValueTo(gameObject,iTween.Hash("time",1f,
		                                             "from",386,
		                                             "to",140,
		                                             "easetype",iTween.EaseType.linear,
		                                             "onupdate","OnCameraUpdate")); 
		CameraFadeController.CameraFadeIn(0.5f,gameObject,"ActivateScene");
	}

	IEnumerator LoadScene()
	{
		operation = SceneManager.LoadSceneAsync("Menu");
		operation.allowSceneActivation = false;
		// With activation held, progress stops at 0.9, so reaching 0.9 marks the load as done. The
		// later yield on operation then waits until ActivateScene allows activation.
		while (operation.progress < 0.9f) 
		{
			yield return null;
		}
		OnLoadSceneComplete();
		yield return operation;
	}

	void OnCameraFadeOutComplete()
	{
		StartCoroutine(LoadScene());
	}

	void OnTriggerEvent(SmoothMoves.UserTriggerEvent triggerEvent)
	{
		if (triggerEvent.tag == "OnOpenComplete")
		{
			// The OnOpenComplete trigger from the mouth animation starts the scene change one
			// second later.
			Invoke("ChangeScene",1);
		}
	}

	void Start()
	{
		SpriteTexturesController.ChangeAllTexturesInScene();
		SpriteTexturesController.ChangeMaterials(mouthAnim.gameObject);


		mouthAnim.RegisterUserTriggerDelegate(OnTriggerEvent);

		CameraFadeController.CameraFadeOut(gameObject,"OnCameraFadeOutComplete");
	}
}
