/*
 * Debug scene switcher. OnGUI draws a column of buttons at x 530, 30 pixels apart, and each one
 * loads a scene by name. The public On... methods load the same scenes so they can be used as
 * callbacks. SceneManager.LoadScene needs each of these names to be in the build's scene list.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public Teeth_General script_Teeth_General;
	private float posx = 500;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void LoadLevel(string sceneName){
		// Loads in single mode, which replaces the current scene.
		UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
	}

	public void OnFindItem(){
		LoadLevel("FindItem");
	}

	public void OnExtraItem(){
		LoadLevel("ExtraItem");
	}

	public void OnSuits(){
		LoadLevel("Suits");
	}

	public void OnImage(){
		LoadLevel("Image");
	}

	public void OnTrash(){
		LoadLevel("Trash");
	}

	public void OnPices(){
		LoadLevel("Pices");
	}

	public void OnBeach(){
		LoadLevel("Beach");
	}

	public void OnMemory(){
		LoadLevel("Memory");
	}

	public void OnClean(){
		LoadLevel("Clean");
	}

	public void OnHillsKing(){
		LoadLevel("HillsKing");
	}

	void OnGUI(){
		// Immediate-mode GUI: the button is drawn again on every OnGUI call and returns true on
		// the frame it is clicked.
		if(GUI.Button(new Rect(530, 10, 130, 20), "FindItem")){
			LoadLevel("FindItem");
		}
		if(GUI.Button(new Rect(530, 40, 130, 20), "ExtraItem")){
			LoadLevel("ExtraItem");
		}
		if(GUI.Button(new Rect(530, 70, 130, 20), "Suits")){
			LoadLevel("Suits");
		}
		if(GUI.Button(new Rect(530, 100, 130, 20), "Image")){
			LoadLevel("Image");
		}
		if(GUI.Button(new Rect(530, 130, 130, 20), "Trash")){
			LoadLevel("Trash");
		}
		if(GUI.Button(new Rect(530, 160, 130, 20), "Pices")){
			LoadLevel("Pices");
		}
		if(GUI.Button(new Rect(530, 190, 130, 20), "Beach")){
			LoadLevel("Beach");
		}
		if(GUI.Button(new Rect(530, 220, 130, 20), "Memory")){
			LoadLevel("Memory");
		}
		if(GUI.Button(new Rect(530, 250, 130, 20), "Clean")){
			LoadLevel("Clean");
		}
		if(GUI.Button(new Rect(530, 280, 130, 20), "HillsKing")){
			LoadLevel("HillsKing");
		}		
	}
}
