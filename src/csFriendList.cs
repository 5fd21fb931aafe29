/*
 * The main friend list reuses csFriendListContentBase for its rows and adds a friend-count label,
 * an edit mode for deleting friends, and candy sending. The Edit and Complete buttons toggle the
 * inherited isEditMode and switch every row with SetEditType. setNotFound keeps the buttons in
 * step with that mode and the row count. Candy and delete requests go to the server, and
 * ReceiveData either updates the candy image of the stored row or refreshes the whole view after a
 * deletion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csFriendList : csFriendListContentBase {
	[SerializeField] private UILabel _labelFriendNum = null;
	[SerializeField] private GameObject _btnEdit = null;
	[SerializeField] private GameObject _btnComplete = null;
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
		// All three start hidden; setNotFound decides which to show.
		_objNoFriend.SetActive(false);
		_btnEdit.SetActive(false);
		_btnComplete.SetActive(false);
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
			// With no friends neither button shows, whatever the edit mode.
			_btnEdit.SetActive(false);
			_btnComplete.SetActive(false);
		} else {
			_objNoFriend.SetActive(false);
			if(isEditMode) {
				_btnEdit.SetActive(false);
				_btnComplete.SetActive(true);
			} else {
				_btnEdit.SetActive(true);
				_btnComplete.SetActive(false);
			}
		}
	}
	
	
	public void SetFriendNum(int count) {
		MyDebug.Log("_maxFriendCount : " + _maxFriendCount);
		// MaxFriendCount should be set first, or @d2 shows 0. For example, 12 friends with a
		// maximum of 50 fill @d1 with 12 and @d2 with 50.
		_labelFriendNum.text = csGameManager.GetString("FR00013")
								.Replace("@d1", count.ToString()).Replace("@d2", _maxFriendCount.ToString());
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
		// Unlike the Kakao list, the request is sent at once without a confirmation popup.
		// nSendPosition holds the row of the latest request.
		nSendPosition = position;
		sendSendCandy(info.UserId);
	}
	
	protected override void evDelFriend(csFriendInfo info) {
		base.evDelFriend(info);
		
		sendDelFriend(info.UserId);
	}
	#endregion
	
	
	#region Event Function
	public void OnComplete() {
		_btnEdit.SetActive(true);
		_btnComplete.SetActive(false);
		isEditMode = false;
		foreach(GameObject item in _tableManager.List) {
			item.GetComponent<csFriendListItem>().SetEditType(false);
		}
	}
	
	private void OnEdit() {
		_btnEdit.SetActive(false);
		_btnComplete.SetActive(true);
		isEditMode = true;
		foreach(GameObject item in _tableManager.List) {
			item.GetComponent<csFriendListItem>().SetEditType(true);
		}
	}
	#endregion
	
	
	#region Server
	private void sendSendCandy(string friendId) {
		string[] param = new string[]{"friend_id", friendId};
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.Friend2SendCandy, this.gameObject, ReceiveData);
	}
	
	private void sendDelFriend(string friendId) {
		string[] param = new string[]{"friend_id", friendId};
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.Friend2DelFriend, this.gameObject, ReceiveData);
	}
	
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr) {
		if (jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject jsonObj = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jsonObj) == true) {
			switch(type) {
			case csNetManager.Url_Type.Friend2SendCandy :
				// The reply updates whichever row nSendPosition holds when it arrives, then resets
				// it to 0.
				_tableManager.List[nSendPosition].GetComponent<csFriendListItem>().changeCandyImage();
				nSendPosition = 0;
				break;
				
			case csNetManager.Url_Type.Friend2DelFriend:
				// Deleting refreshes the whole view through _friend rather than removing one row.
				_friend.OnRefresh();
				break;
			}
		}
		
		return true;
	}
	#endregion
}
