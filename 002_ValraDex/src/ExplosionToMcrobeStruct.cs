/*
 * Serializable pairing of a named microbe prefab with its list of explosion controllers.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class ExplosionToMcrobeStruct
{
	public string name;
	public GameObject prefabMicrobe;
	public List<LANVODOR_ExplosionController> list_Explosion;
}
