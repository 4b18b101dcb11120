/*
 * Component that remembers the ObjectPoolController that created it, set in getNewObject.
 */
using UnityEngine;

public class ObjectPoolItem : MonoBehaviour {
  private ObjectPoolController objectPool;

  public ObjectPoolController ObjectPool {
    get {return objectPool;}
    set {objectPool = value;}
  }
}
