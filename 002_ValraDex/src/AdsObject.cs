/*
 * Banner that sizes a textured quad to its image and slides between an off-screen HidePos and an
 * on-screen ShowPos with iTween. Setting HidePos also moves the object, so the banner starts
 * hidden when AdsController sets it. Touches count only after the show slide has finished. A touch
 * opens a PopUp_ParentLock whose callbacks either open the link or hide the banner. A touch
 * outside, or a release, slides the banner away.
 */
using UnityEngine;

public class AdsObject : touchableItem
{
	private Vector3 showPos 	= new Vector3();
	public Vector3 ShowPos {
		set {
			showPos = value;
		}
		get {
			return showPos;
		}
	}
	
	private Vector3 hidePos 	= new Vector3();
	public Vector3 HidePos {
		set {
			hidePos = value;
			transform.position = hidePos;
		}
		get {
			return hidePos;
		}
	}


	AdsStruct objectInfo;
	/// <summary>
	/// Set only when the show tween completes and cleared when hiding starts, so touches during
	/// either slide are ignored.
	/// </summary>
	private bool isShow = false;

	protected string strShader = "Legacy Shaders/Particles/Alpha Blended";
	void OnShowComplete()
	{
		isShow = true;
	}

	void OnHideComplete()
	{
		gameObject.SetActive(false);
	}

	void StartShow()
	{
		iTween.MoveTo(gameObject, iTween.Hash(
			"speed", 400f,
			"ignoretimescale", true,
			"x", showPos.x,
			"y", showPos.y,
			"easetype", iTween.EaseType.easeOutBack,
			"onstart", "OnShowStart",
			"oncomplete", "OnShowComplete"
			));
	}

	public void Show(float delay)
	{
		// Invoke calls StartShow by its name after delay seconds, so renaming StartShow stops the
		// banner from showing.
		this.Invoke("StartShow", delay);	
	}

	void Hide()
	{
		isShow = false;
		iTween.MoveTo(gameObject, iTween.Hash(
			"speed", 400f,
			"ignoretimescale", true,
			"x", hidePos.x,
			"y", hidePos.y,
			"easetype", iTween.EaseType.easeInBack,
			"oncomplete", "OnHideComplete"
			));
	}

	public void UpdateImage(AdsStruct _info)
	{
		objectInfo = _info;
		Texture2D tex = objectInfo.AppTexture;
		if(tex == null)
			return;

		float scalePerPixel = 0.1f;


		// Example: a 200×100 texture gives a scale of (-20, 1, 10). The x and z axes carry the
		// image size, and x is negated.
		gameObject.transform.localScale = new Vector3( tex.width* -scalePerPixel, 1, tex.height* scalePerPixel);
		gameObject.GetComponent<Renderer>().material.shader = Shader.Find (strShader);
		gameObject.GetComponent<Renderer>().material.mainTexture = tex;
		gameObject.AddComponent<BoxCollider>();
		
	}

	void OnHide(PopUp_Controller self)
	{
		Hide();
	}

	void OnOpenUrl(PopUp_Controller self)
	{
		Application.OpenURL(objectInfo.AppLink);
	}
	
	protected override void touchDown ()
	{	
		if(!isShow)
			return;

		
		PopUp_ParentLock parentLock = Instantiate(AdsController.instance.prefab_PopUpParentLock);
	    parentLock.OnPopUpParentLockApply = OnOpenUrl;
        parentLock.OnPopUpHide = OnHide;
	}
	
	protected override void touchUp ()
	{
		if(!isShow)
			return;

		// Jumps straight to HidePos before Hide, so the hide tween starts at its own target.
		transform.position = hidePos;
		Hide();
	}
	
	protected override void touchDownOutside ()
	{	
		if(!isShow)
			return;

		Hide();
	}

	
	protected override void touchUpOutside ()
	{
	}
}
