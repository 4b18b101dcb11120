/*
 * Places popup buttons in world space relative to Camera.main. The menu button sits at the
 * top-left corner. The next-level button starts below the bottom edge, slides up on Show(delay)
 * and slides back down on Hide. iTween calls OnButtonShow and OnButtonHide by message on this
 * GameObject when a tween ends, so the button is enabled only after the upward move and disabled
 * only after the downward move.
 */
using UnityEngine;

public class PopUp_Buttons : ButtonsMain {

	public enum POPUP_BUTTONS_TYPE{
		none,
		menu,
		next_level
	}
	public POPUP_BUTTONS_TYPE buttonType;
	
	private MeshRenderer buttonMesh;
	public MeshRenderer ButtonMesh{
		get{
			// Looks up the renderer once and caches it; its bounds give the button's world size
			// for the edge maths.
			if(buttonMesh == null)
				buttonMesh = GetComponent<MeshRenderer>();
			return buttonMesh;
		}
	}

	private void OnButtonShow(){
		IsDisable = false;
		IsAnimation = true;
	}
	
	private void OnButtonHide(){
		IsDisable = true;
		IsAnimation = false;
	}

	public void Hide(){
		Vector2 size = ButtonMesh.bounds.size;
		
		iTween.MoveTo(gameObject, iTween.Hash("speed", 300, 
		                                      "y", Camera.main.transform.position.y - UsefulFeatures.CameraSize.y / 2 - size.y / 2, "easetype", iTween.EaseType.easeInBack, "oncomplete", "OnButtonHide"));
	}
	
	public void Show(float delay){
		Vector2 size = ButtonMesh.bounds.size;
		
		// This target leaves the button's bottom edge 50 units above the bottom of the screen.
		iTween.MoveTo(gameObject, iTween.Hash("delay", delay, "speed", 300, 
		                                      "y", Camera.main.transform.position.y - UsefulFeatures.CameraSize.y / 2 + size.y / 2 + 50, "easetype", iTween.EaseType.easeOutBack, 
		                                      "oncomplete", "OnButtonShow"));
	}
	
	void SetPosition(){
		if(buttonType == POPUP_BUTTONS_TYPE.menu){
			float border = 10;

			Vector2 size = ButtonMesh.bounds.size;
			transform.position = new Vector3(Camera.main.transform.position.x - UsefulFeatures.CameraSize.x / 2 + size.x / 2 + border, 
			                                 Camera.main.transform.position.y + UsefulFeatures.CameraSize.y / 2 - size.y / 2 - border, 
			                                 Camera.main.transform.position.z + 5);
		}else if(buttonType == POPUP_BUTTONS_TYPE.next_level){
			
			
			// Kept disabled while it is off-screen; OnButtonShow enables it after Show.
			IsDisable = true;
			
			Vector2 size = ButtonMesh.bounds.size;
			transform.position = new Vector3(Camera.main.transform.position.x + UsefulFeatures.CameraSize.x / 2 - size.x / 2 - 50, 
			                                 Camera.main.transform.position.y - UsefulFeatures.CameraSize.y / 2 - size.y / 2, 
			                                 Camera.main.transform.position.z + 5);
		}
	}
	
	void Awake(){
		SpriteTexturesController.ChangeTextures(gameObject);
	}
	
	void Start(){
		base.Start();
		
		SetPosition();
	}
}
