/*
 * Static helpers for the camera's world size, direction angles, random values and base-type
 * checks.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UsefulFeatures : MonoBehaviour {

	/// <summary>
	/// Cached world-space size of the main camera's view; zero means not yet computed.
	/// </summary>
	private static Vector2 cameraSize = Vector2.zero;

	public static Vector2 CameraSize
	{
		get
		{

			// Computed on first read only, so later camera size or aspect changes are not picked
			// up.
			if(cameraSize == Vector2.zero)
			{
				// if the camera is orthographic...
				var height = Camera.main.orthographicSize * 2f;
				var width = height * Camera.main.aspect;
				cameraSize = new Vector2(width, height);
			}

			return cameraSize;
		}
	}

	public static float GetAngle(Vector3 _from, Vector3 _to)
	{
		// Degrees from 0 to 360 of the direction from _from to _to, measured from up around z.
		return Quaternion.FromToRotation(Vector3.up, _to - _from).eulerAngles.z;
	}

	public static bool GenerateRndBool()
	{
		return UnityEngine.Random.Range(0, 100) > 50;
	}

	public static int GenerateRndId(int from, int to, float prevVal)
	{
		int val;
		do 
		{
			// Redraws until the value differs from prevVal; the upper bound is exclusive.
			val = UnityEngine.Random.Range(from, to);

		}while(prevVal == val);
		
		return val;
	}

	public static List<int> GenerateRandomList(int from, int to, int count)
	{
		List<int> list = new List<int>();

		// Loops until count distinct values are drawn, so count must not exceed to - from.
		do
		{
			int val = UnityEngine.Random.Range(from, to);
			bool isNew = true;

			foreach(int itm in list)
			{
				if(itm == val)
				{
					isNew = false;
					break;
				}
			}

			if(isNew)
				list.Add(val);

		}while(list.Count < count);

		return list;

	}

	/// <summary>
	/// Walks the base-type chain only, so it returns true for the type itself or any ancestor.
	/// </summary>
	public static bool IsObjectHasType(Type _typeObj, Type _typeFind)
	{
		do
		{
			if (object.ReferenceEquals(_typeObj, _typeFind))
			{
				return true;
			}
			_typeObj = _typeObj.BaseType;
		}
		while (_typeObj != null);
		return false;
	}
	
	public static int GetSign()
	{
		return UnityEngine.Random.Range(0, 100) <= 50   ? 1 : -1;
	}

}
