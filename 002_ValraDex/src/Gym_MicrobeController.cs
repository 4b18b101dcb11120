/*
 * Keeps the microbes still in play, starts their idle loops and registers each one for touch,
 * tested against its skinned mesh.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gym_MicrobeController : MonoBehaviour
{
	public List<Gym_Microbe> list_Microbes;
	
	public void RemoveMicrobe(Gym_Microbe microbe)
	{
		list_Microbes.Remove(microbe);
	}

	public void Init ()
	{
		foreach(Gym_Microbe microbe in list_Microbes)
		{
			microbe.StartIdleTimer();
			Games_General.instance.script_TouchableObjectController.AddWatchObject(microbe.gameObject, microbe, touchType.touchTestBy_skinnedmesh, true);
		}
	}
}
