/*
 * Returns itself to the object pool whenever it is disabled.
 */
using UnityEngine;

public class LANVODOR_ExplosionController : ObjectPoolItemList
{

	public float startScale = 200;
	
	void OnDisable()
	{
		ObjectPool.addObject(this, ObjectPrefabId);
	}
}
