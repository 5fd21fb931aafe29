/*
 * Runs the friends screen. A tab controller picks one of six list kinds, and each tab change
 * resets paging and asks the server for that list. Every reply comes back through ReceiveData,
 * which works out the page count and fills the current tab's list content. Later pages come
 * through evAddAction, which is guarded by currentPage, mMaxPage and the network busy flag. The
 * Kakao invite tab takes a longer path: it first fetches the Kakao SDK friend list, then the
 * server's invited users, and setInviteList merges the two locally in pages of 30.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;




public class csFriend : csSceneBase
{
	/// <summary>
	/// Tab index plus one gives the matching value, because none takes slot 0. For example, tab
	/// index 0 is Friend and tab index 3 is Recommand.
	/// </summary>
	public enum kTapType
	{
		none = 0,
		Friend,
		KatokFriend,
		Follower,
		Recommand,
		Invite,
		KatokInvite,
	}
	
	/*****************************************************************/
	
	[SerializeField] private csTabControllerA _tab = null;
	
	/*****************************************************************/
	[HideInInspector]
	public kTapType currentTap = kTapType.none;

	/*****************************************************************/
	private string _maxFriendCount = "30";
	private string _myFriendCount = "00";
	
	/// <summary>
	/// Compares the two counts as text, so it is true only when the strings match exactly, such as
	/// "30" against "30".
	/// </summary>
	public bool checkFriendMax()
	{
		return _myFriendCount.Equals(_maxFriendCount);
	}
	
	/// <summary>
	/// Starts at -1 until a tab is chosen. Server lists are requested from page 0, while the Kakao
	/// invite list counts pages from 1.
	/// </summary>
	private int currentPage = -1;
	private string searchNickname = string.Empty;
	/// <summary>
	/// Last page number allowed by evAddAction. It is recomputed from each list reply or from the
	/// Kakao friend count.
	/// </summary>
	private int mMaxPage;
	private bool isLoading = false;
	
	
	protected override void Awake()
	{
		base.Awake();
		
		// With no previous scene recorded, the back target falls back to the room scene.
		if(PrevState == csGameManager.SceneState.NONE)
		{
			PrevState = csGameManager.SceneState.MYROOM;
		}
	}
	
	protected override void Start()
	{
		base.Start();
		
		string inviteCode = GM.GameInfo.UserInfo.InviteCode;
		MyDebug.Log("invite_code : " + inviteCode);
		
		if(_tab != null)
		{
			_tab.evTabChange += new csTabControllerA.TabChange(evChangeTab);
			
			// The Recommand content sits at tab index (int)Recommand - 1 = 3. Its search event
			// restarts the recommend list with a nickname filter.
			csRecommandList rec = _tab.getContents()[(int)kTapType.Recommand - 1].GetComponent<csRecommandList>();
			rec.evSearch += new csRecommandList.OnSearch(OnSearchFriend);
			
			// The first list load is delayed through WaitForStart so that it runs after this
			// frame's startup work.
			StartCoroutine("WaitForStart");
			
		}
	}
	
	void OnDestroy()
	{
		if(_tab != null)
		{
			// Removing a fresh delegate detaches the earlier one, because delegate equality
			// compares target and method.
			_tab.evTabChange -= new csTabControllerA.TabChange(evChangeTab);
		}
	}
	
	IEnumerator WaitForStart()
	{
		yield return new WaitForSeconds(0.1f);

		// Loads whichever tab the controller currently shows, exactly as a user tab change would.
		evChangeTab(_tab.TabIndex);
	}
	
	protected override void Update()
	{
	}
	
	
	void OnGUI()
	{
	}
	
	private void OnBanner()
	{
		if(!string.IsNullOrEmpty(GM.GameInfo.InBannerURL))
		{
			Application.OpenURL(GM.GameInfo.InBannerURL);
		}
	}
	
	private void OnHome()
	{
		GM.MoveSceneDrawLoading(csGameManager.SceneState.MYROOM);
	}
	
	private void OnPrevView()
	{
		OnHome();
	}
	
	private void OnHelp()
	{
		Debug.Log("HELP");
	}
	
	public void OnRefresh()
	{
		// Paging restarts at 0 before the tab controller reset.
		currentPage = 0;
		_tab.OnReset();
	}
	
	private void OnRecommandFriend()
	{
	}
	
	private void OnRecommandPresent()
	{
		string[] arr = new string[]{};
		csUniWebView.getObjectFromPrefab(MAINPANEL).GetComponent<csUniWebView>().Init("/webView/inviteFriendPresent", arr);
	}
	
	/// <summary>
	/// Called with the page to load next. It returns without a request when the page is not
	/// positive, is already current, or is beyond mMaxPage, when no tab is set, or when a network
	/// call or load is in progress.
	/// </summary>
	private void evAddAction(int page)
	{
		MyDebug.Log("evAddAction");
		if( page <= 0 ) { return ; }
		if( currentPage == page ) { return ; }
		if( page > mMaxPage ) { return ; }
		if( currentTap == kTapType.none ) { return ; }
		
		csNetManager.Url_Type url_type;
		
		if( GM.NetManager.isConnect || isLoading ) { return ; }
		switch(currentTap)
		{
		case kTapType.KatokFriend:
			{
				if (C.IsKatokMode) {
					url_type = csNetManager.Url_Type.Friend2GetKatokGameFriend;
				}
				else {
					url_type = csNetManager.Url_Type.FacebookGameFriendList;
				}
				SendGetFriendList(url_type, page);
				break;
			}
			
		case kTapType.Friend:
			url_type = csNetManager.Url_Type.Friend2GetFriend;
			SendGetFriendList(url_type, page);
			break;
		case kTapType.Follower:
			url_type = csNetManager.Url_Type.Friend2GetFollower;
			SendGetFriendList(url_type, page);
			break;
		case kTapType.Recommand:
			url_type = csNetManager.Url_Type.Friend2GetRecommend;
			// Passes the remembered search nickname so that later recommend pages keep the same
			// filter.
			SendGetFriendList(searchNickname, url_type, page);
			break;
		case kTapType.Invite:
			// Invite tabs record the page here, because their request paths do not go through
			// SendGetFriendList, which otherwise sets currentPage.
			currentPage = page;
			url_type = csNetManager.Url_Type.Friend2InviteFriend;
			SendGetFriendList(url_type, page);
			break;
		case kTapType.KatokInvite:
			currentPage = page;
			getKatokFriend();
			break;
		}
	}
	
	private void evChangeTab(int index)
	{
		// Maps the tab index to kTapType by skipping none, and restarts paging at 0.
		currentTap = (kTapType)(index + 1);
		currentPage = 0;
		
		setTabContent(index);
	}
	
	private void setTabContent(int index)
	{
		// Clears the new tab's list before it is refilled from the reply.
		csFriendListContentBase fl = _tab.getCurrentContent().GetComponent<csFriendListContentBase>();
		fl.Init();
		
		csNetManager.Url_Type url_type;
		
		switch(index)
		{
		case 0:
			url_type = csNetManager.Url_Type.Friend2GetFriend;
			SendGetFriendList(url_type, currentPage);
			break;
		case 1:
			{
				if (C.IsKatokMode) {
					url_type = csNetManager.Url_Type.Friend2GetKatokGameFriend;
				}
				else {
					url_type = csNetManager.Url_Type.FacebookGameFriendList;
				}
				SendGetFriendList(url_type, currentPage);
				break;
			}
		case 2:
			url_type = csNetManager.Url_Type.Friend2GetFollower;
			SendGetFriendList(url_type, currentPage);
			break;
		case 3:
			// Opening the recommend tab drops any earlier search filter.
			searchNickname = string.Empty;
			url_type = csNetManager.Url_Type.Friend2GetRecommend;
			SendGetFriendList(string.Empty, url_type, currentPage);
			break;
		case 4:
			break;
		case 5:
			// The Kakao invite list starts at page 1, because setInviteList takes its first index
			// as (page - 1) * 30.
			currentPage = 1;
			getKatokFriend();
			break;
		}
	}
	
	private void getKatokFriend()
	{
		// Asks the Kakao SDK for the friend list. Success continues in onFriendsComplete, and
		// errors go to GM.KatokError.
		KakaoNativeExtension.Instance.Friends(new KakaoResponseHandler.CompleteDelegate(onFriendsComplete), new KakaoResponseHandler.ErrorDelegate(GM.KatokError));
	}
	
	private void onFriendsComplete()
	{
		// After the SDK friends load, the server is asked which of them were already invited. The
		// reply reaches ReceiveData and then setInviteList.
		SendGetKatokFriendList();
	}
	
	
	/// <summary>
	/// array holds the user IDs the server reports as already invited, and page counts from 1.
	/// </summary>
	private void setInviteList(List<string> array, int page)
	{
		if( KakaoFriends.Instance.hasFriends() )
		{
			MyDebug.Log("setInviteList");
			int size = (int)KakaoFriends.Instance.friends.Count;
			
			MyDebug.Log("total kakao friend: " + size);
			MyDebug.Log("setInviteList page : " + page);
			if( size <= 0 ) {return;}
			// Ceiling of size / 30, e.g. 45 gives 2 and 60 gives 60 / 30 + 1 - 1 = 2.
			mMaxPage = (size / 30) + 1;
			if( size >= 30 )
			{
				if( (size % 30) == 0 )
				{
					mMaxPage -= 1;
				}
			}
			int limit = 0;
			
			// For example, with size 45 and page 2, limit is 45, so the loop below runs over
			// indices 30 to 44. With page 1, limit is 30 and the loop covers 0 to 29.
			if(size >= (30*(int)page))
			{
				limit = (int)(30*page);
			}
			else
			{
				limit = (int)size;
			}
			
			csFriendListContentBase fl = _tab.getCurrentContent().GetComponent<csFriendListContentBase>();
			List<KakaoFriends.Friend> fiArr = KakaoFriends.Instance.friends;
			
			Dictionary<string, KakaoGameFriends.KakaotalkFriend> kakaotalkFriends = KakaoGameFriends.Instance.kakaotalkFriends;
			
			foreach(string key in kakaotalkFriends.Keys) 
			{
				MyDebug.Log("key : " + key);
			}
			
			for(int i = (page - 1) * 30; i < limit; i++)
			{
				bool isUsing = false;
				// A friend is marked in use when their device is unsupported or when their ID is
				// in the invited list.
				if(fiArr[i].supportedDevice)
				{
					foreach(string id in array)
					{
						if(fiArr[i].userid.Equals(id))
						{
							isUsing = true;
						}
					}
				}
				else
				{
					isUsing = true;
				}
				fl.Add(kTapType.Invite, fiArr[i], isUsing);
			}
		}
	}
	
	private void setFBInviteList()
	{
	}
	
	private void OnSearchFriend(string nickname)
	{
		_tab.OnClearList();
		currentPage = 0;
		searchNickname = nickname;
		// Restarts the recommend list at page 0 with the nickname filter. The nickname is stored
		// so evAddAction can fetch further pages with it.
		SendGetFriendList(nickname, csNetManager.Url_Type.Friend2GetRecommend, currentPage);
	}
	
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////////////
	private void SendGetFriendList(csNetManager.Url_Type type, int page)
	{
		// Alternating key and value pairs, with 30 rows per page.
		string[] reqArr = new string[] {
			"page", page.ToString(),
				"max_list", 30.ToString()
		};
		
		// currentPage is set before the reply arrives, so evAddAction skips a repeat request for
		// the same page while this one is pending.
		currentPage = page;
		GM.NetManager.SendPacket(reqArr, type, gameObject, ReceiveData);
	}
	
	private void SendGetFriendList(string searchNickname, csNetManager.Url_Type type, int page)
	{
		string[] reqArr = new string[] {
			"s_nickname", searchNickname,
				"page", page.ToString(),
				"max_list", 30.ToString()
		};
		
		currentPage = page;
		GM.NetManager.SendPacket(reqArr, type, gameObject, ReceiveData);
	}

	private void SendGetKatokFriendList() {
		MyDebug.Log("SendGetKatokFriendList");
		string[] reqArr = new string[] {};
		
		GM.NetManager.SendPacket(reqArr, csNetManager.Url_Type.Friend2GetKatokFriend, gameObject, ReceiveData);
	}
	
	private void SendGetFacebookInviteCnt(int page)
	{
		// Same key and value layout as SendGetFriendList, but currentPage is left unchanged and
		// the current tab's invite counts are shown as zero.
		string[] reqArr = new string[] {
			"page",  page.ToString(),
				"max_list", 30.ToString()
		};

		GM.NetManager.SendPacket(reqArr, csNetManager.Url_Type.Friend2InviteFriend, gameObject, ReceiveData);
		
		csFriendInvite inv = _tab.getCurrentContent().GetComponent<csFriendInvite>();
		inv.setInviteCount(0, 0);
	}
	
	
	
	/// <summary>
	/// Returns false only for a null or empty reply. Any other reply returns true, even when the
	/// result check fails and nothing is shown.
	/// </summary>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if(jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		
		JSONObject jsoResult = new JSONObject(jsonStr);
		int length			 = -1;
		string userIDField   = string.Empty;
		string dateField	 = string.Empty;
		
		if(jsoUtil.jsoResultCheck(jsoResult))
		{
			int _total_cnt = 0;
			MyDebug.Log(type);
			
			// The first switch reads totals and the page count. The two invite-count cases finish
			// here and return early.
			switch (type) {
			case csNetManager.Url_Type.Friend2GetKatokFriend:
			{
				csFriendInvite inviteContent = _tab.getCurrentContent().GetComponent<csFriendInvite>();
				
				List<string> comparisonArray = new List<string>();
				string ableInvite = jsoUtil.jsoStringRead(jsoResult, "res_data", "ableInvite");
				int kakao_todayInviteCnt = jsoUtil.jsoIntRead(jsoResult, "res_data", "todayInviteCount");
				int kakao_totalInviteCnt = jsoUtil.jsoIntRead(jsoResult, "res_data", "totalInviteCount");
				int kakao_invited_cnt = jsoUtil.jsoIntRead(jsoResult, "res_data", "invitedCount");
				inviteContent.setInviteCount(kakao_totalInviteCnt, kakao_todayInviteCnt);
				
				for(int i = 0; i < kakao_invited_cnt; i++)
				{
					string res_user_id = jsoUtil.jsoStringRead(jsoResult, "res_data", "invitedUserId", i, "user_id");
					string senddate = jsoUtil.jsoStringRead(jsoResult, "res_data", "invitedUserId", i, "senddate");
					comparisonArray.Add(res_user_id);
				}
				
				List<csFriendInvite.PresentReward> presentArr = new List<csFriendInvite.PresentReward>();
				// Reads exactly three present entries. int.Parse throws if an item_cnt is not a
				// whole number.
				for(int i = 0; i < 3; i ++)
				{
					csFriendInvite.PresentReward pReward = new csFriendInvite.PresentReward();
					string res_reward_item_id = jsoUtil.jsoStringRead(jsoResult, "res_data", "presentList", i, "item_id");
					string res_reward_item_cnt = jsoUtil.jsoStringRead(jsoResult, "res_data", "presentList", i, "item_cnt");
					pReward.item_id = res_reward_item_id;
					pReward.cnt = int.Parse(res_reward_item_cnt);
					pReward.item_type = "U";
					presentArr.Add(pReward);
				}
				inviteContent.setKakaoReward(presentArr);
				// Fills the invite list for the page stored before the Kakao request.
				setInviteList(comparisonArray, currentPage);
				
				
				return true;
			}
				
			case csNetManager.Url_Type.FacebookFacebookInviteCnt:
			{
				csFriendInvite inviteContent = _tab.getCurrentContent().GetComponent<csFriendInvite>();
				
				int friend_cnt = jsoUtil.jsoIntRead(jsoResult, "res_data", "friend_cnt");
				int friend_all_cnt = jsoUtil.jsoIntRead(jsoResult, "res_data", "friend_all_cnt");
				inviteContent.setInviteCount(friend_all_cnt, friend_cnt);
				setFBInviteList();
				
				return true;
			}
				
			case csNetManager.Url_Type.Friend2GetFriend:
			case csNetManager.Url_Type.Friend2GetFollower:
			case csNetManager.Url_Type.Friend2GetRecommend:
			case csNetManager.Url_Type.Friend2GetKatokGameFriend:
			case csNetManager.Url_Type.FacebookGameFriendList:
				_total_cnt = jsoUtil.jsoIntRead(jsoResult, "res_data", "total_cnt");
				// Ceiling of the total over 30, except that a total of 0 still gives 1. For
				// example, 30 gives 1 and 31 gives 2.
				mMaxPage = (_total_cnt / 30) + 1;
				if(_total_cnt >= 30)
				{
					if((_total_cnt % 30) == 0)
					{
						mMaxPage -= 1;
					}
				}
				break;
				
			case csNetManager.Url_Type.Friend2InviteFriend:
			{
				csFriendInvite inviteContent = _tab.getCurrentContent().GetComponent<csFriendInvite>();
				int kakao_friend_cnt = jsoUtil.jsoIntRead(jsoResult, "res_data", "friendCnt");
				_total_cnt = jsoUtil.jsoIntRead(jsoResult, "res_data", "inviteFriendCnt");
				inviteContent.setInviteCount(kakao_friend_cnt, 0);
				inviteContent.setRecommandCount(_total_cnt);
				
				mMaxPage = (_total_cnt / 30) + 1;
				if(_total_cnt >= 30)
				{
					if((_total_cnt % 30) == 0)
					{
						mMaxPage -= 1;
					}
				}
				break;
			}
				
				
				
			default:

				break;

			}
			
			csFriendListContentBase fl = _tab.getCurrentContent().GetComponent<csFriendListContentBase>();
			
			kTapType tap = kTapType.none;
			
			// The second switch picks the JSON array name and row count for the reply, and the tab
			// type used to add each row.
			switch (type) {
			case csNetManager.Url_Type.Friend2GetFriend:
				{
					csFriendList friendList = _tab.getCurrentContent().GetComponent<csFriendList>();
					int maxcnt = jsoUtil.jsoIntRead(jsoResult, "res_data", "max_cnt");
					MyDebug.Log("max_cnt : " + maxcnt);
					// Only the Friend reply carries a friend cap, which is passed to the list with
					// the total.
					friendList.MaxFriendCount = maxcnt;
					friendList.SetFriendNum(_total_cnt);
					length = jsoUtil.jsoIntRead(jsoResult, "res_data", "friend_cnt");
					userIDField = "friend";
					dateField = "logindate";
					tap = kTapType.Friend;
				}
				break;
			case csNetManager.Url_Type.Friend2GetKatokGameFriend:
			case csNetManager.Url_Type.FacebookGameFriendList:
				{
					csFriendKatokList friendList = _tab.getCurrentContent().GetComponent<csFriendKatokList>();
					friendList.SetFriendNum(_total_cnt);
					length = jsoUtil.jsoIntRead(jsoResult, "res_data", "friend_cnt");
					userIDField = "friend";
					dateField = "logindate";
					tap = kTapType.KatokFriend;
				}
				break;
			case csNetManager.Url_Type.Friend2GetFollower:
				length = jsoUtil.jsoIntRead(jsoResult, "res_data", "follower_cnt");
				userIDField = "follower";
				dateField = "logindate";
				tap = kTapType.Follower;
				break;
			case csNetManager.Url_Type.Friend2GetRecommend:
				length = jsoUtil.jsoIntRead(jsoResult, "res_data", "friend_cnt");
				userIDField = "friend";
				dateField = "logindate";
				tap = kTapType.Recommand;
				break;
			case csNetManager.Url_Type.Friend2InviteFriend:
				// Invite rows are counted by the size of this page, while inviteFriendCnt above is
				// the overall total.
				length = jsoUtil.jsoIntRead(jsoResult, "res_data", "inviteFriendPageCnt");
				userIDField = "inviteFriend";
				dateField = "logindate";
				tap = kTapType.Invite;
				break;
			default:
				break;
			}
			
			// length stays -1 for types not handled above, so the loop adds nothing in that case.
			for(int i = 0; i < length; i++)
			{
				string id = jsoUtil.jsoStringRead(jsoResult, "res_data", userIDField, i, "user_id");
				string name = jsoUtil.jsoStringRead(jsoResult, "res_data", userIDField, i, "nickname");
				string picture = jsoUtil.jsoStringRead(jsoResult, "res_data", userIDField, i, "avatar_m");
				string lastdate = jsoUtil.jsoStringRead(jsoResult, "res_data", userIDField, i, "logindate");
				string memo = jsoUtil.jsoStringRead(jsoResult, "res_data", userIDField, i, "introduce");
				string rank = string.Empty;
				string charm = jsoUtil.jsoStringRead(jsoResult, "res_data", userIDField, i, "charm");
				string save_pt = jsoUtil.jsoStringRead(jsoResult, "res_data", userIDField, i, "nice_pt");
				string updatedate = jsoUtil.jsoStringRead(jsoResult, "res_data", userIDField, i, dateField);
				
				bool isPresent = false;

				bool isFriend = false;
				switch (tap) {
				case kTapType.Friend:
				case kTapType.KatokFriend:
					isFriend = true;
					// A positive able_candy marks a friend who can be sent a present.
					byte   able_candy   = jsoUtil.jsoByteRead(jsoResult, "res_data", userIDField, i, "able_candy");
					MyDebug.Log("able_candy : " + able_candy);
					isPresent = (able_candy > 0)?true:false;
					break;
				case kTapType.Follower:
					// For followers, is_friend decides whether they are already friends back.
					byte    isFollow    = jsoUtil.jsoByteRead(jsoResult, "res_data", userIDField, i, "is_friend");
					isFriend = (isFollow > 0)?true:false;
					break;
				case kTapType.Recommand:
					break;
				default:
					break;
				}
				bool isNotFriend = false;
				
				fl.Add(tap, new csFriendInfo(id, name, picture, memo, rank, charm, save_pt, updatedate, isPresent, isFriend, null, isNotFriend));
			}
			
			
			
			fl.setNotFound();
		}
		
		return true;
	}
}
