/*
 * Drives one row of the friend list. One of the two Init overloads must run before Start, because
 * Start reads the stored tab kind and friend record. Start, and setChildOnActive when the row is
 * shown again, switches items in ObjList on or off by tab, edit mode and candy state, fills the
 * labels and queues the avatar download. Button handlers raise events that carry the record and
 * the row Index; add and delete ask through a yes/no popup first. changeCandyImage and
 * changeAddImage update the stored record as well as the visible items, so a later redraw shows
 * the same state.
 */
using UnityEngine;
using System;

public class csFriendListItem : csTableItemBase
{
    public delegate void FriendListItemTouch(int index);
    public delegate void OnClickButton(csFriendInfo info);
    /// <summary>
    /// 캔디보내기
    /// </summary>
    public delegate void OnSend(csFriendInfo info, int position);
    /// <summary>
    /// 친구 요청
    /// </summary>
    public delegate void OnAdd(csFriendInfo info, int position);
    /// <summary>
    /// Invite rows in messenger mode carry a KakaoFriends.Friend instead of a csFriendInfo, so this
    /// event passes that record.
    /// </summary>
    public delegate void OnInviteFriend(KakaoFriends.Friend friend, int position);

    /// <summary>
    /// Chooses which branch Start and setChildOnActive take, and so which buttons the row shows.
    /// </summary>
    private csFriend.kTapType _type;
    /// <summary>
    /// Only the first Init overload sets this. Friend, Follower and Recommand rows, and Invite rows
    /// outside messenger mode, read it.
    /// </summary>
    private csFriendInfo _friendInfo;
    private bool _isDontMultiAction;
    /// <summary>
    /// Only the second Init overload sets this. It is read only by Invite rows when C.IsKatokMode
    /// is true.
    /// </summary>
    private KakaoFriends.Friend _friend;

    [HideInInspector] public bool isInvited; // 카카오톡 앱 사용자들 중 이미 초대한 사람인지 여부..
    /// <summary>
    /// Start and setChildOnActive read this flag. SetEditType sets it and also switches the buttons
    /// at once.
    /// </summary>
    [HideInInspector] public bool isEditMode;

    public event OnClickButton evVisit;
    public event OnSend evSendCandy;
    public event OnAdd evAddFriend;
    public event OnClickButton evDelFriend;
    public event OnInviteFriend evInviteFriend;

    /// <summary>
    /// Each value is an index into ObjList, so the list's entries must follow this order;
    /// btn_invite = 9 means ObjList needs at least 10 entries.
    /// </summary>
    private enum kObjectType
    {
        btn_addFriend = 0,  //0
        btn_delFriend,      //1
        btn_sendCandy,      //2
        sprite_noActive,    //3
        label_name,         //4
        label_info,         //5
        label_date,         //6
        texture_pic,        //7
        sprite_noCandy,     //8
        btn_invite,         //9
    }

    /// <summary>
    /// Gets the info.
    /// </summary>
    /// <value>The info.</value>
    public csFriendInfo FriendInfo
    {
        get {
            return _friendInfo;
        }
    }

    /// <summary>
    /// Gets the type.
    /// </summary>
    /// <value>The type.</value>
    public csFriend.kTapType Type
    {
        get {
            return _type;
        }
    }
    public bool IsDontMultiAction
    {
        get { return _isDontMultiAction; }
        set { _isDontMultiAction = value; }
    }

