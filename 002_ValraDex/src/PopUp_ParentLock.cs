/*
 * Parental gate that shows a random sum and closes when any number button is pressed; only the
 * correct answer sends the close through OnPopUpParentLockApply.
 */
using UnityEngine;

public class PopUp_ParentLock : PopUp_Controller {

	public actionPopUpEvent OnPopUpParentLockApply;

	public EasyFontTextMesh captionTxt, sampleTxt;
	public ButtonsMain[] numBtnArr;
	int firstAddend, secondAddend;

	// Use this for initialization
	void Awake () {
		// Integer Random.Range leaves out the upper bound, so each addend is 1 to 8. The loop
		// draws again until the sum is at most 10: 3+5 is kept, 6+7 is drawn again.
		do{
			firstAddend = Random.Range(1, 9);
			secondAddend = Random.Range(1, 9);
		}while(firstAddend + secondAddend == 0 || firstAddend + secondAddend > 10);

		captionTxt.Text = Localization.getLocalizedString("PopUpParentLock_Caption", true);
		sampleTxt.Text = string.Format("{0}+{1}=", firstAddend, secondAddend);
	}

	void OnNumBtnClick(ButtonsMain self){
		// The button's GameObject name is its number; a name that is not numeric makes Convert
		// throw.
		int pressedNumber = System.Convert.ToInt16(self.name);
		
		if(pressedNumber == (firstAddend + secondAddend)){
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
