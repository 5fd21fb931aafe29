/*
 * Builds test objects from a prefab under the path from C.getPrefabPath() and attaches each one
 * beneath a given parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csMoveToTargetGenarater : MonoBehaviour {
	
	public GameObject moveTarget;
	
	List<GameObject> list = new List<GameObject>();
	
	// Use this for initialization
	void Start () {
		
	}
	
	IEnumerator test()
	{
		yield return new WaitForSeconds(0.2f);
	}
	
	// Update is called once per frame
	void Update () {
		

	}
	
	
	GameObject getItem(GameObject transformTarget)
	{
		// The object is created at the origin and then reparented. It is shrunk to 0.3 scale and
		// parked 500 units left of its new parent in local space.
		string strPath = C.getPrefabPath() + "Test/Obj";
		
		GameObject item = Instantiate(Resources.Load(strPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		
		
		if(item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		item.transform.parent = transformTarget.transform;
		
		item.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		
		item.transform.localPosition = new Vector3(-500, 0, 0);
		
		return item;
	}
}
