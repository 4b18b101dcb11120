/*
 * Sets pngName to a random entry of pngNameArr, then runs the base class's image update.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class BgPlaneTextureController : PlaneTextureController
{
	public string[] pngNameArr;
	public override void UpdateImage()
	{
		pngName = pngNameArr[Random.Range(0, pngNameArr.Length)];
		base.UpdateImage();
	}
}
