/*
 * Hosts the board screen, which has a tab set of board lists and a single post view that replaces
 * the list while open. Start subscribes to every list's events, so a clicked, written or
 * popup-selected post goes to SetBoardContent. SetBoardContent fills the view and hooks the top
 * bar's back button, while OnBackContent and evCompleteDel switch back to the list. _info holds
 * the open post for the comment, edit and visit buttons. Edits and deletions reload the list at
 * _controller.TabIndex, and new-post flags from the lists toggle the objNew markers.
 */
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

using SimpleJSON;

public class csBoardMain : csFullSCComponentBase
{
    #region VARIABLIES

    private enum kObjectType
    {
        New = 0,
        RecruitFriend = 1,
        RecruitMember = 2,
        Information = 3,
        Free = 4,
    }

    private enum UserType
    {
        Mine = 0,
        Other = 1,
    }

    #region INSPECTOR

    [SerializeField]
    private csTabControllerA _controller;
    /// <summary>
    /// Indexed by _controller.TabIndex on reload. Each entry needs a csBoardListBase, and entry 0
    /// needs a csBoardListNew.
    /// </summary>
    [SerializeField]
    private GameObject[] objContents;
    /// <summary>
    /// Toggled by evSetNew from the five list flags, so it must hold no more than five markers.
    /// </summary>
    [SerializeField]
    private GameObject[] objNew;

    [SerializeField] private GameObject objBoardList;
    [SerializeField] private GameObject objBoardContent;

    [SerializeField] private UILabel labelTitle;
    [SerializeField] private UILabel labelContent;
    [SerializeField] private UILabel labelCommentNum;
    [SerializeField] private UILabel labelNickName;
    [SerializeField]
    private UITexture textureAvatarB;
    [SerializeField]
    private csDownloadManager _downloadManager;

    [SerializeField]
    private csBoardInfo _info;

    [SerializeField]
    private GameObject objBtnEdit;
    [SerializeField]
    private GameObject objBtnVisit;
    #endregion

    /// <summary>
    /// Mine shows the edit button and hides visit; Other does the reverse.
    /// </summary>
    private UserType type = UserType.Other;

    #endregion

    protected override void Awake()
    {
        base.Awake();
        string tutorial_name = csTutorialBox.checkTutorial(csTutorialBox.TutorialType.Board);
        // A tutorial popup opens only when checkTutorial returns a name.
        if (!string.IsNullOrEmpty(tutorial_name))
        {
            csTutorialBox.getComponentFromPrefab(MAINPANEL, tutorial_name);
        }
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        objBoardList.SetActive(true);
        objBoardContent.SetActive(false);

        // Only the first tab has evClickBtn, which carries posts picked in its admin and bookmark
        // popups.
        objContents[0].GetComponent<csBoardListNew>().evClickBtn += delegate(csBoardInfo info) { SetBoardContent(info); };

        foreach (GameObject obj in objContents)
        {
            csBoardListBase bb = obj.GetComponent<csBoardListBase>();
            bb.evClickItem += delegate(csBoardInfo info)
            {
                SetBoardContent(info);
            };
            bb.evVisit += new csBoardListBase.OnClickButton(evVisit);
            bb.evSetNew += new csBoardListBase.OnSetNew(evSetNew);
            bb.evCompleteWrite += delegate(csBoardInfo info)
            {
                SetBoardContent(info);
            };
        }

        // The markers stay hidden until a list reply reports new posts.
        foreach (GameObject obj in objNew)
        {
            obj.SetActive(false);
        }
    }

