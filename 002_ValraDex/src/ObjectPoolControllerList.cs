/*
 * Keeps one list of parked instances per prefab in prefabObjectList, indexed by the prefab's
 * position. getObject picks a list, either at random or by index. It reuses that list's oldest
 * instance or instantiates the prefab and stores the pool and index on the new instance, then
 * activates it. addObject deactivates an instance and parks it in the list for the given index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolControllerList : MonoBehaviour {
  public List<ObjectPoolItemList> prefabObjectList;

  private List<ObjectPoolItemList>[] list_ObjectArray;

	/// <summary>
	/// Built on first access and sized by prefabObjectList.Count at that moment, so prefabs added
	/// to the list afterwards have no pool.
	/// </summary>
	public List<ObjectPoolItemList>[] List_ObjectArray {
		get {
      if(list_ObjectArray == null){
        list_ObjectArray = new List<ObjectPoolItemList>[prefabObjectList.Count];
        for(int i = 0; i < prefabObjectList.Count; i++){
          list_ObjectArray[i] = new List<ObjectPoolItemList>();
        }
      }
      return list_ObjectArray;
    }
	}

  public ObjectPoolItemList getObject() {
    // The integer Random.Range excludes its upper bound, so with 3 prefabs the index is 0, 1 or 2.
    // With no prefabs it returns 0, and indexing the empty array throws.
    return getObject(Random.Range(0,prefabObjectList.Count));
  }

  public ObjectPoolItemList getObject (int objectId) {
    ObjectPoolItemList item = null;
    if(List_ObjectArray[objectId].Count > 0){
      item = getExistObject(objectId);
    }else{
      item = getNewObject(objectId);
    }
    item.gameObject.SetActive(true);
    return item;
  }
  
  protected virtual ObjectPoolItemList getExistObject(int objectId) {
    ObjectPoolItemList item = List_ObjectArray[objectId][0];
    List_ObjectArray[objectId].RemoveAt(0);
    return item;
  }
  
  protected virtual ObjectPoolItemList getNewObject(int objectId) {
    ObjectPoolItemList item = Instantiate(prefabObjectList[objectId]);
    item.ObjectPool = this;
    item.ObjectPrefabId = objectId;
    return item;
  }

  /// <summary>
  /// objectId alone decides which list the item joins; passing item.ObjectPrefabId keeps it with
  /// its own prefab.
  /// </summary>
  public virtual void addObject(ObjectPoolItemList item, int objectId){
    item.gameObject.SetActive(false);
    List_ObjectArray[objectId].Add(item);
  }
}
