/*
 * Popup for picking a charge amount. getObjectFromPrefab places the prefab under a parent at 0.1
 * scale and z -550, and OnCharge closes the popup, then raises evSelected with the parsed amount.
 */
using UnityEngine;

public class csSelectCharge : csPopupComponentBase {

	public delegate void Selected (int param);

	public event Selected evSelected;
	
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string res = C.getPrefabPath() + "Common/SelectCharge";
		GameObject obj = Instantiate (Resources.Load (res), new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject; 
		
		if (obj == null) 
		{
			Debug.Log ("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
		
		csAssistFunc.LocalTransformSetZ (obj.transform, -550f);
		
		return obj;
	}

	private void OnCharge(string arg) {
		OnBack ();

		int amount = csAssistFunc.getIntParser(arg);

		evSelected(amount);
	}
}