    protected override void Start()
    {
        base.Start();

        // Apart from edit mode, Start only switches the chosen items on and never switches the
        // others off, so they keep their prefab state; setChildOnActive switches five of them off
        // first.
        switch(_type)
        {
            case csFriend.kTapType.Friend:
            case csFriend.kTapType.KatokFriend:
                // Edit mode hides both candy items and shows the delete button in their place.
                if(isEditMode == true)
                {
                    ObjList[(int)kObjectType.btn_sendCandy].SetActive(false);
                    ObjList[(int)kObjectType.sprite_noCandy].SetActive(false);
                    ObjList[(int)kObjectType.btn_delFriend].SetActive(true);
                }
                else
                {
                    MyDebug.Log("_friendInfo.AbleCandy : " + _friendInfo.AbleCandy);
                    // AbleCandy picks exactly one of the send button or the no-candy sprite.
                    if(_friendInfo.AbleCandy == true)
                    {
                        ObjList[(int)kObjectType.btn_sendCandy].SetActive(true);
                    }
                    else
                    {
                        ObjList[(int)kObjectType.sprite_noCandy].SetActive(true);
                    }
                }
                break;
            case csFriend.kTapType.Follower:
                // A follower who is already a friend gets sprite_noActive instead of the add
                // button; changeAddImage makes the same switch after a request.
                if(FriendInfo.IsFriend == true)
                {
                    ObjList[(int)kObjectType.sprite_noActive].SetActive(true);
                }
                else
                {
                    ObjList[(int)kObjectType.btn_addFriend].SetActive(true);
                }
                break;
            case csFriend.kTapType.Recommand:
                ObjList[(int)kObjectType.btn_addFriend].SetActive(true);
                break;
            case csFriend.kTapType.Invite:
                // Messenger mode takes the name and picture from _friend; otherwise they come from
                // FriendInfo.
                if(C.IsKatokMode == true)
                {
                    //이름 처리...
                    ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = _friend.nickname;

                    changeInviteButton();
                    Texture icon = ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>().mainTexture;
                    MyDebug.Log("_friend.profileImageUrl : " + _friend.profileImageUrl);
                    // The messenger avatar is queued with an empty second argument, while game
                    // avatars pass a name made from the URL by
                    // csAssistFunc.ConvertUrlImageToFilename.
                    _downloadManager.addDownloadTexture(_friend.profileImageUrl, string.Empty, ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>());
                }
                else
                {
                    //이름 처리...
                    ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = FriendInfo.Nickname;
                    _downloadManager.addDownloadTexture(FriendInfo.Avatar, csAssistFunc.ConvertUrlImageToFilename(FriendInfo.Avatar), ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>());
                }

                // Invite rows show only a name and a picture, so returning here skips the info,
                // date and avatar code below.
                return; //채워줄 정보가 다르다.
        }

        // Rows built with the second Init overload have no FriendInfo and skip all label filling.
        if(FriendInfo != null)
        {
            //이름 처리...
            ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = FriendInfo.Nickname;

            //정보 처리...
            ObjList[(int)kObjectType.label_info].GetComponent<UILabel>().text = csGameManager.GetString("FR00002").Replace("@d1", FriendInfo.Charm).Replace("@d2", FriendInfo.Nice);

            //날짜 처리...
            if(FriendInfo.LastDate.Length > 10)
            {
                // Longer values keep only their first 10 characters; a 19-character value shows
                // characters 0 to 9. Values of 10 or fewer are shown as they are.
                ObjList[(int)kObjectType.label_date].GetComponent<UILabel>().text = FriendInfo.LastDate.Substring(0, 10);
            }
            else
            {
                ObjList[(int) kObjectType.label_date].GetComponent<UILabel>().text = FriendInfo.LastDate;
            }
            _downloadManager.addDownloadTexture(FriendInfo.Avatar, csAssistFunc.ConvertUrlImageToFilename(FriendInfo.Avatar), ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>());
        }
    }

    /// <summary>
    /// 목록 아이템 초기화.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="type">탭 타입</param>
    public void Init(csFriendInfo info, csFriend.kTapType type)
    {
        _friendInfo = info;
        _type = type;
    }

    /// <summary>
    /// This overload leaves _friendInfo untouched, so a row built this way must not reach code that
    /// reads it.
    /// </summary>
    public void Init(KakaoFriends.Friend friend, csFriend.kTapType type, bool isInvited)
    {
        _friend = friend;
        _type = type;
        this.isInvited = isInvited;
    }

    /// <summary>
    /// 뷰 변경: 친구 편집
    /// </summary>
    /// <param name="isEdit">본인이 친구 편집 작업 중에 있는지</param>
    public void SetEditType(bool isEdit)
    {
        // Reads _friendInfo.AbleCandy, so this suits only rows built with the first Init overload.
        // Only the candy item that matches AbleCandy is toggled.
        isEditMode = isEdit;

        if (_friendInfo.AbleCandy == true)
        {
            ObjList[(int)kObjectType.btn_sendCandy].SetActive(!isEdit);
        }
        else
        {
            ObjList[(int)kObjectType.sprite_noCandy].SetActive(!isEdit);
        }
        ObjList[(int)kObjectType.btn_delFriend].SetActive(isEdit);
    }

    public void changeCandyImage()
    {
        // AbleCandy is cleared before the items are swapped, so a later SetEditType or
        // setChildOnActive shows the no-candy sprite again, not the send button.
        _friendInfo.AbleCandy = false;

        ObjList[(int)kObjectType.btn_sendCandy].SetActive(false);
        ObjList[(int)kObjectType.sprite_noCandy].SetActive(true);
    }

    public void changeAddImage()
    {
        // IsFriend is set so that a redraw of a Follower row keeps showing sprite_noActive.
        _friendInfo.IsFriend = true;
        ObjList[(int)kObjectType.btn_addFriend].SetActive(false);
        ObjList[(int)kObjectType.sprite_noActive].SetActive(true);
    }

