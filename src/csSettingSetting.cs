/*
 * Settings screen that mirrors stored options into sliders and toggles and writes user changes
 * back. The sound sliders and the vibration toggle save locally through GM. The push, profile and
 * message toggles go to the server: each send keeps the requested value in a _req field, and
 * receivData copies it into both the toggle and user info once the reply passes the result check.
 * Withdrawal and logout ask for confirmation, sign out, then clear user data and return to login;
 * withdrawal also deletes the member on the server and wipes PlayerPrefs.
 */
using UnityEngine;

public class csSettingSetting : csFullSCComponentBase {

	private enum PushType
	{
		On      =	0,
		Off		=	1
	}

	#region SerializeField
	[SerializeField] private UILabel			_labelName;
	[SerializeField] private UILabel			_labelVersion;
	[SerializeField] private UILabel			_labelUserId;
	[SerializeField] private csUISliderButton	_sbPush;
	[SerializeField] private csUISliderButton	_sbVib;
	[SerializeField] private csUISliderButton	_sbMessage;
	[SerializeField] private csUISliderButton	_sbProfile;
	[SerializeField] private UISlider			_sliderBGM; 
	[SerializeField] private UISlider			_sliderSE; 
	[SerializeField] private UISlider			_sliderVoice;
	#endregion

	/// <summary>
	/// Popup keys passed to csPopup and compared in evPopupYes and evPopupOK to tell which
	/// confirmation was answered.
	/// </summary>
	private const string kPOPUP_DESTROY		= "D";
	private const string kPOPUP_LOGOUT 		= "O";
	private const string kPOPUP_DESTROY_COMP= "C";

	// Last requested values for the server-side toggles.
	private bool _reqPush;
	private bool _reqProfile;
	private bool _reqMessage;

	/// <summary>
	/// Instantiates the Setting prefab from the prefab path, parents it under parent at unit scale
	/// and sets its local Z to -100.
	/// </summary>
	public	static GameObject getObjectFromPrefab(GameObject parent){
		string kPrefabPath = C.getPrefabPath()+"Setting/Setting";	

		GameObject  pfItem 		= 	Instantiate(Resources.Load( kPrefabPath ), 
		                                        new Vector3(0f,0f,0f), 
		                                        Quaternion.identity) as GameObject;
		if(pfItem == null){
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		pfItem.transform.parent 	= parent.transform;
		pfItem.transform.localScale = new Vector3(1f,1f,1f);

		csAssistFunc.LocalTransformSetZ(pfItem.transform, -100f);
		return pfItem;
	}

	#region Life Cycle
	/// <summary>
	/// Seeds the three volume sliders from GM.GameInfo after base.Awake; the toggles and labels are
	/// set later, in Start.
	/// </summary>
	protected override void Awake() 
	{
		base.Awake();

		// 사운드 설정 초기화
		_sliderBGM.sliderValue 		= GM.GameInfo.Bgm;
		_sliderSE.sliderValue 		= GM.GameInfo.Se;
		_sliderVoice.sliderValue 	= GM.GameInfo.Voice;
	}

	protected override void Start() 
	{
		base.Start();
		
		// 텍스트 초기화.
		setLabels();
		
		// 버튼 초기화.
		_sbVib.IsOn 		= GM.GameInfo.Vibe;
		
		// The push, profile and message toggles show the user info values, which receivData
		// updates after each confirmed change.
		_sbPush.IsOn 		= GM.GameInfo.UserInfo.OnPush;
		_sbProfile.IsOn 	= GM.GameInfo.UserInfo.OnProfile;
		_sbMessage.IsOn 	= GM.GameInfo.UserInfo.OnKatokMessage;
	}

	void OnDestroy()
	{
	}
	#endregion

	#region Functions
	// 텍스트 초기화.
	private void setLabels(){

		// With C.IsShowMyDebugLog set, C.kTEST_BUILD_VERSION is appended after a space; otherwise
		// the label shows only v plus the app version.
		if(C.IsShowMyDebugLog)
			_labelVersion.text 	= "v" + Extras.GetAppVersion() + " " + C.kTEST_BUILD_VERSION;
		else
			_labelVersion.text 	= "v" + Extras.GetAppVersion();
		_labelUserId.text 	= GM.GameInfo.UserInfo.UserID;
		_labelName.text 	= GM.GameInfo.UserInfo.FirstName;
	}
	#endregion
	
	#region On Event
	// 푸시 설정 변경.
	private void OnChangePush(bool v){

		MyDebug.Log("OnChangePush : " + v);
		// Only sends the request; the stored flag changes when receivData handles MemberSetPush.
		sendSetPush(v);
		
	}
	
	// 바이브 설정 변경.
	private void OnChangeVib(bool v){
		
		MyDebug.Log("OnChangeVib : " + v);
		// Vibration is saved locally together with the current PlaySpeed, with no server request.
		GM.SaveStorySettingData(v, GM.GameInfo.PlaySpeed);
		
	}
	
	// 프로필 설정 변경.
	private void OnChangeProfile(bool v){


		MyDebug.Log("OnChangeProfile : " + v);
		sendSetProfile(v);
	}
	
	// 카톡 메세지 수신 설정 변경.
	void OnChangeMessage(bool v){


		// Turning messages on while Kakao reports them blocked shows a notice and forces the
		// toggle and the stored flag back to off without sending anything; every other change is
		// sent.
		if( KakaoLocalUser.Instance.messageBlocked == true && v == true )
		{
			csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("SE00024"), delegate(string key){
				GM.GameInfo.UserInfo.OnKatokMessage	= false;
				_sbMessage.IsOn = false;
			});
		}
		else
		{
			MyDebug.Log("OnChangeMessage : " + v);
			sendSetKatokMessage(v);
		}
	}
	
