/*
 * A Kakao friend list that reuses csFriendListContentBase and adds a friend-count label, a
 * no-friend placeholder and candy sending. Sending candy asks for confirmation and posts
 * Friend2SendCandy with is_katok set. On success it updates the row and, when the reply allows it,
 * sends a Kakao message to the friend. nSendPosition and _sendFriendInfo carry the chosen row and
 * friend from the confirmation to the reply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csFriendKatokList : csFriendListContentBase {
	[SerializeField] private UILabel _labelFriendNum = null;
	[SerializeField] private GameObject _objNoFriend = null;
	private int _maxFriendCount = 0;
	public int MaxFriendCount {
		get {return _maxFriendCount;}
		set {_maxFriendCount = value;}
	}
	
	#region Mono
	protected override void Awake() {
		base.Awake();
	}
	
	protected override void Start() {
		base.Start();
		_objNoFriend.SetActive(false);
	}
	#endregion
	
	
	#region Interface
	/// <summary>
	/// 초기화 
	/// </summary>
	public override void Init() {
		base.Init();
	}
	
	/// <summary>
	/// Friend 추가
	/// </summary>
	public override void Add() {
		base.Add();
	}
	
	public override void Add<T>(List<T> items) {
		base.Add<T>(items);	
	}
	
	public override void ViewClear() {
		base.ViewClear();
	}
	
	public override void setNotFound() {
		base.setNotFound();
		if (_tableManager.getItemCount() <= 0) {
			_objNoFriend.SetActive(true);
		} else {
			_objNoFriend.SetActive(false);
		}
	}
	
	public void SetFriendNum(int count) {
		_labelFriendNum.text = csGameManager.GetString("FR00019").Replace("@d", count.ToString());
	}
	#endregion
	
	
	#region Callback
	protected void evPopupOk(string key) {
		_friend.OnRefresh();
	}
	
	protected override void evVisit(csFriendInfo info) {
		base.evVisit(info);
	}
	
	private int nSendPosition = 0;
	protected override void evSendCandy(csFriendInfo info, int position) {
		base.evSendCandy(info, position);
		csPopup.showPopupYESNO(string.Empty, string.Empty,
							csGameManager.GetString("FR00026").Replace("@s",info.Nickname), 
					delegate(string key) {
						// Position and friend are stored only when the user confirms, so
						// ReceiveData updates the confirmed row.
						nSendPosition = position;
						_sendFriendInfo = info;
						sendSendCandy(info.UserId);
					}, null);
	}
	#endregion
	
	private csFriendInfo _sendFriendInfo = null;
	
	private void onSendMessage(string user_id) {
		GM.sendKatokMessage("3139",
						csGameManager.GetString("FR00020"),
						user_id,
						new KakaoResponseHandler.CompleteDelegate(onSendMessageComplete),
						new KakaoResponseHandler.ErrorDelegate(onSendMessageError));
	}
	
	private void onSendMessageComplete() {
	}
	
	private void onSendMessageError(string status, string message) {
		// Same FR00021 notice as the blocked case in ReceiveData.
		csPopup.showPopupOK(string.Empty, string.Empty, 
					csGameManager.GetString("FR00021"), null);
	}
	
	
	#region Server
	private void sendSendCandy(string friendId) {
		string[] param = new string[]{"friend_id", friendId, "is_katok", "1"};
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.Friend2SendCandy, this.gameObject, ReceiveData);
	}
	
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr) {
		if (jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject jsonObj = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jsonObj) == true) {
			switch(type) {
			case csNetManager.Url_Type.Friend2SendCandy :
				// The candy image changes as soon as the send succeeds, before the message rules
				// below are checked.
				_tableManager.List[nSendPosition].GetComponent<csFriendListItem>().changeCandyImage();
				int count = jsoUtil.jsoIntRead(jsonObj, "res_data", "today_cnt");
				int able = jsoUtil.jsoIntRead(jsonObj, "res_data", "able_send");
				int blocked = jsoUtil.jsoIntRead(jsonObj, "res_data", "blocked");
				
				// A Kakao message goes out only when today_cnt is at most 50 and both able_send
				// and blocked are positive; blocked of 0 shows FR00021 instead. For example,
				// today_cnt 51 with blocked 1 sends nothing and shows nothing.
				if(count <= 50 && able > 0 && blocked > 0) {
					onSendMessage(_sendFriendInfo.UserId);			
				} else if (blocked == 0){
					csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("FR00021"), null);
				}
				
				// Reset after the message call, which reads _sendFriendInfo first.
				_sendFriendInfo = null;
				nSendPosition = 0;
				break;
				
			case csNetManager.Url_Type.Friend2DelFriend:
				_friend.OnRefresh();
				break;
			}
		}
		
		return true;
	}
	#endregion
}
