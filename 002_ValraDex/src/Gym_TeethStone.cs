/*
 * Tracks whether a stone has fallen. On removal it detaches the stone from its parent and starts
 * its fall.
 */
using UnityEngine;
using SmoothMoves;

public class Gym_TeethStone : MonoBehaviour
{
	public SmoothMoves.Sprite selfSprite;
	public FallDownObject script_FallDownObject;		
	
	private bool isFallDown;
	public bool IsFallDown
	{
		get
		{
			return isFallDown;
		}
	}
	
	public void Remove()
	{
		isFallDown = true;
		// Unparenting lets it fall in world space instead of moving with the teeth.
		transform.parent = null;
		script_FallDownObject.FallDown(selfSprite.size);
	}
}
