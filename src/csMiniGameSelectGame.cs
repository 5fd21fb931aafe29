/*
 * Runs the popup where the player picks the quiz or the tea-time game. The caller must call Init
 * before Start, because Start puts the needed HP into the text and fills the HP bar. The quiz and
 * tea-time buttons only raise their events and leave closing to the listener. The close button
 * raises evClose and then closes the popup itself.
 */
using UnityEngine;

public class csMiniGameSelectGame : csPopupComponentBase {
	
	public delegate void OnClickButton();
	public event OnClickButton evSelectQuiz;
	public event OnClickButton evSelectTeaTime;
	public event OnClickButton evClose;
	
	[SerializeField] private UILabel	_labelText;
	[SerializeField] private UISlider	_sliderHP;
	
	private MiniGameStoryInfo _info;
	
	public static GameObject getObjectFromPrefab(GameObject parent) {
		string path = C.getPrefabPath() + "MiniGame/MiniGameSelectGame";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		
		if (obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent		= parent.transform;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		
		csAssistFunc.LocalTransformSetZ(obj.transform, -150.0f);
		
		return obj;
	}
	
	protected override void Awake() {
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		
		// Both UI references are optional, so each one is null-checked before use.
		if(_labelText != null) {
			_labelText.text = csGameManager.GetString("MG00017").Replace("@d", _info.NeedHp.ToString());
		}
		
		SetHP();
	}
	
	public void Init(MiniGameStoryInfo info) {
		_info = info;
	}
	
	public void SetHP() {
		if(_sliderHP != null) {
			// HP is shown against a maximum of 100: HP 35 gives 0.35.
			_sliderHP.sliderValue = GM.GameInfo.UserInfo.HP / 100.0f;
		}
	}
	
	void OnQuiz() {
		if(evSelectQuiz != null) {
			evSelectQuiz();
		}
	}
	
	void OnTeaTime() {
		if(evSelectTeaTime != null) {
			evSelectTeaTime();
		}
	}
	
	void OnClose() {
		if(evClose != null) {
			evClose();
		}
		
		OnBack();
	}
}
