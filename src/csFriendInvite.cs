/*
 * An invite tab that shows invite counts, the user's invite code and reward icons, and invites
 * Kakao friends. An invite runs in order: evInviteFriend checks the daily cap of 30 and asks for
 * confirmation, onSendMessage stores the friend and sends a Kakao message, and on success
 * onSendMessageComplete marks the list row and reports the invite to the server. ReceiveData then
 * raises the local counters and redraws the labels, while the present-list reply fills the item
 * and avatar reward slots. nInvitePosition and _sendMessageFriend carry one invite across these
 * asynchronous callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using KakaoFriends;

public class csFriendInvite : csFriendListContentBase {
	[SerializeField] private UILabel _labelTotal = null;
	[SerializeField] private UILabel _labelToday = null;
	[SerializeField] private UILabel _labelRecommandCnt = null;
	[SerializeField] private UILabel _labelInviteCode = null;
	[SerializeField] private GameObject _objInviteBtn = null;
	
	/// <summary>
	/// setRewards indexes these arrays by reward position, so each must be at least as long as the
	/// reward list it is given.
	/// </summary>
	[SerializeField] private UITexture[] _textureItems = null;
	[SerializeField] private UITexture[] _textureAvatars = null;
	[SerializeField] private UILabel[] _labelNames = null;
	
	private int nInvite_total_count = 0;
	private int nInvite_today_count = 0;
	/// <summary>
	/// Table index of the row being invited. It is stored in evInviteFriend and read when the Kakao
	/// message completes.
	/// </summary>
	private int nInvitePosition = 0;
	private const string kPOP_RANDOM = "R";
	/// <summary>
	/// Friend whose Kakao message is in flight. It is set in onSendMessage and cleared on
	/// completion or error.
	/// </summary>
	private KakaoFriends.Friend _sendMessageFriend = null;
	
	#region Mono
	protected override void Awake() {
		base.Awake();
	}
	
	protected override void Start() {
		base.Start();
		// The null check lets a layout without the code label skip it.
		if(_labelInviteCode != null) {
			_labelInviteCode.text = GM.GameInfo.UserInfo.InviteCode;
		}
	}
	#endregion
	
	
	#region Interface
	/// <summary>
	/// 초기화 
	/// </summary>
	public override void Init() {
		base.Init();
		// In Katok mode nothing is requested here, so the reward slots and recommend count change
		// only through setKakaoReward or setRecommandCount.
		if(!C.IsKatokMode) {
			sendGetPresentList();	
		}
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
			_notfound = Instantiate(Resources.Load(C.getPrefabPath() + "Friend/FriendUserNotFound"),
		                       new Vector3(0, 0, 0),
		                       Quaternion.identity) as GameObject;
			_notfound.transform.parent = gameObject.transform;
			_notfound.transform.localScale = new Vector3(1f,1f,1f);	
		}
		
	}
	#endregion
	
	
	#region Callback
	protected override void evInviteFriend(KakaoFriends.Friend friend, int position) {
		MyDebug.Log("evInviteFriend");
		// The cap of 30 matches the maximum shown in the today label. At the cap a notice pops up,
		// and the base handler is not called.
		if(nInvite_today_count >= 30) {
			csPopup.showPopupOK(string.Empty, string.Empty,
				csGameManager.GetString("FR00018"), null);
			return;
		}
		base.evInviteFriend(friend, position);
		
		MyDebug.Log("!friend.messageBlocked");
		// The position is saved here because the confirmation delegate captures only the friend,
		// and the completion callback needs the row index.
		nInvitePosition = position;
		csPopup.showPopupYESNO(string.Empty, string.Empty,
					csGameManager.GetString("FR00023").Replace("@s",friend.nickname),
					delegate(string key) {
						onSendMessage(friend);
					}, null);
	}
	#endregion	

	#region Event Function
	private void OnInvite() {
		csSelectSNS.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
	}
	
	private void OnRecommandPresent() {
		csFriendInvitePopup.getObjectFromPrefab(gameObject);
	}
	
	#endregion
	
	/// <summary>
	/// 초대 횟수
	/// </summary>
	public void setInviteCount(int total, int today) {
		nInvite_total_count = total;
		nInvite_today_count = today;
		setInviteCountLabels();
	}
	
	
	/// <summary>
	/// 카톡친구 추천 리워드
	/// </summary>
	public void setKakaoReward(List<PresentReward> infos) {
		setRewards(infos, _textureItems);
	}
	
	
	/// <summary>
	/// 카톡친구 추천 횟수
	/// </summary>
	public void setRecommandCount(int count) {
		_labelRecommandCnt.text = csGameManager.GetString("FR00029").Replace("@s",count.ToString());
	}

	/// <summary>
	/// 초대 버튼 활성화/비활성화 
	/// </summary>
	/// <param name='b'>
	/// B.
	/// </param>
	public void visibleInviteBtn(bool b) {
		_objInviteBtn.SetActive(b);
	}
	
	
	#region INNER FUNCTION
	private void setInviteCountLabels() {
		MyDebug.Log("setInviteCountLabels");
		// For example, 7 invites today fills @d1 with 7 and @d2 with 30. The total label gets
		// nInvite_total_count in @d.
		_labelToday.text = csGameManager.GetString("FR00011")
						.Replace("@d1", nInvite_today_count.ToString())
						.Replace("@d2",30.ToString());
		_labelTotal.text = csGameManager.GetString("FR00012")
						.Replace("@d", nInvite_total_count.ToString());
	}
	
	private void setRewards(List<PresentReward> infos, UITexture[] textures) {
		// An item_type of U loads from Item/ and A loads from AvatarItem/. Any other type gets an
		// empty folder prefix.
		for(int i = 0; i < infos.Count; i++) {
			csItemInfo item = csGameManager.GetItemInfo(infos[i].item_id);
			string path = string.Empty;
			if(infos[i].item_type.Equals("U")) {
				path = "Item/";
			}
			else if(infos[i].item_type.Equals("A")) {
				path = "AvatarItem/";
			}
			MyDebug.Log("path : " + path);
			// With IsLoadResource the texture loads at once and is assigned only to a non-null
			// slot. Otherwise a new ResourcesLoadFromLocal component is added for each reward to
			// load the image from an asset bundle into the slot.
			if(C.IsLoadResource) {
				Texture texture = ResourcesLoadFromLocal.Load(path + infos[i].item_id);
				
				if(textures[i] != null) {
					textures[i].mainTexture = texture;
				}
			}
			else {
				ResourcesLoadFromLocal resourceLoader = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
				resourceLoader.LoadFromAssetbundleSingleImage(
					ResourcesLoadFromLocal.pathForDocumentsFile(path),
					infos[i].item_id,
					textures[i]);
			}
			// A reward of three copies shows the item name followed by " X 3".
			if(_labelNames != null && _labelNames.Length > 0) {
				_labelNames[i].text = item.Name + " X " + infos[i].cnt;
			}
		}
	}
	#endregion
	
	private void onSendMessage(KakaoFriends.Friend friend) {
		// Kept in a field because the Kakao completion delegate takes no arguments.
		_sendMessageFriend = friend;
		
		MyDebug.Log("templateId : 3126");
		MyDebug.Log("message : " + KakaoLocalUser.Instance.nickName);
		MyDebug.Log("user_id : " + friend.userid);
		MyDebug.Log("nickname : " + friend.nickname);
		MyDebug.Log("supportedDevice : " + friend.supportedDevice);
		
		// Template 3126 is sent to the friend's Kakao user id, with the local user's nickname as
		// the message.
		GM.sendKatokMessage("3126",
						KakaoLocalUser.Instance.nickName,
						friend.userid,
						new KakaoResponseHandler.CompleteDelegate(onSendMessageComplete),
						new KakaoResponseHandler.ErrorDelegate(onSendMessageError));
	}
	
	private void onSendMessageComplete() {
		// Without a stored friend there is nothing to report, so a stray completion only logs an
		// error.
		if(_sendMessageFriend == null) {
			Debug.LogError("_sendMessageFriend is null");	
			return;
		}
		// The row is marked invited before the server report. The field is cleared afterwards, so
		// a repeated completion hits the guard above.
		csFriendListItem item = _tableManager.List[nInvitePosition].GetComponent<csFriendListItem>();
		item.isInvited = true;
		item.changeInviteButton();
		
		sendInviteKatokFriend(_sendMessageFriend.userid);
		_sendMessageFriend = null;
	}
	
	private void onSendMessageError(string status, string message) {
		// The SDK's own message is replaced by the FR00024 string when passed to KatokError.
		GM.KatokError(status, csGameManager.GetString("FR00024"));
		_sendMessageFriend = null;
	}
	
	
	#region Server
	private void sendGetPresentList() {
		string[] param = new string[0] { };
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.Friend2FriendCodePresentList, this.gameObject, ReceiveData);
	}
	
	private void sendInviteKatokFriend(string friendId) {
		string[] param = new string[]{"friend_id", friendId};
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.Friend2InviteKatokFriend, this.gameObject, ReceiveData);
	}
	
	private void sendInviteFacebookFriend(string friendId) {
		string[] param = new string[]{"friend_id", friendId};
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.FacebookFacebookInvite, this.gameObject, ReceiveData);
		
	}
	
	private void sendAddInviteFriend(string friendIds) {
		string[] param = new string[]{"fb_user_id", friendIds};
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.Friend2AddInviteFriend, this.gameObject, ReceiveData);
	}
	
	/// <summary>
	/// Returns false only for a null or empty payload. A failed jsoResultCheck still returns true
	/// and changes nothing.
	/// </summary>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr) {
		if (jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject jsonObj = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jsonObj) == true) {
			switch(type) {
			case csNetManager.Url_Type.Friend2FriendCodePresentList: 
				{
					int friendCnt = jsoUtil.jsoIntRead(jsonObj, "res_data", "friendCnt");
					// The friend count goes into the recommend-count label.
					setRecommandCount(friendCnt);
					
					
					// Items are read by index 0 to presentCnt-1 from presentList. A count of 0
					// yields an empty list, and setRewards leaves the item slots untouched.
					int presentCnt = jsoUtil.jsoIntRead(jsonObj, "res_data", "presentCnt");
					List<PresentReward> presentAry = new List<PresentReward>();
					for(int i=0; i<presentCnt; i++) {
						PresentReward info = new PresentReward();
						
						string item_id 		= jsoUtil.jsoStringRead(jsonObj, "res_data", "presentList", i, "itemId");
						int item_cnt 		= jsoUtil.jsoIntRead(jsonObj, "res_data", "presentList", i, "itemCnt");
						string item_type 	= jsoUtil.jsoStringRead(jsonObj, "res_data", "presentList", i, "itemType");
	
						info.item_id = item_id;
						info.cnt = item_cnt;
						info.item_type = item_type;
						presentAry.Add(info);
						
					}
					setRewards(presentAry, _textureItems);
					
					// The code list is parsed the same way and fills the avatar slots instead.
					int codeCnt = jsoUtil.jsoIntRead(jsonObj, "res_data", "codeCnt");
					List<PresentReward> codeAry = new List<PresentReward>();
					for(int i=0; i<codeCnt; i++) {
						PresentReward info = new PresentReward();
						
						string item_id 		= jsoUtil.jsoStringRead(jsonObj, "res_data", "codeList", i, "itemId");
						int item_cnt 		= jsoUtil.jsoIntRead(jsonObj, "res_data", "codeList", i, "itemCnt");
						string item_type 	= jsoUtil.jsoStringRead(jsonObj, "res_data", "codeList", i, "itemType");
						
						info.item_id = item_id;
						info.cnt = item_cnt;
						info.item_type = item_type;
						codeAry.Add(info);
						
					}
					
					setRewards(codeAry, _textureAvatars);
				}
				break;
				
			case csNetManager.Url_Type.Friend2AddInviteFriend :
				// The total is replaced by the server's friendCnt, while the today count is left
				// as it is.
				nInvite_total_count = jsoUtil.jsoIntRead(jsonObj, "res_data", "friendCnt");
				
				setInviteCountLabels();
				break;
				
			case csNetManager.Url_Type.Friend2InviteKatokFriend:
				{
					// Both counters are raised locally instead of being read back. When the total
					// reaches exactly 10, 20 or 30 (for example, 9 becoming 10), FR00027 pops up
					// with that number.
					nInvite_total_count++;
					nInvite_today_count++;
					
					if(nInvite_total_count == 10 ||
						nInvite_total_count == 20 ||
						nInvite_total_count == 30) {
						csPopup.showPopupOK(string.Empty, string.Empty,
							csGameManager.GetString("FR00027").Replace("@d", nInvite_total_count.ToString()), null);
					}
					setInviteCountLabels();
					
				}
				break;
				
			case csNetManager.Url_Type.FacebookFacebookInvite:
				{
					
					if(type == csNetManager.Url_Type.FacebookFacebookInvite) {
						// A flag of N returns before any counter changes, so that invite is not
						// counted.
						string after_invite_flag = jsoUtil.jsoStringRead(jsonObj, "res_data", "after_invite_flag");
						if(after_invite_flag.Equals("N")) return true;
					}
					
					nInvite_total_count++;
					nInvite_today_count++;
					
					if(nInvite_total_count == 10 ||
						nInvite_total_count == 20 ||
						nInvite_total_count == 30) {
						csPopup.showPopupOK(string.Empty, string.Empty,
							csGameManager.GetString("FR00027").Replace("@d", nInvite_total_count.ToString()), null);
					}
					setInviteCountLabels();
				}
				break;
			}
		}
		
		return true;
	}
	#endregion
	
	/// <summary>
	/// One reward row parsed from presentList or codeList; cnt is the number shown after the item
	/// name.
	/// </summary>
	public class PresentReward {
		public string item_type = string.Empty;
		public string item_id = string.Empty;
		public string title = string.Empty;
		public int cnt = 0;
	}

}
