/*
 * A friend-list tab that passes init, adding and clearing straight to csFriendListContentBase, and
 * adds an empty-state view and a refresh callback. After the base setNotFound runs, an empty
 * shared table gets the FriendFriendNotFound prefab, loaded from Resources and parented under this
 * object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class csFriendFriendList : csFriendListContentBase {

	
	#region Mono
	protected override void Awake() {
		base.Awake();
	}
	
	protected override void Start() {
		base.Start();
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
		// The placeholder is created only when the table has no items, and the instance is kept in
		// the inherited _notfound field.
		if (_tableManager.getItemCount() <= 0) {
			_notfound = Instantiate(Resources.Load(C.getPrefabPath() + "Friend/FriendFriendNotFound"),
		                       new Vector3(0, 0, 0),
		                       Quaternion.identity) as GameObject;
			// Setting parent keeps the world transform, so the local scale is reset to 1
			// afterwards to match the parent's scale.
			_notfound.transform.parent = gameObject.transform;
			_notfound.transform.localScale = new Vector3(1f,1f,1f);	
		}
		
	}
	#endregion
	
	
	#region Callback
	protected void evPopupOk(string key) {
		// The key argument is ignored; confirming reloads the whole view through _friend.
		_friend.OnRefresh();
	}
	
	protected override void evVisit(csFriendInfo info) {
		base.evVisit(info);
	}
	#endregion
	
	
	#region Event Function
	private void evFriendYes(csFriendInfo info) {
		sendDeleteFriend(info.UserId);
	}
	#endregion
	
	
	
	#region Server
	private void sendDeleteFriend(string friendId) {
		string[] param = new string[]{"friend_id", friendId};
	}
	
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr) {
		if (jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject jsonObj = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jsonObj) == true) {
			switch(type) {
			}
		}
		
		return true;
	}
	#endregion
	
}
