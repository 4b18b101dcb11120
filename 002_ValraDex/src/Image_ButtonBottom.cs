/*
 * A bottom button that slides into place through Show and notifies OnButtonBottomTouch on release.
 * A button of type nacked also toggles its sprite between the tooth and tooth_naked textures.
 */
using UnityEngine;
using SmoothMoves;

public class Image_ButtonBottom : ButtonsMain
{
  public Image_ButtonBottom.actionOnButtonBottomTouch OnButtonBottomTouch;
  public Image_ButtonBottom.BUTTON_TYPE selfButtonType;
  public SmoothMoves.Sprite selfSprite;
  private bool isNacked;

  public bool IsNacked
  {
    get
    {
      return this.isNacked;
    }
    set
    {
      this.isNacked = value;
      string textureName = "tooth";
      if (this.isNacked)
        textureName += "_naked";
      this.selfSprite.SetTextureName(textureName);
    }
  }

  protected override void touchUp()
  {
    base.touchUp();
    // The toggle happens before the callback, so listeners read the new IsNacked.
    if (this.selfButtonType == Image_ButtonBottom.BUTTON_TYPE.nacked)
      this.IsNacked = !this.IsNacked;
    if (this.OnButtonBottomTouch == null)
      return;
    this.OnButtonBottomTouch(this);
  }

  public void Show(Vector3 posStart, Vector3 posShow, float delay)
  {
    this.transform.position = posStart;
    // Moves only x and y at speed 250, so the duration depends on distance; z keeps posStart's
    // value.
    iTween.MoveTo(this.gameObject, iTween.Hash(new object[10]
    {
      "speed",
      250,
      "delay",
      delay,
      "x",
      posShow.x,
      "y",
      posShow.y,
      "easetype",
      iTween.EaseType.easeOutBack
    }));
  }

  public enum BUTTON_TYPE
  {
    nacked,
    photo,
    ok,
  }

  public delegate void actionOnButtonBottomTouch(Image_ButtonBottom self);
}
