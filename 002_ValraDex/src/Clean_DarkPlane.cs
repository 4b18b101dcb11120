/*
 * Darkens the screen with a black quad in front of the main camera, rebuilding its texture alpha
 * every frame during a fade. FadeIn and FadeOut first call Init, which creates the quad once, then
 * record a start time. Update does the fading, from alpha 0 to 200 for a fade in and from 200 to 0
 * for a fade out, over timeToFullBlack seconds. At the end of a fade out the quad is destroyed and
 * isInit is cleared, so Init builds it again on the next call.
 */
using UnityEngine;

public class Clean_DarkPlane : MonoBehaviour 
{
	[HideInInspector]
	public GameObject plane;

	[HideInInspector]
	public float timeToFullBlack = 0.5f;
	private float startTime;
	/// <summary>
	/// The alpha stays below the full 255, so the scene remains partly visible behind the plane.
	/// </summary>
	private byte maxFadeInValue = 200;

	private bool isFadeIn = false;
	private bool isFadeOut = false;

	private bool isInit = false;

	const int textureSize = 4;

	public void FadeInWithDelay(float delay)
	{
		Invoke("FadeIn",delay);
	}

	public void FadeIn()
	{
		Init();

		// A second FadeIn while one is running returns without restarting the timer; FadeOut
		// behaves the same way.
		if (isFadeIn)
		{
			return;
		}

		// Time.fixedTime is used for both the start and the elapsed time, so fade progress
		// advances in fixed-step increments.
		startTime = Time.fixedTime;
		isFadeIn = true;
	}

	public void FadeOut()
	{
		Init();

		if (isFadeOut)
		{
			return;
		}

		startTime = Time.fixedTime;
		isFadeOut = true;
	}

	/// <summary>
	/// Lazy setup guarded by isInit. It builds a 4x4 fully transparent texture and a quad parented
	/// to the main camera at z -7, scaled from the camera size. The quad uses an alpha-blended
	/// particle shader, so texture alpha sets how dark it is.
	/// </summary>
	void Init()
	{
		if (isInit)
		{
			return;
		}

		isInit = true;

		Texture2D planeTexture = new Texture2D(textureSize, textureSize, TextureFormat.ARGB32, false);
		
		if (planeTexture == null)
		{
			return;
		}
		
		Color32[] textureColors = new Color32[textureSize * textureSize];

		for (int i = 0; i < textureColors.Length; ++i) 
		{
			textureColors[i] = new Color32(0, 0, 0, 0);
		}
		
		planeTexture.SetPixels32(textureColors);
		planeTexture.Apply();

		plane = GameObject.CreatePrimitive(PrimitiveType.Quad);
		// Parenting to the camera keeps the plane in front of it as the camera moves.
		plane.transform.parent = Camera.main.transform;
		plane.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,-7);
		plane.transform.rotation = Quaternion.Euler(-90,0,0);
		plane.transform.localScale = new Vector3(0.1f*UsefulFeatures.CameraSize.x,1,0.1f*UsefulFeatures.CameraSize.y);
		plane.GetComponent<Renderer>().material.mainTexture = planeTexture;
		plane.GetComponent<Renderer>().material.shader = Shader.Find("Legacy Shaders/Particles/Alpha Blended");
	}


	void Start()
	{

	}

	void Update()
	{
		if (isFadeIn)
		{
			// If the quad is gone, Update returns here, which also skips the fade-out block for
			// that frame.
			if (plane == null)
			{
				return;
			}
			
			// Each frame builds a new texture with alpha lerped from 0 to 200, in place of the last
			// one; halfway through 0.5 seconds the alpha is 100.
			if (Time.fixedTime - startTime < timeToFullBlack)
			{
				Texture2D planeTexture = new Texture2D(textureSize, textureSize, TextureFormat.ARGB32, false);
				Color32[] textureColors = new Color32[textureSize * textureSize];
				for (int i = 0; i < textureColors.Length; ++i) 
				{
					// Mathf.Lerp clamps its fraction to 0..1, so the alpha stays within 0..200 and
					// fits in the byte.
					textureColors[i] = new Color32(0, 0, 0, System.Convert.ToByte(Mathf.Lerp(0,maxFadeInValue,
					                                                                          (Time.fixedTime - startTime)/timeToFullBlack)));
				}
				planeTexture.SetPixels32(textureColors);
				planeTexture.Apply();
				// A new Texture2D is made every frame, so the previous one is destroyed to keep
				// textures from piling up.
				Destroy(plane.GetComponent<Renderer>().material.mainTexture);
				plane.GetComponent<Renderer>().material.mainTexture = planeTexture;
				
			}
			else
			{
				// Once time is up the alpha is set to exactly 200, since the last in-between frame
				// may have stopped short of it, and the fade-in flag is cleared.
				Texture2D planeTexture = new Texture2D(textureSize, textureSize, TextureFormat.ARGB32, false);
				Color32[] textureColors = new Color32[textureSize * textureSize];
				for (int i = 0; i < textureColors.Length; ++i) 
				{
					textureColors[i] = new Color32(0, 0, 0, maxFadeInValue);
				}
				planeTexture.SetPixels32(textureColors);
				planeTexture.Apply();
				Destroy(plane.GetComponent<Renderer>().material.mainTexture);
				plane.GetComponent<Renderer>().material.mainTexture = planeTexture;
				isFadeIn = false;
			}
		}

		if (isFadeOut)
		{
			if (plane == null)
			{
				return;
			}

			if (Time.fixedTime - startTime < timeToFullBlack)
			{
				Texture2D planeTexture = new Texture2D(textureSize, textureSize, TextureFormat.ARGB32, false);
				Color32[] textureColors = new Color32[textureSize * textureSize];
				for (int i = 0; i < textureColors.Length; ++i) 
				{
					// Fading out mirrors fading in; for example, a quarter of the way through 0.5
					// s the alpha is 150.
					textureColors[i] = new Color32(0, 0, 0, System.Convert.ToByte(Mathf.Lerp(maxFadeInValue,0,
					                                                                          (Time.fixedTime - startTime)/timeToFullBlack)));
				}
				planeTexture.SetPixels32(textureColors);
				planeTexture.Apply();
				Destroy(plane.GetComponent<Renderer>().material.mainTexture);
				plane.GetComponent<Renderer>().material.mainTexture = planeTexture;
			}
			else
			{
				Texture2D planeTexture = new Texture2D(textureSize, textureSize, TextureFormat.ARGB32, false);
				Color32[] textureColors = new Color32[textureSize * textureSize];
				for (int i = 0; i < textureColors.Length; ++i) 
				{
					textureColors[i] = new Color32(0, 0, 0, 0);
				}
				planeTexture.SetPixels32(textureColors);
				planeTexture.Apply();
				Destroy(plane.GetComponent<Renderer>().material.mainTexture);
				plane.GetComponent<Renderer>().material.mainTexture = planeTexture;
				isFadeOut = false;

				// The quad is destroyed after fade out; a later FadeIn creates a new one.
				Destroy(plane);
				isInit = false;
			}
		}
	}
}
