/*
 * Component holding the ObjectPoolControllerList that created it and its prefab's index there,
 * both set in getNewObject, so it can be returned to the matching list.
 */
using UnityEngine;

public class ObjectPoolItemList : MonoBehaviour {
  private ObjectPoolControllerList objectPool;
  private int objectPrefabId;

  public int ObjectPrefabId {
    get {return objectPrefabId;}
    set {objectPrefabId = value;}
  }
  public ObjectPoolControllerList ObjectPool {
    get {return objectPool;}
    set {objectPool = value;}
  }
}