	// 이름 변경.
	private void OnChangeName(){
		
		csLoginCreateName pop = csLoginCreateName.getObjectFromPrefab(gameObject).GetComponent<csLoginCreateName>();
		pop.InitWithName(_labelName.text);
		// setLabels is subscribed to the popup's close event so the name label is reread from user
		// info after editing.
		pop.evClosePop += setLabels;
		
	}
	
	// 배경음 값 변경.
	private void OnBGMValue(float val){
		MyDebug.Log("val : " + val);
		// fix : BGM Slider가 바뀔 때 SoundManager의 볼륨이 클릭이나 효과음 소리가 커지지 않게 처리
		GM.SoundManager.changedVolume();
		// Each sound handler passes its own new value plus the other two stored values, keeping
		// SaveSettingData's Bgm, Se, Voice argument order.
		GM.SaveSettingData(val, GM.GameInfo.Se, GM.GameInfo.Voice);
	}
	// SE 값 변경.
	private void OnSEValue(float val){
		MyDebug.Log("val : " + val);
		GM.SaveSettingData(GM.GameInfo.Bgm, val, GM.GameInfo.Voice);
	}
	// Voice 값 변경.
	private void OnVoiceValue(float val){
		GM.SaveSettingData(GM.GameInfo.Bgm, GM.GameInfo.Se, val);
	}
	
	// 탈퇴
	private void OnDropOut(){

		csPopup.showPopupYESNO(kPOPUP_DESTROY, string.Empty, csGameManager.GetString("SE00005"), evPopupYes, null);
	}
	// 로그아웃
	private void OnLogOut(){
		
		csPopup.showPopupYESNO(kPOPUP_LOGOUT, string.Empty, csGameManager.GetString("SE00023"), evPopupYes, null);
	}
	
	/// <summary>
	/// Outside Kakao mode both paths sign out of Twitter, Facebook and Google Play Games and
	/// continue directly; in Kakao mode the success and error callbacks both lead on. Withdrawal
	/// always ends in sendMemberDestroy, logout in a move to the login scene.
	/// </summary>
	private void evPopupYes(string key)
	{
		if( key.Equals( kPOPUP_DESTROY ) )
		{
			if( C.IsKatokMode == false )
			{
				if(TwitterAndroid.isLoggedIn())	TwitterAndroid.logout();
				if(FacebookAndroid.isSessionValid()) FacebookAndroid.logout();
				if(Social.localUser.authenticated){
					
					PlayerPrefs.SetInt("kuserkeygplogin", 0);
					GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
				}
				
				onUnregisterComplete();
			}
			else
			{
				KakaoNativeExtension.Instance.Unregister(onUnregisterComplete, onUnregisterError);
			}
		}
		else if( key.Equals( kPOPUP_LOGOUT ) )
		{
			if( C.IsKatokMode == false )
			{
				if(TwitterAndroid.isLoggedIn())	TwitterAndroid.logout();
				if(FacebookAndroid.isSessionValid()) FacebookAndroid.logout();
				if(Social.localUser.authenticated){
					
					PlayerPrefs.SetInt("kuserkeygplogin", 0);
					GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
				}
				onLogoutComplete();
			}
			else
			{
				KakaoNativeExtension.Instance.Logout(onLogoutComplete, onLogoutError);
			}
		}
	}
	
