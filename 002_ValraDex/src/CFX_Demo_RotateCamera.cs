using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
	
	//Movement speed of camera
	public float speed = 30;
	public Transform rotationCenter;
	/// <summary>
	/// This flag is static, so it pauses every instance at once.
	/// </summary>
	public static bool rotating = true;
	
	//Update is called once per frame
 	void Update ()
	{
		if (rotating)
			transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
	
}
