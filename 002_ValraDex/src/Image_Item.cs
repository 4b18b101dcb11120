/*
 * Represents one wearable skin item (hairstyle, accessory, suit or animal part) that is shown as a
 * selectable sprite and can then be put on a Teeth_Skin character. SetItemInfo must run first to
 * store the type, group, subgroup, sex and optional composite prefab. SetTexture then builds the
 * visual and the bone-name list, and sizes a collider from script_objectSizeGetter. WearingItem
 * applies the item to the character through the per-type helpers, attaches an Image_Item and fresh
 * BoxColliders to each target bone, and returns the component on the first bone. UnWearingItem
 * resets the character state and destroys the colliders recorded by that wear.
 */
using UnityEngine;
using System.Collections.Generic;

public class Image_Item : Games_GeneralItem
{
	/// <summary>
	/// Supplies the rect and offset that SetTexture uses for the collider. When a composite item is
	/// used, its sprites array is replaced with the composite copy's sprites.
	/// </summary>
	public objectSizeGetter script_objectSizeGetter;

	/// <summary>
	/// Optional prefab. When it is set, SetTexture instantiates it as a child instead of
	/// configuring selfSprite from atlas lookups.
	/// </summary>
	Image_CompositeItems compositeItem;

	/// <summary>
	/// How skinGroupID and skinSubGroupID are read depends on skinType. For example, hairstyles
	/// cast them to HAIRSTYLE_TYPE and a hair index, and suits cast them to SUITS_TYPE and
	/// SUITS_PART.
	/// </summary>
	SKIN_TYPE skinType;
	int skinGroupID;
	int skinSubGroupID;

	public int itemIdInTheList;

	Teeth_Skin_Sex.SEX_TYPE sexType;

	/// <summary>
	/// Names of the animation bones this item occupies. SetTexture fills it, and WearingItem
	/// resolves each name to a bone in the same order.
	/// </summary>
	List<string> boneStrList = new List<string>();
	/// <summary>
	/// boneList and itemColliderList are rebuilt on each WearingItem. Entry i of each belongs to
	/// the bone named boneStrList[i].
	/// </summary>
	List<SmoothMoves.AnimationBone> boneList = new List<SmoothMoves.AnimationBone>();
	List<BoxCollider> itemColliderList = new List<BoxCollider>();

	public int ItemIdInTheList
	{
		get
		{
			return itemIdInTheList;
		}
	}
	public int SkinSubGroupID
	{
		get
		{
			return skinSubGroupID;
		}
	}
	public int SkinGroupID
	{
		get
		{
			return skinGroupID;
		}
	}
	public SKIN_TYPE SkinType
	{
		get
		{
			return skinType;
		}
	}
	public List<string> BoneStrList
	{
		get
		{
			return boneStrList;
		}
	}
	public List<SmoothMoves.AnimationBone> BoneList
	{
		get
		{
			return boneList;
		}
	}

