/*
 * Shows a full-screen list of fan clubs in one of three modes: requested clubs, a random search,
 * or a keyword search with filters. Init sets the fan club, the info and the mode, and InitSearch
 * supplies the keyword and filters that Search mode sends. Start shows the content object for the
 * mode and sends the first request. Every server reply goes through receiveData, which either
 * computes the page count and adds one row per club, or handles a join result. A row's join event
 * sends a join request, and a confirmed join opens the fan club main view and closes this one.
 */
using UnityEngine;


public class csFanclubClubList : csFullSCComponentBase
{
	public   enum         ListType
	{
		None,
		Requested,       // 참여권한 요청 리스트 
		SearchRandom,    // 클럽찾기 랜돔 리스트
		Search,          // 클럽찾기 검색 리스트
	}

	[SerializeField] UILabel _labelFCName; ///< 검색 했을 때 나오는 검색 내용.

	[SerializeField] UILabel     _labelSearchType; ///< 집행부 찾기에서 검색 문구 
	[SerializeField] csTableItemManager _tableManaber;
	[SerializeField] csDownloadManager _downloadManager;


	csFanClub _fanclub = null;
	ListType _listType = ListType.None;
	csFanclubInfo _info = null;
	/// <summary>
	/// -1 means no page has been requested yet; Search mode sets it to 1 in Start, and evAddAction
	/// compares against it to skip repeated requests.
	/// </summary>
	int  currentPage = -1;
	/// <summary>
	/// Set by receiveData from the total club count; evAddAction rejects pages above it.
	/// </summary>
	int _maxPage;
	string _strSearchWord = string.Empty;
	csFanclubCreateNSearch.BtnAcceptType _acceptType;
	csFanclubCreateNSearch.BtnActivityType _activityType;

	/// <summary>
	/// One object per non-None list type, indexed by the ListType value minus 1: Requested is 0,
	/// SearchRandom is 1, Search is 2.
	/// </summary>
	[SerializeField] GameObject[] obj_typeContent = new GameObject[3];

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string prefabPath		= C.getPrefabPath() + "FanClub/FanClubClubList";
		
		GameObject newItem		= Instantiate(Resources.Load(prefabPath), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		
		if (newItem == null)
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		newItem.transform.parent = parent.transform;		
		newItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		csAssistFunc.LocalTransformSetZ(newItem.transform, -10f);
	
		return newItem;
	}

	protected override void Awake()
	{
		base.Awake();
		// The top bar's back button uses the same routing as OnPrevView.
		TOPBAR.evBack += delegate() { 
			OnPrevView(); 
		};
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		// The table is started before any request goes out, so rows added by receiveData have a
		// running table to join.
		_tableManaber.StartUpdate();

		// Init has to set a mode other than None before Start, because None would index -1 here.
		obj_typeContent[(int)_listType - 1].SetActive(true);

		switch (_listType)
		{
		case ListType.Requested:
			break;
		case ListType.Search:
			string strSearchTitle = csGameManager.GetString("FA000046");
			// The bracketed hex values are NGUI color tags that color the keyword inside the title
			// text.
			strSearchTitle = strSearchTitle.Replace("@s1", "[ea68a2]" + _strSearchWord);
			_labelFCName.text = strSearchTitle;				
												
			// "@s1" is replaced by the accept-type text and "@s2" by the activity-type text, each
			// taken from the string table.
			string strSearchType = "[ea68a2]@s1[3d2007] / [ea68a2]@s2";
			
			if (_acceptType == csFanclubCreateNSearch.BtnAcceptType.Auto)
				strSearchType = strSearchType.Replace("@s1", csGameManager.GetString("FA000011"));
			else 
				strSearchType = strSearchType.Replace("@s1", csGameManager.GetString("FA000012"));
			
			
			if (_activityType == csFanclubCreateNSearch.BtnActivityType.Activity)
				strSearchType = strSearchType.Replace("@s2", csGameManager.GetString("FA000013"));
			else 
				strSearchType = strSearchType.Replace("@s2", csGameManager.GetString("FA000014"));				

			_labelSearchType.text = strSearchType;

			// Search mode asks for page 1, with 10 clubs per page.
			currentPage = 1;			
			sendGetClubList(_info.EventId, currentPage, 10, _acceptType, _activityType, _strSearchWord);
			break;
		case ListType.SearchRandom:
			// The random list sends an empty page and list size, with "0" for both filters.
			sendGetRandomList(_info.EventId);
			break;
		}
	}

	public void Init(csFanClub fanclub, csFanclubInfo info, ListType type)
	{
		_fanclub = fanclub;
		_info = info;
		_listType = type;
	}

	public void InitSearch(string searchWord,
	                       csFanclubCreateNSearch.BtnAcceptType acceptType, 
	                       csFanclubCreateNSearch.BtnActivityType activityType)
	{
		_strSearchWord = searchWord;
		_acceptType = acceptType;
		_activityType = activityType;
	}
	
