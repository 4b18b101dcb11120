/*
 * Keeps the list of stones. It finds the first standing stone under a point and counts how many
 * are left standing. When a stone's fall finishes, it destroys that stone through the callback
 * wired in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gym_TeethStoneController : MonoBehaviour
{
	public List<Gym_TeethStone> list_Stones;
	
	private void OnFallDownObjectWithParam(FallDownObject fallenObject)
	{
		foreach(Gym_TeethStone stone in list_Stones)
		{
			if(stone.script_FallDownObject == fallenObject)
			{
				// Breaking right after Remove keeps the foreach from advancing over the changed
				// list.
				list_Stones.Remove(stone);
				Destroy(stone.gameObject);
				break;
			}
		}
		
		if(list_Stones.Count>0)
			return;
	}
	
	public Gym_TeethStone Check(Vector3 pos)
	{		
		foreach(Gym_TeethStone stone in list_Stones)
		{
			if(stone.IsFallDown)
				continue;
			
			Bounds bounds = stone.selfSprite._meshRenderer.bounds; 
			// Uses the stone's own z, so only x and y decide a hit.
			if(!bounds.Contains(new Vector3(pos.x, pos.y, stone.transform.position.z)))
				continue;
			
			return stone;
		}
		return null;
	}
	
	public int RemoveStone(Gym_TeethStone stone)
	{
		int rest = 0;
		
		stone.Remove();
		
		// Fallen stones stay listed until their fall completes, so they are skipped by flag.
		// Example: three standing, remove one, and this returns 2.
		foreach(Gym_TeethStone listedStone in list_Stones)
		{
			if(!listedStone.IsFallDown)
				rest++;
		}
		
		return rest;
	}
	
	void Start()
	{
		foreach(Gym_TeethStone stone in list_Stones)
		{
			stone.script_FallDownObject.OnFallDownObjectWithParam = OnFallDownObjectWithParam;
		}
		
	}
}
