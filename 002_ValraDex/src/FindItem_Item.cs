/*
 * Holds an item's picture as one flower, fruit or vegetable type. It shows that picture by
 * switching to the category's atlas and its "_pattern" texture, and checks it against a tooth's
 * skin.
 */
using UnityEngine;
using SmoothMoves;

public class FindItem_Item : Games_GeneralItem
{
	public Teeth_Skin_Flowers.FLOWERS_TYPE flowerType;
	public Teeth_Skin_Fruits.FRUITS_TYPE fruitType;
	public Teeth_Skin_Vegetables.VEGETABLES_TYPE vegetabeType;

	public void SetType(Teeth_Skin_Flowers.FLOWERS_TYPE _flowerType, Teeth_Skin_Fruits.FRUITS_TYPE _fruitType, Teeth_Skin_Vegetables.VEGETABLES_TYPE _vegetabeType)
	{
		// The first category that is not none wins, in the order flowers, fruits, vegetables. If
		// all three are none, nothing changes.
		if(_flowerType != Teeth_Skin_Flowers.FLOWERS_TYPE.none)
		{
			SetType(_flowerType);
		}
		else if(_fruitType != Teeth_Skin_Fruits.FRUITS_TYPE.none)
		{
			SetType(_fruitType);
		}
		else if(_vegetabeType != Teeth_Skin_Vegetables.VEGETABLES_TYPE.none)
		{
			SetType(_vegetabeType);
		}
	}

	/// <summary>
	/// Each overload sets only its own category field.
	/// </summary>
	public void SetType(Teeth_Skin_Fruits.FRUITS_TYPE type)
	{
		fruitType = type;
		selfSprite.SetAtlas(TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.fruits));
		selfSprite.SetTextureName(Teeth_Skin_Fruits.GetFruitsStr(type) + "_pattern");
	}
	public void SetType(Teeth_Skin_Vegetables.VEGETABLES_TYPE type)
	{
		vegetabeType = type;
		selfSprite.SetAtlas(TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.vegetables));
		selfSprite.SetTextureName(Teeth_Skin_Vegetables.GetVegetableStr(type) + "_pattern");
	}
	public void SetType(Teeth_Skin_Flowers.FLOWERS_TYPE type)
	{
		flowerType = type;
		selfSprite.SetAtlas(TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.flowers));
		selfSprite.SetTextureName(Teeth_Skin_Flowers.GetFlowersStr(type) + "_pattern");
	}
	
	/// <summary>
	/// All three categories must be equal, so fields left at none must also be none on the tooth.
	/// </summary>
	public bool CheckItem(Teeth_Skin teeth)
	{
		return teeth.CurrentFlowers == flowerType && teeth.CurrentVegetable == vegetabeType && teeth.CurrentFruits == fruitType;		
	}

	void Start ()
	{
		SpriteTexturesController.ChangeTextures(gameObject);
	}
}
