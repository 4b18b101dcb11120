/*
 * Snaps the curtain's x to the screen edge on its side; an x of 0 goes to the right.
 */
using UnityEngine;

public class Suits_Curtain : MonoBehaviour
{
	void Start () {
        Vector3 pos = transform.position;
        pos.x = Mathf.Sign(transform.position.x) * UsefulFeatures.CameraSize.x / 2f;
        transform.position = pos;
	}
	
	void Update () {

	}
}
