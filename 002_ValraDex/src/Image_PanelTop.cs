/*
 * A top panel that builds a row of category buttons spaced evenly between two border sprites and
 * tracks which one is active. SexType must be set before CreatePanel, because it picks which
 * accessory buttons are created. It also decides how SetActiveButton maps an accessory to a
 * button. Button touches arrive through OnButtonTopTouch and are passed on to
 * OnPanelTopButtonTouch only when a different button is touched.
 */
using UnityEngine;
using System.Collections.Generic;

public class Image_PanelTop : MonoBehaviour
{
	public delegate void actionOnPanelTopButtonTouch(Image_ButtonTop tmpButton);

	/// <summary>
	/// Raised with the touched button after the previously active one has been deactivated.
	/// </summary>
	public actionOnPanelTopButtonTouch OnPanelTopButtonTouch;

	public Image_ButtonTop prefab_Button;
	public SmoothMoves.Sprite spriteLeftBorder;
	public SmoothMoves.Sprite spriteRightBorder;

	List<Image_ButtonTop> list_Buttons = new List<Image_ButtonTop>();

	Teeth_Skin_Sex.SEX_TYPE sexType;
	public Teeth_Skin_Sex.SEX_TYPE SexType
	{
		get
		{
			return sexType;
		}
		set
		{
			sexType = value;
		}
	}

	/// <summary>
	/// The width runs from the left border's outer edge to the right border's inner edge. The
	/// height is the right border's height.
	/// </summary>
	public Vector2 GetSize()
	{
		return new Vector2(spriteRightBorder.transform.position.x - spriteRightBorder.size.x / 2 - (spriteLeftBorder.transform.position.x - spriteLeftBorder.size.x / 2), spriteRightBorder.size.y);
	}

	/// <summary>
	/// Finds the active button. Touching it again does nothing; otherwise it is deactivated and the
	/// listener is notified. If no button is active, nothing happens. The touched button is not
	/// activated here.
	/// </summary>
	void OnButtonTopTouch(Image_ButtonTop tmpButton)
	{
		for (int i = 0; i < list_Buttons.Count; i++)
		{
			if (list_Buttons[i].IsActive == true)
			{
				if (list_Buttons[i] == tmpButton)
				{
					// If Button already selected
					return;
				}
				else
				{
					list_Buttons[i].IsActive = false;

					if (OnPanelTopButtonTouch != null)
					{
						OnPanelTopButtonTouch(tmpButton);
					}

					break;
				}
			}
		}
	}

	/// <summary>
	/// Marks every button of the given type active and all others inactive. A type with no button
	/// leaves none active.
	/// </summary>
	void SetActiveButton(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE buttonType)
	{
		for (int i = 0; i < list_Buttons.Count; i++)
		{
			if (list_Buttons[i].ButtonType != buttonType)
			{
				list_Buttons[i].IsActive = false;
			}
			else
			{
				list_Buttons[i].IsActive = true;
			}
		}
	}

