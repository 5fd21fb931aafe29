/*
 * The follower tab of the friend list. Most overrides forward to the base. It shows a "no friend"
 * object when the table is empty, and sends an add-friend request whose successful reply swaps the
 * image on the row that asked.
 */
using UnityEngine;
using System.Collections.Generic;

public class csFollowerList : csFriendListContentBase {
	[SerializeField] private GameObject _objNoFriend;
	
	/// <summary>
	/// The row index is saved between the request and its reply. One field means only one pending
	/// add is tracked.
	/// </summary>
	private int nAddPosition;
	
	protected override void Awake() {
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
		// Hidden until setNotFound checks the item count.
		_objNoFriend.SetActive(false);
	}
	
	public override void Init()
	{
		base.Init ();
	}

	public override void Add()
	{
		base.Add ();
	}
	
	public override void Add<T>(List<T> items)
	{
		base.Add<T>(items);
	}

	public override void ViewClear()
	{
		base.ViewClear ();
	}
	
	public override void setNotFound (){
		base.setNotFound ();
		MyDebug.Log ("_tableManager.getItemCount () : " + _tableManager.getItemCount ());
		// A count of zero or less shows the empty-list object.
		if (_tableManager.getItemCount () <= 0) {
			_objNoFriend.SetActive (true);
		} else {
			_objNoFriend.SetActive (false);
		}
	}
	
	/// <summary>
	/// Refreshes the friend screen when a popup's OK is pressed.
	/// </summary>
	protected void evPopupOk(string key)
	{
		_friend.OnRefresh ();
	}
	protected override void evVisit(csFriendInfo info)
	{
		base.evVisit (info);
	}
	
	protected override void evAddFriend(csFriendInfo info, int position)
	{
		base.evAddFriend (info, position);
		
		// Saved before sending so ReceiveData can find the row in _tableManager.List.
		nAddPosition = position;
		sendAddFriend(info.UserId);
	}
	
	private void sendAddFriend( string friendId )
	{
		Debug.Log ("friendId : " + friendId);
		string[] param = new string[]{ "friend_id", friendId };
		
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.Friend2AddFriend, this.gameObject, ReceiveData);
	}
	
	/// <summary>
	/// Returns false only for an empty response. A failed result returns true and leaves the row
	/// unchanged.
	/// </summary>
	private bool ReceiveData (csNetManager.Url_Type type, string jsonStr) 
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
			case csNetManager.Url_Type.Friend2AddFriend: 
				// Updates the saved row, then resets the index to 0.
				_tableManager.List[nAddPosition].GetComponent<csFriendListItem>().changeAddImage ();
				nAddPosition=0;
				break;
			}
		}
		return true;
	}
}
