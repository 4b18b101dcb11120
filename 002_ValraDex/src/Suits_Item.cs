/*
 * Carries the suit type, part and bone names that Suits_General matches and shows on a tooth, and
 * the size getter used to fit the item.
 */
using UnityEngine;

public class Suits_Item : Games_GeneralItem
{
	public Teeth_Skin_Suits.SUITS_TYPE currentType;
	public Teeth_Skin_Suits.SUITS_PART currentPart;

	public string[] boneStringArr;

	public objectSizeGetter script_objectSizeGetter;

	void Start () {
		SpriteTexturesController.ChangeTexturesAllChild(gameObject);
	}
}
