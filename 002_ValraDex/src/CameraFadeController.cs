/*
 * Static helpers around iTween's camera fade that share one lazily created fade object.
 * CameraFadeIn tweens its alpha toward 1, covering the view, and CameraFadeOut first forces alpha
 * to 1 and then tweens it to 0, both linearly over timeCameraFade seconds. All overloads lead to
 * the two (delay, target, callback) methods. The color overloads first swap the fade texture when
 * the color differs. The overload taking only a callback target and name also fades out all audio.
 */
using UnityEngine;

public class CameraFadeController : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of every fade started here.
    /// </summary>
    public static float timeCameraFade = 0.6f;

    private static GameObject cameraFadeObj = null;
    /// <summary>
    /// Created on first access with the fadeTextureColor current at that moment, so a color set
    /// before then needs no texture swap.
    /// </summary>
    static public GameObject CameraFadeObj
    {
        get
        {
            if (cameraFadeObj == null)
            {
                cameraFadeObj = iTween.CameraFadeAdd(fadeTextureColor);
            }
            return cameraFadeObj;
        }
    }

    public static Color fadeTextureColor = Color.black;

    public static void CameraFadeIn(float delay, GameObject oncompletetarget, string oncomplete)
    {
        // Makes sure the fade object exists before CameraFadeTo animates it.
        if (cameraFadeObj == null)
            cameraFadeObj = CameraFadeObj;

        // A completion callback is passed to iTween only when a target is given and the method
        // name is not empty; otherwise the fade runs without one.
        if(oncompletetarget == null || oncomplete == string.Empty)
            iTween.CameraFadeTo(iTween.Hash("name", "CameraFade",
                                            "amount", 1f,
                                            "time", timeCameraFade,
                                            "delay", delay,
                                            "easetype", iTween.EaseType.linear
                                            ));
        else
            iTween.CameraFadeTo(iTween.Hash("name", "CameraFade", 
                                            "amount", 1f, 
                                            "time", timeCameraFade, 
                                            "delay", delay,
                                            "easetype", iTween.EaseType.linear, 
                                            "oncompletetarget", oncompletetarget, 
                                            "oncomplete", oncomplete));
    }

    public static void CameraFadeIn()
    {
        CameraFadeIn(0f, null, string.Empty);
    }

    public static void CameraFadeIn(float delay)
    {
        CameraFadeIn(delay, null, string.Empty);
    }

    public static void CameraFadeIn(GameObject oncompletetarget, string oncomplete, Color fadeColor)
    {
        // The texture is rebuilt only when the color changes and the fade object already exists;
        // if it doesn't exist yet, the lazy getter uses the new color.
        if (fadeTextureColor != fadeColor)
        {
            fadeTextureColor = fadeColor;
            if (cameraFadeObj != null)
            {
                cameraFadeObj.GetComponent<GUITexture>().texture = iTween.CameraTexture(fadeTextureColor);
            }
        }

        CameraFadeIn(oncompletetarget, oncomplete);
    }

    public static void CameraFadeIn(GameObject oncompletetarget, string oncomplete)
    {
        CameraFadeIn(0.0f, oncompletetarget, oncomplete);
        // Only this path and the color overload that calls it fade out audio; the delay-based
        // overloads leave audio alone.
        AudioController.Instance.FadeOutAll();
    }

    #region Camera Fade Out
    public static void CameraFadeOut(float delay, GameObject oncompletetarget, string oncomplete, Color fadeColor)
    {
        if (fadeTextureColor != fadeColor)
        {
            fadeTextureColor = fadeColor;
            if (cameraFadeObj != null)
            {
                cameraFadeObj.GetComponent<GUITexture>().texture = iTween.CameraTexture(fadeTextureColor);
            }
        }

        CameraFadeOut(delay, oncompletetarget, oncomplete);
    }

    public static void CameraFadeOut(float delay, GameObject oncompletetarget, string oncomplete)
    {
        cameraFadeObj = CameraFadeObj;

        // Sets the overlay alpha to 1 at once, so a fade out always starts from a fully covered
        // view whatever the current state.
        iTween.FadeUpdate(cameraFadeObj, 1f, 0f);

        if(oncompletetarget == null || oncomplete == string.Empty)
            iTween.CameraFadeTo(iTween.Hash("name", "CameraFade",
                                            "amount", 0f,
                                            "time", timeCameraFade,
                                            "delay", delay,
                                            "easetype", iTween.EaseType.linear
                                            ));
        else
            iTween.CameraFadeTo(iTween.Hash("name", "CameraFade", 
                                            "amount", 0f, 
                                            "time", timeCameraFade, 
                                            "delay", delay,
                                            "easetype", iTween.EaseType.linear, 
                                            "oncompletetarget", oncompletetarget, 
                                            "oncomplete", oncomplete));
    }

    public static void CameraFadeOut()
    {
        CameraFadeOut(0f, null, string.Empty);
    }

    public static void CameraFadeOut(float delay)
    {
        CameraFadeOut(delay, null, string.Empty);
    }
    public static void CameraFadeOut(GameObject oncompletetarget, string oncomplete)
    {
        CameraFadeOut(0.0f, oncompletetarget, oncomplete);
    }

    #endregion
}