	/// <summary>
	/// True when at least one of the given names exactly matches an entry of boneStrList. An empty
	/// argument gives false.
	/// </summary>
	public bool IsBoneStrExist(List<string> _boneStrList)
	{
		foreach (var bone in _boneStrList)
		{
			if (IsBoneStrExist(bone) == true)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Linear exact-match search. An empty boneStrList gives false.
	/// </summary>
	public bool IsBoneStrExist(string _boneStr)
	{
		foreach (var bone in boneStrList)
		{
			if (bone == _boneStr)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Rebuilds boneStrList from scratch and prepares the visual. With a composite prefab, a copy
	/// is parented here at local zero, its sprites feed script_objectSizeGetter, the item's own
	/// mesh renderer is hidden, and the bone names come from the copy. Otherwise the atlas, texture
	/// name and bone names are chosen by skinType.
	/// </summary>
	public void SetTexture()
	{
		boneStrList = new List<string>();

		if (compositeItem != null)
		{
			Image_CompositeItems tmpCompositeItem = (Image_CompositeItems)Object.Instantiate(compositeItem);
			tmpCompositeItem.transform.parent = transform;
			tmpCompositeItem.transform.localPosition = Vector3.zero;

			script_objectSizeGetter.spritesArray = tmpCompositeItem.spritesArr;
			selfSprite._meshRenderer.enabled = false;

			// Copied into a new list, so later changes to this item's bone names leave the
			// composite copy's list unchanged.
			boneStrList = new List<string>(tmpCompositeItem.boneStrList);
		}
		else
		{
			string strName = string.Empty;
			// Only HAIRSTYLE, ACCESSORY and SUITS are handled here. For any other type, strName
			// stays empty and boneStrList stays empty.
			switch (skinType)
			{
				case SKIN_TYPE.HAIRSTYLE:
					boneStrList.Add(Teeth_Skin_Hairstyle.GetBoneStr(((Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE)skinGroupID)));
					selfSprite.SetAtlas(TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.hairstyle));
					strName = Teeth_Skin_Hairstyle.GetHairStr(skinSubGroupID, sexType, ((Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE)skinGroupID));
					break;
				case SKIN_TYPE.ACCESSORY:
					boneStrList.Add(Teeth_Skin_Accessory.GetAccessoryBoneStr((Teeth_Skin_Accessory.ACCESSORY_TYPE)skinGroupID));
					selfSprite.SetAtlas(TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.accessory));
					strName = Teeth_Skin_Accessory.GetAccessoryStr((Teeth_Skin_Accessory.ACCESSORY_TYPE)skinGroupID, sexType, skinSubGroupID);
					break;
				case SKIN_TYPE.SUITS:
					// Suits replace the whole list because one suit part can span several bones,
					// whereas hairstyle and accessory each add a single bone.
					boneStrList = new List<string>(Teeth_Skin_Suits.GetSuitPartBoneStr((Teeth_Skin_Suits.SUITS_TYPE)skinGroupID, (Teeth_Skin_Suits.SUITS_PART)skinSubGroupID));
					selfSprite.SetAtlas(TeethSkinInInformation.Instance.GetSkinAtlas(SKIN_INFORMATION_TYPE.suits));
					// The texture lookup takes SUITS_BONE_PART at the subgroup minus one, while
					// the bone lookup above takes SUITS_PART at the subgroup itself. For example,
					// subgroup 3 reads bone part 2.
					strName = Teeth_Skin_Suits.GetFullSuitsStr((Teeth_Skin_Suits.SUITS_TYPE)skinGroupID, (Teeth_Skin_Suits.SUITS_BONE_PART)(skinSubGroupID - 1));
					break;
			}

			// Set before UpdateArrays so the rebuild sees the new texture name and pivot setting.
			selfSprite.SetTextureName(strName);
			selfSprite.useDefaultPivot = false;
			selfSprite.UpdateArrays();
		}

		// Each call adds another BoxCollider to this object. Its size and centre come from
		// script_objectSizeGetter's rect size and offset.
		BoxCollider tmpBoxCollider = gameObject.AddComponent<BoxCollider>();
		tmpBoxCollider.size = script_objectSizeGetter.ObjectRect.size;
		tmpBoxCollider.center = script_objectSizeGetter.Offset;
	}

	/// <summary>
	/// Only stores values; nothing visible changes until SetTexture or WearingItem runs.
	/// WearingItem also calls this on the bone component to copy this item's identity onto it.
	/// </summary>
	public void SetItemInfo(SKIN_TYPE _skinType, int _skinGroupID, int _skinSubGroupID, Teeth_Skin_Sex.SEX_TYPE _sexType, Image_CompositeItems _compositeItem, int _itemIdInTheList)
	{
		skinType = _skinType;
		skinGroupID = _skinGroupID;
		skinSubGroupID = _skinSubGroupID;
		itemIdInTheList = _itemIdInTheList;

		sexType = _sexType;

		compositeItem = _compositeItem;
	}

	/// <summary>
	/// The per-type helper first updates the character and returns one rect per bone. Then each
	/// name in boneStrList is resolved on the character's animation. The first bone receives (or
	/// reuses) an Image_Item whose lists are reset, and every bone gets a fresh BoxCollider sized
	/// from the rect at the same index. Requires pRectArr to have at least as many entries as
	/// boneStrList.
	/// </summary>
	public Image_Item WearingItem(Teeth_Skin script_Teeth_Skin)
	{
		Rect[] pRectArr = null;
		switch (skinType)
		{
			case SKIN_TYPE.HAIRSTYLE:
				pRectArr = WearingHairstyle(script_Teeth_Skin);
				break;
			case SKIN_TYPE.ACCESSORY:
				pRectArr = WearingAccessory(script_Teeth_Skin);
				break;
			case SKIN_TYPE.SUITS:
				pRectArr = WearingSuits(script_Teeth_Skin);
				break;
			case SKIN_TYPE.ANIMALS:
				pRectArr = WearingAnimals(script_Teeth_Skin);
				break;
		}

		boneList = new List<SmoothMoves.AnimationBone>();
		itemColliderList = new List<BoxCollider>();
		Image_Item image_Item = null;
		for (int boneId = 0; boneId < boneStrList.Count; boneId++)
		{
			SmoothMoves.AnimationBone tmpBone = SmoothMoviesController.GetBone(script_Teeth_Skin.selfAnim, boneStrList[boneId]);

			// Only the first bone carries the returned component. Colliders on later bones are
			// still recorded in that component's itemColliderList, so unwearing it destroys all of
			// them.
			if (boneId == 0)
			{
				image_Item = tmpBone.gameObject.GetComponent<Image_Item>();

				if (image_Item == null)
				{
					image_Item = tmpBone.gameObject.AddComponent<Image_Item>();
				}

				image_Item.boneStrList = new List<string>();
				image_Item.boneList = new List<SmoothMoves.AnimationBone>();
				image_Item.itemColliderList = new List<BoxCollider>();
			}

			image_Item.boneStrList.Add(boneStrList[boneId]);
			// Copies this item's type, ids, sex and composite onto the bone component, so that
			// component carries the same identity.
			image_Item.SetItemInfo(skinType, skinGroupID, skinSubGroupID, sexType, compositeItem, itemIdInTheList);
			image_Item.BoneList.Add(tmpBone);
			boneList.Add(tmpBone);

			BoxCollider tmpCollider = tmpBone.gameObject.GetComponent<BoxCollider>();
			// A collider left on the bone by an earlier wear is replaced, not kept beside the new one.
			if (tmpCollider != null)
				Destroy(tmpCollider);
			tmpCollider = tmpBone.gameObject.AddComponent<BoxCollider>();
			image_Item.itemColliderList.Add(tmpCollider);
			itemColliderList.Add(tmpCollider);

			// The centre takes the rect's x and y (its minimum corner in Unity's Rect), with z
			// fixed at 0.
			tmpCollider.size = new Vector2(pRectArr[boneId].size.x, pRectArr[boneId].size.y);
			tmpCollider.center = new Vector3(pRectArr[boneId].x, pRectArr[boneId].y, 0);
		}

		return image_Item;
	}

	/// <summary>
	/// Resets the character state for this skin type, then destroys the colliders this instance
	/// recorded and empties the list. A second call therefore destroys nothing further.
	/// </summary>
	public void UnWearingItem(Teeth_Skin script_Teeth_Skin)
	{
		switch (skinType)
		{
			case SKIN_TYPE.HAIRSTYLE:
				UnWearingHairstyle(script_Teeth_Skin);
				break;
			case SKIN_TYPE.ACCESSORY:
				UnWearingAccessory(script_Teeth_Skin);
				break;
			case SKIN_TYPE.SUITS:
				UnWearingSuits(script_Teeth_Skin);
				break;
			case SKIN_TYPE.ANIMALS:
				UnWearingAnimals(script_Teeth_Skin);
				break;
		}

		foreach (var item in itemColliderList)
		{
			Destroy(item);
		}
		itemColliderList.Clear();
	}

	#region Hairstyle

	/// <summary>
	/// Beard and hair are tracked in separate slots, so wearing a beard leaves the current hair
	/// index untouched, and vice versa. Returns a single rect for the single hairstyle bone.
	/// </summary>
	Rect[] WearingHairstyle(Teeth_Skin script_Teeth_Skin)
	{
		var curHairstyleType = (Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE)skinGroupID;

		if (curHairstyleType == Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE.beard)
		{
			script_Teeth_Skin.CurrentHairstyleBeard = skinSubGroupID;
		}
		else
		{
			script_Teeth_Skin.CurrentHairstyleHair = skinSubGroupID;
		}

		script_Teeth_Skin.CurrentHairstyle = curHairstyleType;

		return new Rect[] { Teeth_Skin_Hairstyle.GetHairstyleRect(script_Teeth_Skin.selfAnim, skinSubGroupID, script_Teeth_Skin.CurrentSex, curHairstyleType) };
	}

	/// <summary>
	/// Writes index 0 to the matching slot, while CurrentHairstyle is still set to this item's
	/// type.
	/// </summary>
	void UnWearingHairstyle(Teeth_Skin script_Teeth_Skin)
	{
		var curHairstyleType = (Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE)skinGroupID;

		if (curHairstyleType == Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE.beard)
		{
			script_Teeth_Skin.CurrentHairstyleBeard = 0;
		}
		else
		{
			script_Teeth_Skin.CurrentHairstyleHair = 0;
		}

		script_Teeth_Skin.CurrentHairstyle = curHairstyleType;
	}

	#endregion

	#region Accessory

	/// <summary>
	/// Records the accessory id and type on the character and returns one rect. The rect lookup
	/// uses this item's sexType, not script_Teeth_Skin.CurrentSex as the hairstyle path does.
	/// </summary>
	Rect[] WearingAccessory(Teeth_Skin script_Teeth_Skin)
	{
		script_Teeth_Skin.CurrentAccessoryId = skinSubGroupID;
		script_Teeth_Skin.CurrentAccessory = (Teeth_Skin_Accessory.ACCESSORY_TYPE)skinGroupID;

		return new Rect[] { Teeth_Skin_Accessory.GetAccessoryRect(script_Teeth_Skin.selfAnim, skinSubGroupID, sexType, (Teeth_Skin_Accessory.ACCESSORY_TYPE)skinGroupID) };
	}

	/// <summary>
	/// Clears only the id to 0; the type field keeps this item's accessory type.
	/// </summary>
	void UnWearingAccessory(Teeth_Skin script_Teeth_Skin)
	{
		script_Teeth_Skin.CurrentAccessoryId = 0;
		script_Teeth_Skin.CurrentAccessory = (Teeth_Skin_Accessory.ACCESSORY_TYPE)skinGroupID;
	}

	#endregion

	#region Suits

	/// <summary>
	/// Asks Teeth_Skin_Suits for the bone parts of this suit piece, applies the suit to those parts
	/// and refreshes the skin. Returns one rect per part, in that part order.
	/// </summary>
	Rect[] WearingSuits(Teeth_Skin script_Teeth_Skin)
	{
		List<Teeth_Skin_Suits.SUITS_BONE_PART> boneList;
		Teeth_Skin_Suits.GetSuitPartBoneStr((Teeth_Skin_Suits.SUITS_TYPE)skinGroupID, (Teeth_Skin_Suits.SUITS_PART)skinSubGroupID, out boneList);
		Teeth_Skin_Suits.SetSuits(script_Teeth_Skin.selfAnim, (Teeth_Skin_Suits.SUITS_TYPE)skinGroupID, boneList.ToArray());

		script_Teeth_Skin.UpdateSkin();

		Rect[] pRectArr = new Rect[boneList.Count];
		for (int i = 0; i < boneList.Count; i++)
		{
			pRectArr[i] = Teeth_Skin_Suits.GetSuitsRect(script_Teeth_Skin.selfAnim, (Teeth_Skin_Suits.SUITS_TYPE)skinGroupID, boneList[i]);
		}

		return pRectArr;
	}

	/// <summary>
	/// Calls RestoreBoneTexture for each name in boneStrList, then UpdateSkin once.
	/// </summary>
	void UnWearingSuits(Teeth_Skin script_Teeth_Skin)
	{
		foreach (var bone in boneStrList)
		{
			script_Teeth_Skin.selfAnim.RestoreBoneTexture(bone);
		}

		script_Teeth_Skin.UpdateSkin();
	}

	#endregion

	#region Animals

	/// <summary>
	/// Applies a single animal region and refreshes the skin. Then collects the rects of that
	/// region's parts, dropping any with zero size.
	/// </summary>
	Rect[] WearingAnimals(Teeth_Skin script_Teeth_Skin)
	{
		Teeth_Skin_Animals.SetAnimals(script_Teeth_Skin.selfAnim, (Teeth_Skin_Animals.ANIMALS_TYPE)skinGroupID, new Teeth_Skin_Animals.ANIMALS_REGION[] { (Teeth_Skin_Animals.ANIMALS_REGION)skinSubGroupID });
		script_Teeth_Skin.UpdateSkin();

		var animalsParts = Teeth_Skin_Animals.GetAnimalsPartByRegion((Teeth_Skin_Animals.ANIMALS_REGION)skinSubGroupID);

		List<Rect> pRectList = new List<Rect>();
		for (int i = 0; i < animalsParts.Length; i++)
		{
			var tmpRect = Teeth_Skin_Animals.GetAnimalPartRect(script_Teeth_Skin.selfAnim, (Teeth_Skin_Animals.ANIMALS_TYPE)skinGroupID, animalsParts[i]);
			if (tmpRect.size != Vector2.zero)
			{
				pRectList.Add(tmpRect);
			}
		}

		return pRectList.ToArray();
	}

	void UnWearingAnimals(Teeth_Skin script_Teeth_Skin)
	{
		foreach (var bone in boneStrList)
		{
			script_Teeth_Skin.selfAnim.RestoreBoneTexture(bone);
		}

		script_Teeth_Skin.UpdateSkin();
	}

	#endregion

	#region Unity Callbacks

	/// <summary>
	/// Unity calls this before the first frame; it passes the whole object hierarchy to
	/// SpriteTexturesController.
	/// </summary>
	void Start()
	{
		SpriteTexturesController.ChangeTexturesAllChild(gameObject);
	}

	#endregion
}
