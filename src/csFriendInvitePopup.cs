/*
 * A popup where the user types a friend's invite code and submits it to the server.
 * getObjectFromPrefab builds it under a parent. OnOk checks the input and sends it, and receivData
 * shows a success notice or closes the popup.
 */
using UnityEngine;
using System;

public class csFriendInvitePopup : csPopupComponentBase {
	[SerializeField] private UIInput _inputCode = null;
	
	
	public static GameObject getObjectFromPrefab(GameObject parent) {
		
		string path = C.getPrefabPath() + "Friend/FriendInvitePopup";
		
		GameObject obj = Instantiate(Resources.Load(path),
		                       new Vector3(0, 0, 0),
		                       Quaternion.identity) as GameObject;
		
		if (obj == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent = parent.transform;
		// Setting parent keeps the world transform, so scale and z are set locally afterwards.
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -300f);
		
		
		
		return obj;
	}
	
	#region Mono
	protected override void Awake() {
		base.Awake();
	}

	protected override void Start() {
		base.Start();
	}
	
	private void OnDestroy() {
	}
	#endregion
	
	#region Event function
	private void OnOk() {
		// An empty code shows FR00038 and clears the field when that notice is closed, without
		// contacting the server.
		if(string.IsNullOrEmpty(_inputCode.text)) {
			csPopup.showPopupOK(string.Empty, string.Empty, 
							csGameManager.GetString("FR00038"),
							delegate(string key) {
								_inputCode.text = string.Empty;
							});
			return;
		}
		

		SendInviteCode(_inputCode.text);
	}
	#endregion
	#region Function
	private void InviteComplete() {
		csPopup.showPopupOK(string.Empty, string.Empty, 
							csGameManager.GetString("FR00033"),
							delegate(string key) {
								// The popup closes only after the user dismisses the success
								// notice.
								OnBack();
							});
	}
	#endregion
	
	#region Server
	private void SendInviteCode(string code) {
		string[] param = new string[] {"code", code};		
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.Friend2AddFriendCode, this.gameObject, receivData);
	}
	
	private bool receivData(csNetManager.Url_Type type, string jsonStr) {

		if (jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject jsonObj = new JSONObject(jsonStr);
		// On success the completion notice appears; on a failed result the popup closes at once.
		// Only a null or empty payload returns false.
		if(jsoUtil.jsoResultCheck(jsonObj) == true) {	
			switch(type) {		
			case csNetManager.Url_Type.Friend2AddFriendCode:
				{
					InviteComplete();					
				}
				break;
			}				
		}
		else {
			switch(type) {
			case csNetManager.Url_Type.Friend2AddFriendCode:
				{
					OnBack();
				}
				break;
			}
		}
		return true;
	}
	#endregion
}
