using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	private float d = 0;
	
	void OnEnable()
	{
		// The countdown restarts on each enable. The stop fires once, when d first reaches 0 or
		// below.
		d = effectDuration;
	}
	
	void Update()
	{
		if (d > 0)
		{
			d -= Time.deltaTime;
			if (d <= 0)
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
