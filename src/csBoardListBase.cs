/*
 * Loads a paged list of board posts from the server and shows them as rows in a table. Init or
 * Init(search) clears the table, resets to page 1 and sends a BoardGetList request tagged with
 * _listType. receiveData parses the reply, adds one csBoardListItem per post, works out mMaxPage
 * and raises evSetNew with five new-post flags. evAddAction then requests further pages, whose
 * rows join those already shown, reusing mSearchStr. Row clicks, visit clicks and finished write
 * popups reach subscribers through the public events.
 */
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

using SimpleJSON;

public class csBoardListBase : csTabContentBase
{
    #region VARIABLIES

    [SerializeField]
    protected csTableItemManager _tableManager;
    [SerializeField]
    protected csDownloadManager _downloadManager;
    /// <summary>
    /// Sent as b_type in every list request and set per tab in the inspector.
    /// </summary>
    [SerializeField]
    private csBoardInfo.ListType _listType = csBoardInfo.ListType.None;

    public delegate void OnClickButton(csBoardInfo info);

    /// <summary>
    /// Receives five flags from the list reply: my_renew, then b_type_1 to b_type_4, each true only
    /// when the server sent "Y".
    /// </summary>
    public delegate void OnSetNew(bool[] param);

    public delegate void OnComplete(csBoardInfo info);

    private event OnClickButton clickItemHandler;

    private event OnClickButton visitHandler;

    private event OnSetNew setNewHandler;


    private event OnComplete completeWriteHandler;

    /// <summary>
    /// Destroyed by ViewClear whenever it is set.
    /// </summary>
    protected GameObject _notfound;
    /// <summary>
    /// Stays -1 until the first Init. evAddAction compares against it, so the page already
    /// requested is not fetched again.
    /// </summary>
    private int currentPage = -1;
    /// <summary>
    /// Last page number, derived from total_cnt in receiveData. It stays 0 until a reply arrives,
    /// so evAddAction rejects every page before then.
    /// </summary>
    private int mMaxPage;
    /// <summary>
    /// Search text of the last Init; evAddAction sends it with every further page.
    /// </summary>
    private string mSearchStr = string.Empty;

    #endregion VARIABLIES

    public event OnClickButton evClickItem
    {
        add { this.clickItemHandler += value; }
        remove { this.clickItemHandler -= value; }
    }

    public event OnClickButton evVisit
    {
        add { this.visitHandler += value; }
        remove { this.visitHandler -= value; }
    }

    public event OnSetNew evSetNew
    {
        add { this.setNewHandler += value; }
        remove { this.setNewHandler -= value; }
    }

