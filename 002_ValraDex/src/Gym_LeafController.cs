/*
 * Grows this object while a leaf is dragged within 200 units of it. Scale follows progress up to
 * 1. Past 2 the leaves fade out and the crema fades in. Past 3 the crema fades out and scenario 3
 * starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gym_LeafController : MonoBehaviour
{
	public Gym_Color colorCrema;
	public List<Gym_Color> list_Leaf;

	public float growSpeed = 10f;
	
	private bool isGrowComplete;
	private bool isHideLeafs;
	public bool IsGrowComplete
	{
		get
		{
			return isGrowComplete;
		}
	}
	
	private float progress;
	
	public void Check(Gym_Leaf leaf)
	{
		if(isGrowComplete)
			return;
		
		float distance = Vector2.Distance(leaf.transform.position, transform.position);
		if(distance>200)
			return;
		
		// Example: with growSpeed 10 and 0.02 s frames, each call adds 0.2, so full size takes
		// five frames of dragging.
		progress += growSpeed * Time.deltaTime;
		
		
		if(progress <= 1)
		{
			transform.localScale = Vector3.one*progress;
		}
		else
		{
			transform.localScale = Vector3.one*1;
		}
		
		if(progress>2 && !isHideLeafs)
		{
			isHideLeafs = true;
			foreach(Gym_Color leafColor in list_Leaf)
				leafColor.SetAlphaColor(1, 0, 0.5f);
			colorCrema.SetAlphaColor(0, 1, 0.5f);
		}
		else if(progress>3 && !isGrowComplete)
		{
			isGrowComplete = true;		
			colorCrema.SetAlphaColor(1, 0, 0.5f);
			((Gym_General)Games_General.instance).script_GymController.Scenario3();
		}
	}
}
