/*
 * Base class for friend list tabs. It builds rows in the table manager from a prefab chosen by tab
 * type, hooks each row's events to virtual handlers that subclasses override, and asks for
 * confirmation before visiting a friend's room.
 */
using UnityEngine;
using KakaoFriends;

public class csFriendListContentBase : csFriendContentBase {

	[SerializeField] protected csTableItemManager _tableManager ;
	[SerializeField] protected csDownloadManager _downloadManager ;
	
	/// <summary>
	/// Found in Start by the object name "csFriend", separate from the serialized _friend.
	/// </summary>
	protected csFriend friend;
	protected GameObject _notfound;
	
	protected bool isEditMode;

	protected override void Awake() {
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
		
		friend = GameObject.Find ("csFriend").GetComponent< csFriend >();
	}
	
	public override void Init()
	{
		base.Init ();
		_tableManager.StartUpdate ();
	}
	
	public override void Add()
	{
		base.Add ();
	}
	
	/// <summary>
	/// Four tab types share the list-item prefab and get visit, candy, add and delete handlers.
	/// Invite uses the invite prefab with no handlers, and any other type returns null.
	/// </summary>
	public virtual csFriendListItem Add(csFriend.kTapType type, csFriendInfo info)
	{
		switch(type)
		{
		case csFriend.kTapType.Friend:
		case csFriend.kTapType.KatokFriend:
		case csFriend.kTapType.Follower:
		case csFriend.kTapType.Recommand:
			GameObject list = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Friend/FriendListItem");
			csFriendListItem item = list.GetComponent<csFriendListItem>();
			item.Init( info, type );		
			// Copies the current edit mode onto the new row when it is created.
			item.isEditMode = isEditMode;
			item.evVisit += evVisit;
			item.evSendCandy += evSendCandy;
			item.evAddFriend += evAddFriend;
			item.evDelFriend += evDelFriend;
            item.setDownloadmanager(_downloadManager);
			return item;
			
		case csFriend.kTapType.Invite:
			GameObject list2 = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Friend/FriendInviteListItem");
			csFriendListItem item2 = list2.GetComponent<csFriendListItem>();
			item2.Init( info, type );
            item2.setDownloadmanager(_downloadManager);
			return item2;	
		}
		return null;
	}
	
	/// <summary>
	/// Only the Invite type builds a row here, wired to evInviteFriend; other types return null.
	/// </summary>
	public virtual csFriendListItem Add(csFriend.kTapType type, KakaoFriends.Friend friend, bool isInvited)
	{
		switch(type)
		{
		case csFriend.kTapType.Invite:
			GameObject list = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Friend/FriendInviteListItem");
			csFriendListItem item = list.GetComponent<csFriendListItem>();
			item.Init( friend, csFriend.kTapType.Invite, isInvited );
			item.evInviteFriend += evInviteFriend;
            item.setDownloadmanager(_downloadManager);
			return item;
		}
		return null;
	}
	
	/// <summary>
	/// Removes the not-found object and every row, so Add can rebuild the list from empty.
	/// </summary>
	public override void ViewClear()
	{
		base.ViewClear ();
		Destroy (_notfound);
		_tableManager.removeAllItem ();
	}
	
	protected virtual void evVisit(csFriendInfo info)
	{
		// Visiting your own entry does nothing, and no popup is shown.
		if( info.UserId.Equals(GM.GameInfo.UserInfo.UserID))
		{
			return;
		}
		
		// @s becomes the nickname. Yes moves to the friend's room with swap data that records
		// RANKING, 2 and 0 as the origin.
		csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("FR00016").Replace("@s", info.Nickname), 
               delegate(string key) {

			csSwapFriendUserData swapData = new csSwapFriendUserData(csGameManager.SceneState.RANKING, 2, 0, info.UserId);
			GM.MoveScene(csGameManager.SceneState.FRIEND_ROOM, swapData);
			
		}, null);
	}
	
	protected virtual void evSendCandy(csFriendInfo info, int position) {
	}
	
	protected virtual void evAddFriend(csFriendInfo info, int position) {
	}

	protected virtual void evDelFriend(csFriendInfo info) {
	}
	
	protected virtual void evInviteFriend(KakaoFriends.Friend friend, int position) {
	}

	public virtual void setNotFound (){}
}
