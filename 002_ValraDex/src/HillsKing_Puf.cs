/*
 * Flashes a sprite. Puf fades its alpha up to 1 over 0.1 s, then OnComplete fades it back to 0
 * over 0.15 s. OnColorUpdate changes only the alpha.
 */
using UnityEngine;
using SmoothMoves;

public class HillsKing_Puf : MonoBehaviour 
{
  public SmoothMoves.Sprite spritePuf;
	
  private void OnColorUpdate(float val)
  {
    this.spritePuf.SetColor(new Color(this.spritePuf.color.r, this.spritePuf.color.g, this.spritePuf.color.b, val));
  }

  private void OnComplete()
  {
    iTween.ValueTo(this.gameObject, iTween.Hash(new object[8]
    {
      "time",
      0.15f,
      "from",
      this.spritePuf.color.a,
      "to",
      0.0f,
      "onupdate",
      "OnColorUpdate"
    }));
  }

  public void Puf()
  {
    // Stopping running tweens lets a repeated Puf restart cleanly from the current alpha.
    iTween.Stop(this.gameObject);
    iTween.ValueTo(this.gameObject, iTween.Hash(new object[10]
    {
      "time",
      0.1f,
      "from",
      this.spritePuf.color.a,
      "to",
      1f,
      "onupdate",
      "OnColorUpdate",
      "oncomplete",
      "OnComplete"
    }));
  }
}
