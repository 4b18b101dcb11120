/*
 * Records which skin item a tooth wears in each category (flowers, fruits, vegetables, animals,
 * suits, hairstyle, accessory) and a SkinType naming the category in use. The constructor copies
 * every current value from a tooth's Teeth_Skin. IsTheSame compares two snapshots, and
 * SetTeethType writes only the selected category back onto a tooth. GenerateRandomSkinType instead
 * clears the categories and rolls a random item for one requested category. The hair and beard
 * integers are plain settable values that none of these methods read.
 */
using UnityEngine;

public class SkinTypeStruct
{
	private SKIN_TYPE skinType;
	private Teeth_Skin_Flowers.FLOWERS_TYPE flowerType;
	private Teeth_Skin_Fruits.FRUITS_TYPE fruitType;
	private Teeth_Skin_Vegetables.VEGETABLES_TYPE vegetabeType;
	private Teeth_Skin_Animals.ANIMALS_TYPE animalType;
	private Teeth_Skin_Suits.SUITS_TYPE suitType;
	private Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE hairstyleType;

	private int hairstyleTypeHair;
	public int HairstyleTypeHair
	{
		get
		{
			return hairstyleTypeHair;
		}

		set
		{
			hairstyleTypeHair = value;
		}
	}

	private int hairstyleTypBeard;
	public int HairstyleTypBeard
	{
		get
		{
			return hairstyleTypBeard;
		}
		
		set
		{
			hairstyleTypBeard = value;
		}
	}

	public SkinTypeStruct ()
	{
	}

	/// <summary>
	/// If every category is none, no branch runs and skinType keeps the enum's default zero value.
	/// </summary>
	public SkinTypeStruct( Teeth_General teeth )
	{
		flowerType = teeth.script_Teeth_Skin.CurrentFlowers;
		fruitType = teeth.script_Teeth_Skin.CurrentFruits;
		vegetabeType = teeth.script_Teeth_Skin.CurrentVegetable;
		animalType = teeth.script_Teeth_Skin.CurrentAnimal;
		suitType = teeth.script_Teeth_Skin.CurrentSuit;
		hairstyleType = teeth.script_Teeth_Skin.CurrentHairstyle;
		accessoryType = teeth.script_Teeth_Skin.CurrentAccessory;

		// The order of checks sets priority. A tooth wearing both a flower and a suit gets
		// FLOWERS, so SetTeethType will later copy only the flower.
		if( flowerType != Teeth_Skin_Flowers.FLOWERS_TYPE.none )
			skinType = SKIN_TYPE.FLOWERS;
		else if( fruitType != Teeth_Skin_Fruits.FRUITS_TYPE.none )
			skinType = SKIN_TYPE.FRUITS;
		else if( vegetabeType != Teeth_Skin_Vegetables.VEGETABLES_TYPE.none )
			skinType = SKIN_TYPE.VEGETABLES;
		else if( animalType != Teeth_Skin_Animals.ANIMALS_TYPE.none )
			skinType = SKIN_TYPE.ANIMALS;
		else if( suitType != Teeth_Skin_Suits.SUITS_TYPE.none )
			skinType = SKIN_TYPE.SUITS;
		else if( hairstyleType != Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE.none )
			skinType = SKIN_TYPE.HAIRSTYLE;
		else if( accessoryType != Teeth_Skin_Accessory.ACCESSORY_TYPE.none )
			skinType = SKIN_TYPE.ACCESSORY;
	}

	private Teeth_Skin_Accessory.ACCESSORY_TYPE accessoryType;
	public Teeth_Skin_Accessory.ACCESSORY_TYPE AccessoryType
	{
		get
		{
			return accessoryType;
		}
	}
	
	public Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE HairstyleType
	{
		get
		{
			return hairstyleType;
		}
	}

	public SKIN_TYPE SkinType
	{
		get
		{
			return skinType;
		}
	}

	public Teeth_Skin_Flowers.FLOWERS_TYPE FlowerType
	{
		get
		{
			return flowerType;
		}
	}

	public Teeth_Skin_Fruits.FRUITS_TYPE FruitType
	{
		get
		{
			return fruitType;
		}
	}

	public Teeth_Skin_Vegetables.VEGETABLES_TYPE VegetabeType
	{
		get
		{
			return vegetabeType;
		}
	}

