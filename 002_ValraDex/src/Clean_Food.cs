/*
 * Food item that can shake and stops shaking when touched. Setting IsTouch to true stops its
 * tweens and straightens it; IsExtract is a plain flag read and set by other code.
 */
using UnityEngine;
using SmoothMoves;

public class Clean_Food : Games_GeneralItem 
{
	public FallDownObject script_FallDownObject;

	bool isExtract = false;

	bool isTouch = false;
	public bool IsTouch 
	{
		get{return isTouch;}
		set 
		{
			isTouch = value;

			if (isTouch)
			{
				iTween.Stop(gameObject);
				transform.localEulerAngles = Vector3.zero;
			}
		}
	}

	public bool IsExtract 
	{
		get{return isExtract;}
		set 
		{
			isExtract = value;
		}
	}

	public void Shake()
	{
		float time = 0.25f;
		// Tilts 10 degrees to a random side over 0.25 s. After that delay it springs back to 0
		// over 1 s with an elastic ease.
		iTween.RotateTo(gameObject,iTween.Hash("time",time,
		                                       "z",10f * UsefulFeatures.GetSign(),
		                                       "easetype",iTween.EaseType.linear));

		iTween.RotateTo(gameObject,iTween.Hash("delay",time,
		                                       "time",time * 4,
		                                       "z",0f,
		                                       "easetype",iTween.EaseType.easeOutElastic));
	}

	void Start()
	{
		SpriteTexturesController.ChangeTextures(gameObject);
		// Integer Random.Range excludes the max, so the texture is one of food_1 to food_6.
		selfSprite.SetTextureName("food_" + Random.Range(1,7));
	}
}
