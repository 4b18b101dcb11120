/*
 * Passes on the end of an explosion: Start hooks a handler onto the ToonExplosionAction, which
 * raises OnToonExplosion with complete, or destroys this object when no listener is set.
 */
using UnityEngine;

public class ToonExplosion : MonoBehaviour
{
	public delegate void actionOnToonExplosion(ToonExplosion self, EXPLOSION_ACTION actionType);
	public actionOnToonExplosion	OnToonExplosion;

	public enum EXPLOSION_ACTION{none, start, complete}

	public ToonExplosionAction script_ToonExplosionAction;

	private void OnToonExplosionActionComplete()
	{
		if (OnToonExplosion != null)
		{
			OnToonExplosion(this, EXPLOSION_ACTION.complete);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void Start ()
	{
		// Plain assignment replaces any handler already on the action.
		script_ToonExplosionAction.OnToonExplosionActionComplete = OnToonExplosionActionComplete;
	}
}
