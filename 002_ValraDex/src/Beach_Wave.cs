/*
 * Bobs the object up and down forever. It is first shifted by half of yto in a random direction,
 * then ping-pongs a full yto the other way; for example, yto 10 from y 0 swings between 5 and -5.
 */
using UnityEngine;

public class Beach_Wave : MonoBehaviour 
{
	public Vector2 speedRange = new Vector2(0.25f,0.5f);
	public float yto = 10;

	void Start()
	{
		float speed = Random.Range(speedRange.x,speedRange.y);

		int sign = UsefulFeatures.GetSign();
		transform.position = new Vector3(transform.position.x,transform.position.y + sign * yto/2,transform.position.z);

		iTween.MoveTo(gameObject,iTween.Hash("speed",speed,
		                                     "y",transform.position.y - sign * yto,
		                                     "easetype",iTween.EaseType.easeInOutSine,
			                                 "looptype",iTween.LoopType.pingPong)); 
	}

	void Update()
	{
	}
}
