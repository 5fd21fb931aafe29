/*
 * Shows the current user's bookmarked board posts as a paged list inside a popup. Start requests
 * page 1 from the server, and receiveData turns each returned record into a csBoardInfo and
 * appends a list item for it; evAddAction fetches later pages into the same table. Each item
 * reports back here. A click closes the popup and forwards the post to evClickItem subscribers. A
 * deletion clears the table, reloads page 1 and marks the list as changed, so closing the popup
 * raises evRefresh. currentPage and mMaxPage are shared between the request and response paths to
 * bound paging.
 */
using UnityEngine;
using csPacket;

public class csBoardBookmarkBoard : csPopupComponentBase
{
    [SerializeField]
    private csDownloadManager _downloadManager;
    [SerializeField]
    private csTableItemManager _tableManager;
    /// <summary>
    /// Signature for subscribers that want the bookmarked post the user tapped; the popup is
    /// already closed when it fires.
    /// </summary>
    public delegate void OnClickButton(csBoardInfo info);

    public delegate void OnRefresh();

    public event OnClickButton evClickItem;
    /// <summary>
    /// Raised from OnClose only when a bookmark was deleted while the popup was open, so the owner
    /// can reload its own view.
    /// </summary>
    public event OnRefresh evRefresh;

    /// <summary>
    /// Last page requested: -1 until Start asks for page 1. evAddAction uses it to ignore a request
    /// for the page already loaded.
    /// </summary>
    private int currentPage = -1;
    /// <summary>
    /// Highest page number, recomputed from total_cnt on every list reply at 10 items per page.
    /// </summary>
    private int mMaxPage;
    /// <summary>
    /// Set once a deletion completes and never cleared, so every later close raises evRefresh.
    /// </summary>
    private bool isRemovedItem = false;
    /// <summary>
    /// Loads the popup prefab from Resources and parents it under the given object. It then scales
    /// it to a tenth in X and Y and sets its local Z to -300.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string str_BoardBookmarkBoard = C.getPrefabPath() + "Board/BoardBookmarkBoard";
        GameObject prefab_BoardBookmarkBoard = Instantiate(Resources.Load(str_BoardBookmarkBoard), (new Vector3(0, 0, 0)), Quaternion.identity) as GameObject;
        if (prefab_BoardBookmarkBoard == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        prefab_BoardBookmarkBoard.transform.parent = parent.transform;
        prefab_BoardBookmarkBoard.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        csAssistFunc.LocalTransformSetZ(prefab_BoardBookmarkBoard.transform, -300f);
        return prefab_BoardBookmarkBoard;
    }
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // Prepares the table, then asks for the first 10 bookmarks; items appear only when
        // receiveData handles the reply.
        _tableManager.StartUpdate();
        currentPage = 1;
        this.sendGetBookmarkList(currentPage, 10);
    }
    public void Init()
    {
    }
    void OnDestroy()
    {
        // Empties the table when the popup is destroyed.
        _tableManager.removeAllItem();
    }
    void OnClose()
    {
        Debug.Log("@@@@@@@");
        // The popup is closed first; evRefresh follows only if it has a subscriber and a bookmark
        // was deleted.
        OnBack();
        if (evRefresh != null)
        {
            if (this.isRemovedItem == true)
            {
                Debug.Log("@@@@@@@ffffff");
                evRefresh();
            }
            
        }
    }
    /// <summary>
    /// Creates one list item from the prefab and hands it this popup's download manager for its
    /// avatar. Its delete-complete and click events are wired back to this popup.
    /// </summary>
    private void addItem(csBoardInfo info)
    {
        GameObject objItem = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Board/" + "BoardBookmarkListItem", -1f);
        csBoardBookmarkListItem item = objItem.GetComponent<csBoardBookmarkListItem>();
        item.Init(info);
        item.setDownloadmanager(_downloadManager);
        item.evCompleteDel += new csBoardBookmarkListItem.OnCompleteDel(evRemoveComplete);
        item.evClickItem += new csBoardBookmarkListItem.OnClickButton(OnClickItem);
    }
    /// <summary>
    /// Loads another page on request. It ignores pages below 1, the page already current, pages
    /// beyond mMaxPage and any call while the network manager reports isConnect. For example, with
    /// mMaxPage 3 and currentPage 1, page 2 is sent but page 4 is dropped. New items are appended
    /// after those already listed.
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
        this.sendGetBookmarkList(currentPage, 10);
    }
    private void evRemoveBookmark(csFanclubCommentInfo commentInfo)
    {
        csPopup.showPopupYESNO(commentInfo.CommentId, string.Empty, csGameManager.GetString("A000001"), evRemoveYes);
    }
    

    void OnClickItem(csBoardInfo bi)
    {
        // Closes the popup before forwarding the chosen post to evClickItem subscribers.
        OnBack();
        evClickItem(bi);
        
    }
    private void evRemoveYes(string key)
    {
    }
    
    /// <summary>
    /// Runs after a list item's delete request succeeds. The table is cleared and restarted and
    /// page 1 is fetched again. isRemovedItem is set so OnClose will raise evRefresh.
    /// </summary>
    private void evRemoveComplete()
    {
        _tableManager.removeAllItem();
        _tableManager.StartUpdate();
        currentPage = 1;
        this.sendGetBookmarkList(currentPage, 10);
        this.isRemovedItem = true;
    }

    private void sendGetBookmarkList(int page, int maxList)
    {
        string[] sendPacket = new string[]
		{
			"page", page.ToString(), 
			"max_list", maxList.ToString()
		};
        // receiveData handles the success reply and receiveError handles failure; both are tied to
        // this popup's GameObject.
        GM.NetManager.SendPacket(sendPacket, csNetManager.Url_Type.BoardGetBookMark, base.gameObject, new System.Func<csNetManager.Url_Type, string, bool>(this.receiveData), new System.Func<csNetManager.Url_Type, string, bool>(this.receiveError));
    }

    /// <summary>
    /// Shows a request failure to the user. The generic Error type shows the message as is; any
    /// other type parses it as JSON and shows res_message. An empty message returns false and
    /// leaves the popup open; otherwise the popup closes and true is returned.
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
        // An empty reply is refused with false. Any other reply returns true, even when the result
        // check fails, in which case nothing is added.
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }
        JSONObject jsonData = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jsonData))
        {
            switch (type)
            {
                case csNetManager.Url_Type.BoardGetBookMark:
                    {
                        int total_cnt = (int)jsoUtil.jsoIntRead(jsonData, "res_data", "total_cnt");

                        // Ten items per page. total_cnt 25 gives 25/10+1 = 3 pages. 30 gives 4,
                        // then drops to 3 because it divides exactly. 0 gives 1 page.
                        mMaxPage = (total_cnt / 10) + 1;
                        if (total_cnt >= 10 && total_cnt % 10 == 0)
                        {
                            --mMaxPage;
                        }

                        // board_cnt counts the records in this page's boards array; each is read
                        // by index and appended in order.
                        int board_cnt = (int)jsoUtil.jsoIntRead(jsonData, "res_data", "board_cnt");
                        for (int i = 0; i < board_cnt; i++)
                        {
                            string str_board_idx = jsoUtil.jsoStringRead(jsonData, "res_data", "boards", i, "b_idx");
                            byte type_ = jsoUtil.jsoByteRead(jsonData, "res_data", "boards", i, "b_type");
                            int _user_id = jsoUtil.jsoIntRead(jsonData, "res_data", "boards", i, "user_id");
                            string _nickname = jsoUtil.jsoStringRead(jsonData, "res_data", "boards", i, "nickname");
                            string _avatar_b = jsoUtil.jsoStringRead(jsonData, "res_data", "boards", i, "avatar_b");
                            string _avatar = jsoUtil.jsoStringRead(jsonData, "res_data", "boards", i, "avatar");
                            string _title = jsoUtil.jsoStringRead(jsonData, "res_data", "boards", i, "title");
                            string _contents = jsoUtil.jsoStringRead(jsonData, "res_data", "boards", i, "contents");
                            int _read_cnt = jsoUtil.jsoIntRead(jsonData, "res_data", "boards", i, "read_cnt");
                            int _bookmark_cnt = jsoUtil.jsoIntRead(jsonData, "res_data", "boards", i, "bookmark_cnt");
                            int _comment_cnt = jsoUtil.jsoIntRead(jsonData, "res_data", "boards", i, "comment_cnt");
                            string _registdate = jsoUtil.jsoStringRead(jsonData, "res_data", "boards", i, "registdate");

                            // The final argument sets the bookmark flag to 1 for every post in
                            // this list.
                            addItem(new csBoardInfo(str_board_idx, type_, _user_id, _nickname, _avatar_b, _avatar, _title, _contents, _read_cnt, _bookmark_cnt, _comment_cnt, _registdate, (byte)1));
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        return true;
    }
}
