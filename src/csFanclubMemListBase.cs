/*
 * Drives one paged fan-club list tab. The serialized _listType picks which of three server
 * requests sendGetList makes. receiveData turns the JSON reply into table rows through Add, stores
 * the page count in mMaxPage, updates the member count on the parent csFanclubMemberList and then
 * calls setNotFound. Init requests page 1 with 10 rows, and evAddAction asks for other pages only
 * when GM.NetManager.isConnect is false. Row buttons call back into evVisit, evAccept and
 * evReject; accept and reject keep the nickname in _sendUserNickname, and the result popup clears
 * and reloads the list through evSendComplete.
 */
using System;
using UnityEngine;

public class csFanclubMemListBase : csTabContentBase
{
    [SerializeField]
    protected csTableItemManager _tableManager;
    [SerializeField]
    protected csDownloadManager _downloadManager;
    [SerializeField]
    protected csFanclubMemberList _fanclubMember;

    public enum ListType
    {
        Rank = 0,
        Member,
        Request,
    }

    /// <summary>
    /// Set in the inspector. It chooses the request in sendGetList and is handed to every row, so
    /// each row shows the buttons for this list kind.
    /// </summary>
    [SerializeField]
    ListType _listType;

    /// <summary>
    /// Optional row outside the table that shows the current user's own ranking; it is filled only
    /// from Rank replies.
    /// </summary>
    [SerializeField]
    protected csFanclubMemListItem _myRank;

    /// <summary>
    /// Stays -1 until Init sets it to 1; evAddAction compares against it so the page already shown
    /// is not requested again.
    /// </summary>
    private int currentPage = -1;
    /// <summary>
    /// Placeholder a subclass creates in setNotFound when a reply leaves the table empty; ViewClear
    /// destroys it.
    /// </summary>
    protected GameObject _notfound;

    /// <summary>
    /// Nickname of the user last accepted or rejected, kept so the result popup can name them.
    /// </summary>
    private string _sendUserNickname = string.Empty;

    #region SET
    /// <summary>
    /// Number of 10-row pages from the last reply's total_cnt. It is 0 until the first reply, so
    /// evAddAction turns away every page before then.
    /// </summary>
    int mMaxPage = 0;
    #endregion

    #region
	protected override void Awake() 
	{
        base.Awake();

        // The own-rank row is not built through Add, so it gets the download manager here for its
        // avatar.
        if (_myRank != null)
        {
            _myRank.setDownloadmanager(_downloadManager);
        }
	}

	protected override void Start() 
	{
        base.Start();
	}


    public override void Init()
    {
        base.Init();
        _tableManager.StartUpdate();

        currentPage = 1;
        // The page size of 10 must match the divisor 10 that receiveData uses to compute mMaxPage.
        sendGetList(currentPage, 10, _fanclubMember.Info.ClubId);
    }

    public override void Add()
    {
        base.Add();
    }

    public virtual csFanclubMemListItem Add(ListType type, csFanclubMemberInfo info)
    {
        // Each row is a new prefab instance added to the table, and this method subscribes the
        // list's handlers to it, so a click comes back here with that row's member info.
        GameObject obj = _tableManager.addItemFromPrefab(C.getPrefabPath() + "FanClub/FanclubMemListItem");
        csFanclubMemListItem item = obj.GetComponent<csFanclubMemListItem>();

        // Info and type are stored before the row's Start runs, because Start reads them to fill
        // its labels.
        item.Init(info, type);
        item.evVisit += evVisit;
        item.evAccept += evAccept;
        item.evReject += evReject;
        item.setDownloadmanager(_downloadManager);
        return item;
    }

    public override void ViewClear()
    {
        base.ViewClear();

        GameObject.Destroy(_notfound);
        _tableManager.removeAllItem();
    }
    
    /// <summary>
    /// Ignores a page that is zero or less, the current page, a page past mMaxPage, or any page
    /// while a request runs. For example, with mMaxPage 3, page 4 does nothing.
    /// </summary>
    void evAddAction(int page)
    {
        if (page <= 0)
        {
            return;
        }

        if (currentPage == page)
        {
            return;
        }

        if (page > mMaxPage)
        {
            return;
        }

        if (GM.NetManager.isConnect == true)
        {
            return;
        }

        currentPage = page;
        sendGetList(currentPage, 10, _fanclubMember.Info.ClubId);
    }

