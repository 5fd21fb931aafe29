/*
 * Base for scene scripts. Awake finds the object tagged "GameManager" or creates one from the
 * Util/GameManager prefab. Start finds the main panel and may open the coin popup, and OnBack
 * returns to the previous scene through the manager.
 */
using System.Runtime.CompilerServices;
using UnityEngine;


public class csSceneBase : MonoBehaviour {
	
	[HideInInspector] public GameObject Popup;
	[HideInInspector] private csGameManager _gm;
	[HideInInspector] private GameObject _mainpanel;

    csGameManager.SceneState _PrevState;

	public csGameManager GM { get { return _gm; } }
	public GameObject MAINPANEL { get { return _mainpanel; } }
	

    /// <summary>
    /// Both accessors log a message on every use.
    /// </summary>
    protected csGameManager.SceneState PrevState { 
        get {
            Debug.Log("DONT USE THIS INSTANCE !!!");
            return _PrevState; } 
        set {
            Debug.Log("NO NEED THIS INSTANCE !!!");
            _PrevState = value; 
        } }
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected virtual void Awake() {
		if( csPopup.isQuitPop ) {
			csPopup.isQuitPop = false;
		}
		var gmGo = GameObject.FindGameObjectWithTag("GameManager");
		if( gmGo == null ) {
			// With no manager and C.IsStartCurrentScene false, control moves to the
			// manager-creating scene and _gm stays null.
			if( C.IsStartCurrentScene ) {
				GameObject curObj = Instantiate(Resources.Load(C.getPrefabPath()+"Util/GameManager"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				_gm = curObj.GetComponent<csGameManager>();
			} else {
				csGameManager.MoveToGameManagerCreateScene();
				return;
			}
		} else {
			_gm = gmGo.GetComponent<csGameManager>();
		}
	}

	protected virtual void Start() {
		
		if (_mainpanel == null) {
			_mainpanel = GameObject.FindGameObjectWithTag("MainPanel");
		}
		
		// 무료 골드 팝업 띄우는 조건 체크
		if(_gm != null && _gm.GameInfo.bOpenSaleCoin) {
			_gm.BuyCoin(string.Empty);
		}
	}
	
	protected virtual void Update() {
		
	}
	
	/// <summary>
	/// Raises the back event.
	/// </summary>
	protected virtual void OnBack() {
		GM.MovePrevScene();
	}
}
