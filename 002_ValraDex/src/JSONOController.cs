/*
 * Finds a value in a JSONObject tree by key, walking the tree depth-first through recursion and
 * static state shared by every call. The public overloads build a list of keys, each typed OBJECT.
 * accessData removes the first list entry when it meets an object member with that key. Once the
 * list is empty, the next node visited is returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JSONOControllerStruct
{
	public JSONObject.Type	type;
	public string			key;

	public JSONOControllerStruct(JSONObject.Type _type, string _key)
	{
		type	= _type;
		key		= _key;
	}
}

public class JSONOController : MonoBehaviour 
{
	protected static JSONObject retval;
	
	protected static List<JSONOControllerStruct> findList;

	public static JSONObject GetObject(JSONObject _obj, string[] keyArr) 
	{

		findList = new List<JSONOControllerStruct>();
		for (int i = 0; i < keyArr.Length; i++) 
		{
			findList.Add(new JSONOControllerStruct(JSONObject.Type.OBJECT, keyArr[i]));
		}
		
		return GetObject(_obj, findList);
	}
	
	public static JSONObject GetObject(JSONObject _obj, string _key) 
	{

		findList = new List<JSONOControllerStruct>();
		findList.Add(new JSONOControllerStruct(JSONObject.Type.OBJECT, _key));
	   
	   return GetObject(_obj, findList);
	}
	
	private static JSONObject GetObject(JSONObject _obj, List<JSONOControllerStruct> _findList)
	{
		findList = _findList;
	
		retval = null;
		
		accessData(_obj);
		
		return retval;
		
	}
	
	private static void accessData (JSONObject node) 
	{
		// After a result is found, every pending recursive call returns at once.
		if (retval != null) 
			return;

		if(findList.Count == 0 && retval == null)
		{
			retval = node;
			return;
		}

		switch (node.type) {
			case JSONObject.Type.OBJECT:
				for (int i = 0; i < node.list.Count; i++) 
				{
					if (retval != null) 
						return;
						
					string key = node.keys[i];
								
					// Example: looking up "url" in {"url":"a","data":"b"} matches the first member
					// and empties the list, and the recursive call on "a" returns that node.
					// Members before a match are still descended into.
					if(findList.Count > 0 && node.type == findList[0].type && key == findList[0].key)
					{
						findList.RemoveAt(0);
					}
					
					accessData(node.list[i]);					
				}
				break;
			case JSONObject.Type.ARRAY:
				foreach (JSONObject child in node.list) {
					accessData(child);
				}
				break;
			case JSONObject.Type.STRING:
				
				break;
			case JSONObject.Type.NUMBER:
				
				break;
			case JSONObject.Type.BOOL:
				
				break;
			case JSONObject.Type.NULL:
				
				break;
			
		
		}
	}
}
