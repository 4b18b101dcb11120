/*
 * Forwards an explosion-complete call to the assigned callback, and does nothing when none is set.
 */
using UnityEngine;

public class ToonExplosionAction: MonoBehaviour
{
	public	delegate void actionOnToonExplosionActionComplete();
	public	actionOnToonExplosionActionComplete	OnToonExplosionActionComplete;

	private void OnExplosionComplete()
	{
		if (OnToonExplosionActionComplete != null)
		{
			OnToonExplosionActionComplete ();
		}
	}	
}