	public Teeth_Skin_Animals.ANIMALS_TYPE AnimalType
	{
		get
		{
			return animalType;
		}
	}

	public Teeth_Skin_Suits.SUITS_TYPE SuitType
	{
		get
		{
			return suitType;
		}
	}

	/// <summary>
	/// Compares the category enums and SkinType but not HairstyleTypeHair or HairstyleTypBeard. A
	/// null other throws when its properties are read.
	/// </summary>
	public bool IsTheSame( SkinTypeStruct other )
	{
		return other.FlowerType == FlowerType &&
			   other.FruitType == FruitType &&
			   other.VegetabeType == VegetabeType &&
			   other.AnimalType == AnimalType &&
			   other.SuitType == SuitType &&
			   other.SkinType == SkinType &&
			   other.HairstyleType == HairstyleType &&
			   other.AccessoryType == AccessoryType;
	}

	/// <summary>
	/// Copies one category onto the target and leaves its other categories as they were. A SkinType
	/// with no case writes nothing.
	/// </summary>
	public void SetTeethType( Teeth_General teeth )
	{
		switch( skinType )
		{
		case SKIN_TYPE.ANIMALS:
			teeth.script_Teeth_Skin.CurrentAnimal = AnimalType;
			break;
		case SKIN_TYPE.FLOWERS:
			teeth.script_Teeth_Skin.CurrentFlowers = FlowerType;
			break;
		case SKIN_TYPE.FRUITS:
			teeth.script_Teeth_Skin.CurrentFruits = FruitType;
			break;
		case SKIN_TYPE.SUITS:
			teeth.script_Teeth_Skin.CurrentSuit = SuitType;
			break;
		case SKIN_TYPE.VEGETABLES:
			teeth.script_Teeth_Skin.CurrentVegetable = VegetabeType;
			break;
		case SKIN_TYPE.HAIRSTYLE:
			teeth.script_Teeth_Skin.CurrentHairstyle = HairstyleType;
			break;
		case SKIN_TYPE.ACCESSORY:
			teeth.script_Teeth_Skin.CurrentAccessory = AccessoryType;
			break;
		}
	}

	/// <summary>
	/// Resets the flower, fruit, vegetable, animal, suit and accessory fields, then fills only the
	/// field for the requested type.
	/// </summary>
	public void GenerateRandomSkinType( SKIN_TYPE type )
	{
		skinType = type;
		flowerType = Teeth_Skin_Flowers.FLOWERS_TYPE.none;
		fruitType = Teeth_Skin_Fruits.FRUITS_TYPE.none;
		vegetabeType = Teeth_Skin_Vegetables.VEGETABLES_TYPE.none;
		animalType = Teeth_Skin_Animals.ANIMALS_TYPE.none;
		suitType = Teeth_Skin_Suits.SUITS_TYPE.none;
		accessoryType = Teeth_Skin_Accessory.ACCESSORY_TYPE.none;

		switch( type )
		{
		case SKIN_TYPE.ANIMALS:
			// Unity's integer Random.Range excludes its maximum, so this yields 1 to 4 before the
			// cast. Suits draw from 1 to 8 and accessories from 1 to 12. A type with no case rolls
			// nothing.
			animalType = (Teeth_Skin_Animals.ANIMALS_TYPE)Random.Range(1,5);
			break;
		case SKIN_TYPE.FLOWERS:
			flowerType = (Teeth_Skin_Flowers.FLOWERS_TYPE)Random.Range(1,5);
			break;
		case SKIN_TYPE.FRUITS:
			fruitType = (Teeth_Skin_Fruits.FRUITS_TYPE)Random.Range(1,5);
			break;
		case SKIN_TYPE.SUITS:
			suitType = (Teeth_Skin_Suits.SUITS_TYPE)Random.Range(1,9);
			break;
		case SKIN_TYPE.VEGETABLES:
			vegetabeType = (Teeth_Skin_Vegetables.VEGETABLES_TYPE)Random.Range(1,5);
			break;
		case SKIN_TYPE.ACCESSORY:
			accessoryType = (Teeth_Skin_Accessory.ACCESSORY_TYPE)Random.Range(1,13);
			break;
		}
	}
}
