/*
 * Darkens the screen behind a popup with a plane attached to the camera, tweening the opacity of
 * its shader. Init builds the plane lazily, once for each plane. FadeIn and FadeOut tween a value
 * between 0 and maxFadeInValue, and OnFadeUpdate turns that value into opacity. DeleteFadePlane
 * destroys the plane and clears isInit, so the next fade builds a new one.
 */
using UnityEngine;

public class PopUp_FadeController : MonoBehaviour {

	GameObject plane;
	float startTime;
	float depth;
	const int textureSize = 4;
	float timeToFullBlack = 0.5f;
	/// <summary>
	/// Peak on a 0–255 scale: 200 / 255 is about 0.78 opacity, so the scene stays faintly visible.
	/// </summary>
	byte maxFadeInValue = 200;
	bool isInit;

	/// <summary>
	/// Invoke calls only methods without arguments, so the delayed fade goes through
	/// FadeInAtDepth, at the depth of the last fade.
	/// </summary>
	public void FadeInWithDelay(float delay){
		Invoke("FadeInAtDepth", delay);
	}

	void FadeInAtDepth(){
		FadeIn(depth);
	}

	public void FadeIn(float _depth){

		// The depth matters only when Init creates the plane; a plane that already exists keeps
		// its old depth.
		depth = _depth;

		Init();
		
		iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "time", timeToFullBlack, "from", 0f, "to", (float)maxFadeInValue, 
		                                       "easetype", iTween.EaseType.linear, "onupdate", "OnFadeUpdate"));
	}

	public void FadeOut(){

		Init();
		
		iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "time", timeToFullBlack, "from", (float)maxFadeInValue, "to", 0f, 
		                                       "easetype", iTween.EaseType.linear, "onupdate", "OnFadeUpdate"));
	}

	void Init(){

		if(isInit) return;
		isInit = true;
		
		// setup the texture
		Texture2D texture = new Texture2D(textureSize, textureSize, TextureFormat.RGBA32, false);
		
		if(texture == null){
			return;
		}
		
		// The texture is fully transparent; the visible darkening comes from the shader's
		// _Opacity.
		Color32[] colors = new Color32[textureSize * textureSize];
		for(int i = 0 ; i < colors.Length ; i++)
			colors[i] = new Color32(0, 0, 0, 0);
		texture.SetPixels32(colors);
		texture.Apply();

		// create the fade plane and renderer
		plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
		plane.transform.parent = Camera.main.transform;
		plane.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, depth);
		// Turns the plane, which Unity creates lying flat, so that it faces the camera.
		plane.transform.rotation = Quaternion.Euler(-90, 0, 0);
		// Unity's plane primitive is 10 units wide, so dividing by 10 makes it exactly as large as
		// the camera view.
		plane.transform.localScale = new Vector3(UsefulFeatures.CameraSize.x / 10, 1, UsefulFeatures.CameraSize.y / 10);

		plane.GetComponent<Renderer>().material.mainTexture = texture;
		plane.GetComponent<Renderer>().material.shader = Shader.Find("MyShaders/TransparentFade");
		plane.GetComponent<Renderer>().material.SetFloat("_Opacity", 0);
	}

	public void DeleteFadePlane(){
		if(plane != null) Destroy(plane);
		isInit = false;
	}

	void OnDestroy(){
		DeleteFadePlane();
	}

	void OnFadeUpdate(float val){
		// Called from FadeIn or FadeOut: val runs between 0 and 200, so opacity runs between 0 and
		// about 0.78.
		float opacity = val / 255;
		
		plane.GetComponent<Renderer>().material.SetFloat("_Opacity", opacity);
	}
}
