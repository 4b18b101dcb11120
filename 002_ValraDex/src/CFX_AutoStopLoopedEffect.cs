using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	private float timeLeft = 0;
	
	void OnEnable()
	{
		// The countdown restarts on each enable. The stop fires once, when timeLeft first reaches 0 or
		// below.
		timeLeft = effectDuration;
	}
	
	void Update()
	{
		if (timeLeft > 0)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0)
			{
				// Passing true also stops child particle systems.
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate translateDemo = gameObject.GetComponent<CFX_Demo_Translate>();
				if (translateDemo!=null)
				{	
					translateDemo.enabled = false;	
				}
			}
		}
	}
}
