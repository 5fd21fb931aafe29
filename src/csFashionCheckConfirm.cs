/*
 * A confirmation popup with OK and close. It sits at z -350, in front of the -300 popups. OnOk
 * only raises evActionOk and leaves closing to the subscriber, while OnClose closes the popup and
 * then raises evActionClose.
 */
using UnityEngine;

public class csFashionCheckConfirm : csPopupComponentBase {

	public delegate void PopupActionOk();
	public event PopupActionOk evActionOk;
	
	public delegate void PopupActionClose();
	public event PopupActionClose evActionClose;
	
	public static GameObject getObjectFromPrefab( GameObject parent){
		string path = C.getPrefabPath() + "FashionCheck/FashionCheckConfirm";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if(obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3 (0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ (obj.transform, -350);
		return obj;
	}
	
	protected override void Awake() {
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}


	void OnOk()
	{
		evActionOk();
	}	

	void OnClose(){
		OnBack ();
		evActionClose ();
	}

}
