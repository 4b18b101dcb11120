/*
 * Dresses a SmoothMoves BoneAnimation as one of four animals by setting textures, positions and
 * scales on a fixed set of part bones. Parts are grouped into regions. For each requested region,
 * SetAnimals builds texture names from the animal name plus a part suffix, passes the bone images
 * from the animals atlas to SetBone, and then places each of that region's parts at a per-animal
 * local position and scale. Left and right parts share one texture suffix, but each part has its
 * own bone. GetAnimalPartRect uses the same name building to look up a texture rect, and
 * GetSubItemIdArray returns a fixed id list.
 */
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;

public class Teeth_Skin_Animals : Teeth_Skin_General
{
	/// <summary>
	/// The values double as array indices in SetAnimals, and COUNT sizes those arrays, so new parts
	/// belong before COUNT.
	/// </summary>
	public enum ANIMALS_PART
	{
		horn_left,
		horn_right,
		ear_left,
		ear_right,
		eye_left,
		eye_right,
		nose,
		hand_left,
		hand_right,
		hand_item_left,
		hand_item_right,
		leg_left,
		leg_right,
		tail,
		COUNT
	}

	/// <summary>
	/// none and COUNT map to no parts in GetAnimalsPartByRegion.
	/// </summary>
	public enum ANIMALS_REGION
	{
		none,
		bottom,
		top,
		accessories,
		COUNT
	}

	/// <summary>
	/// none and COUNT have no name, suffix or position data. With them, SetAnimals builds empty
	/// texture names and leaves each touched part at the origin with scale one.
	/// </summary>
	public enum ANIMALS_TYPE
	{
		none,
		deer,
		panda,
		pig,
		rabbit,
		COUNT
	}

