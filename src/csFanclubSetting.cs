/*
 * A popup for changing a fan club's join and activity options, or for deleting the club. Init must
 * run before Start, because Start reads the stored flags to pick the visible button and to
 * pre-select one button in each toggle pair. OnOK turns the selected buttons back into
 * csFanclubCreateNSearch values and sends them as "1"/"2" codes. On a successful reply,
 * receiveData either closes the popup and passes the same codes to the main screen, or, after a
 * delete, refreshes the club and removes the main screen.
 */
using UnityEngine;

public class csFanclubSetting : csPopupComponentBase {
	/// <summary>
	/// Indexes into _btnAcceptTypes. Max gives the array length. The stored value itself uses
	/// csFanclubCreateNSearch.BtnAcceptType.
	/// </summary>
	public enum BtnAcceptType{
		Auto = 0,
		Manual,
		Max
	}
	
	/// <summary>
	/// Indexes into _btnActivityTypes, with Max as the array length, the same way as BtnAcceptType.
	/// </summary>
	public enum BtnActivityType{
		Activity = 0,
		Slowly,
		Max,
	}

	[SerializeField] private GameObject _objAloneBtn;
	[SerializeField] private GameObject _objOKBtn;
	
	/// <summary>
	/// The handlers below address these arrays as 0 and 1 directly, so slot 0 is Auto/Activity and
	/// slot 1 is Manual/Slowly.
	/// </summary>
	[SerializeField] private csHighlightButton[] _btnAcceptTypes = new csHighlightButton[ (int)BtnAcceptType.Max];
	[SerializeField] private csHighlightButton[] _btnActivityTypes = new csHighlightButton[ (int)BtnActivityType.Max];

	private csFanclubInfo _info;
	private csFanClub _fanclub;
	private csFanclubMain _fanclubMain;

	/// <summary>
	/// Chooses in Start which single button is shown: the "alone" button or the OK button.
	/// </summary>
	private bool _isMemberAlone;
	
	private csFanclubCreateNSearch.BtnAcceptType _acceptType;
	private csFanclubCreateNSearch.BtnActivityType _activityType;
	
	

	/// <summary>
	/// Loads the popup prefab and parents it under parent, at 0.1 scale and local z -300.
	/// </summary>
	public static GameObject getObjectFromPrefab( GameObject parent){
		string path = C.getPrefabPath() + "FanClub/FanclubSetting";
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
		// The two SetActive calls use opposite flags, so exactly one of the two buttons is
		// visible.
		_objAloneBtn.SetActive (_isMemberAlone);
		_objOKBtn.SetActive(!_isMemberAlone);
		
		// Each button is lit only when it matches the value passed to Init, which pre-selects the
		// current setting.
		_btnAcceptTypes[(int)BtnAcceptType.Auto].setSelected(_acceptType == csFanclubCreateNSearch.BtnAcceptType.Auto);						
		_btnAcceptTypes[(int)BtnAcceptType.Manual].setSelected(_acceptType == csFanclubCreateNSearch.BtnAcceptType.Manual);
		
		_btnActivityTypes[(int)BtnActivityType.Activity].setSelected(_activityType == csFanclubCreateNSearch.BtnActivityType.Activity);						
		_btnActivityTypes[(int)BtnActivityType.Slowly].setSelected(_activityType == csFanclubCreateNSearch.BtnActivityType.Slowly);
	}
	
	/// <summary>
	/// Stores everything Start and the network reply need, so it must be called right after the
	/// prefab is created.
	/// </summary>
	public void Init( csFanclubInfo info, csFanclubCreateNSearch.BtnAcceptType acceptType, csFanclubCreateNSearch.BtnActivityType activityType, csFanClub fanclub, csFanclubMain fanclubMain, bool isMemberAlone ){
		_info			= info;
		_acceptType		= acceptType;
		_activityType	= activityType;
		_fanclub		= fanclub;
		_fanclubMain	= fanclubMain;
		_isMemberAlone	= isMemberAlone;
	}
	
	void OnDestroy() {
	}
	
