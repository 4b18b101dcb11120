/*
 * Gives the object a random local rotation in Start, then moves it every frame along axis in its
 * own space at speed.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	public bool gravity = false;
	private Vector3 dir;
	
	//Movement speed of particles
	public float speed = 30;
	
	void Start()
	{
		dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
		// Scaling by rotation keeps the random angle only on its nonzero axes, so the default
		// forward keeps just a random roll about z.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}
	
	//Update is called once per frame
 	void Update ()
	{
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
	
}