    public event OnComplete evCompleteWrite
    {
        add { this.completeWriteHandler += value; }
        remove { this.completeWriteHandler -= value; }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    public override void Init()
    {
        base.Init();
        // Rows are cleared before the request, so the first page replaces the old results rather
        // than joining them.
        ViewClear();
        _tableManager.StartUpdate();
        currentPage = 1;
        mSearchStr = string.Empty;
        sendGetList((byte) _listType, string.Empty, currentPage);
    }

    /// <summary>
    /// Same as Init but filters by search_str; paging in evAddAction afterwards sends the same
    /// search string.
    /// </summary>
    protected void Init(string search_str)
    {
        // Unlike the public Init, this overload does not call base.Init().
        ViewClear();
        _tableManager.StartUpdate();
        currentPage = 1;
        mSearchStr = search_str;
        sendGetList((byte) _listType, search_str, currentPage);
    }

    //Item 추가
    public override void Add()
    {
        base.Add();
    }

    public virtual csBoardListItem Add(csBoardInfo info)
    {
        // Each row comes from the BoardListItem prefab. Only the visit event and the download
        // manager are set here; receiveData wires the row's click event after this returns.
        GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Board/BoardListItem", -1f);
        csBoardListItem li_info = item.GetComponent<csBoardListItem>();

        // Init only stores the info. The row fills its labels later, in its own Start.
        li_info.Init(info);
        li_info.evVisit += new csBoardListItem.OnClickButton(OnVisit);
        li_info.setDownloadmanager(_downloadManager);

        return li_info;
    }

    public override void ViewClear()
    {
        base.ViewClear();
        if (_notfound != null)
        {
            Destroy(_notfound);
        }
        _tableManager.removeAllItem();
    }

    /// <summary>
    /// The event is invoked without a null check, so evClickItem needs a subscriber before any row
    /// is clicked. csBoardMain subscribes in its Start.
    /// </summary>
    private void OnClickItem(csBoardInfo bi)
    {
        clickItemHandler(bi);
    }

    private void OnWrite(string param)
    {
        // param is parsed as the board type for the write popup. A non-numeric value makes
        // int.Parse throw FormatException.
        csBoardWritePop pop = csBoardWritePop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csBoardWritePop>();
        pop.Init(int.Parse(param), (int) csBoardInfo.BoardType.Write);
        pop.evCompleteWrite += delegate (csBoardInfo info)
        {
            // After a successful write, subscribers get the new post first. The list then reloads
            // from page 1 without the search filter.
            completeWriteHandler(info);
            Init();
        };
    }

    private void OnVisit(csBoardInfo info)
    {
        visitHandler(info);
    }

    private void evSendComplete(string key)
    {
        Init();
    }

    /// <summary>
    /// Requests are dropped for page 0 or below, for the current page and for pages past mMaxPage.
    /// For example, with mMaxPage 3 and currentPage 1, page 2 is sent and page 4 is dropped.
    /// </summary>
    private void evAddAction(int page)
    {
        if (page <= 0 || currentPage == page || page > mMaxPage)
        {
            return;
        }

        //Skip while a request is in progress
        if (GM.NetManager.isConnect)
        {
            return;
        }

        // currentPage moves before the reply arrives. A repeated call for the same page is
        // therefore dropped even if this request never succeeds.
        currentPage = page;
        sendGetList((byte) _listType, mSearchStr, page);
    }

    protected void sendGetList(byte type, string search_str, int page)
    {
        sendGetBoardList(type, search_str, page);
    }

    private void sendGetBoardList(byte type, string search_str, int page)
    {
        // The request is a flat array of key/value pairs. max_list 10 must match the divisor used
        // for mMaxPage in receiveData.
        string[] contents = new string[]
        {
            "b_type", type.ToString(),
            "search_str", search_str,
            "page", page.ToString(),
            "max_list", 10.ToString()
        };
        // When GM is null, the shared csGameManager instance is used instead. Both branches send
        // the same request with receiveData as the callback.
        if (GM == null)
        {
            Debug.Log("GM is null");
            csGameManager gm = csGameManager.ShareInstance<csGameManager>();
            gm.NetManager.SendPacket(contents, csNetManager.Url_Type.BoardGetList, gameObject,
                                      new System.Func<csNetManager.Url_Type, string, bool>(receiveData));
        } else
        {  
            GM.NetManager.SendPacket(contents, csNetManager.Url_Type.BoardGetList, gameObject,
                                      new System.Func<csNetManager.Url_Type, string, bool>(receiveData));
        }
    }

    private bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // Returns false only for a null or empty reply. Every parsed reply returns true, even when
        // the result check fails and nothing is added.
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }
        JSONObject jso = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
                case csNetManager.Url_Type.BoardGetList:
                {
                    int total_cnt = jsoUtil.jsoIntRead(jso, "res_data", "total_cnt");
                    // Ten posts per page, rounded up. total_cnt 25 gives 2 + 1 = 3. total_cnt 30
                    // gives 4, then the exact-multiple check lowers it to 3. total_cnt 0 gives 1.
                    mMaxPage = (total_cnt / 10) + 1;
                    if (total_cnt >= 10 && (total_cnt % 10) == 0)
                    {
                        mMaxPage -= 1;
                    }
                    int boardCnt = jsoUtil.jsoIntRead(jso, "res_data", "board_cnt");
                    // Rows are appended in reply order. Each row's click is wired to OnClickItem
                    // so that it reaches evClickItem.
                    for (int i = 0; i < boardCnt; ++i)
                    {
                        string _idx = jsoUtil.jsoStringRead(jso, "res_data", "boards", i, "b_idx");
                        byte _type = jsoUtil.jsoByteRead(jso, "res_data", "boards", i, "b_type");
                        int _user_id = jsoUtil.jsoIntRead(jso, "res_data", "boards", i, "user_id");
                        string _nickname = jsoUtil.jsoStringRead(jso, "res_data", "boards", i, "nickname");
                        string _avatar_b = jsoUtil.jsoStringRead(jso, "res_data", "boards", i, "avatar_b");
                        string _avatar = jsoUtil.jsoStringRead(jso, "res_data", "boards", i, "avatar");
                        string _title = jsoUtil.jsoStringRead(jso, "res_data", "boards", i, "title");
                        string _contents = jsoUtil.jsoStringRead(jso, "res_data", "boards", i, "contents");
                        int _read_cnt = jsoUtil.jsoIntRead(jso, "res_data", "boards", i, "read_cnt");
                        int _bookmark_cnt = jsoUtil.jsoIntRead(jso, "res_data", "boards", i, "bookmark_cnt");
                        int _comment_cnt = jsoUtil.jsoIntRead(jso, "res_data", "boards", i, "comment_cnt");
                        string _registdate = jsoUtil.jsoStringRead(jso, "res_data", "boards", i, "registdate");
                        byte _bookmark_flag = jsoUtil.jsoByteRead(jso, "res_data", "boards", i, "bookmark_flag");

                        csBoardListItem li_info = Add(new csBoardInfo(_idx, _type, _user_id, _nickname, _avatar_b, _avatar,
                                                                       _title, _contents, _read_cnt, _bookmark_cnt,
                                                                       _comment_cnt, _registdate, _bookmark_flag));
                        li_info.evClickItem += new csBoardListItem.OnClickButton(OnClickItem);
                    }
                    // The positions must match csBoardMain's objNew array, which is indexed the
                    // same way.
                    bool[] param = new bool[5];
                    param[0] = jsoUtil.jsoStringRead(jso, "res_data", "my_renew").Equals("Y");
                    param[1] = jsoUtil.jsoStringRead(jso, "res_data", "b_type_1").Equals("Y");
                    param[2] = jsoUtil.jsoStringRead(jso, "res_data", "b_type_2").Equals("Y");
                    param[3] = jsoUtil.jsoStringRead(jso, "res_data", "b_type_3").Equals("Y");
                    param[4] = jsoUtil.jsoStringRead(jso, "res_data", "b_type_4").Equals("Y");
                    // Invoked without a null check, so evSetNew needs a subscriber before the
                    // first reply arrives.
                    setNewHandler(param);
                }
                    return true;
            }
        }
        return true;
    }
}
