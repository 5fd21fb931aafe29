/*
 * Shows a fan club's comment board popup. It loads comments from the server ten per page into a
 * table, and lets the player post a comment of 1 to 50 characters, delete comments after a confirm
 * dialog, and visit a commenter's room. Init must supply the club info before Start, because Start
 * requests page 1 for that club. Every request goes through GM.NetManager.SendPacket and is
 * answered in receiveData: list replies fill the table, and a successful add or delete clears the
 * table and reloads page 1. Closing raises evCloseBoard with the first comment of the latest list
 * reply.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class csFanclubCommentBoard : csPopupComponentBase 
{
    [SerializeField]
    private UIInput _inputComment;

    [SerializeField]
    private csDownloadManager _downloadManager;

    [SerializeField]
    private csTableItemManager _tableManager;

    [SerializeField]
    private UIInput _inputCoupon;

    //----------------------------------------------------------
    public delegate void CloseCommentBoard(string lastedComment);
    /// <summary>
    /// Raised from OnClose with _lastedComment, which is empty if no list reply has arrived or the
    /// latest one held no comments.
    /// </summary>
    public event CloseCommentBoard evCloseBoard;

	/// <summary>
	/// Instantiates the board prefab from Resources under parent, at scale 0.1 by 0.1 and local z
	/// of -300. Init must be called on the returned object's component before its Start runs.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string strPrefabPath = C.getPrefabPath() + "FanClub/FanclubCommentBoard";
		
		GameObject obj = Instantiate(Resources.Load(strPrefabPath), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -300f);
		
		return obj;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		
		// Empties the input and sets its placeholder from the string table, the same reset done
		// after a successful post.
		this._inputComment.text = string.Empty;
		this._inputComment.defaultText = csGameManager.GetString("A000005");
		
		this._tableManager.StartUpdate();
		
		// Starts from page 1. The page size of 10 here must match the 10 used to compute mMaxPage
		// in receiveData.
		currentPage = 1;
		sendGetCommentList(_info.ClubId, currentPage, 10);
		
	}
	
	
	/// <summary>
	/// Upper bound on a posted comment's length, checked in OnSubmit.
	/// </summary>
	private const int kMAX_COMMENT_LEN = 50;

	private csFanclubInfo _info;
	
	/// <summary>
	/// Page count, recomputed from total_cnt on each list reply; evAddAction rejects any page above
	/// it.
	/// </summary>
	private int mMaxPage;
	/// <summary>
	/// Last page requested; -1 until Start asks for page 1.
	/// </summary>
	private int currentPage = -1;
	/// <summary>
	/// True when the player leads this club. It is passed to each row so a leader sees the remove
	/// button on every comment.
	/// </summary>
	private bool _isLeader = false;
	
	/// <summary>
	/// Text of the first comment in the most recent list reply, handed to evCloseBoard on close.
	/// </summary>
	string _lastedComment = string.Empty;
	
	//---------------------------------------------------------

	public void Init(csFanclubInfo info)
	{ 
		_info = info;
		// Compares the club's LeaderId with the logged-in user's ID; needs info to be non-null.
		_isLeader = _info.LeaderId.Equals(GM.GameInfo.UserInfo.UserID);
	}
	
	void OnDestroy()
	{
		// Removes every row from the table when the board is destroyed.
		this._tableManager.removeAllItem();
	}

	void OnClose()
	{
		// Listeners receive the comment before OnBack closes the popup.
		if(evCloseBoard != null)
		{
			evCloseBoard(this._lastedComment);
		}
		OnBack();
	}
	
	void OnSubmit()
	{
		string strComment = this._inputComment.text;
		
		// Rejects an empty comment or one over kMAX_COMMENT_LEN with an OK popup. For example, 50
		// characters is sent and 51 is rejected.
		if(strComment.Length <= 0 || strComment.Length > kMAX_COMMENT_LEN)
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("A000004"));
		}
		else
		{
			sendComment(_info.ClubId,  _inputComment.text);
		}
	}

	void addItem(csFanclubCommentInfo info)
	{
		// Adds one row from the list item prefab and gives it the comment, the leader flag and the
		// shared download manager for its avatar. It then subscribes to the row's remove and visit
		// events.
		GameObject obj = this._tableManager.addItemFromPrefab(C.getPrefabPath() + "FanClub/FanclubCommentListItem", -1f);
		
		csFanclubCommentListItem comp = obj.GetComponent<csFanclubCommentListItem>();
		comp.Init(info, _isLeader);
		comp.setDownloadmanager(this._downloadManager);
		comp.evRemove += evRemoveComment;
        comp.evVisit += evVisit;
	}

	void evAddAction(int page)
	{
		// Skips pages below 1 or above mMaxPage, and a repeat of the current page. It also skips
		// while GM.NetManager.isConnect is true. Rows of the new page are added without clearing
		// the table.
		if(page <= 0 || this.currentPage == page || page > mMaxPage)
			return;

		if(GM.NetManager.isConnect) return;
		
		currentPage = page;
		sendGetCommentList(_info.ClubId, currentPage, 10);
	}

	void evRemoveComment(csFanclubCommentInfo commentInfo)
	{
		// The comment id is passed as the popup key, so evRemoveYes gets it back and can name the
		// comment to delete.
		csPopup.showPopupYESNO(commentInfo.CommentId, 
		                       string.Empty, 
		                       csGameManager.GetString("A000001"), 
		                       evRemoveYes, 
		                       null);
	}
	
	void evRemoveYes(string key)
	{
		sendRemoveComment(_info.ClubId, key);	
	}
	
	/// <summary>
	/// Callback of the delete OK popup; the key is ignored. It clears all rows and reloads from
	/// page 1.
	/// </summary>
	void evRemoveComplete(string key) 
	{
		this._tableManager.removeAllItem();
		
		this._tableManager.StartUpdate();
		
		currentPage = 1;
		sendGetCommentList(_info.ClubId, currentPage, 10);
	}
	
	void evVisit(csFanclubCommentInfo info)
	{
		MyDebug.Log("OnVisit " + info.Nickname + " " + info.UserId);
		
		// The player's own comments are not visited.
		if(info.UserId.Equals(GM.GameInfo.UserInfo.UserID)) return;

		// Asks for confirmation, with the nickname in place of @s. On yes it moves to the friend
		// room scene for the commenter's user id, with RANKING as the scene value in the swap
		// data.
		csPopup.showPopupYESNO(String.Empty, 
		                       String.Empty,
		                       csGameManager.GetString("FR00016").Replace("@s", info.Nickname), 
		                       (String key) => 
		                       {
									csSwapFriendUserData data = new csSwapFriendUserData (csGameManager.SceneState.RANKING, 
																							(byte)csFriendRoom.InitType.UserID, 
																							(byte)csRanking.InitType.None, 
																							info.UserId);
									GM.MoveScene(csGameManager.SceneState.FRIEND_ROOM, data);
		                       },
		                       null);
       
	}
	
   /// <summary>
   /// Posts a comment; the reply comes back in receiveData as FanClubAddComment. No error callback
   /// is registered.
   /// </summary>
   void sendComment(String clubId, String comment)
	{
		string[] param = 
		{
			"club_id",  clubId,
			"comment",  comment
		};
		
		GM.NetManager.SendPacket (param, csNetManager.Url_Type.FanClubAddComment, this.gameObject, receiveData);
	}
	
	/// <summary>
	/// Deletes a comment by id; the reply comes back in receiveData as FanClubDeleteComment.
	/// </summary>
	void sendRemoveComment(String clubId, String commentId)
	{
		string[] param = 
		{
			"club_id",  clubId,
			"comment_id",  commentId
		};
		
		GM.NetManager.SendPacket (param, csNetManager.Url_Type.FanClubDeleteComment, this.gameObject, receiveData);
	}
	
	/// <summary>
	/// Requests one page of maxList comments. Unlike the add and delete calls, it also registers
	/// receiveError.
	/// </summary>
	void sendGetCommentList(String clubId, int page, int maxList)
	{
		string[] param = 
		{
			"club_id",  clubId,
			"page", page.ToString(),
			"max_list", maxList.ToString()
		};
		
		GM.NetManager.SendPacket (param, csNetManager.Url_Type.FanClubCommentList, this.gameObject, receiveData, receiveError);
	}
	
	/// <summary>
	/// For a list error the raw message is shown. For other types the message is parsed as JSON and
	/// its res_message is shown, and an empty message returns false without closing. Whenever a
	/// popup is shown, the board then closes via OnBack and true is returned.
	/// </summary>
	bool receiveError(csNetManager.Url_Type type, String errorMessage)
	{
		switch(type)
		{
		case csNetManager.Url_Type.FanClubCommentList:
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, errorMessage);
			break;
		default:
			if(errorMessage == null|| errorMessage.Equals(string.Empty))
				return false;
			
			JSONObject jsonRoot = new JSONObject(errorMessage);
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, jsoUtil.jsoStringRead(jsonRoot, "res_message"));
			break;
		}
		
		OnBack();
		
		return true;
	}

    bool receiveData(csNetManager.Url_Type type, String jsonStr) 
    {
        // Returns false only for an empty reply. Any other reply returns true, even when
        // jsoResultCheck fails and nothing is done.
        if (jsonStr == null || jsonStr.Equals(string.Empty)) return false;
        JSONObject jsonRoot = new JSONObject(jsonStr);

        //json파싱의 메인 루틴
        if (jsoUtil.jsoResultCheck(jsonRoot))
        {
            switch (type)
            {
				case csNetManager.Url_Type.FanClubCommentList:
				{
					this._lastedComment = string.Empty;
					
					int totalCount = jsoUtil.jsoIntRead(jsonRoot, "res_data", "total_cnt");
					// Pages of 10, rounded up, with at least one page. 0 gives 1, 9 gives 1 and 25
					// gives 3; 30 gives 4, which the check below lowers to 3.
					mMaxPage = totalCount / 10 + 1;
					
					if(totalCount >= 10 && totalCount % 10 == 0)
					{
						mMaxPage--;
					}
					
					// comment_cnt, not the array length, bounds the loop over comments.
					int count = jsoUtil.jsoIntRead(jsonRoot, "res_data", "comment_cnt");
					for (int i = 0; i < count; i++)
					{
						string commentId = jsoUtil.jsoStringRead(jsonRoot, "res_data", "comments", i, "comment_id");
						string userId = jsoUtil.jsoStringRead(jsonRoot, "res_data", "comments", i, "user_id");
						string nickname = jsoUtil.jsoStringRead(jsonRoot, "res_data", "comments", i, "nickname");
						string comment = jsoUtil.jsoStringRead(jsonRoot, "res_data", "comments", i, "comments");
						string registDate = jsoUtil.jsoStringRead(jsonRoot, "res_data", "comments", i, "registdate");
						string isDelete = jsoUtil.jsoStringRead(jsonRoot, "res_data", "comments", i, "is_delete");
						string avatar = jsoUtil.jsoStringRead(jsonRoot, "res_data", "comments", i, "avatar");

						// An is_delete value of "1" marks the comment deleted, and the user id is
						// compared with the player's to mark it as theirs.
						csFanclubCommentInfo commentInfo = new csFanclubCommentInfo(commentId,
						                                                            userId,
						                                                            nickname, 
												                                    comment, 
						                                                            registDate,
						                                                            isDelete.Equals("1"),
						                                                            userId.Equals(GM.GameInfo.UserInfo.UserID), 
						                                                            avatar,
						                                                            -1,
						                                                            false);
						
						addItem(commentInfo);
						
						// Only the first comment in the reply becomes _lastedComment.
						if(i == 0)
						{
							this._lastedComment = comment;
						}
					}

					break;
				}
				case csNetManager.Url_Type.FanClubAddComment:
				{
					// After a post the table is emptied and page 1 is reloaded so the new comment
					// appears; then the input is reset.
					this._tableManager.removeAllItem();
					this._tableManager.StartUpdate();
					
					currentPage = 1;
					sendGetCommentList(_info.ClubId, currentPage, 10);
				    
					this._inputComment.text = string.Empty;
					this._inputComment.defaultText = csGameManager.GetString("A000005");

					break;
				}
				case csNetManager.Url_Type.FanClubDeleteComment:
				{
					// A successful delete shows an OK popup whose callback, evRemoveComplete,
					// reloads the list.
					csPopup.showPopupOK(string.Empty,
					                    string.Empty,
					                    csGameManager.GetString("A000002"),
					                    evRemoveComplete);
					break;
				}
            }
        }
        return true;
    }
    

}
