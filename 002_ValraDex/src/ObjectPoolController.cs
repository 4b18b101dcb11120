/*
 * Recycles instances of a single prefab. getObject reuses a parked instance, or instantiates a new
 * one that records this pool, and activates it. addObject deactivates an instance and parks it for
 * reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolController : MonoBehaviour {
  public ObjectPoolItem prefabObject;

  private List<ObjectPoolItem> list_Object = new List<ObjectPoolItem>();

  protected virtual ObjectPoolItem getExistObject() {
    // Taking from the front reuses instances in the order they were returned.
    ObjectPoolItem item = list_Object[0];
    list_Object.RemoveAt(0);
    return item;
  }
  
  protected virtual ObjectPoolItem getNewObject() {
    ObjectPoolItem item = Instantiate(prefabObject);
    item.ObjectPool = this;
    return item;
  }

  public ObjectPoolItem getObject () {
    ObjectPoolItem item = null;
    if(list_Object.Count > 0){
      item = getExistObject();
    }else{
      item = getNewObject();
    }
    item.gameObject.SetActive(true);
    return item;
  }

  public virtual void addObject(ObjectPoolItem item){
    item.gameObject.SetActive(false);
    list_Object.Add(item);
  }
}
