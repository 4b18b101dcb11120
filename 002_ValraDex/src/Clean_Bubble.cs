/*
 * Pooled bubble that rises and fades each time it is enabled, then returns itself to ObjectPool.
 */
using UnityEngine;

public class Clean_Bubble : ObjectPoolItem 
{
	public SmoothMoves.Sprite selfSprite;

	void OnMoveComplete()
	{
		iTween.Stop(gameObject);
		ObjectPool.addObject(this);
	}

	void OnColorUpdate(float val)
	{
		selfSprite.SetColor(new Color(1,1,1,val));
	}

	void Move()
	{
		// These are integer ranges: a rise of 100 to 149 units at 175 to 224 units per second. For
		// example, a 140-unit rise at 200 gives 0.7 s for both the move and the fade.
		float yPos = Random.Range(100,150);

		float speed = Random.Range(175,225);
		float moveTime = yPos / speed;
		float scale = Random.Range(0.25f,0.5f);

		// Alpha is reset to 1 because a reused bubble was left at 0 by its last fade.
		OnColorUpdate(1);
		selfSprite.SetScale(scale,scale);

		iTween.MoveBy(gameObject,iTween.Hash("time",moveTime,
		                                     "y",yPos,
		                                     "easetype",iTween.EaseType.linear,
		                                     "oncomplete","OnMoveComplete")); 

		iTween.ValueTo(gameObject,iTween.Hash("time",moveTime,
		                                      "from",1f,
		                                      "to",0f,
		                                      "easetype",iTween.EaseType.easeInCirc,
		                                      "onupdate","OnColorUpdate")); 
	}

	void OnEnable()
	{
		Move();
	}
}
