/*
 * Tab for the newest posts. It adds search, an admin-posts popup and a bookmarks popup to the list
 * behaviour of csBoardListBase. OnSearch reloads page 1 filtered by the input text. Posts clicked
 * inside either popup are raised through evClickBtn, which csBoardMain subscribes to on its first
 * tab.
 */
using System.Collections.Generic;

using UnityEngine;

using SimpleJSON;

public class csBoardListNew : csBoardListBase
{
    public delegate void OnClickBtn(csBoardInfo info);

    /// <summary>
    /// Invoked without a null check, so evClickBtn needs a subscriber before an item in either
    /// popup is clicked.
    /// </summary>
    private event OnClickBtn clickBtnHandler;

    [SerializeField]
    private UIInput inputSearch;

    #region PROPERTIES

    #endregion PROPERTIES

    #region VARIABLES

    #endregion VARIABLES

    public event OnClickBtn evClickBtn
    {
        add { this.clickBtnHandler += value; }
        remove { this.clickBtnHandler -= value; }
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
    }

    //Item 추가
    public override void Add()
    {
        base.Add();
    }

    public override void Add<T>(List<T> items)
    {
        base.Add(items);
    }

    public override void ViewClear()
    {
        base.ViewClear();
    }

    protected void evPopupOk(string key)
    {
    }

    #region ClickEvent

    private void OnAdmin()
    {
        csBoardAdminBoard board =
            csBoardAdminBoard.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).
                              GetComponent<csBoardAdminBoard>();
        board.evClickItem += delegate (csBoardInfo info)
        {
            clickBtnHandler(info);
        };
    }

    private void OnBookmark()
    {
        csBoardBookmarkBoard board =
            csBoardBookmarkBoard.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).
                                 GetComponent<csBoardBookmarkBoard>();
        board.evClickItem += new csBoardBookmarkBoard.OnClickButton(OnClickListItem);
        // A refresh from the bookmark popup reloads this list from page 1 and drops any search
        // filter.
        board.evRefresh += new csBoardBookmarkBoard.OnRefresh(Init);
    }

    private void OnSearch()
    {
        // The protected Init keeps this text in mSearchStr, so later pages use the same filter.
        Init(inputSearch.text);
    }

    #endregion ClickEvent

    #region NET

    private void sendDeleteFriend(string friendId)
    {
        string[] contents = new string[] {"friend_id", friendId,};
    }

    /// <summary>
    /// Returns false only for a null or empty reply. No request type is handled, so every other
    /// reply returns true.
    /// </summary>
    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }
        JSONObject jso = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
            }
        }
        return true;
    }

    #endregion NET

    private void OnClickListItem(csBoardInfo info)
    {
        clickBtnHandler(info);
    }
}
