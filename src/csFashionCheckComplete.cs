/*
 * A result popup for a fashion check. It shows the result message and the thrill gained, and
 * animates a progress slider from the previous thrill to the new one. Init must run before Start.
 * Init also sets the slider to the starting value, so there is no jump before the tween begins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csFashionCheckComplete : csPopupComponentBase {

	private FashionCheckInfo _fi;
	
	[SerializeField] UISlider progress;
	[SerializeField] private UILabel labelMessage;
	[SerializeField] csNumber number;

	public delegate void OnClick ();
	public event OnClick evActionOk;
	public event OnClick evActionClose;
	
	
	public static GameObject getObjectFromPrefab( GameObject parent){
		string path = C.getPrefabPath() + "FashionCheck/FashionCheckComplete";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if(obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3 (0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ (obj.transform, -300);
		return obj;
	}

	protected override void Awake() {
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
		labelMessage.text = _fi.ResultMessage;
		number.Num = _fi.AddThrill;
		
		StartCoroutine(StartAnimation ());
	}

	void OnDestroy() {
	}

	IEnumerator StartAnimation()
	{
		yield return new WaitForSeconds (0.5f);
		// Both values are divided by 140. For example, PrevThrill 70 and Thrill 105 tween from 0.5
		// to 0.75 over half a second, and each step calls UpdateProgress by name.
		iTweenManager.PlayWithHashTable(_fi.PrevThrill/140.0f, _fi.Thrill/140.0f, 0.5f, "UpdateProgress", "linear", gameObject);
	}
	
	void UpdateProgress(float v) {
		progress.sliderValue = v;
	}

	public void Init(FashionCheckInfo fi)
	{
		_fi = fi;
		
		float prevAmount = _fi.PrevThrill / 140.0f;
		if (progress != null)
		{
			progress.sliderValue = prevAmount;
		}
	}
	
	/// <summary>
	/// Closes first, then raises evActionOk. Callers subscribe to both events before the buttons
	/// can be used.
	/// </summary>
	void OnOk(){
		OnBack ();
		evActionOk ();
	}
	
	void OnClose(){
		OnBack ();
		evActionClose ();
	}

}
