/*
 * Holds one list entry's size, which the scroll code sets and reads for layout. Its optional child
 * object is reparented under the item at the item's origin, and the editor gizmo outlines that
 * size.
 */
using UnityEngine;

public class UIScrollItem : MonoBehaviour {
	
	private Vector2 itemSize;
	private GameObject childObj;
	private MonoBehaviour childComponent;
	
	public MonoBehaviour ChildComponent{get{return childComponent;} set{childComponent = value;}}
	public GameObject ChildObj{
		get{return childObj;}
		set{childObj = value;
			childObj.transform.parent = transform;
			childObj.transform.localPosition = Vector3.zero;
			}
		}
		
	public Vector2 ItemSize{get{return itemSize;}set{itemSize = value;}}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireCube(new Vector3(transform.position.x, transform.position.y, 0), new Vector3(itemSize.x, itemSize.y, 10));
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
