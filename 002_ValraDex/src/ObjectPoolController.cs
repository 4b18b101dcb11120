using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of one prefab: returned objects are deactivated and queued, then reused before new ones are
/// instantiated.
/// </summary>
public class ObjectPoolController : MonoBehaviour {
  public ObjectPoolItem prefabObject;

  private List<ObjectPoolItem> list_Object = new List<ObjectPoolItem>();

  protected virtual ObjectPoolItem getExistObject() {
    ObjectPoolItem cO = list_Object[0];
    list_Object.RemoveAt(0);
    return cO;
  }
  
  protected virtual ObjectPoolItem getNewObject() {
    ObjectPoolItem cO = Instantiate(prefabObject);
    cO.ObjectPool = this;
    return cO;
  }

  /// <summary>
  /// Reused or new, the object is always activated before it is handed out.
  /// </summary>
  public ObjectPoolItem getObject () {
    ObjectPoolItem cO = null;
    if(list_Object.Count > 0){
      cO = getExistObject();
    }else{
      cO = getNewObject();
    }
    cO.gameObject.SetActive(true);
    return cO;
  }

  /// <summary>
  /// The caller must return the object here instead of destroying it for it to be reused.
  /// </summary>
  public virtual void addObject(ObjectPoolItem obj){
    obj.gameObject.SetActive(false);
    list_Object.Add(obj);
  }
}