    public void changeInviteButton()
    {
        // This only switches the invite button off; when isInvited is false it leaves the button
        // as it is.
        if (isInvited == true)
        {
            csAssistFunc.SetEnableGameObject(ObjList[(int)kObjectType.btn_invite], false);
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Sets the child non active.
    /// </summary>
    protected override void setChildNonActive()
    {
    }

    /// <summary>
    /// Runs when the row is shown again. It resets the five toggled items, each behind a null
    /// check, and then repeats Start's choice. btn_invite is not among the reset items, and only
    /// Invite rows refill their name and picture here.
    /// </summary>
    protected override void setChildOnActive()
    {
        if (ObjList[(int)kObjectType.btn_sendCandy] != null)
            ObjList[(int)kObjectType.btn_sendCandy].SetActive(false);
        if (ObjList[(int)kObjectType.sprite_noCandy] != null)
            ObjList[(int)kObjectType.sprite_noCandy].SetActive(false);
        if (ObjList[(int)kObjectType.btn_delFriend] != null)
            ObjList[(int)kObjectType.btn_delFriend].SetActive(false);
        if (ObjList[(int)kObjectType.btn_addFriend] != null)
            ObjList[(int)kObjectType.btn_addFriend].SetActive(false);
        if (ObjList[(int)kObjectType.sprite_noActive] != null)
            ObjList[(int)kObjectType.sprite_noActive].SetActive(false);

        switch (_type)
        {
            case csFriend.kTapType.Friend:
            case csFriend.kTapType.KatokFriend:
                if (isEditMode == true)
                {
                    ObjList[(int)kObjectType.btn_sendCandy].SetActive(false);
                    ObjList[(int)kObjectType.sprite_noCandy].SetActive(false);
                    ObjList[(int)kObjectType.btn_delFriend].SetActive(true);
                }
                else
                {
                    ObjList[(int)kObjectType.btn_delFriend].SetActive(false);
                    if (_friendInfo.AbleCandy == true)
                    {
                        ObjList[(int)kObjectType.btn_sendCandy].SetActive(true);
                    }
                    else
                    {
                        ObjList[(int)kObjectType.sprite_noCandy].SetActive(true);
                    }
                }
                break;
            case csFriend.kTapType.Follower:
                if (FriendInfo.IsFriend == true)
                {
                    ObjList[(int)kObjectType.sprite_noActive].SetActive(true);
                }
                else
                {
                    ObjList[(int)kObjectType.btn_addFriend].SetActive(true);
                }
                break;
            case csFriend.kTapType.Recommand:
                ObjList[(int)kObjectType.btn_addFriend].SetActive(true);
                break;
            case csFriend.kTapType.Invite:
                if(C.IsKatokMode == true)
                {
                    //이름 처리...
                    ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = _friend.nickname;

                    changeInviteButton();

                    Texture icon = ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>().mainTexture;
                    MyDebug.Log("_friend.profileImageUrl : " + _friend.profileImageUrl);
                    _downloadManager.addDownloadTexture(_friend.profileImageUrl, string.Empty, ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>());
                }
                else
                {
                    //이름 처리...
                    ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = FriendInfo.Nickname;
                    Texture icon = ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>().mainTexture;
                    _downloadManager.addDownloadTexture(FriendInfo.Avatar, csAssistFunc.ConvertUrlImageToFilename(FriendInfo.Avatar), ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>());
                }

                break;
        }
    }

    /// <summary>
    /// Like the other handlers, this one calls the event only when a listener is attached.
    /// </summary>
    void OnInvite()
    {
        // Passes the messenger record and the row's Index, not a csFriendInfo.
        if (evInviteFriend != null)
            evInviteFriend(_friend, Index);
    }

    /// <summary>
    /// 친구 홈으로
    /// </summary>
    void OnVisit()
    {
        if (evVisit != null)
            evVisit(FriendInfo);
    }

    /// <summary>
    /// 캔디 지급
    /// </summary>
    void OnSendCandy()
    {
        if (evSendCandy != null)
            evSendCandy(FriendInfo, Index);
    }

    /// <summary>
    /// 친구 요청
    /// </summary>
    void OnAddFriend()
    {
        // The string keyed "FR00005" has "@s" replaced by the nickname. evAddFriend fires only
        // from the popup's first callback, with the row Index; the last argument is null.
        csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("FR00005").Replace("@s", _friendInfo.Nickname), delegate(string a)
        {
            if (evAddFriend != null)
                evAddFriend(_friendInfo, Index);
        }, null);
    }

    /// <summary>
    /// 친구 삭제
    /// </summary>
    void OnDelFriend()
    {
        // Same popup flow as adding, with string key "FR00004". evDelFriend receives only the
        // record, without the row position.
        csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("FR00004").Replace("@s", _friendInfo.Nickname), delegate(string a)
        {
            if(evDelFriend != null)
                evDelFriend(_friendInfo);
        }, null);
    }
}