    /// <summary>
    /// Passed as both the OK and the close callback of the accept and reject popups. It fetches
    /// page 1 again, so the list shows the server's state after the change.
    /// </summary>
    void evSendComplete(string key)
    {
        ViewClear();
        Init();
    }

    protected virtual void evVisit(csFanclubMemberInfo info)
    {  
        // Moves to the FRIEND_ROOM scene for the tapped user and records FANCLUB as the scene it
        // came from.
        csSwapFriendUserData data = new csSwapFriendUserData(csGameManager.SceneState.FANCLUB, (byte)2, (byte)1, info.UserId.ToString());
        GM.MoveScene(csGameManager.SceneState.FRIEND_ROOM, (csSceneSwapData)data);
    }

    protected virtual void evAccept(csFanclubMemberInfo info)
    {
        _sendUserNickname = info.Nickname;
        // The reply is handled by the FanClubAcceptJoin case in receiveData.
        sendAcceptJoin(_fanclubMember.Info.ClubId, info.UserId);
    }

    protected virtual void evReject(csFanclubMemberInfo info)
    {
        _sendUserNickname = info.Nickname;
        sendRejectJoin(_fanclubMember.Info.ClubId, info.UserId);
    }
    #endregion

    #region NotFound
    /// <summary>
    /// Empty in the base class. Each list reply ends by calling it, so a subclass can react to an
    /// empty table.
    /// </summary>
    public virtual void setNotFound()
    {
    }
    #endregion

    #region NetManager
    protected void sendGetList(int page, int maxList, string clubId)
    {
        // Any list type not listed here sends no request.
        switch (_listType)
        {
            case ListType.Rank:
                sendGetRankList(page, maxList, clubId);
                break;
            case ListType.Member:
                sendGetMemberList(page, maxList, clubId);
                break;
            case ListType.Request:
                sendGetRequestList(page, maxList, clubId);
                break;
        }
    }

