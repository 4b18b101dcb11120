/*
 * Drives the toothbrush tool. It reports whether a point lies on its additional sprite while that
 * sprite is not fully opaque, tilts and springs back on Shake, and emits bubble particles only
 * while GenerateBubble keeps being called.
 */
using UnityEngine;

using System.Collections.Generic;

public class Clean_ToothBrush : Clean_Tools
{
	public BezierCurve pastaTraectory;
	public ObjectPoolController script_ObjectPoolController;
	public GameObject bubblePointContainer = null;

	public ParticleSystem particleSystem = null;
	private float bubbleLastGenTime = 0.0f;
	
	private List<GameObject> list_BubllePoints = new List<GameObject>();
	private float bubbleGenInterval = 0.03f;

	private bool isShake = false;

	public override void Show()
	{
		Show(SHOW_SIDE.left, -200);
	}

	/// <summary>
	/// Returns false whenever the additional sprite's alpha is exactly 1. Otherwise it tests the
	/// point against the sprite's renderer bounds at the sprite's own z, so only x and y matter.
	/// </summary>
	public bool CheckPaste(Vector2 pos)
	{
		if(spriteAditional.color.a == 1)
			return false;
		
		if(spriteAditional._meshRenderer.bounds.Contains(new Vector3(pos.x, pos.y, spriteAditional.transform.position.z)))
		{
			return true;
		}
		
		return false;
	}

	void StopCreateBubble()
	{
		ParticleSystem.EmissionModule module = particleSystem.emission;
		module.rateOverDistanceMultiplier = 0;
	}
	
	void OnShakeComplete()
	{
		isShake = false;
	}

	public void Shake()
	{
		// isShake blocks a new shake until OnShakeComplete clears it, about 1.25 s later: 0.5 s
		// out, then 0.75 s back after a 0.5 s delay.
		if(isShake == true)
			return;
		
		isShake = true;
		
		iTween.RotateTo(gameObject, iTween.Hash("time", 0.5f, "z", Random.Range(4.5f, 9.0f) * UsefulFeatures.GetSign(), "easetype", iTween.EaseType.easeInOutSine));
		iTween.RotateTo(gameObject, iTween.Hash("delay", 0.5f, "time", 0.75f, "z", 0, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "OnShakeComplete"));
	}

	public void GenerateBubble()
	{
		ParticleSystem.EmissionModule module = particleSystem.emission;
		module.rateOverDistanceMultiplier = 1/25.0f;
		
		// Restarting the 0.1 s timer on each call means emission stops 0.1 s after the last call,
		// not after the first.
		CancelInvoke("StopCreateBubble");
		Invoke("StopCreateBubble", 0.1f);
	}

	void Start ()
	{
		Transform[] childrenComponents = bubblePointContainer.GetComponentsInChildren<Transform>();
		
		for (int i = 0; (i < childrenComponents.Length); i++)
		{
			if (childrenComponents[i].gameObject == this.gameObject)
			{
				continue;
			}
			
			list_BubllePoints.Add(childrenComponents[i].gameObject);
		}
	}
}