    private void SetBoardContent(csBoardInfo info)
    {
        if (info.UserId.ToString().Equals(GM.GameInfo.UserInfo.UserID))
            type = UserType.Mine;
        else
            type = UserType.Other;
        // The New tab and any type without a case leave the title unchanged.
        switch ((csBoardInfo.ListType)info.Type)
        {
            case csBoardInfo.ListType.RecruitFriend:
                TOPBAR.setTitle("txt_03");
                break;
            case csBoardInfo.ListType.RecruitMember:
                TOPBAR.setTitle("txt_04");
                break;
            case csBoardInfo.ListType.Information:
                TOPBAR.setTitle("txt_05");
                break;
            case csBoardInfo.ListType.Free:
                TOPBAR.setTitle("txt_09");
                break;
        }
        // Removing before adding keeps exactly one OnBackContent subscription, however often a
        // post is opened.
        TOPBAR.evBack -= new csTopBar.TopBarBack(OnBackContent);
        TOPBAR.evBack += new csTopBar.TopBarBack(OnBackContent);

        _info = info;

        objBoardList.SetActive(false);
        objBoardContent.SetActive(true);

        labelTitle.text = info.Title;
        // The @s placeholder in the date string is replaced with the post's registration date, and
        // the result is appended below the body.
        labelContent.text = info.Contents + "\n\n\n" + csGameManager.GetString("B000005").Replace("@s", info.Registdate);
        labelCommentNum.text = info.CommentCnt.ToString();
        labelNickName.text = info.Nickname;

        labelContent.gameObject.AddComponent<csFixLabelHeight>();

        Texture beforeText = textureAvatarB.mainTexture;
        _downloadManager.addDownloadTexture(info.AvatarB,
                                            csAssistFunc.ConvertUrlImageToFilename(info.AvatarB), textureAvatarB);
        if (type == UserType.Mine)
        {
            objBtnEdit.SetActive(true);
            objBtnVisit.SetActive(false);
        }
        else
        {
            objBtnEdit.SetActive(false);
            objBtnVisit.SetActive(true);
        }
    }

    private void OnBackContent()
    {
        TOPBAR.setTitle("txt_01");
        objBoardList.SetActive(true);
        objBoardContent.SetActive(false);

        // The avatar texture downloaded for the post is destroyed when the view is left.
        DestroyImmediate(textureAvatarB.mainTexture);

        TOPBAR.evBack -= new csTopBar.TopBarBack(OnBackContent);
    }

    private void evVisit(csBoardInfo info)
    {
        // Passes BOARD as the scene being left and the poster's UserId as text.
        csSwapFriendUserData data = new csSwapFriendUserData(csGameManager.SceneState.BOARD, 2, 1, info.UserId.ToString());
        GM.MoveScene(csGameManager.SceneState.FRIEND_ROOM, data);
    }

    private void evSetNew(bool[] param)
    {
        // Assumes param holds at least objNew.Length entries. csBoardListBase sends five.
        for (int i = 0; i < objNew.Length; i++)
        {
            objNew[i].SetActive(param[i]);
        }
    }

    private void evCompleteDel()
    {
        // Reloads the current tab from page 1 so the deleted post disappears from it.
        objContents[(int) _controller.TabIndex].GetComponent<csBoardListBase>().Init();
        TOPBAR.setTitle("txt_01");
        objBoardList.SetActive(true);
        objBoardContent.SetActive(false);

        // Here the texture is only detached, not destroyed as it is in OnBackContent.
        textureAvatarB.mainTexture = null;

        TOPBAR.evBack -= new csTopBar.TopBarBack(OnBackContent);
    }

    #region ClickEvent

    private void OnHelp()
    {
        csHelp.showHelp(csHelp.MenuType.BOARD);
    }

    private void OnComment()
    {
        csBoardCommentBoard commentBoard =
            csBoardCommentBoard.getObjectFromPrefab(MAINPANEL).
                                GetComponent<csBoardCommentBoard>();
        if (_info != null)
        {
            commentBoard.Init(_info);
        }
        // On close, the total from the comment board updates both the label and the open post's
        // CommentCnt. The handler dereferences _info, so _info must be set.
        commentBoard.evCloseBoard += delegate(int total_cnt)
        {
            labelCommentNum.text = total_cnt.ToString();
            _info.CommentCnt = total_cnt;
        };

    }

    private void OnEdit()
    {
        csBoardWritePop pop =
            csBoardWritePop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).
                            GetComponent<csBoardWritePop>();
        // Opens the write popup in Edit mode, using the open post's list type.
        pop.Init((int)_info.Type, (int) csBoardInfo.BoardType.Edit, _info);
        pop.evCompleteEdit += delegate(csBoardInfo info)
        {
            // After an edit, the tab reloads and the view redraws with the returned info.
            objContents[(int) _controller.TabIndex].GetComponent<csBoardListBase>().Init();
            SetBoardContent(info);
        };
        pop.evCompleteDel += new csBoardWritePop.OnCompleteDel(evCompleteDel);

    }

    private void OnVisit()
    {
        csSwapFriendUserData data = new csSwapFriendUserData(csGameManager.SceneState.BOARD, 2, 1, _info.UserId.ToString());
        GM.MoveScene(csGameManager.SceneState.FRIEND_ROOM, data);
    }
    #endregion ClickEvent
}
