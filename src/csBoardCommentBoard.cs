/*
 * Shows a post's comments as a paged popup list and lets the user add and remove comments and
 * visit commenters. Init must come first because Start uses the stored post's Idx to request page
 * 1. Every server reply routes through receiveData. A list reply appends comment items; after a
 * write or a delete, the table is cleared and page 1 reloaded. The total count from the latest
 * list reply is handed to evCloseBoard when the popup closes.
 */
using UnityEngine;
using csPacket;

public class csBoardCommentBoard : csPopupComponentBase
{
    /// <summary>
    /// Upper bound on comment length checked in OnSubmit; an empty comment is refused too.
    /// </summary>
    private const int kMAX_COMMENT_LEN = 50;

    [SerializeField]
    private UIInput _inputComment;
    [SerializeField]
    private csDownloadManager _downloadManager;
    [SerializeField]
    private csTableItemManager _tableManager;

    /// <summary>
    /// Receives the total comment count from the latest list reply.
    /// </summary>
    public delegate void CloseCommentBoard(int total_cnt);

    private int currentPage = -1;
    private int mMaxPage;

    public event CloseCommentBoard evCloseBoard;
    
    /// <summary>
    /// Text of the first comment in the most recent list reply, or empty if that page had none.
    /// </summary>
    private string _lastedComment = string.Empty;
    /// <summary>
    /// True when the post belongs to the current user; passed to each comment item.
    /// </summary>
    private bool _isMine;

    private csBoardInfo _info;
    /// <summary>
    /// Total comment count from the last BoardGetComment reply, zero before any arrives.
    /// </summary>
    private int nTotalCnt;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string str_BoardCommentBoard = C.getPrefabPath() + "Board/BoardCommentBoard";
        GameObject prefab_BoardCommentBoard = Instantiate(Resources.Load(str_BoardCommentBoard), (new Vector3(0, 0, 0)), Quaternion.identity) as GameObject;
        if (prefab_BoardCommentBoard == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        prefab_BoardCommentBoard.transform.parent = parent.transform;
        prefab_BoardCommentBoard.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        csAssistFunc.LocalTransformSetZ(prefab_BoardCommentBoard.transform, -300f);
        return prefab_BoardCommentBoard;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // Clears the input and shows the localized placeholder before loading the first page.
        _inputComment.text = string.Empty;
        _inputComment.defaultText = csGameManager.GetString("A000005");

        _tableManager.StartUpdate();
        currentPage = 1;
        this.sendGetCommentList(_info.Idx, currentPage, 10);
    }

    public void Init(csBoardInfo info)
    {
        _info = info;
        // The post's numeric user ID is compared as text with the current user's ID string.
        _isMine = _info.UserId.ToString().Equals(GM.GameInfo.UserInfo.UserID);
    }

    void OnDestroy()
    {
        _tableManager.removeAllItem();
    }

    void OnClose()
    {
        // Reports the comment count to the subscriber before closing.
        if (evCloseBoard != null)
        {
            evCloseBoard(nTotalCnt);
        }
        OnBack();
    }