	void OnDestroy()
	{
		// Pending avatar downloads are stopped and the rows are removed when the view is
		// destroyed.
		_downloadManager.stopAllDownload ();		
		_tableManaber.removeAllItem ();
	}

	// Update is called once per frame
	void Update()
	{		
	}

/* 	
*	button event
*/
	private void OnHome()
	{
		GM.MoveSceneHome();
	}

	private void OnPrevView()
	{		
		// Both search modes return to the create-and-search view in Search mode; Requested or None
		// returns to the fan club top view. Either way, this view then closes.
		if (_listType == ListType.Search || 
		    _listType == ListType.SearchRandom)
		{
		    GameObject obj_clubCNS = csFanclubCreateNSearch.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		    csFanclubCreateNSearch clubCNS = obj_clubCNS.GetComponent<csFanclubCreateNSearch>();
		    clubCNS.Init(_fanclub, _info, csFanclubCreateNSearch.ViewType.Search);
		} else {
			GameObject clubTop = csFanclubTop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csFanclubTop fanclubTop = clubTop.GetComponent<csFanclubTop>();		
			fanclubTop.Init(_fanclub, _info);
		}
		
		OnBack();
	}

	private void OnHelp()
	{
		csHelp.showHelp(csHelp.MenuType.FANCLUB);
	}

	private void OnRefresh()
	{
		// Refresh acts only in random mode: it clears the rows, restarts the table and requests a
		// new random list.
		if (_listType == ListType.SearchRandom)
		{
			_tableManaber.removeAllItem();
			_tableManaber.StartUpdate();
			sendGetRandomList(_info.EventId);
		}
	}
	
	void addListItem(csFanclubClubInfo itemInfo)
	{
		string prefabPath = C.getPrefabPath() + "FanClub/FanclubClubListItem";
		GameObject newObj = _tableManaber.addItemFromPrefab(prefabPath, -1f);
		csFanclubClubListItem item = newObj.GetComponent<csFanclubClubListItem>();
		item.Init(itemInfo, _listType);
		// Each row reports its join button here, and the handler sends a join request for that
		// row's club.
		item.evTouchJoinButton += evTouchJoinButton;
		item.setDownloadmanager (_downloadManager);
	}

	private void evTouchJoinButton(csFanclubClubListItem item)
	{	
		csFanclubClubListItem selectItem = item;
		sendJoinClub(_info.EventId, selectItem.Info.ClubId);
	}

	private void evAddAction(int page)
	{
		// A page outside 1 to _maxPage, or the page already shown, is ignored. For example, with
		// _maxPage 3 and currentPage 1, a request for page 2 passes and page 4 is dropped.
		if (page <= 0 || currentPage == page || page > _maxPage)
			return;

		// No new page is requested while the network manager's isConnect is true.
		if (GM.NetManager.isConnect)
			return;

		currentPage = page;
		sendGetClubList(_info.EventId, currentPage, 10, _acceptType, _activityType, _strSearchWord);
	}

	private void evJoinOK(string key)
	{
		// Runs from the success popup's OK callback: it opens the fan club main view with the same
		// fan club and info, then closes this list.
		GameObject fanclubMain = csFanclubMain.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csFanclubMain clubMain = fanclubMain.GetComponent<csFanclubMain>();
		clubMain.Init(_fanclub, _info);
		
		OnBack();
	}

	private void sendJoinClub(string eventId, string clubId)
	{
		string[] objParams = { "club_id", clubId,
			                     "evt_id", eventId
		};

		// The reply is handed to receiveData, and its return value is passed back to SendPacket.
		GM.NetManager.SendPacket(objParams, csNetManager.Url_Type.FanClubJoinClub, this.gameObject, (csNetManager.Url_Type type, string jsonStr)=>{
			return this.receiveData(type, jsonStr);
		});
	}

	private void sendGetRandomList(string eventId)
	{
		string[] objParams = { "page", string.Empty,           
			                     "max_list", string.Empty,
			                     "join_type", "0", // join_type : 0-All,1-Auto,2-Manual 
			                     "club_type", "0", // club_type : 0-All,1-Normal,2-Volunteer
			                     "search_str", string.Empty,
			                     "evt_id", eventId
		};

		GM.NetManager.SendPacket(objParams, csNetManager.Url_Type.FanClubGetClubList, this.gameObject, (csNetManager.Url_Type type, string jsonStr)=>{
			return this.receiveData(type, jsonStr);
		});
	}
	
	private void sendGetRequestClubList(string eventId)
	{
		string[] objParams = { "evt_id", eventId
		};

		GM.NetManager.SendPacket(objParams, csNetManager.Url_Type.FanClubGetRequestClubList, this.gameObject, (csNetManager.Url_Type type, string jsonStr)=>{
			return this.receiveData(type, jsonStr);
		});
	}
	