	/// <summary>
	/// Radio behaviour: a press acts only when the button is not already lit, then lights it and
	/// clears its partner. Pressing the lit button again leaves it lit.
	/// </summary>
	void OnAuto(){
		if( _btnAcceptTypes[0].IsSelected == false ){
			_btnAcceptTypes[0].setSelected(true);
			_btnAcceptTypes[1].setSelected(false);
		}
	}
	
	void OnManual(){
		if( _btnAcceptTypes[1].IsSelected == false ){
			_btnAcceptTypes[1].setSelected(true);
			_btnAcceptTypes[0].setSelected(false);
		}
	}
	
	void OnActivity(){
		if( _btnActivityTypes[0].IsSelected == false ){
			_btnActivityTypes[0].setSelected(true);
			_btnActivityTypes[1].setSelected(false);
		}
	}
	
	void OnSlowly(){
		if( _btnActivityTypes[1].IsSelected == false ){
			_btnActivityTypes[1].setSelected(true);
			_btnActivityTypes[0].setSelected(false);
		}
	}
	
	/// <summary>
	/// Only slot 0 is checked, so any state without slot 0 lit is read as Manual or Slowly.
	/// </summary>
	void OnOK(){
		if( _btnAcceptTypes[0].IsSelected ){
			_acceptType = csFanclubCreateNSearch.BtnAcceptType.Auto;
		}
		else{
			_acceptType = csFanclubCreateNSearch.BtnAcceptType.Manual;
		}
		if( _btnActivityTypes[0].IsSelected ){
			_activityType = csFanclubCreateNSearch.BtnActivityType.Activity;
		}
		else{
			_activityType = csFanclubCreateNSearch.BtnActivityType.Slowly;
		}
		
		// The fields are updated before sending so receiveData can forward the chosen values once
		// the server accepts them.
		sendSetOption(_info.ClubId, _acceptType, _activityType);
	}
	
	void OnClubDestroy(){
		// The delete request goes out only from the yes callback; the no callback is null, so
		// declining does nothing.
		csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("FA000084"), evDestroyYes, null);
	}
	
	private void evDestroyYes(string key)
	{
		sendDestroyClub(_info.ClubId);
	}
	
	public void sendSetOption(string clubId, csFanclubCreateNSearch.BtnAcceptType acceptType, csFanclubCreateNSearch.BtnActivityType activityType) {
		// Flat key/value list. For example, Auto with Slowly sends join_type "1" and club_type
		// "2".
		string[] param = new string[]{ "club_id", clubId,
			"join_type", (acceptType == csFanclubCreateNSearch.BtnAcceptType.Auto ? "1" : "2" ),
			"club_type", (activityType == csFanclubCreateNSearch.BtnActivityType.Activity ? "1" : "2" ) };
		
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.FanClubSetOption, this.gameObject, receiveData);
	}
	
	public void sendDestroyClub(string clubId) {
		string[] param = new string[]{ "club_id", clubId };
		
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.FanClubDestroyClub, this.gameObject, receiveData);
	}
	
	/// <summary>
	/// Returns false only for an empty response. A failed result check still returns true, but
	/// changes nothing and leaves the popup open.
	/// </summary>
	bool receiveData (csNetManager.Url_Type type, string jsonStr)
	{
		// 데이터 유무 확인
		if( System.String.IsNullOrEmpty( jsonStr ) ){
			return false;
		}				
		
		// Decode JsonString
		JSONObject jso = new JSONObject (jsonStr);		
		
		// 결과 체크
		if(jsoUtil.jsoResultCheck(jso)){
			switch (type){			
			case csNetManager.Url_Type.FanClubSetOption:
				OnBack ();
				// Closes the popup, then gives the main screen the same "1"/"2" codes that
				// sendSetOption sent.
				_fanclubMain.setSettingType(_acceptType == csFanclubCreateNSearch.BtnAcceptType.Auto ? "1" : "2", _activityType == csFanclubCreateNSearch.BtnActivityType.Activity ? "1" : "2");
				break;
				
			case csNetManager.Url_Type.FanClubDestroyClub:
				// Asks the club to reload, destroys the club main screen, then closes this popup.
				_fanclub.sendGetEvent();
				Destroy(_fanclubMain.gameObject);
				OnBack ();
				break;
			}
		}
		
		return true;
	}	
}
