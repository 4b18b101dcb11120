/*
 * Tweens its sprite's alpha linearly between two values over a given time, keeping the sprite's
 * current RGB on every update.
 */
using UnityEngine;
using SmoothMoves;

public class Gym_Color : MonoBehaviour
{
	public SmoothMoves.Sprite selfSprite = null;

	void OnColorUpdate(float val)
	{
		selfSprite.SetColor(new Color(selfSprite.color.r,
		                              selfSprite.color.g,
		                              selfSprite.color.b,
		                              val               ));
	}
	
	public void SetAlphaColor(float _from, float _to, float _time)
	{
		iTween.ValueTo(gameObject, iTween.Hash("time", _time, "from", _from, "to", _to, "easetype", iTween.EaseType.linear, "onupdate", "OnColorUpdate"));
	}
}