	/// <summary>
	/// Maps an item's skin type to its category button. Accessories also depend on sexType: for
	/// example, a hat selects hat_mickey for famale and hat_male otherwise.
	/// </summary>
	public void SetActiveButton(Image_Item activeItem)
	{
		if (activeItem.SkinType == SKIN_TYPE.HAIRSTYLE)
		{
			SetActiveButton(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.hair);
		}
		else if (activeItem.SkinType == SKIN_TYPE.SUITS)
		{
			SetActiveButton(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.clothe);
		}
		else if (activeItem.SkinType == SKIN_TYPE.ANIMALS)
		{
			SetActiveButton(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.animal);
		}
		else if (activeItem.SkinType == SKIN_TYPE.ACCESSORY)
		{
			Teeth_Skin_Accessory.ACCESSORY_TYPE tmpAccessory = (Teeth_Skin_Accessory.ACCESSORY_TYPE)activeItem.SkinGroupID;
			// Default kept when a case leaves it unchanged, as rim and sigarette do, so those
			// accessories select the animal button.
			Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.animal;

			switch (tmpAccessory)
			{
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.barrette:
					tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.barrette;
					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.bead:
					if (sexType == Teeth_Skin_Sex.SEX_TYPE.famale)
					{
						tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.bead;
					}
					else
					{
						tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.bead_male;
					}

					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.bow:
					tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.bow;
					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.buttons:
					tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.buttons;
					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.crown:
					tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.crown_diadem;
					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.diadem:
					tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.crown_diadem;
					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.glasses:
					tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.glasses;
					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.hat:
					if (sexType == Teeth_Skin_Sex.SEX_TYPE.famale)
					{
						tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.hat_mickey;
					}
					else
					{
						tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.hat_male;
					}
					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.mickey:
					tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.hat_mickey;
					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.rim:
					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.scarf:
					if (sexType == Teeth_Skin_Sex.SEX_TYPE.famale)
					{
						tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.scarf;
					}
					else
					{
						tmpButtonType = Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.tie;
					}
					break;
				case Teeth_Skin_Accessory.ACCESSORY_TYPE.sigarette:
					break;
			}

			SetActiveButton(tmpButtonType);
		}
	}

	/// <summary>
	/// Tweens the panel down to showPos.y and instantiates one button per type: three shared types
	/// plus six chosen by sexType, nine in all. It then activates the first button and lays the row
	/// out.
	/// </summary>
	public void CreatePanel(Vector2 showPos)
	{
		iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "y", showPos.y, "easetype", iTween.EaseType.easeOutBack));

		List<Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE> list_ButtonTypes = new List<Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE>();
		list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.hair);
		list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.clothe);
		list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.animal);

		if (sexType == Teeth_Skin_Sex.SEX_TYPE.famale)
		{
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.barrette);
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.hat_mickey);
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.crown_diadem);
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.bead);
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.scarf);
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.glasses);
		}
		else
		{
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.bow);
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.hat_male);
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.buttons);
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.tie);
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.bead_male);
			list_ButtonTypes.Add(Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.glasses);
		}

		float leftPoint = spriteLeftBorder.transform.position.x + spriteLeftBorder.size.x / 2;
		float rightPoint = spriteRightBorder.transform.position.x - spriteRightBorder.size.x / 2;
		float lengthPanel = rightPoint - leftPoint;

		float lengthAllButtons = 0, buttonBiggestDistance = 0;
		for (int i = 0; i < list_ButtonTypes.Count; i++)
		{
			Image_ButtonTop tmpButton = Instantiate(prefab_Button);
			tmpButton.transform.parent = transform;
			tmpButton.ButtonType = list_ButtonTypes[i];
			tmpButton.OnButtonTopTouch = OnButtonTopTouch;
			list_Buttons.Add(tmpButton);

			if (i == 0)
			{
				tmpButton.IsActive = true;
			}

			lengthAllButtons += tmpButton.selfSprite.size.x;
		}

		// Free space is split into equal gaps. For example, a 900-wide panel holding nine 80-wide
		// buttons leaves 180 over 8 gaps, 22.5 each.
		buttonBiggestDistance = (lengthPanel - lengthAllButtons) / (list_Buttons.Count - 1);

		// The row is centred on the panel's local origin. Each step advances half a button, places
		// it, then advances another half plus the gap. With the numbers above, the row starts at
		// -450 and the first centre is -410.
		float markingButtonPoint = -(lengthAllButtons + buttonBiggestDistance * (list_Buttons.Count - 1)) / 2;
		for (int i = 0; i < list_Buttons.Count; i++)
		{
			markingButtonPoint += list_Buttons[i].selfSprite.size.x / 2;
			list_Buttons[i].transform.localPosition = new Vector3(markingButtonPoint, 0, -0.1f);
			markingButtonPoint += list_Buttons[i].selfSprite.size.x / 2;
			markingButtonPoint += buttonBiggestDistance;
		}
	}
}
