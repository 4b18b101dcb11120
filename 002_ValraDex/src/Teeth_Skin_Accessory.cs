/*
 * Picks, names and places accessory textures on a SmoothMoves BoneAnimation. GetAsseptAccessory
 * and GetAccessoryCount give, per sex, which accessory types exist and how many numbered variants
 * each has. GetAccessoryStr turns type, sex and variant number into an atlas texture name, and
 * GetAccessoryBoneStr picks one of four bone names. SetAccessory combines these: it sets the
 * bone's texture from the accessory atlas, then moves that bone to a fixed local position for the
 * type. GetAccessoryRect builds the same names to look up a texture rect, and ClearAll restores
 * the accessory bones. Every member is static, and the class holds no fields.
 */
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;

public class Teeth_Skin_Accessory : Teeth_Skin_General
{
	/// <summary>
	/// none and COUNT get no texture, bone or position in the methods below. COUNT is also the loop
	/// bound in ClearAll, so new types belong before it.
	/// </summary>
	public enum ACCESSORY_TYPE
	{
		none,
		barrette,
		bead,
		crown,
		diadem,
		glasses,
		hat,
		mickey,
		rim,
		scarf,
		bow,
		buttons,
		sigarette,
		COUNT
	}

	/// <summary>
	/// Returns a new array on each call that lists the types valid for a sex, and any value other
	/// than famale gets the male list. bead, glasses, hat and scarf appear in both lists, while
	/// types such as crown or sigarette appear in only one.
	/// </summary>
	public static Teeth_Skin_Accessory.ACCESSORY_TYPE[] GetAsseptAccessory(Teeth_Skin_Sex.SEX_TYPE sexType)
	{
		List<Teeth_Skin_Accessory.ACCESSORY_TYPE> acceptedTypes = new List<Teeth_Skin_Accessory.ACCESSORY_TYPE>();
		if (sexType == Teeth_Skin_Sex.SEX_TYPE.famale)
		{
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.barrette);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.bead);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.crown);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.diadem);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.glasses);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.hat);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.mickey);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.rim);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.scarf);
		}
		else
		{
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.bead);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.bow);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.buttons);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.glasses);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.hat);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.scarf);
			acceptedTypes.Add(Teeth_Skin_Accessory.ACCESSORY_TYPE.sigarette);
		}
		return acceptedTypes.ToArray();
	}

	/// <summary>
	/// Builds the atlas texture name from a sex prefix, a type infix and the variant number, e.g.
	/// glasses, male, 2 gives "male_glasses_2". none or COUNT match no case, so the name collapses
	/// to the prefix plus the number, e.g. "famale3".
	/// </summary>
	public static string GetAccessoryStr(Teeth_Skin_Accessory.ACCESSORY_TYPE accessoryType, Teeth_Skin_Sex.SEX_TYPE sexType, int accessoryId)
	{
		string textureName = string.Empty;
		switch (accessoryType)
		{
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.barrette:
			textureName = "_barrette_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.bead:
			textureName = "_bead_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.bow:
			textureName = "_bow_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.buttons:
			textureName = "_buttons_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.crown:
			textureName = "_crown_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.diadem:
			textureName = "_diadem_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.glasses:
			textureName = "_glasses_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.hat:
			textureName = "_hat_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.mickey:
			textureName = "_mickey_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.rim:
			textureName = "_rim_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.scarf:
			textureName = "_scarf_";
			break;
		case Teeth_Skin_Accessory.ACCESSORY_TYPE.sigarette:
			textureName = "_sigarette_";
			break;
		}
		// Every sex other than famale takes the male prefix, matching the else branches in the
		// other methods here.
		if (sexType == Teeth_Skin_Sex.SEX_TYPE.famale)
		{
			textureName = "famale" + textureName;
		}
		else
		{
			textureName = "male" + textureName;
		}
		return textureName + accessoryId;
	}

	/// <summary>
	/// The result is one more than the number of variants because it serves as the exclusive upper
	/// bound for Random.Range in SetAccessory. Female barrette returns 14, so variant ids 1 to 13
	/// are possible. A type missing from the chosen sex's switch, such as sigarette for famale,
	/// returns 1, meaning no variants.
	/// </summary>
	public static int GetAccessoryCount(Teeth_Skin_Accessory.ACCESSORY_TYPE accessoryType, Teeth_Skin_Sex.SEX_TYPE sexType)
	{
		int variantCount = 0;
		if (sexType == Teeth_Skin_Sex.SEX_TYPE.famale)
		{
			switch (accessoryType)
			{
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.barrette:
				variantCount = 13;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.bead:
				variantCount = 3;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.crown:
				variantCount = 4;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.diadem:
				variantCount = 2;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.glasses:
				variantCount = 3;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.hat:
				variantCount = 3;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.mickey:
				variantCount = 4;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.rim:
				variantCount = 5;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.scarf:
				variantCount = 3;
				break;
			}
		}
		else
		{
			switch (accessoryType)
			{
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.bead:
				variantCount = 5;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.bow:
				variantCount = 10;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.buttons:
				variantCount = 5;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.glasses:
				variantCount = 4;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.hat:
				variantCount = 6;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.scarf:
				variantCount = 8;
				break;
			case Teeth_Skin_Accessory.ACCESSORY_TYPE.sigarette:
				variantCount = 2;
				break;
			}
		}
		return variantCount + 1;
	}

	/// <summary>
	/// Types are grouped onto four bones, so all types in one group resolve to the same bone. none
	/// and COUNT return an empty string, which ClearAll uses to skip them.
	/// </summary>
	public static string GetAccessoryBoneStr(Teeth_Skin_Accessory.ACCESSORY_TYPE accessoryType)
	{
		string result = string.Empty;
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.hat || accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.diadem || accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.rim || accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.crown || accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.mickey)
		{
			result = "Accessory_Item1";
		}
		else if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.bead || accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.scarf || accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.bow || accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.buttons)
		{
			result = "Accessory_Item2";
		}
		else if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.glasses)
		{
			result = "Accessory_Item3";
		}
		else if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.sigarette || accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.barrette)
		{
			result = "Accessory_Item4";
		}
		return result;
	}

	/// <summary>
	/// Looks the bone up by the name from GetAccessoryBoneStr. SetAccessory checks the result for
	/// null before it uses it.
	/// </summary>
	private static AnimationBone GetAccessoryBone(BoneAnimation selfAnim, Teeth_Skin_Accessory.ACCESSORY_TYPE accessoryType)
	{
		return SmoothMoviesController.GetBone(selfAnim, Teeth_Skin_Accessory.GetAccessoryBoneStr(accessoryType));
	}

	/// <summary>
	/// Returns a fixed local offset per type, relative to the bone's parent. Types that share a
	/// bone can still differ, e.g. hat at y 1200 and crown at y 1250 on the same bone. none and
	/// COUNT fall through to Vector3.zero.
	/// </summary>
	private static Vector3 GetAccessoryLocalPosition(Teeth_Skin_Accessory.ACCESSORY_TYPE accessoryType)
	{
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.hat)
		{
			return new Vector3(0f, 1200f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.diadem)
		{
			return new Vector3(0f, 1200f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.rim)
		{
			return new Vector3(0f, 1250f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.crown)
		{
			return new Vector3(0f, 1250f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.mickey)
		{
			return new Vector3(0f, 1050f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.scarf)
		{
			return new Vector3(0f, 375f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.bead)
		{
			return new Vector3(0f, 375f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.glasses)
		{
			return new Vector3(0f, 720f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.bow)
		{
			return new Vector3(0f, 375f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.buttons)
		{
			return new Vector3(0f, 350f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.sigarette)
		{
			return new Vector3(-14f, 541f, 0f);
		}
		if (accessoryType == Teeth_Skin_Accessory.ACCESSORY_TYPE.barrette)
		{
			return new Vector3(-393f, 1227f, 0f);
		}
		return Vector3.zero;
	}

	/// <summary>
	/// The loop covers every type up to ACCESSORY_TYPE.COUNT, none included. Types that share a
	/// bone restore that bone more than once.
	/// </summary>
	public static void ClearAll(BoneAnimation selfAnim)
	{
		// Casting each index back to the enum relies on the values running from 0 without gaps.
		for (int i = 0; i < (int)Teeth_Skin_Accessory.ACCESSORY_TYPE.COUNT; i++)
		{
			string accessoryBoneStr = Teeth_Skin_Accessory.GetAccessoryBoneStr((Teeth_Skin_Accessory.ACCESSORY_TYPE)i);
			if (!(accessoryBoneStr == string.Empty))
			{
				selfAnim.RestoreBoneTexture(accessoryBoneStr);
			}
		}
	}

	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, so the id falls in 1 to the
	/// variant count. For example, male bow gives Range(1, 11), which yields ids 1 to 10. For a
	/// type with no variants for the sex, both bounds are 1.
	/// </summary>
	public static void SetAccessory(BoneAnimation selfAnim, Teeth_Skin_Sex.SEX_TYPE sexType, Teeth_Skin_Accessory.ACCESSORY_TYPE accessoryType)
	{
		int accessoryId = UnityEngine.Random.Range(1, Teeth_Skin_Accessory.GetAccessoryCount(accessoryType, sexType));
		Teeth_Skin_Accessory.SetAccessory(selfAnim, sexType, accessoryType, accessoryId);
	}

	public static void SetAccessory(BoneAnimation selfAnim, Teeth_Skin_Sex.SEX_TYPE sexType, Teeth_Skin_Accessory.ACCESSORY_TYPE accessoryType, int accessoryId)
	{
		// The texture name, bone name and accessory atlas are bundled so SetBone can change the
		// bone's image. GetAccessoryRect rebuilds the same name and bone for its lookup.
		string accessoryStr = Teeth_Skin_Accessory.GetAccessoryStr(accessoryType, sexType, accessoryId);
		BoneImagesStruct boneImages = new BoneImagesStruct(Teeth_Skin_Accessory.GetAccessoryBoneStr(accessoryType), accessoryStr, TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.accessory));
		Teeth_Skin_General.SetBone(selfAnim, boneImages);
		// The bone is repositioned only after its texture is set. Positioning is skipped when the
		// lookup finds no bone of that name.
		AnimationBone accessoryBone = Teeth_Skin_Accessory.GetAccessoryBone(selfAnim, accessoryType);
		if (accessoryBone != null)
		{
			accessoryBone.boneTransform.localPosition = Teeth_Skin_Accessory.GetAccessoryLocalPosition(accessoryType);
		}
	}

	/// <summary>
	/// Builds the same texture and bone names as SetAccessory does for the same arguments, so the
	/// rect describes the image that call would apply. Note the parameter order: the id comes
	/// before sex and type, unlike SetAccessory.
	/// </summary>
	public static Rect GetAccessoryRect(BoneAnimation selfAnim, int accessoryId, Teeth_Skin_Sex.SEX_TYPE sexType, Teeth_Skin_Accessory.ACCESSORY_TYPE accessoryType)
	{
		TextureAtlas skinAtlas = TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.accessory);
		string textureName = Teeth_Skin_Accessory.GetAccessoryStr(accessoryType, sexType, accessoryId);
		string accessoryBoneStr = Teeth_Skin_Accessory.GetAccessoryBoneStr(accessoryType);
		return Teeth_Skin_General.GetBoneTextureRect(selfAnim, textureName, accessoryBoneStr, skinAtlas);
	}

	/// <summary>
	/// itemGroupID is cast straight to ACCESSORY_TYPE, so it must hold that enum's value. The array
	/// holds ids 1 to the variant count, e.g. female crown has a count of 5 and gives {1, 2, 3, 4}.
	/// A type with no variants for the sex gives an empty array.
	/// </summary>
	public static int[] GetSubItemIdArray(int itemGroupID, Teeth_Skin_Sex.SEX_TYPE sexType)
	{
		int accessoryCount = Teeth_Skin_Accessory.GetAccessoryCount((Teeth_Skin_Accessory.ACCESSORY_TYPE)itemGroupID, sexType);
		int[] subItemIds = new int[accessoryCount - 1];
		for (int i = 0; i < subItemIds.Length; i++)
		{
			subItemIds[i] = i + 1;
		}
		return subItemIds;
	}
}
