/*
 * One row of a board list. It holds a csBoardInfo and, in Start, fills its labels, avatar and
 * bookmark sprite from it. Init stores the info for Unity's later Start call, while InitStart
 * stores it and runs Start at once. Clicks on the row and on its visit button are raised as
 * evClickItem and evVisit. Bookmark toggles go to the server, and confirmed replies update
 * BookmarkFlag and the sprite; on the current user's own posts the bookmark and visit buttons are
 * hidden.
 */
using SimpleJSON;

using UnityEngine;

public class csBoardListItem : csTableItemBase
{
    #region PROPERTIES

    public csBoardInfo BoardInfo
    {
        get { return _boardInfo; }
    }

    public bool IsMyBoard
    {
        get { return _isMyBoard; }
    }

    #endregion PROPERTIES

    public delegate void OnClickButton(csBoardInfo info);

    private event OnClickButton clickItemHandler;

    private event OnClickButton visitHandler;

    /// <summary>
    /// These values index ObjList, so the inspector's ObjList order must match them.
    /// </summary>
    private enum kObjectType
    {
        btn_bookmark = 0,
        label_comment_cnt = 1,
        label_content = 2,
        label_date = 3,
        label_title = 4,
        sprite_back = 5,
        texture_pic = 6
    }

    #region VARIABLES

    [SerializeField]
    private GameObject _buttonBookmark;
    [SerializeField]
    private GameObject _buttonVisit;
    private csBoardInfo _boardInfo = null;
    /// <summary>
    /// Set in Start by comparing the post's UserId, as text, with the signed-in user's UserID.
    /// </summary>
    private bool _isMyBoard = false;

    #endregion VARIABLES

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

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        // Odd-indexed rows get a different background sprite, so the rows alternate.
        if (Index % 2 == 1)
        {
            ObjList[(int) kObjectType.sprite_back].GetComponent<UISprite>().spriteName = "bd_117";
        }
        if (BoardInfo != null)
        {
            ObjList[(int) kObjectType.label_title].GetComponent<UILabel>().text = _boardInfo.Title;
            ObjList[(int) kObjectType.label_content].GetComponent<UILabel>().text = _boardInfo.Contents;
            ObjList[(int) kObjectType.label_date].GetComponent<UILabel>().text =
                csGameManager.GetString("B000005").Replace("@s", _boardInfo.Registdate);
            ObjList[(int) kObjectType.label_comment_cnt].GetComponent<UILabel>().text =_boardInfo.CommentCnt.ToString();

            // BookmarkFlag 1 selects one sprite and any other value selects the other. receiveData
            // applies the same rule after a toggle.
            ObjList[(int) kObjectType.btn_bookmark].GetComponent<UISprite>().spriteName = _boardInfo.BookmarkFlag != 1 ? "btn_12" : "btn_11";

            _downloadManager.addDownloadTexture(_boardInfo.Avatar,
                                                csAssistFunc.ConvertUrlImageToFilename(_boardInfo.Avatar),
                                                ObjList[(int) kObjectType.texture_pic].GetComponent<UITexture>());
            _boardInfo.setLabel(ObjList[(int)kObjectType.label_comment_cnt].GetComponent<UILabel>());
        }

        csGameManager gm = csGameManager.ShareInstance<csGameManager>();
        // This runs outside the BoardInfo check, so Start needs _boardInfo set by Init or
        // InitStart first.
        _isMyBoard = _boardInfo.UserId.ToString().Equals(gm.GameInfo.UserInfo.UserID);

        _buttonBookmark.SetActive(!_isMyBoard);
        _buttonVisit.SetActive(!_isMyBoard);
    }

    public void Init(csBoardInfo info)
    {
        _boardInfo = info;
    }

    /// <summary>
    /// Calls Start directly to redraw a row that is already live, because Unity itself runs Start
    /// only once per component.
    /// </summary>
    public void InitStart(csBoardInfo info)
    {
        _boardInfo = info;
        Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    #region ClickEvent

    protected override void setChildNonActive()
    {
    }

    protected override void setChildOnActive()
    {
    }

    private void OnBookmark()
    {
        csGameManager gm = csGameManager.ShareInstance<csGameManager>();
        string[] contents = new string[]
        {
            "b_idx", _boardInfo.Idx.ToString(),
        };

        csNetManager.Url_Type type = csNetManager.Url_Type.Error;
        // Flag 0 adds a bookmark and flag 1 removes it. Any other value leaves type as
        // Url_Type.Error, and that type is sent.
        if (_boardInfo.BookmarkFlag == 0)
            type = csNetManager.Url_Type.BoardAddBookmark;
        else if (_boardInfo.BookmarkFlag == 1)
            type = csNetManager.Url_Type.BoardDelBookMark;
        gm.NetManager.SendPacket(contents, type, gameObject, new System.Func<csNetManager.Url_Type, string, bool>(receiveData));
    }

    protected override void OnClick()
    {
        base.OnClick();
        // No null check here. csBoardListBase subscribes right after creating each row, and that
        // must happen before a click.
        clickItemHandler(_boardInfo);
    }

    private void OnVisit()
    {
        visitHandler(_boardInfo);
    }

    #endregion ClickEvent

    #region NET

    private bool receiveData(csNetManager.Url_Type type, string jsonStr)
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
                case csNetManager.Url_Type.BoardAddBookmark:
                {
                    // The flag changes only after the server confirms, so a failed request leaves
                    // both the flag and the sprite as they were.
                    _boardInfo.BookmarkFlag = 1;
                    ObjList[(int) kObjectType.btn_bookmark].GetComponent<UISprite>().spriteName = _boardInfo.BookmarkFlag != 1 ? "btn_12" : "btn_11";
                }
                    break;
                case csNetManager.Url_Type.BoardDelBookMark:
                {
                    _boardInfo.BookmarkFlag = 0;
                    ObjList[(int) kObjectType.btn_bookmark].GetComponent<UISprite>().spriteName = _boardInfo.BookmarkFlag != 1 ? "btn_12" : "btn_11";
                }
                    break;
            }
        }
        return true;
    }

    #endregion NET
}
