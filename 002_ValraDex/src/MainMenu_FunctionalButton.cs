/*
 * Menu button holding its sprite and the type the controller switches on.
 */
using UnityEngine;

public class MainMenu_FunctionalButton : ButtonsMain {

	public enum BUTTON_TYPE {
		APP,
		EMAIL,
		VK,
		FB,
		RATE,
		MUSIC
	}
	
	public SmoothMoves.Sprite selfSprite;
	
	public BUTTON_TYPE selfButtonType;
}
