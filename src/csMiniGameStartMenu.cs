/*
 * Runs the full-screen start menu. OnStartGame raises evStartGame and then closes the menu.
 * IsTutorial must be set before Start, because only then does the menu spawn a tutorial box.
 * Advancing that box starts the game. In tutorial mode the Home and Help buttons do nothing.
 * Outside it, Home asks for confirmation before leaving for the home scene.
 */
using UnityEngine;

public class csMiniGameStartMenu : csFullSCComponentBase {
	
	public delegate void StartGame();
	public event StartGame evStartGame;
	
	bool _isTutorial	= false;
	
	public bool IsTutorial {
		get {
			return _isTutorial;
		} set {
			_isTutorial = value;
		}
	}
	
	public static GameObject getObjectFromPrefab(GameObject parent) {
		string path = C.getPrefabPath() + "MiniGame/MiniGameStartMenu";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		
		if (obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent		= parent.transform;
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		csAssistFunc.LocalTransformSetZ(obj.transform, -100.0f);
		
		return obj;
	}
	
	protected override void Awake() {
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		
		if(_isTutorial) {
			// The tutorial step index passed to the handler is ignored, because any advance from
			// this box starts the game.
			csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000035").evNextProc += delegate(string currentTutoIdx) {
				OnStartGame();
			};
		}
	}
	
	void OnDestroy() {
	}
	
	void OnHome() {
		if(_isTutorial)
			return;
		
		csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("MG00021"),
			new csPopup.PopupActionYes(evGoHome), null);
	}
	
	void OnStartGame() {
		Debug.Log("START GAME");
		
		if(evStartGame != null) {
			evStartGame();
		}
		
		OnBack();
	}
	
	void OnHelp() {
		if(_isTutorial)
			return;
	
		Debug.Log("HELP GAME");
	}
	
	void evGoHome(string key) {
		GM.MoveSceneHome();
	}
}