	/// <summary>
	/// Returns a new array on each call, and none or COUNT give an empty array. leg_left, leg_right
	/// and tail appear in both bottom and accessories, so a call that requests both regions sets
	/// those bones twice with the same data.
	/// </summary>
	public static Teeth_Skin_Animals.ANIMALS_PART[] GetAnimalsPartByRegion(Teeth_Skin_Animals.ANIMALS_REGION region)
	{
		List<Teeth_Skin_Animals.ANIMALS_PART> parts = new List<Teeth_Skin_Animals.ANIMALS_PART>();
		if (region == Teeth_Skin_Animals.ANIMALS_REGION.top)
		{
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.horn_left);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.horn_right);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.ear_left);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.ear_right);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.eye_left);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.eye_right);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.nose);
		}
		else if (region == Teeth_Skin_Animals.ANIMALS_REGION.bottom)
		{
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.hand_left);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.hand_right);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.leg_left);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.leg_right);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.tail);
		}
		else if (region == Teeth_Skin_Animals.ANIMALS_REGION.accessories)
		{
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.hand_item_left);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.hand_item_right);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.leg_left);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.leg_right);
			parts.Add(Teeth_Skin_Animals.ANIMALS_PART.tail);
		}
		return parts.ToArray();
	}

	/// <summary>
	/// Gives the prefix of every animal texture name. none and COUNT return an empty string.
	/// </summary>
	private static string GetAnimalsStr(Teeth_Skin_Animals.ANIMALS_TYPE type)
	{
		if (type == Teeth_Skin_Animals.ANIMALS_TYPE.deer)
		{
			return "deer";
		}
		if (type == Teeth_Skin_Animals.ANIMALS_TYPE.panda)
		{
			return "panda";
		}
		if (type == Teeth_Skin_Animals.ANIMALS_TYPE.pig)
		{
			return "pig";
		}
		if (type == Teeth_Skin_Animals.ANIMALS_TYPE.rabbit)
		{
			return "rabbit";
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns the suffix appended to the animal name, e.g. deer with ear_right gives "_ear", so
	/// the texture is "deer_ear". Left and right parts share a suffix. Combinations not listed
	/// return an empty string: only deer has horns, only panda has eyes, only pig has a tail, and
	/// only rabbit has a hand item, on the right side.
	/// </summary>
	private static string GetAnimalsPartStr(Teeth_Skin_Animals.ANIMALS_TYPE animal_type, Teeth_Skin_Animals.ANIMALS_PART animal_part)
	{
		if (animal_type == Teeth_Skin_Animals.ANIMALS_TYPE.deer)
		{
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.ear_left)
			{
				return "_ear";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.ear_right)
			{
				return "_ear";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.hand_left)
			{
				return "_hand";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.hand_right)
			{
				return "_hand";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.horn_left)
			{
				return "_horn";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.horn_right)
			{
				return "_horn";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.leg_left)
			{
				return "_leg";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.leg_right)
			{
				return "_leg";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.nose)
			{
				return "_nose";
			}
		}
		else if (animal_type == Teeth_Skin_Animals.ANIMALS_TYPE.panda)
		{
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.eye_left)
			{
				return "_eye";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.eye_right)
			{
				return "_eye";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.ear_left)
			{
				return "_ear";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.ear_right)
			{
				return "_ear";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.hand_left)
			{
				return "_hand";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.hand_right)
			{
				return "_hand";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.leg_left)
			{
				return "_leg";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.leg_right)
			{
				return "_leg";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.nose)
			{
				return "_nose";
			}
		}
		else if (animal_type == Teeth_Skin_Animals.ANIMALS_TYPE.pig)
		{
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.ear_left)
			{
				return "_ear";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.ear_right)
			{
				return "_ear";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.hand_left)
			{
				return "_hand";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.hand_right)
			{
				return "_hand";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.leg_left)
			{
				return "_leg";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.leg_right)
			{
				return "_leg";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.nose)
			{
				return "_nose";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.tail)
			{
				return "_tail";
			}
		}
		else if (animal_type == Teeth_Skin_Animals.ANIMALS_TYPE.rabbit)
		{
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.ear_left)
			{
				return "_ear";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.ear_right)
			{
				return "_ear";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.hand_left)
			{
				return "_hand";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.hand_right)
			{
				return "_hand";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.leg_left)
			{
				return "_leg";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.leg_right)
			{
				return "_leg";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.nose)
			{
				return "_nose";
			}
			if (animal_part == Teeth_Skin_Animals.ANIMALS_PART.hand_item_right)
			{
				return "_carrot";
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Each part maps to a bone of its own, unlike the shared texture suffixes. COUNT returns an
	/// empty string.
	/// </summary>
	private static string GetAnimalsBoneStr(Teeth_Skin_Animals.ANIMALS_PART type)
	{
		string result = string.Empty;
		switch (type)
		{
		case Teeth_Skin_Animals.ANIMALS_PART.horn_left:
			result = "Animals_HornL";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.horn_right:
			result = "Animals_HornR";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.ear_left:
			result = "Animals_EarL";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.ear_right:
			result = "Animals_EarR";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.eye_left:
			result = "Animals_EyeL";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.eye_right:
			result = "Animals_EyeR";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.nose:
			result = "Animals_Nose";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.hand_left:
			result = "Animals_HandL";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.hand_right:
			result = "Animals_HandR";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.hand_item_left:
			result = "Animals_HandItemL";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.hand_item_right:
			result = "Animals_HandItemR";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.leg_left:
			result = "Animals_LegL";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.leg_right:
			result = "Animals_LegR";
			break;
		case Teeth_Skin_Animals.ANIMALS_PART.tail:
			result = "Animals_Tail";
			break;
		}
		return result;
	}

	private static AnimationBone GetAnimalsBone(BoneAnimation selfAnim, Teeth_Skin_Animals.ANIMALS_PART type)
	{
		return SmoothMoviesController.GetBone(selfAnim, Teeth_Skin_Animals.GetAnimalsBoneStr(type));
	}

	/// <summary>
	/// Uses a linear scan. Regions hold at most seven parts, so the scan stays short.
	/// </summary>
	private static bool IsPartExist(Teeth_Skin_Animals.ANIMALS_PART[] partsArr, Teeth_Skin_Animals.ANIMALS_PART part)
	{
		for (int i = 0; i < partsArr.Length; i++)
		{
			if (partsArr[i] == part)
			{
				return true;
			}
		}
		return false;
	}

	public static void SetAnimals(BoneAnimation selfAnim, Teeth_Skin_Animals.ANIMALS_TYPE type, Teeth_Skin_Animals.ANIMALS_REGION[] regionArr)
	{
		string animalStr = Teeth_Skin_Animals.GetAnimalsStr(type);
		// The arrays below are indexed by the part's enum value.
		BoneImagesStruct[] boneData = new BoneImagesStruct[(int)Teeth_Skin_Animals.ANIMALS_PART.COUNT];
		// boneData is created once, before this loop. Each SetBone call therefore receives the
		// entries filled for this region and for every earlier region, and slots that are never
		// filled stay as default structs.
		foreach (Teeth_Skin_Animals.ANIMALS_REGION region in regionArr)
		{
			Teeth_Skin_Animals.ANIMALS_PART[] animalsPartByRegion = Teeth_Skin_Animals.GetAnimalsPartByRegion(region);
			for (int j = 0; j < (int)Teeth_Skin_Animals.ANIMALS_PART.COUNT; j++)
			{
				Teeth_Skin_Animals.ANIMALS_PART part = (Teeth_Skin_Animals.ANIMALS_PART)j;
				// Only parts of the current region get an image entry and a scale reset to one.
				if (Teeth_Skin_Animals.IsPartExist(animalsPartByRegion, part))
				{
					// The texture name is the animal name plus the part suffix. For a part the
					// animal lacks, such as pig with horn_left, the suffix is empty and the name
					// is just "pig".
					boneData[j] = new BoneImagesStruct(Teeth_Skin_Animals.GetAnimalsBoneStr((Teeth_Skin_Animals.ANIMALS_PART)j), "_EmptyTexture", animalStr + Teeth_Skin_Animals.GetAnimalsPartStr(type, (Teeth_Skin_Animals.ANIMALS_PART)j), TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.animals));
					// The scale is reset before SetBone runs. The bone is used without a null
					// check, so every part bone in the region must exist on selfAnim.
					Teeth_Skin_Animals.GetAnimalsBone(selfAnim, (Teeth_Skin_Animals.ANIMALS_PART)j).boneTransform.localScale = Vector3.one;
				}
			}
			// Called once per region, after all of that region's entries are filled.
			Teeth_Skin_General.SetBone(selfAnim, boneData);
			// The position and scale tables are rebuilt for every region, although their contents
			// depend only on the animal type. Only the current region's parts read them.
			Vector3[] positions = new Vector3[(int)Teeth_Skin_Animals.ANIMALS_PART.COUNT];
			Vector3[] scales = new Vector3[(int)Teeth_Skin_Animals.ANIMALS_PART.COUNT];
			for (int k = 0; k < (int)Teeth_Skin_Animals.ANIMALS_PART.COUNT; k++)
			{
				positions[k] = Vector3.zero;
				scales[k] = Vector3.one;
			}
			// A part with no entry for an animal is placed at the origin with scale one. none
			// leaves every part there.
			switch (type)
			{
			// Coordinates are bone-local offsets with mirrored x for left and right parts, e.g.
			// the deer's ears sit at x -502.76 and 505.41.
			case Teeth_Skin_Animals.ANIMALS_TYPE.deer:
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.ear_left] = new Vector3(-502.7557f, 1183.709f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.ear_right] = new Vector3(505.4089f, 1181.656f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.hand_left] = new Vector3(-458.0237f, 465.0165f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.hand_right] = new Vector3(462.8559f, 468.6764f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.horn_left] = new Vector3(-424.7027f, 1223.685f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.horn_right] = new Vector3(427.8157f, 1225.166f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.leg_left] = new Vector3(-294.8814f, 54.8177f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.leg_right] = new Vector3(302.4425f, 54.81771f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.nose] = new Vector3(1.631238f, 706.123f, 0f);
				break;
			case Teeth_Skin_Animals.ANIMALS_TYPE.panda:
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.ear_left] = new Vector3(-537.2802f, 1219.905f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.ear_right] = new Vector3(538.7876f, 1220.518f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.hand_left] = new Vector3(-620.0844f, 564.2209f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.hand_right] = new Vector3(622.8776f, 572.6005f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.eye_left] = new Vector3(-327.7922f, 789.7559f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.eye_right] = new Vector3(326.5065f, 790.3689f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.leg_left] = new Vector3(-288.2145f, 83.9385f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.leg_right] = new Vector3(287.4632f, 82.90306f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.nose] = new Vector3(0f, 701.3635f, 0f);
				break;
			case Teeth_Skin_Animals.ANIMALS_TYPE.pig:
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.ear_left] = new Vector3(-535.1063f, 1139.474f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.ear_right] = new Vector3(536.6138f, 1142.26f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.hand_left] = new Vector3(-518.8228f, 459.7949f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.hand_right] = new Vector3(512.1227f, 465.01f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.tail] = new Vector3(563.296f, 387.2336f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.leg_left] = new Vector3(-288.2145f, 83.9385f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.leg_right] = new Vector3(306.4498f, 63.91651f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.nose] = new Vector3(3.164425f, 725.6655f, 0f);
				break;
			// Only rabbit sets a hand item: its right item sits at (-167.42, -6.88) with scale
			// 0.6. The left item has no suffix for rabbit and keeps the origin with scale one.
			case Teeth_Skin_Animals.ANIMALS_TYPE.rabbit:
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.ear_left] = new Vector3(-494.433f, 1194.502f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.ear_right] = new Vector3(487.2759f, 1187.113f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.hand_left] = new Vector3(-543.9001f, 456.6602f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.hand_right] = new Vector3(562.2773f, 458.7407f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.hand_item_right] = new Vector3(-167.4233f, -6.880413f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.leg_left] = new Vector3(-283.3897f, 57.40192f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.leg_right] = new Vector3(301.6249f, 59.09168f, 0f);
				positions[(int)Teeth_Skin_Animals.ANIMALS_PART.nose] = new Vector3(0.02976012f, 725.3961f, 0f);
				scales[(int)Teeth_Skin_Animals.ANIMALS_PART.hand_item_right] = new Vector3(0.6f, 0.6f, 0.6f);
				break;
			}
			// Applies position and scale only to the current region's parts, so this call leaves
			// bones outside the requested regions untouched.
			for (int l = 0; l < (int)Teeth_Skin_Animals.ANIMALS_PART.COUNT; l++)
			{
				Teeth_Skin_Animals.ANIMALS_PART part = (Teeth_Skin_Animals.ANIMALS_PART)l;
				if (Teeth_Skin_Animals.IsPartExist(animalsPartByRegion, part))
				{
					AnimationBone animalsBone = Teeth_Skin_Animals.GetAnimalsBone(selfAnim, part);
					animalsBone.boneTransform.localPosition = positions[l];
					animalsBone.boneTransform.localScale = scales[l];
				}
			}
		}
	}

	/// <summary>
	/// Applies all three regions in the order top, bottom, accessories. Because accessories repeats
	/// the legs and tail, those bones are set again last with the same data.
	/// </summary>
	public static void SetAnimals(BoneAnimation selfAnim, Teeth_Skin_Animals.ANIMALS_TYPE type)
	{
		Teeth_Skin_Animals.ANIMALS_REGION[] regionArr = new Teeth_Skin_Animals.ANIMALS_REGION[]
		{
			Teeth_Skin_Animals.ANIMALS_REGION.top,
			Teeth_Skin_Animals.ANIMALS_REGION.bottom,
			Teeth_Skin_Animals.ANIMALS_REGION.accessories
		};
		Teeth_Skin_Animals.SetAnimals(selfAnim, type, regionArr);
	}

	/// <summary>
	/// Unlike SetAnimals, a part the animal lacks yields a zero rect here instead of a lookup with
	/// the bare animal name, e.g. panda with tail returns (0, 0, 0, 0). For none there is no suffix
	/// for any part, so every part returns a zero rect.
	/// </summary>
	public static Rect GetAnimalPartRect(BoneAnimation selfAnim, Teeth_Skin_Animals.ANIMALS_TYPE type, Teeth_Skin_Animals.ANIMALS_PART part)
	{
		TextureAtlas skinAtlas = TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.animals);
		string animalsStr = Teeth_Skin_Animals.GetAnimalsStr(type);
		string animalsPartStr = Teeth_Skin_Animals.GetAnimalsPartStr(type, part);
		if (animalsPartStr == string.Empty)
		{
			return new Rect(0f, 0f, 0f, 0f);
		}
		string textureName = animalsStr + animalsPartStr;
		string animalsBoneStr = Teeth_Skin_Animals.GetAnimalsBoneStr(part);
		return Teeth_Skin_General.GetBoneTextureRect(selfAnim, textureName, animalsBoneStr, skinAtlas);
	}

	/// <summary>
	/// Ignores both parameters and returns a new array holding 2 then 1 on every call. The
	/// accessory version, by contrast, derives its ids from the variant counts.
	/// </summary>
	public static int[] GetSubItemIdArray(int itemGroupID, Teeth_Skin_Sex.SEX_TYPE sexType)
	{
		return new int[]
		{
			2,
			1
		};
	}
}
