/*
 * A top-bar category button. Its ButtonType picks a texture base name plus a skin type and group
 * id, which listeners read through SkinType and SkinGroupID. SetButton derives all three and
 * appends _on or _off to the texture name according to the active state. Touching the button
 * notifies OnButtonTopTouch and then switches it on.
 */
using UnityEngine;
using SmoothMoves;

public class Image_ButtonTop : touchableItem
{
  public Image_ButtonTop.actionOnButtonTopTouch OnButtonTopTouch;
  public SmoothMoves.Sprite selfSprite;
  private Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE buttonType;
  private bool isActive;
  private SKIN_TYPE skinType;
  private int skinGroupID;

  public SKIN_TYPE SkinType
  {
    get
    {
      return this.skinType;
    }
  }

  public int SkinGroupID
  {
    get
    {
      return this.skinGroupID;
    }
  }

  public bool IsActive
  {
    get
    {
      return this.isActive;
    }
    set
    {
      this.isActive = value;
      // The setter goes through SetButton, which also recomputes SkinType and SkinGroupID from the
      // current ButtonType.
      this.SetButton(this.isActive);
    }
  }

  public Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE ButtonType
  {
    get
    {
      return this.buttonType;
    }
    set
    {
      this.buttonType = value;
      // Changing the type always resets the button to inactive. For example, bow gives the texture
      // bow_off.
      this.SetButton(false);
    }
  }

  public void SetButton(bool _isActive)
  {
    // These defaults are reapplied on every call: skin type ACCESSORY and group 1. Each case
    // overrides only what differs, so animal, clothe and hair keep group 1, and barrette keeps
    // ACCESSORY.
    this.skinType = SKIN_TYPE.ACCESSORY;
    this.skinGroupID = 1;
    this.isActive = _isActive;
    string textureName = string.Empty;
    switch (this.buttonType)
    {
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.animal:
        textureName = "animal";
        this.skinType = SKIN_TYPE.ANIMALS;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.barrette:
        textureName = "barrette";
        this.skinGroupID = 1;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.bead:
        textureName = "bead";
        // Some types share a group id: bead and bead_male use 2, hat_male and hat_mickey use 6,
        // and scarf and tie use 9.
        this.skinGroupID = 2;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.bead_male:
        textureName = "bead_male";
        this.skinGroupID = 2;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.bow:
        textureName = "bow";
        this.skinGroupID = 10;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.buttons:
        textureName = "buttons";
        this.skinGroupID = 11;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.clothe:
        textureName = "clothe";
        this.skinType = SKIN_TYPE.SUITS;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.crown_diadem:
        textureName = "crown_diadem";
        this.skinGroupID = 4;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.glasses:
        textureName = "glasses";
        this.skinGroupID = 5;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.hair:
        textureName = "hair";
        this.skinType = SKIN_TYPE.HAIRSTYLE;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.hat_male:
        textureName = "hat_male";
        this.skinGroupID = 6;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.hat_mickey:
        textureName = "hat_mickey";
        this.skinGroupID = 6;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.scarf:
        textureName = "scarf";
        this.skinGroupID = 9;
        break;
      case Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.tie:
        textureName = "tie";
        this.skinGroupID = 9;
        break;
    }
    this.selfSprite.SetTextureName(textureName + (!this.isActive ? "_off" : "_on"));
  }

  protected override void touchDown()
  {
    // The callback runs before SetButton(true), so during it IsActive still holds the previous
    // state.
    if (this.OnButtonTopTouch != null)
      this.OnButtonTopTouch(this);
    this.SetButton(true);
  }

  private void Start()
  {
    // Passes this button's game object to SpriteTexturesController.ChangeTextures when the
    // component starts.
    SpriteTexturesController.ChangeTextures(this.gameObject);
  }

  public enum IMAGE_BUTTONS_TOP_TYPE
  {
    animal,
    barrette,
    bead_male,
    bead,
    bow,
    buttons,
    clothe,
    crown_diadem,
    glasses,
    hair,
    hat_male,
    hat_mickey,
    scarf,
    tie,
  }

  public delegate void actionOnButtonTopTouch(Image_ButtonTop self);
}
