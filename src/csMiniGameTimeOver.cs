/*
 * Shows the time-over screen and plays its tween on Start. Clicks are ignored until setSkipOn sets
 * the flag, and the code shown here never calls it. After that a click closes the screen and
 * raises evNextView.
 */
using UnityEngine;

public class csMiniGameTimeOver : csFullSCComponentBase {
	
	public delegate void NextView();
	public event NextView evNextView;
	
	[SerializeField] private iTweenEvent	_twEvent;
	
	private bool							_isSkipOn	= false;
	
	public static GameObject getObjectFromPrefab(GameObject parent) {
		string path = C.getPrefabPath() + "MiniGame/MiniGameTimeOver";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		
		if (obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent		= parent.transform;
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		csAssistFunc.LocalTransformSetZ(obj.transform, -300.0f);
		
		return obj;
	}
	
	protected override void Awake() {
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		
		_twEvent.Play();
	}
	
	void OnDestroy() {
	}
	
	void setSkipOn() {
		_isSkipOn = true;
	}
		
	void OnClick() {
		if(_isSkipOn) {
			// The screen closes before listeners are told, so the next view opens with this one
			// already dismissed.
			OnBack();
			
			if(evNextView != null) {
				evNextView();
			}
		}
	}
	
	void evGoHome(string key) {
		GM.MoveSceneHome();
	}
}
