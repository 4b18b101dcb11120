/*
 * Moves the object every frame, in its own space, along a direction fixed in Start. When gravity
 * is set, Physics.gravity is added as a constant drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	//Movement speed of particles
	public float speed = 30;
	public bool gravity = false;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	private Vector3 dir;
	
	void Start()
	{
		dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f)).normalized;
		// The scale is per component, so a zero in axis removes that component of the direction.
		dir.Scale(axis);
		dir += baseDir;
	}
	
	//Update is called once per frame
 	void Update ()
	{
		transform.Translate(dir * speed * Time.deltaTime);
		if (gravity)
			transform.Translate(Physics.gravity*Time.deltaTime);
	}
	
}