    void OnSubmit()
    {
        string comment_str = _inputComment.text;
        // Accepts 1 to 50 characters. A 51-character comment shows the A000004 message, and
        // nothing is sent.
        if (comment_str.Length <= 0 || comment_str.Length > kMAX_COMMENT_LEN)
        {
            csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("A000004"));
            return;
        }
        sendComment(_info.Idx, _inputComment.text);
    }

    /// <summary>
    /// Comment rows reuse the fanclub comment item prefab and type. Their remove and visit taps
    /// come back through evRemoveComment and evVisit.
    /// </summary>
    private void addItem(csFanclubCommentInfo info)
    {
        GameObject objItem = _tableManager.addItemFromPrefab(C.getPrefabPath() + "FanClub/" + "FanclubCommentListItem", -1f);
        csFanclubCommentListItem item = objItem.GetComponent<csFanclubCommentListItem>();
        item.Init(info, _isMine);
        item.setDownloadmanager(_downloadManager);
        item.evRemove += new csFanclubCommentListItem.FanclubCommentRemove(evRemoveComment);
        item.evVisit += new csFanclubCommentListItem.OnClickButton(evVisit);
    }

    /// <summary>
    /// Ignores pages below 1, the current page, pages past mMaxPage and any call while isConnect is
    /// true. New pages are appended to the table.
    /// </summary>
    private void evAddAction(int page)
    {
        if (page <= 0 || currentPage == page)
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
        this.sendGetCommentList(_info.Idx, currentPage, 10);
    }

    private void evRemoveComment(csFanclubCommentInfo commentInfo)
    {
        // The comment ID is passed as the popup key, so evRemoveYes receives it and sends it as
        // c_idx.
        csPopup.showPopupYESNO(commentInfo.CommentId, string.Empty, csGameManager.GetString("A000001"), evRemoveYes);
    }

    private void evRemoveYes(string key)
    {
        sendRemoveComment(_info.Idx, key);
    }

    /// <summary>
    /// Ignores taps on the user's own comments. Otherwise, after confirmation, it moves to the
    /// friend-room scene for that commenter, with RANKING as the scene stored in the swap data.
    /// </summary>
    private void evVisit(csFanclubCommentInfo info)
    {
        MyDebug.Log("OnVisit " + info.Nickname + " " + info.UserId);

        if(info.UserId.Equals(GM.GameInfo.UserInfo.UserID))
        {
            return;
        }

        csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("FR00016").Replace("@s", info.Nickname),
            delegate
            {
                csSwapFriendUserData swapData = new csSwapFriendUserData(csGameManager.SceneState.RANKING, (byte)0x02, (byte)0x00, info.UserId);
                GM.MoveScene(csGameManager.SceneState.FRIEND_ROOM, swapData);
            }, null);
    }

    /// <summary>
    /// Called when the user dismisses the deletion notice; reloads page 1 into an emptied table.
    /// </summary>
    private void evRemoveComplete(string key)
    {
        _tableManager.removeAllItem();
        _tableManager.StartUpdate();
        currentPage = 1;
        this.sendGetCommentList(_info.Idx, currentPage, 10);
    }

    /// <summary>
    /// Posts a comment for the given post. Success is handled in receiveData's BoardWriteComment
    /// case, which reloads the list.
    /// </summary>
    private void sendComment(string idx, string comment)
    {
        string[] sendPacket = new string[]
		{
			"b_idx", idx, 
			"comments", comment
		};
        GM.NetManager.SendPacket(sendPacket, csNetManager.Url_Type.BoardWriteComment, base.gameObject, new System.Func<csNetManager.Url_Type, string, bool>(this.receiveData));
    }

    private void sendRemoveComment(string idx, string commentId)
    {
        string[] sendPacket = new string[]
		{
			"b_idx", idx, 
			"c_idx", commentId
		};
        GM.NetManager.SendPacket(sendPacket, csNetManager.Url_Type.BoardDelComment, base.gameObject, new System.Func<csNetManager.Url_Type, string, bool>(this.receiveData));
    }

    private void sendGetCommentList(string idx, int page, int maxList)
    {
        string[] sendPacket = new string[]
		{
			"b_idx", idx, 
			"page", page.ToString(), 
			"max_list", maxList.ToString()
		};
        // Only list requests register receiveError.
        GM.NetManager.SendPacket(sendPacket, csNetManager.Url_Type.BoardGetComment, base.gameObject, new System.Func<csNetManager.Url_Type, string, bool>(this.receiveData), new System.Func<csNetManager.Url_Type, string, bool>(this.receiveError));
    }

    /// <summary>
    /// A generic Error shows the raw message, and other types show res_message from the JSON. An
    /// empty message returns false without closing; otherwise the popup closes.
    /// </summary>
    bool receiveError(csNetManager.Url_Type type, string errorMessage)
    {
        switch (type)
        {
            case csNetManager.Url_Type.Error:
                {
                    csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, errorMessage);
                }
                break;
            default:
                {
                    if (errorMessage == null || errorMessage.Equals(string.Empty))
                    {
                        return false;
                    }
                    JSONObject jsonData = new JSONObject(errorMessage);
                    string message = jsoUtil.jsoStringRead(jsonData, "res_message");

                    csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, message);

                }
                break;
        }
        OnBack();
        return true;
    }

    bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }
        JSONObject jsonData = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jsonData))
        {
            switch (type)
            {
                case csNetManager.Url_Type.BoardGetComment:
                    {
                        // Reset first, so a page with no comments leaves it empty.
                        _lastedComment = string.Empty;

                        int total_cnt = (int)jsoUtil.jsoIntRead(jsonData, "res_data", "total_cnt");
                        nTotalCnt = total_cnt;
                        // total_cnt 20 gives 3 pages, reduced to 2 because 20 divides by ten; 21
                        // gives 3.
                        mMaxPage = (total_cnt / 10) + 1;
                        if (total_cnt >= 10 && total_cnt % 10 == 0)
                        {
                            --mMaxPage;
                        }

                        int list_cnt = (int)jsoUtil.jsoIntRead(jsonData, "res_data", "list_cnt");
                        for (int i = 0; i < list_cnt; i++)
                        {
                            string strComment_idx = jsoUtil.jsoStringRead(jsonData, "res_data", "lists", i, "c_idx");
                            string strComments = jsoUtil.jsoStringRead(jsonData, "res_data", "lists", i, "comments");
                            string strComments_userid = jsoUtil.jsoStringRead(jsonData, "res_data", "lists", i, "user_id");
                            string strComments_nickname = jsoUtil.jsoStringRead(jsonData, "res_data", "lists", i, "nickname");
                            string strComments_avatar = jsoUtil.jsoStringRead(jsonData, "res_data", "lists", i, "avatar");
                            string strComments_registdate = jsoUtil.jsoStringRead(jsonData, "res_data", "lists", i, "registdate");

                            // The is-mine flag comes from comparing the comment's user_id with the
                            // current user's ID.
                            csFanclubCommentInfo info = new csFanclubCommentInfo(strComment_idx, strComments_userid, strComments_nickname, strComments, strComments_registdate, false, strComments_userid.Equals(GM.GameInfo.UserInfo.UserID), strComments_avatar, -1, false);
                            addItem(info);

                            // Only the first comment of the page is kept.
                            if (i == 0)
                            {
                                _lastedComment = strComments;
                            }
                        }
                    }
                    break;
                case csNetManager.Url_Type.BoardWriteComment:
                    {
                        // A new comment rebuilds the list from page 1 and resets the input to its
                        // placeholder.
                        _tableManager.removeAllItem();
                        _tableManager.StartUpdate();
                        currentPage = 1;
                        this.sendGetCommentList(_info.Idx, currentPage, 10);
                        _inputComment.text = string.Empty;
                        _inputComment.defaultText = csGameManager.GetString("A000005");
                    }
                    break;
                case csNetManager.Url_Type.BoardDelComment:
                    {
                        // The list reload waits until the user closes this OK popup, which calls
                        // evRemoveComplete.
                        csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("A000002"), evRemoveComplete);
                    }
                    break;
                default:
                    break;
            }
        }
        return true;
    }
}