	private void evPopupOK(string key)
	{
		// Resets everything when a popup with key kPOPUP_DESTROY_COMP is confirmed.
		if( key.Equals( kPOPUP_DESTROY_COMP ) )
		{
			// 최초 상태로...
			resetUserData();
		}
	}
	
	#endregion
	
	#region Network Events
	
	private void onLogoutComplete()
	{
		csGameManager.isLogIn			= false;
		csGameManager.isLogOut		= true;
		GM.ClearUserData();

		PlayerPrefs.DeleteKey ("kuserkeycheckterm");

		GM.MoveScene(csGameManager.SceneState.LOGIN);
	}
	
	/// <summary>
	/// This path skips clearing the login flags and user data, but still deletes kuserkeycheckterm
	/// and returns to login.
	/// </summary>
	private void onLogoutError(string status, string message)
	{
		PlayerPrefs.DeleteKey ("kuserkeycheckterm");

		GM.MoveScene(csGameManager.SceneState.LOGIN);
	}	
	
	private void onUnregisterComplete()
	{
		csGameManager.isLogIn			= false;
		csGameManager.isLogOut		= true;

		sendMemberDestroy();
	}
	
	/// <summary>
	/// A failed Kakao unregister still deletes the member on the server.
	/// </summary>
	private void onUnregisterError(string status, string message)
	{
		sendMemberDestroy();
	}	
	
	
	/// <summary>
	/// Deletes all PlayerPrefs and saves, clears the user files and user data, then loads the login
	/// scene.
	/// </summary>
	private void resetUserData()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();

		GM.ClearAllUserFile();
		GM.ClearUserData();

		GM.MoveScene(csGameManager.SceneState.LOGIN);
	}
	#endregion
	
	#region Send Packet

	private void sendSetPush(bool on_push){

		// The flag is sent as 1 or 0, and the requested value is kept for the reply to apply; if
		// it is toggled twice before a reply arrives, the reply applies the latest request.
		string[] param	= {"on_push", (on_push==false ? "0" : "1") };
		_reqPush		= on_push;

		GM.NetManager.SendPacket(param, csNetManager.Url_Type.MemberSetPush, gameObject, receivData ); 
	}

	// Profile.
	private void sendSetProfile(bool on_profile){

		string[] param	= {"on_profile", (on_profile==false ? "0" : "1") };
		_reqProfile		= on_profile;

		GM.NetManager.SendPacket(param, csNetManager.Url_Type.MemberSetOpenProfile, gameObject, receivData ); 
	}

	// 카톡 메세지
	private void sendSetKatokMessage(bool on_katok_push){

		string[] param	= {"on_katok_push", (on_katok_push==false ? "0" : "1") };
		_reqMessage		= on_katok_push;

		GM.NetManager.SendPacket(param, csNetManager.Url_Type.MemberSetKatokMessage, gameObject, receivData ); 
	}

	// 유저 삭제
	private void sendMemberDestroy(){

		string[] param	= {  };

		GM.NetManager.SendPacket(param, csNetManager.Url_Type.MemberDestroy, gameObject, receivData ); 
	}

	// 응답 처리 함수.
	private bool receivData(csNetManager.Url_Type type, string jsonStr){

		// Returns false only for a null or empty reply; a failed result check returns true and
		// changes nothing here.
		if( jsonStr == null || jsonStr.Equals(string.Empty) ) return false;
		
		JSONObject json = new JSONObject(jsonStr);
		
		if( jsoUtil.jsoResultCheck(json) )
		{
			switch(type)
			{
				case csNetManager.Url_Type.MemberSetPush:
					// A confirmed response sets the stored flag to the last requested value.
					_sbPush.IsOn	= GM.GameInfo.UserInfo.OnPush		= _reqPush;
					
				break;
				case csNetManager.Url_Type.MemberSetOpenProfile:
					_sbProfile.IsOn	= GM.GameInfo.UserInfo.OnProfile	= _reqProfile;
					
				break;
				case csNetManager.Url_Type.MemberSetKatokMessage:
					_sbMessage.IsOn	= GM.GameInfo.UserInfo.OnKatokMessage = _reqMessage;
					
				break;
				case csNetManager.Url_Type.MemberDestroy:
					// A confirmed member deletion wipes local data and returns to login.
					resetUserData();
				break;
			}
		}
		
		return true;
	}

	#endregion

}
