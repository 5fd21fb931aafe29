/*
 * Popup offering two choices, tips or the tutorial. Each handler calls OnBack and then creates the
 * chosen popup under this object's parent, so the new popup takes the same place in the hierarchy.
 */
using UnityEngine;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csSelectHelp : csPopupComponentBase { 

	public static GameObject	getObjectFromPrefab( GameObject parent )
	{
		GameObject item						= Instantiate( Resources.Load( C.getPrefabPath() + "Help/SelectHelp" ),
														   new Vector3(0,0,0),
														   Quaternion.identity )
														   as GameObject;
		if( item == null ) {
			Debug.Log( "ERROR !!!! createInstance !!!!!!!!! item is null" );
		}
		item.transform.parent					= parent.transform ;
		item.transform.localScale				= new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -550);

		return item;
	}
	
	void OnTip()
	{
		OnBack();
		csTipAll.getObjectFromPrefab( gameObject.transform.parent.gameObject );
	}
	
	void OnHelp()
	{
		OnBack();
		csTutorialAll.getObjectFromPrefab( gameObject.transform.parent.gameObject );
	}

}
