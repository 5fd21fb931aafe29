/*
 * A friend-history tab that reuses csFriendListContentBase for its list. It adds an empty-state
 * placeholder, a reset hook for the tab controller and handling of popup actions on a friend.
 * Choosing to visit a friend hands that friend to the game manager as swap data and loads the
 * my-room scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csFriendHistory : csFriendListContentBase {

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
	#endregion
	
	
	#region Callback
	protected void evPopupOk(string key) {
		// The tab controller is looked up by tag at call time. When no object carries the tag
		// nothing happens; otherwise OnReset is sent by SendMessage to that object's components.
		GameObject main = GameObject.FindGameObjectWithTag("TabController");
		if(main != null) {
			csTabController tabController = main.GetComponent<csTabController>();
			tabController.SendMessage("OnReset");
		}
	}
	
	protected override void evVisit(csFriendInfo info) {
		base.evVisit(info);
	}
	#endregion
	
	public override void setNotFound() {
		base.setNotFound();
		if (_tableManager.getItemCount() <= 0) {
			_notfound = Instantiate(Resources.Load(C.getPrefabPath() + "Friend/FriendFriendNotFound"),
		                       new Vector3(0, 0, 0),
		                       Quaternion.identity) as GameObject;
			_notfound.transform.parent = gameObject.transform;
			_notfound.transform.localScale = new Vector3(1f,1f,1f);	
		}
	}
	
	#region Event Function
	private void evFriendAction(string key, csFriendPop.ePOPUPFRIEND_ACTION actionType, csFriendInfo info) {
		switch(actionType) {
			case csFriendPop.ePOPUPFRIEND_ACTION.VisitHome:
				// Old swap data is cleared before the new csSwapFriendUserData is assigned. The
				// scene change to MYROOM then draws its loading screen over the object tagged
				// MainPanel.
				_friend.GM.ClearSwapData();
				_friend.GM.SwapData = new csSwapFriendUserData(info);
				_friend.GM.MoveSceneDrawLoading(csGameManager.SceneState.MYROOM, GameObject.FindGameObjectWithTag("MainPanel"));
				break;
			
			case csFriendPop.ePOPUPFRIEND_ACTION.RequestFriend:
				Debug.Log("REQUEST");
				csNetManager NetManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<csNetManager>();
				string[] param = new string[]{"friend_id", info.UserId};
				break;
			
		}
	}
	
	#endregion
	
	#region Server
	/// <summary>
	/// Only a null or empty payload returns false; every other string returns true whatever
	/// jsoResultCheck reports.
	/// </summary>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr) {
		if (jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject jsonObj = new JSONObject(jsonStr);
		csNetManager.Url_Type eType;
		if(jsoUtil.jsoResultCheck(jsonObj) == true) {
			eType = type;
		}
		else {
			eType = type;
		}
		
		
		return true;
	}
	#endregion
}
