using UnityEngine;

/// <summary>
/// Parent gate: only the correct sum swaps in the apply callback; any wrong digit just closes the
/// popup.
/// </summary>
public class PopUp_ParentLock : PopUp_Controller {

	public actionPopUpEvent OnPopUpParentLockApply;

	public EasyFontTextMesh captionTxt, sampleTxt;
	public ButtonsMain[] numBtnArr;
	int num1, num2;

	// Use this for initialization
	void Awake () {
		do{
			num1 = Random.Range(1, 9);
			num2 = Random.Range(1, 9);
		}while(num1 + num2 == 0 || num1 + num2 > 10);

		string txt = Localization.getLocalizedString("PopUpParentLock_Caption", true);

		captionTxt.Text = txt;
		sampleTxt.Text = string.Format("{0}+{1}=", num1, num2);
	}

	void OnNumBtnClick(ButtonsMain self){
		// Each button's object name is its digit; a name that is not a number throws.
		int val = System.Convert.ToInt16(self.name);
		
		if(val == (num1 + num2)){
			OnPopUpHide = OnPopUpParentLockApply;
		}
		
		Hide();
	}
	
	// Use this for initialization
	new void Start () {
		base.Start();
		
		if(ConfigMain.CurrentLanguage == "de"){
			captionTxt.Size = 45;
		}
		
		foreach(ButtonsMain b in numBtnArr)
			b.OnButtonClick = OnNumBtnClick;
	}

}