	private void sendGetClubList(string eventId, int page, int maxList,
	                             csFanclubCreateNSearch.BtnAcceptType acceptType, csFanclubCreateNSearch.BtnActivityType activityType,
	                             string searchWord)
	{
		// Search requests never send "0" for the filters: an Auto accept type sends join_type "1"
		// and any other sends "2"; an Activity type sends club_type "1" and any other sends "2".
		string[] objParams = { "page", page.ToString(),
			                     "max_list", maxList.ToString(),   // 10개씩 보여준다.
			                     "join_type", acceptType == csFanclubCreateNSearch.BtnAcceptType.Auto ? "1" : "2",  // join_type : 0-All,1-Auto,2-Manual 
			                     "club_type", activityType == csFanclubCreateNSearch.BtnActivityType.Activity ? "1" : "2",  // club_type : 0-All,1-Normal,2-Volunteer	 
			                     "search_str", searchWord,
			                     "evt_id", eventId
		};

		GM.NetManager.SendPacket(objParams, csNetManager.Url_Type.FanClubGetClubList, this.gameObject, (csNetManager.Url_Type type, string jsonStr)=>{
			return this.receiveData(type, jsonStr);
		});
	}

	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// A null or empty reply returns false; any other reply returns true, even when the result
		// check fails and nothing is parsed.
		if (jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject jsonObj = new JSONObject(jsonStr);
		int jsonCount;
	
		if (jsoUtil.jsoResultCheck(jsonObj) == true)
		{
			switch (type)
			{
			case csNetManager.Url_Type.FanClubGetClubList :
			case csNetManager.Url_Type.FanClubGetRequestClubList :
			{							
				int cntAll = jsoUtil.jsoIntRead(jsonObj, "res_data", "total_cnt");
				
				// The page count is rounded up at 10 clubs per page. With 25 clubs, 25/10+1 is 3.
				// With 20 clubs it is first 3, then drops to 2. With 0 to 9 clubs it stays 1.
				_maxPage = cntAll / 10 + 1;
				
				if(cntAll >= 10 && (cntAll % 10) == 0)
					_maxPage--;
				
				// club_cnt rows from this reply are appended to the table; earlier pages' rows are
				// not removed here.
				jsonCount = jsoUtil.jsoIntRead(jsonObj, "res_data", "club_cnt");	
				
				for (int a = 0; a < jsonCount; ++a)
				{
					string clubId = jsoUtil.jsoStringRead(jsonObj, "res_data", "clubs", a, "club_id");
					string clubName = jsoUtil.jsoStringRead(jsonObj, "res_data", "clubs", a, "club_name");
					string userId = jsoUtil.jsoStringRead(jsonObj, "res_data", "clubs", a, "user_id");
					string leaderName = jsoUtil.jsoStringRead(jsonObj, "res_data", "clubs", a, "nickname");
					string curUserCnt = jsoUtil.jsoStringRead(jsonObj, "res_data", "clubs", a, "cur_user_cnt");
					string maxUserCnt = jsoUtil.jsoStringRead(jsonObj, "res_data", "clubs", a, "max_user_cnt");								
					string joining = jsoUtil.jsoStringRead(jsonObj, "res_data", "clubs", a, "joining");
					string imgurl = jsoUtil.jsoStringRead(jsonObj, "res_data", "clubs", a, "avatar");
					// joining "1" sets the first flag and "2" sets the second; any other value
					// leaves both false.
					addListItem(new csFanclubClubInfo(clubId, 
					                                  clubName, 
					                                  userId, 
					                                  leaderName,
					                                  curUserCnt, 
					                                  maxUserCnt,		                                 
					                                  joining.Equals("1"),
					                                  joining.Equals("2"),
					                                  imgurl));
				}
				
				break;
			}
			case csNetManager.Url_Type.FanClubJoinClub :
			{
				string result = jsoUtil.jsoStringRead(jsonObj, "res_data", "join_result"); // Y or N
				string clubId = jsoUtil.jsoStringRead(jsonObj, "res_data", "club_id");
				string clubName = jsoUtil.jsoStringRead(jsonObj, "res_data", "club_name");
				// The returned club id and name are stored in the info before the result is
				// checked, so both outcomes update it.
				_info.setClubInfo(clubId, clubName);

				// A result of "N" shows a plain OK popup; any other result shows a popup whose OK
				// button calls evJoinOK.
				if (result.Equals("N"))
					csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("FA000060").Replace("@s1", clubName));
				else
					csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("FA000061").Replace("@s1", clubName), evJoinOK);
				
				break;
			}
			default :
				break;			
			}
		}
		return true;
	}
}
