/*
 * Exposes a BoxCollider2D, assigned in the editor, for the panel's size.
 */
using UnityEngine;

public class MainMenu_LevelPanel : MonoBehaviour {

	public BoxCollider2D selfRectSize;
}
