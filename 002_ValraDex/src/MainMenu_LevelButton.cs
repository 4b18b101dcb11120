/*
 * A main-menu level button. On Start, it instantiates a teeth face from a prefab as its child,
 * copying facePosGO's local scale, position and rotation, and picks the face's sex. On touch-up,
 * it reports itself through OnButtonClick unless the button is disabled or a popup is open.
 */
using UnityEngine;

public class MainMenu_LevelButton : ButtonsMain {

	public delegate void actionLevelButton(MainMenu_LevelButton self);

	public actionLevelButton OnButtonClick;

	public Teeth_General prefab_FaceTeeth;

	public GameObject facePosGO;

	public GAMES_LEVEL selfLevel;

	public Teeth_Skin_Sex.SEX_TYPE curSex;

	public SmoothMoves.Sprite spriteLock;

	Teeth_General script_SelfTeeth;

	public Teeth_General Script_SelfTeeth
	{
		get{
			return script_SelfTeeth;
		}
	}

	bool isLockGame;
	/// <summary>
	/// Setting it also shows or hides the lock sprite, so spriteLock must be assigned.
	/// </summary>
	public bool IsLockGame{
		get{
			return isLockGame;
		}
		set{
			isLockGame = value;
			spriteLock.gameObject.SetActive(isLockGame);
		}
	}

	protected override void touchUp ()
	{
		base.touchUp ();

		if (IsDisable)
			return;

		if (PopUp_Controller.isPopUpOpen)
			return;

		if (OnButtonClick != null)
			OnButtonClick (this);
	}

	public void DeselectButton(){
		// Runs the base class's touch-outside handling without an actual touch.
		touchUpOutside ();
	}

	protected override void Start ()
	{
		base.Start ();

		// create teeth inside
		script_SelfTeeth = Instantiate (prefab_FaceTeeth) as Teeth_General;

		// chagne material
		SpriteTexturesController.ChangeMaterials (script_SelfTeeth.gameObject);

		// set the parent
		script_SelfTeeth.transform.parent = transform;

		script_SelfTeeth.transform.localScale = facePosGO.transform.localScale;
		script_SelfTeeth.transform.localPosition = facePosGO.transform.localPosition;
		script_SelfTeeth.transform.localEulerAngles = facePosGO.transform.localEulerAngles;

		// set sex
		if(curSex == Teeth_Skin_Sex.SEX_TYPE.COUNT)
			script_SelfTeeth.script_Teeth_Skin.CurrentSex = (Random.Range(0,100) <= 50 ? Teeth_Skin_Sex.SEX_TYPE.male : Teeth_Skin_Sex.SEX_TYPE.famale);
		else
			script_SelfTeeth.script_Teeth_Skin.CurrentSex = curSex;

		if (script_SelfTeeth != null) {
			// disable jump
			script_SelfTeeth.script_Teeth_Action.IsCanJump = false;
		}
	}

}
