/*
 * Fills one ranking tab from the server. Init starts the table manager, sets the page to 1 and
 * calls sendGetList, which picks one of four ranking requests from the serialized _listType and
 * registers receiveData for the reply. receiveData parses the JSON and fills the reward slots
 * through setRewords. For three of the four types it also sets the player's own rank label. It
 * adds one csRankingListItem per entry through Add and then calls the overridable setNotFound.
 * Each row's visit event comes back to evVisit, and evSendComplete rebuilds the list through
 * ViewClear and Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csRankingListBase : csTabContentBase {
    #region enum
    /// <summary>
    /// Picks the request sendGetList sends and the layout csRankingListItem draws; the four values
    /// match the four cases in receiveData.
    /// </summary>
    public enum ListType {
    	Beauty,
    	Nice,
    	TeaTime,
    	Quiz
    }

    #endregion
    #region public
    #endregion
    #region
    #endregion

    #region const
    #endregion

    #region static
    #endregion

    #region unity
    protected override void Awake() {
        base.Awake();
    }

    protected override void Start(){
        base.Start();
    }
    #endregion

    #region callback
    #endregion

    #region public method
    /// <summary>
    /// The base Init runs before the table manager starts, and currentPage is reset to 1 before the
    /// request goes out; rows appear only later, when receiveData handles the reply.
    /// </summary>
    public override void Init() {
        base.Init();

        _tableManager.StartUpdate();
            
        currentPage = 1;
        sendGetList(currentPage, 30);
    }
    
    public override void Add() {
        base.Add();
    }
    
	public virtual csRankingListItem Add(ListType type, RankingInfo info) {
        return Add(type, info, false);
    }

	/// <summary>
	/// Adds a row from the prefab through the table manager. It initialises the row with the entry
	/// and type before the row's Start can run, since Start reads that data. It hands over the
	/// shared download manager for the avatar and subscribes evVisit so the row's visit click comes
	/// back here.
	/// </summary>
	public virtual csRankingListItem Add(ListType type, RankingInfo info, bool my_rank) {
        GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Ranking/RankingListItem", -1);
        csRankingListItem component = item.GetComponent<csRankingListItem>();
        component.Init(info, type, my_rank);
        component.setDownloadmanager(_downloadManager);
        component.evVisit += new csRankingListItem.OnClickButton(evVisit);

        return component;
    }
    
    /// <summary>
    /// Destroys the not-found object and every row, leaving the table empty for the next Init.
    /// </summary>
    public override void ViewClear() {
        base.ViewClear();
        Destroy(_notfound);
        
        _tableManager.removeAllItem();
    }

    #endregion

    #region private method
    private void evAddAction(int page) {
		if (page <= 0) {
			return;
		}
		else if (currentPage == page) {
			return;
		}
		else if (page > mMaxPage) {
			return;
		}
		
		if (GM.NetManager.isConnect) {
			return;
		}
	}
	
    /// <summary>
    /// Clearing first keeps the rows from the new reply from piling up behind the old ones.
    /// </summary>
    private void evSendComplete(string key) {
		ViewClear();
		Init();
	}
	
	/// <summary>
	/// Answers a row's visit click with a yes/no popup. Choosing yes moves to the FRIEND_ROOM scene
	/// with a csSwapFriendUserData built from SceneState.RANKING, two byte values and the visited
	/// user's id.
	/// </summary>
	protected virtual void evVisit(RankingInfo info) {
        // A click on the logged-in user's own row does nothing, so the player never gets a visit
        // popup for themselves.
        if(info.UserId.Equals(GM.GameInfo.UserInfo.UserID))
            return;
        
        csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("FR00016").Replace("@s", info.Nickname), (string key) => {
            csSwapFriendUserData swap_data = new csSwapFriendUserData(csGameManager.SceneState.RANKING, (byte)2, (byte)(0), info.UserId);
            GM.MoveScene(csGameManager.SceneState.FRIEND_ROOM, swap_data);
            }, null);
    }

    #endregion

    #region private accessor
    /// <summary>
    /// Empty hook that receiveData calls after each ranking list is added; subclasses can override
    /// it to react once the rows are in place.
    /// </summary>
    public virtual void setNotFound()
    {
    }

	/// <summary>
	/// Fills reward slot i from infos[i] by writing _labelRankings[i], _labelRewards[i] and
	/// _textureRewords[i], so each array needs at least infos.Count entries. Example: three rewards
	/// fill slots 0 to 2, and any further slots keep their earlier content.
	/// </summary>
	private void setRewords(List<RankingReward> infos) {
		for(int i = 0; i < infos.Count; i++) {
			_labelRankings[i].text = infos[i].title;
			csItemInfo item_info = csGameManager.GetItemInfo(infos[i].item_id);
			// An unknown item id leaves the reward name blank.
			if (item_info != null) {
				_labelRewards[i].text = csGameManager.GetItemInfo(infos[i].item_id).Name;
			}
			else {
				_labelRewards[i].text = string.Empty;
			}
			
			// With C.IsLoadResource set, the texture is loaded directly and assigned only when the
			// slot exists. Otherwise each reward adds a new ResourcesLoadFromLocal component to
			// this object, which loads the image from an asset bundle into the slot.
			if(C.IsLoadResource){
			Texture texture = ResourcesLoadFromLocal.Load("Item/"+infos[i].item_id);
            if (_textureRewords[i] != null){
                _textureRewords[i].mainTexture = texture;
            }
            }else
            {
                ResourcesLoadFromLocal resLocal = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
                resLocal.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Item/"),infos[i].item_id,_textureRewords[i]);
            }
		}
	}
    #endregion

    #region server
    /// <summary>
    /// The request depends only on _listType; a value outside the four cases sends nothing.
    /// </summary>
    protected void sendGetList(int page, int maxList) {
		switch (_listType) {
		case ListType.Beauty :
            sendGetBeautyRank();
			break;
		case ListType.Nice :
            sendGetNiceRank();
			break;
		case ListType.TeaTime :
            sendGetTeaTimeRank();
			break;
		case ListType.Quiz :
            sendGetQuizRank();
			break;
		}
    }
    
    /// <summary>
    /// Each of the four senders posts an empty payload to its own ranking URL type and routes the
    /// reply to receiveData, which branches on that same URL type.
    /// </summary>
    private void sendGetBeautyRank() {
        string [] sendData = new string[0];
        GM.NetManager.SendPacket(sendData, csNetManager.Url_Type.RankingCharm, this.gameObject, new Func<csNetManager.Url_Type, string, bool>(receiveData));
    }
    
    private void sendGetNiceRank() {
        string [] sendData = new string[0];
        GM.NetManager.SendPacket(sendData, csNetManager.Url_Type.RankingNice, this.gameObject, new Func<csNetManager.Url_Type, string, bool>(receiveData));
    }
    
    private void sendGetTeaTimeRank() {
        string [] sendData = new string[0];
        GM.NetManager.SendPacket(sendData, csNetManager.Url_Type.RankingTeaTime, this.gameObject, new Func<csNetManager.Url_Type, string, bool>(receiveData));
    }
    
    private void sendGetQuizRank() {
        string [] sendData = new string[0];
        GM.NetManager.SendPacket(sendData, csNetManager.Url_Type.RankingQuiz, this.gameObject, new Func<csNetManager.Url_Type, string, bool>(receiveData));
    }

    /// <summary>
    /// Returns false only for a null or empty reply; any non-empty string yields true, whether or
    /// not jsoResultCheck passes.
    /// </summary>
    private bool receiveData(csNetManager.Url_Type type, string jsonStr) {
        if(jsonStr == null || jsonStr.Equals(string.Empty))
            return false;

        JSONObject jso = new JSONObject(jsonStr);

        // When the result check fails nothing is redrawn, so rewards and rows from an earlier
        // reply stay as they were.
        if(jsoUtil.jsoResultCheck(jso)) {
            //================================================
            // 보상 설정
            int presentCnt = jsoUtil.jsoIntRead(jso, "res_data", "presentCnt");
            List<RankingReward> reward_infos = new List<RankingReward>();
            for(int i = 0; i < presentCnt; ++i) {
                RankingReward reward_info = new RankingReward();
                string title = jsoUtil.jsoStringRead(jso, "res_data", "presentList", i, "rank_title");
                string item_id = jsoUtil.jsoStringRead(jso, "res_data", "presentList", i, "item_id");
                int cnt = jsoUtil.jsoIntRead(jso, "res_data", "presentList", i, "item_cnt");
                reward_info.title = title;
                reward_info.item_id = item_id;
                reward_info.cnt = cnt;
                reward_infos.Add(reward_info);
            }
            setRewords(reward_infos);

            //================================================
            // 랭킹보드 설정
            switch(type) {
            // The case comes from the URL type passed back with the reply rather than from
            // _listType, so each reply is drawn the way its own request was made.
            case csNetManager.Url_Type.RankingCharm : {
				string my_rank = jsoUtil.jsoStringRead(jso, "res_data", "my_rank");
                string my_charm = jsoUtil.jsoStringRead(jso, "res_data", "my_charm");
                string my_nice_pt = jsoUtil.jsoStringRead(jso, "res_data", "my_nice_pt");
                string my_avatar = jsoUtil.jsoStringRead(jso, "res_data", "my_avatar");

                // list_cnt sets how many lists entries become rows; the two-argument Add marks
                // none of them as the player's own.
                int list_cnt = jsoUtil.jsoIntRead(jso, "res_data", "list_cnt");
                for(int i = 0; i < list_cnt; i++)
                {
                    string rank = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "rank");
                    string user_id = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "user_id");
                    string nickname = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "nickname");
                    string charm = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "charm");
                    string nice_pt = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "nice_pt");
                    string avatar = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "avatar");

                    Add(ListType.Beauty, new RankingInfo(rank, user_id, nickname, charm, nice_pt, avatar));
                }
                setNotFound();
                break;
            }
            case csNetManager.Url_Type.RankingNice : {
				string my_rank = jsoUtil.jsoStringRead(jso, "res_data", "my_rank");
                string my_charm = jsoUtil.jsoStringRead(jso, "res_data", "my_charm");
                string my_nice_pt = jsoUtil.jsoStringRead(jso, "res_data", "my_nice_pt");
                string my_avatar = jsoUtil.jsoStringRead(jso, "res_data", "my_avatar");
				// The label is optional. When it is set, "@d1" and "@d2" in the text fetched by
				// key become the player's rank and nice points. Example: rank "12" and points
				// "340" put 12 in place of @d1 and 340 in place of @d2.
				if (_labelRank != null) {
					_labelRank.text = csGameManager.GetString("ETC00014").Replace("@d1", my_rank).Replace("@d2", my_nice_pt);
				}

                int list_cnt = jsoUtil.jsoIntRead(jso, "res_data", "list_cnt");
                for(int i = 0; i < list_cnt; i++)
                {
                    string rank = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "rank");
                    string user_id = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "user_id");
                    string nickname = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "nickname");
                    string charm = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "charm");
                    string nice_pt = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "nice_pt");
                    string avatar = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "avatar");
                    Add(ListType.Nice, new RankingInfo(rank, user_id, nickname, charm, nice_pt, avatar));
                }
                setNotFound();
                break;
            }
            case csNetManager.Url_Type.RankingTeaTime : {
				string my_rank = jsoUtil.jsoStringRead(jso, "res_data", "my_rank");
                string my_score = jsoUtil.jsoStringRead(jso, "res_data", "my_score");
                string my_avatar = jsoUtil.jsoStringRead(jso, "res_data", "my_avatar");
				// Same substitution as for Nice, but @d2 takes the player's score instead of nice
				// points.
				if (_labelRank != null) {
					_labelRank.text = csGameManager.GetString("ETC00013").Replace("@d1", my_rank).Replace("@d2", my_score);
				}

                int list_cnt = jsoUtil.jsoIntRead(jso, "res_data", "list_cnt");
                for(int i = 0; i < list_cnt; i++)
                {
                    string rank = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "rank" );
                    string user_id = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "user_id" );
                    string nickname = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "nickname" );
                    string score = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "score" );
                    string avatar = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "avatar" );
                    // Score-based rows use the five-argument RankingInfo constructor, which
                    // carries no charm or nice points.
                    Add(ListType.TeaTime, new RankingInfo(rank, user_id, nickname, score, avatar));
                }
                setNotFound();
                break;
            }
            case csNetManager.Url_Type.RankingQuiz : {
				string my_rank = jsoUtil.jsoStringRead(jso, "res_data", "my_rank");
                string my_score = jsoUtil.jsoStringRead(jso, "res_data", "my_score");
                string my_avatar = jsoUtil.jsoStringRead(jso, "res_data", "my_avatar");
				if (_labelRank != null) {
					_labelRank.text = csGameManager.GetString("ETC00013").Replace("@d1", my_rank).Replace("@d2", my_score);
				}

                int list_cnt = jsoUtil.jsoIntRead(jso, "res_data", "list_cnt");
                for(int i = 0; i < list_cnt; i++)
                {
                    string rank = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "rank" );
                    string user_id = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "user_id" );
                    string nickname = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "nickname" );
                    string score = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "score" );
                    string avatar = jsoUtil.jsoStringRead(jso, "res_data", "lists", i, "avatar" );
                    Add(ListType.Quiz, new RankingInfo(rank, user_id, nickname, score, avatar));
                }
                setNotFound();
                break;
            }
            }
        }

        return true;
    }
    #endregion

    #region private
	private int mMaxPage;
	
	[SerializeField]
    protected csTableItemManager _tableManager;
    [SerializeField]
    private UILabel _labelRank;
    /// <summary>
    /// Set in the inspector; decides which ranking request Init sends.
    /// </summary>
    [SerializeField]
    private ListType _listType;
    /// <summary>
    /// _textureRewords, _labelRankings and _labelRewards are parallel arrays that setRewords
    /// indexes by reward position.
    /// </summary>
    [SerializeField]
    private UITexture[] _textureRewords;
    [SerializeField]
    private UILabel[] _labelRankings;
    [SerializeField]
    private UILabel[] _labelRewards;

    private int currentPage = -1;

    /// <summary>
    /// Passed to every row in Add so all avatar downloads go through this one manager.
    /// </summary>
    [SerializeField]
    protected csDownloadManager _downloadManager;
    protected csRankingMain _rankingMain;

	/// <summary>
	/// Holds one parsed presentList entry, filled in receiveData and passed to setRewords.
	/// </summary>
	private class RankingReward {
		public string title = string.Empty;
		public string item_id = string.Empty;
		public int cnt = 0;
	}

    protected GameObject _notfound;
    #endregion
}