	private void sendGetRankList(int page, int maxList, string clubId)
	{
        // The rank request always asks for page 1 with 10 rows, whatever the arguments are.
        page = 1;
        maxList = 10;
		string[] param =
		{
			"club_id",										clubId,
			"page",											page.ToString(),
			"max_list",										maxList.ToString()
		};

		// All requests share receiveData as their callback, and it switches on Url_Type.
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.FanClubDonateRank, this.gameObject, receiveData);
    }

	private void sendGetMemberList(int page, int maxList, string clubId)
	{
		string[] param =
		{
			"club_id",										clubId,
			"page", 										page.ToString(),
			"max_list", 									maxList.ToString()
		};

		GM.NetManager.SendPacket(param, csNetManager.Url_Type.FanClubGetMember, this.gameObject, receiveData);
    }

    private void sendGetRequestList(int page, int maxList, string clubId)
    {
        string[] param =
		{
			"club_id",										clubId,
			"page",											page.ToString(),
			"max_list",										maxList.ToString()
		};

        GM.NetManager.SendPacket(param, csNetManager.Url_Type.FanClubGetJoinUser, this.gameObject, receiveData);
    }

    private void sendAcceptJoin(string clubId, string userId)
    {
        string[] param =
		{
			"club_id",										clubId,
			"user_id",										userId
		};

        GM.NetManager.SendPacket(param, csNetManager.Url_Type.FanClubAcceptJoin, this.gameObject, receiveData);
    }

    private void sendRejectJoin(string clubId, string userId)
    {
        string[] param =
		{
			"club_id",										clubId,
			"user_id",										userId
		};

        GM.NetManager.SendPacket(param, csNetManager.Url_Type.FanClubDenyJoin, this.gameObject, receiveData);
    }

	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// A null or empty reply returns false. A reply that fails jsoResultCheck returns true and
		// leaves the view unchanged.
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}

		JSONObject json = new JSONObject(jsonStr);

		if (jsoUtil.jsoResultCheck(json) == false)
		{
			return true;
		}

		switch (type)
		{
		case csNetManager.Url_Type.FanClubGetMember:
			{
                int total_cnt = jsoUtil.jsoIntRead(json, "res_data", "total_cnt");
                // Page count is total/10 + 1, taken back by one when the total is an exact
                // multiple of 10. For example, 25 gives 3 pages, 20 gives 3 then 2, and 0 or 5
                // gives 1.
                mMaxPage = total_cnt / 10 + 1;

                if (total_cnt >= 10 && total_cnt % 10 == 0)
                {
                    --mMaxPage;
                }
                int user_cnt = jsoUtil.jsoIntRead(json, "res_data", "user_cnt");
                string cur_user_cnt = jsoUtil.jsoStringRead(json, "res_data", "cur_user_cnt");
                string max_user_cnt = jsoUtil.jsoStringRead(json, "res_data", "max_user_cnt");

                // This loop only appends rows to what the table already holds; clearing is left to
                // ViewClear.
                for (int i = 0; i < user_cnt; i++)
                {
                    string strClubUserId = jsoUtil.jsoStringRead(json, "res_data", "users", i, "user_id");
                    string strClubUserNickname = jsoUtil.jsoStringRead(json, "res_data", "users", i, "nickname");
                    string strClubAvatar = jsoUtil.jsoStringRead(json, "res_data", "users", i, "avatar");
                    string strClubNicePt = jsoUtil.jsoStringRead(json, "res_data", "users", i, "nice_pt");
                    string strClubCharm = jsoUtil.jsoStringRead(json, "res_data", "users", i, "charm");
                    string strClubUserLevel = jsoUtil.jsoStringRead(json, "res_data", "users", i, "user_level");
                    string strClubDonatePt = jsoUtil.jsoStringRead(json, "res_data", "users", i, "donate_pt");
                    string registdate = jsoUtil.jsoStringRead(json, "res_data", "users", i, "registdate");
                    // A row is marked as leader when its user id equals the club's LeaderId. The
                    // rank text is empty for member lists.
                    csFanclubMemListItem item = Add(_listType, new csFanclubMemberInfo(strClubUserId, strClubUserNickname, strClubAvatar, registdate, strClubCharm, strClubNicePt, strClubUserLevel, strClubDonatePt, _fanclubMember.Info.LeaderId.Equals(strClubUserId), string.Empty));
                }

                _fanclubMember.setMemberCount(cur_user_cnt, max_user_cnt);

                setNotFound();
            }
			break;
        // Parsed the same way as the member list; only the row type given to Add differs.
        case csNetManager.Url_Type.FanClubGetJoinUser:
            {
                int total_cnt = jsoUtil.jsoIntRead(json, "res_data", "total_cnt");
                mMaxPage = total_cnt / 10 + 1;

                if (total_cnt >= 10 && total_cnt % 10 == 0)
                {
                    --mMaxPage;
                }

                int user_cnt            = jsoUtil.jsoIntRead(json, "res_data", "user_cnt");
                string cur_user_cnt     = jsoUtil.jsoStringRead(json, "res_data", "cur_user_cnt");
                string max_user_cnt     = jsoUtil.jsoStringRead(json, "res_data", "max_user_cnt");

                for (int i = 0; i < user_cnt; i++)
                {
                    string strClubUserId        = jsoUtil.jsoStringRead(json, "res_data", "users", i, "user_id");
                    string strClubUserNickname  = jsoUtil.jsoStringRead(json, "res_data", "users", i, "nickname");
                    string strClubAvatar        = jsoUtil.jsoStringRead(json, "res_data", "users", i, "avatar");
                    string strClubNicePt        = jsoUtil.jsoStringRead(json, "res_data", "users", i, "nice_pt");
                    string strClubCharm         = jsoUtil.jsoStringRead(json, "res_data", "users", i, "charm");
                    string strClubUserLevel     = jsoUtil.jsoStringRead(json, "res_data", "users", i, "user_level");
                    string strClubDonatePt      = jsoUtil.jsoStringRead(json, "res_data", "users", i, "donate_pt");
                    string registdate = jsoUtil.jsoStringRead(json, "res_data", "users", i, "registdate");
                    csFanclubMemListItem item = Add(_listType, new csFanclubMemberInfo(strClubUserId, strClubUserNickname, strClubAvatar, registdate, strClubCharm, strClubNicePt, strClubUserLevel, strClubDonatePt, _fanclubMember.Info.LeaderId.Equals(strClubUserId), string.Empty));
                }

                _fanclubMember.setMemberCount(cur_user_cnt, max_user_cnt);

                setNotFound();
            }
            break;
        case csNetManager.Url_Type.FanClubDonateRank:
            {
                int total_cnt       = jsoUtil.jsoIntRead(json, "res_data", "total_cnt");
                mMaxPage = total_cnt / 10 + 1;

                if (total_cnt >= 10 && total_cnt % 10 == 0)
                {
                    --mMaxPage;
                }

                // Rank entries come under "ranks" and are counted by rank_cnt. They carry no
                // user_level or registdate, so those are passed as empty strings.
                int rank_cnt        = jsoUtil.jsoIntRead(json, "res_data", "rank_cnt");
                string cur_user_cnt = jsoUtil.jsoStringRead(json, "res_data", "cur_user_cnt");
                string max_user_cnt = jsoUtil.jsoStringRead(json, "res_data", "max_user_cnt");

                for (int i = 0; i < rank_cnt; i++)
                {
                    string ranking      = jsoUtil.jsoStringRead(json, "res_data", "ranks", i, "ranking");
                    string userId       = jsoUtil.jsoStringRead(json, "res_data", "ranks", i, "user_id");
                    string nickname     = jsoUtil.jsoStringRead(json, "res_data", "ranks", i, "nickname");
                    string avatar       = jsoUtil.jsoStringRead(json, "res_data", "ranks", i, "avatar");
                    string nicePoint    = jsoUtil.jsoStringRead(json, "res_data", "ranks", i, "nice_pt");
                    string charm        = jsoUtil.jsoStringRead(json, "res_data", "ranks", i, "charm");
                    string donatePt     = jsoUtil.jsoStringRead(json, "res_data", "ranks", i, "donate_pt");
                    string userLevel    = string.Empty;
                    string registdate   = string.Empty;
                    csFanclubMemListItem item = Add(_listType, new csFanclubMemberInfo(userId, nickname, avatar, registdate, charm, nicePoint, userLevel, donatePt, _fanclubMember.Info.LeaderId.Equals(userId), ranking));
                }

                _fanclubMember.setMemberCount(cur_user_cnt, max_user_cnt);

                string my_ranking = jsoUtil.jsoStringRead(json, "res_data", "my_ranking");
                string my_donate_pt = jsoUtil.jsoStringRead(json, "res_data", "my_donate_pt");
                string avatar2 = jsoUtil.jsoStringRead(json, "res_data", "avatar");
                if (_myRank != null)
                {
                    // The own row mixes local user info with the server's my_ranking, my_donate_pt
                    // and avatar. InitStart runs Start again so the row already on screen shows
                    // the new data.
                    _myRank.InitStart(new csFanclubMemberInfo(GM.GameInfo.UserInfo.UserID, GM.GameInfo.UserInfo.NickName, avatar2, string.Empty, GM.GameInfo.UserInfo.Charm, GM.GameInfo.UserInfo.Nice, string.Empty, my_donate_pt, _fanclubMember.Info.LeaderId.Equals(GM.GameInfo.UserInfo.UserID), my_ranking), _listType);
                }

                setNotFound();
            }
            break;
        case csNetManager.Url_Type.FanClubAcceptJoin:
            {
                // The success text comes from the string table with @s1 replaced by the stored
                // nickname.
                csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("FA000065").Replace("@s1", _sendUserNickname), evSendComplete, evSendComplete);
            }
            break;
        case csNetManager.Url_Type.FanClubDenyJoin:
            {
                csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("FA000066").Replace("@s1", _sendUserNickname), evSendComplete, evSendComplete);
            }
            break;
        // Other reply types are ignored and still return true.
        default:

			break;
		}

		return true;
	}
	#endregion
}
