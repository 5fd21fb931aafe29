/*
 * Shows another user's room. On start it asks the server for one user's profile: a random user, a
 * given user id, or a tutorial user. receiveData then fills the avatars, labels, friend button and
 * dia button from the reply. Button handlers send follow-up requests through the same receiveData
 * callback, which switches on the request type and updates the local user state and the screen.
 * _userId, _nickName, _info and the friend counts hold values only after a user-info reply
 * arrives, so handlers that read them depend on that order.
 */
using UnityEngine;
using System.Collections.Generic;

public class csFriendRoom : csSceneBase
{

    /// <summary>
    /// Read from GM.SwapData.SceneInitType in Start to choose which user to load; OnRandom stores
    /// these values there as a byte, so the numbers must stay in step with that cast.
    /// </summary>
    public enum InitType
    {
        None = 0,
        RandomUser = 1,
        UserID = 2,
    }

    /// <summary>
    /// Each value is used as an index into _objFriendBtns by setFriendBtn, so the order here must
    /// match the order of the button objects assigned in the inspector.
    /// </summary>
    public enum FriendType
    {
        None = 0,
        Friend = 1,
        Requested = 2,
        Wait = 3
    }

    /// <summary>
    /// Used as an index into _objDias by setDiaBtn, so the three values map one-to-one onto the
    /// three dia button objects.
    /// </summary>
    public enum DiaType
    {
        Enable = 0,
        Used = 1,
        Disable = 2
    }

    [SerializeField]
    private GameObject[] _objDias = new GameObject[3];
    [SerializeField]
    private GameObject[] _objFriendBtns = new GameObject[4];
    [SerializeField]
    private UITexture _textureProfileImg = null;
    /// <summary>
    /// Both counts come from the last user-info reply and decide in OnTypeNone whether a friend
    /// request may be offered.
    /// </summary>
    private int _friendCnt;
    private int _friendCntMax;

    [SerializeField]
    private GameObject objAvatarW = null;
    [SerializeField]
    private GameObject objAvatarM = null;
    /// <summary>
    /// setDiaBtn stops this tween and resets its position before showing a button, and replays it
    /// only for the Enable state.
    /// </summary>
    [SerializeField]
    private iTweenEvent _twEventDia = null;

    [SerializeField]
    private UILabel _labelNickname = null;
    [SerializeField]
    private UILabel _labelBueaty = null;
    [SerializeField]
    private UILabel _labelNice = null;

    /// <summary>
    /// Built from the latest user-info reply and null until the first one arrives; SetProfileImg,
    /// OnTypeNone and the NiceSetNiceSend reply all read it.
    /// </summary>
    private csFriendInfo _info;
    /// <summary>
    /// Set in Awake only when tutorial mode is on and the nice tutorial is unfinished; it switches
    /// Start to the tutorial user and OnDia to the tutorial nice request.
    /// </summary>
    private bool _isTutorial;

    /// <summary>
    /// Id of the user being viewed, replaced by each user-info reply and used as the target of the
    /// nice, snap and message actions.
    /// </summary>
    private string _userId = string.Empty;
    private string _nickName = string.Empty;

    protected override void Awake()
    {
        base.Awake();

        // Awake runs before Start, so _isTutorial is decided here in time for Start to choose the
        // tutorial request.
        if (C.IsTutorialOffMode == false)
        {
            if (GM.GameInfo.UserInfo.Tutorial.IsNice == false)
            {
                // The two tutorial boxes are chained: TU0000027 is created only when TU0000026
                // advances, and advancing TU0000027 calls OnDia, which in tutorial mode sends the
                // tutorial nice request instead of a normal one.
                csTutorialBox tutobox = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000026");
                tutobox.evNextProc += (string currentTuto26) =>
                {
                    csTutorialBox tutobox2 = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000027");
                    tutobox2.evNextProc += (string currentTuto27) =>
                    {
                        OnDia();
                    };
                };

                _isTutorial = true;
            }
        }
    }

    protected override void Start()
    {
        base.Start();

        if (_isTutorial)
        {
            sendGetFriendUserInfoTutorial();
        }
        else
        {
            // None loads nothing and only logs. RandomUser asks for a random user. UserID loads
            // the id from csSwapFriendUserData when that data is attached and otherwise falls back
            // to a random user.
            switch ((csFriendRoom.InitType)GM.SwapData.SceneInitType)
            {
                case csFriendRoom.InitType.None:
                    Debug.Log("WHY?>?>>>>>>>>>???????");
                    break;

                case csFriendRoom.InitType.RandomUser:
                    sendRandom();
                    break;

                case csFriendRoom.InitType.UserID:
                    if (GM.CheckSwapData<csSwapFriendUserData>() != null)
                    {
                        csSwapFriendUserData swapData = GM.CheckSwapData<csSwapFriendUserData>();
                        sendGetFriendUserInfo(swapData.UserId);
                    }
                    else
                    {
                        Debug.Log("@NONONO@");
                        sendRandom();
                    }
                    break;
            }
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    private void OnGUI()
    {
    }

    /// <summary>
    /// Hides every friend button, then shows the one whose index equals the enum value, so exactly
    /// one is active afterwards.
    /// </summary>
    private void setFriendBtn(FriendType type)
    {
        foreach (GameObject obj in _objFriendBtns)
        {
            if (obj.activeSelf == true)
            {
                obj.SetActive(false);
            }
        }

        _objFriendBtns[(int)type].SetActive(true);
    }

    /// <summary>
    /// The tween is stopped before the position is reset to the origin so a running tween cannot
    /// move the button away again. Then exactly one dia object is shown, and the tween restarts
    /// only for Enable, so the used and disabled states stay still.
    /// </summary>
    private void setDiaBtn(DiaType type)
    {
        _twEventDia.Stop();
        _twEventDia.transform.localPosition = new Vector3(0f, 0f, 0f);
        foreach (GameObject obj in _objDias)
        {
            if (obj.activeSelf == true)
            {
                obj.SetActive(false);
            }
        }

        _objDias[(int)type].SetActive(true);

        if (type == DiaType.Enable)
            _twEventDia.Play();
    }

    private void SetProfileImg()
    {
        // The previous texture is destroyed before a new download so that repeated loads, such as
        // those from OnRandom, do not keep old textures alive.
        if( _textureProfileImg.mainTexture != null )
        {
            Object.DestroyImmediate( _textureProfileImg.mainTexture );
            _textureProfileImg.material = null;
            _textureProfileImg.mainTexture = null;
        }

        // An avatar URL that is empty or the literal text "null" counts as no image, and the
        // profile picture is hidden.
        if (string.IsNullOrEmpty(_info.Avatar) || _info.Avatar.Equals("null") )
        {
            _textureProfileImg.gameObject.SetActive(false);
            return;
        }

        _textureProfileImg.gameObject.SetActive(true);
        // Needs a csDownloadManager on this same GameObject; the cache file name for the image is
        // derived from the URL.
        csDownloadManager dm = base.gameObject.GetComponent<csDownloadManager>();
        dm.addDownloadTexture(_info.Avatar, csAssistFunc.ConvertUrlImageToFilename(_info.Avatar), _textureProfileImg);
    }

    /// <summary>
    /// Rewrites the init type to RandomUser and runs Start again, which also runs base.Start again;
    /// while _isTutorial is set, Start still requests the tutorial user instead.
    /// </summary>
    private void OnRandom()
    {
        GM.SwapData.SceneInitType = (byte)csFriendRoom.InitType.RandomUser;
        Start();
    }

    private void OnPrevView()
    {
        GM.MoveSceneHome();
    }

    private void OnTopHome()
    {
        GM.MoveSceneHome();
    }

    private void OnVisit()
    {
        csGameManager gm = csGameManager.ShareInstance<csGameManager>();
        gm.MoveScene( csGameManager.SceneState.FRIEND_ROOM, new csSceneSwapData(csGameManager.SceneState.MYROOM, 1, 0 ));
    }

    private void OnSnap()
    {
        csSnapList snapList = csSnapList.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
        // Opens the snap list for the user currently shown, so _userId must already come from a
        // user-info reply.
        snapList.InitOtherUserId(_userId);
        snapList.MaxCnt = 5;
    }

    private void OnDia()
    {
        // In tutorial mode the HP check is skipped and the tutorial request is sent.
        if( _isTutorial == true )
        {
            sendNiceTutorial();
            return;
        }

        // Sending a nice needs at least 10 HP locally; with HP 9, for example, the MG00002 yes/no
        // popup appears and a yes answer goes to evUseCandy. The "-1" goes out as the nice type.
        if (GM.GameInfo.UserInfo.HP >= 10)
        {
            sendNice(GM.GameInfo.UserInfo.UserID, _userId, "-1");
        }
        else
        {
            csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("MG00002"),
                                    evUseCandy, null);
        }
    }

    private void OnMessage()
    {
        csMessageBoard.getObjectFromPrefab(MAINPANEL).GetComponent<csMessageBoard>().Init(_userId);
    }

    private void OnTypeNone()
    {
        if (_friendCnt < _friendCntMax)
        {
            csPopup.showPopupYESNO(string.Empty, string.Empty,
                                    csGameManager.GetString("FR00005").Replace("@s", _info.Nickname),
                                    (string key) => { sendAddFriend(_info.UserId); }, null);
        }
        else
        {
            csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty,
                                    csGameManager.GetString("FR00018"));
        }
    }

    /// <summary>
    /// With at least one candy, asks the server to use one of the item keyed "sale_item_list_03".
    /// The ShopUseCandy reply then updates the candy count and HP, and the user must press the dia
    /// button again. With no candy, it opens the sale item list for that item instead.
    /// </summary>
    private void evUseCandy(string key)
    {
        if (GM.GameInfo.HaveItemInfo.FullCandy > 0)
        {
            Debug.Log("this.GM.GameInfo.HaveItemInfo.FullCandy : " + GM.GameInfo.HaveItemInfo.FullCandy);
            string itemId = GM.StringManager.GetKeyItemFromXML("sale_item_list_03");
            sendUseCandy(itemId, "1");
        }
        else
        {
            string itemId = GM.StringManager.GetKeyItemFromXML("sale_item_list_03");

            GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csBuySaleItems buySaleItems = obj.GetComponent<csBuySaleItems>();
            buySaleItems.InitSaleItemList(itemId);
        }
    }

    private void evRemoveFriend(csFriendInfo info)
    {
        sendRemove(info.UserId);
    }

    private void evFriendYes(csFriendInfo info)
    {
        sendAccept(info.UserId);
    }

    private void evFriendNo(csFriendInfo info)
    {
        sendReject(info.UserId);
    }

    private void evCancelRequest(csFriendInfo info)
    {
        sendCancel(info.UserId);
    }

    private void evPopupOk(string key)
    {
        // Reloads the user currently viewed by id.
        sendGetFriendUserInfo(_userId);
    }

    private void evCurrentDiaOk(string key)
    {
        // Closing the dia popup leaves for home only in tutorial mode; otherwise the popup just
        // closes.
        if( _isTutorial == true )
        {
            OnPrevView();
        }
    }

    private void sendRandom()
    {
        // Requests are sent as a flat array of alternating keys and values, here empty, and the
        // reply comes back to receiveData tagged with the request type.
        string[] split = { };
        GM.NetManager.SendPacket(split, csNetManager.Url_Type.MyRoomGetUserInfoRandom, base.gameObject, receiveData);
    }

    private void sendGetFriendUserInfo(string userId)
    {
        string[] split = { "user_id", userId };
        GM.NetManager.SendPacket(split, csNetManager.Url_Type.MyRoomGetUserInfo, base.gameObject, receiveData);
    }

    private void sendRequest(string userId, string comment)
    {
        string[] split = { "friend_id", userId, "comment", comment };
    }

    private void sendRemove(string userId)
    {
        string[] split = { "friend_id", userId };
    }

    private void sendCancel(string userId)
    {
        string[] split = { "friend_id", userId };
    }

    private void sendAccept(string userId)
    {
        string[] split = { "friend_id", userId };
    }

    private void sendReject(string userId)
    {
        string[] split = { "friend_id", userId };
    }

    private void sendAddFriend(string friendId)
    {
        Debug.Log("friendId : " + friendId);
        string[] split = { "friend_id", friendId };
        GM.NetManager.SendPacket(split, csNetManager.Url_Type.Friend2AddFriend, base.gameObject, receiveData);
    }

    private void sendUseCandy(string itemId, string cnt)
    {
        // Part, character, stage and scene fields are sent with empty values alongside the item id
        // and count.
        string[] split = { "item_id", itemId, "cnt", cnt, 
                           "part_no", string.Empty, "char_no", string.Empty, "stage_no", string.Empty, "scene_no", string.Empty };

        GM.NetManager.SendPacket( split, csNetManager.Url_Type.ShopUseCandy, base.gameObject, receiveData );
    }

    private void sendNice(string fromId, string toId, string snapIndex)
    {
        string[] split = { "from_id", fromId, "to_id", toId, "nice_type", snapIndex };
        GM.NetManager.SendPacket( split, csNetManager.Url_Type.NiceSetNiceSend, base.gameObject, receiveData );
    }

    private void sendNiceTutorial()
    {
        string[] split = { };
        GM.NetManager.SendPacket(split, csNetManager.Url_Type.TutorialSendNice, base.gameObject, receiveData);
    }

    private void sendGetFriendUserInfoTutorial()
    {
        string[] split = { };
        GM.NetManager.SendPacket(split, csNetManager.Url_Type.TutorialGetTutorialUserInfo, base.gameObject, receiveData);
    }

    private bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // Returns false only for a null or empty reply. Any other reply returns true, even when
        // the result check fails, and in that case nothing on screen changes.
        if (jsonStr == null || jsonStr.Equals(string.Empty))
            return false;

        JSONObject jso = new JSONObject(jsonStr);
        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
                case csNetManager.Url_Type.MyRoomGetUserInfo:
                case csNetManager.Url_Type.MyRoomGetUserInfoRandom:
                case csNetManager.Url_Type.TutorialGetTutorialUserInfo:
{
                    // The three user-info replies share one layout, so a random, given or tutorial
                    // user all go through this one block that fills the screen and _info.
                    _userId = jsoUtil.jsoStringRead(jso, "res_data", "user_id");
                    _nickName = jsoUtil.jsoStringRead(jso, "res_data", "nickname");
                    string hp = jsoUtil.jsoStringRead(jso, "res_data", "hp");
                    string talkPt = jsoUtil.jsoStringRead(jso, "res_data", "talk_pt");
                    string gachaPt = jsoUtil.jsoStringRead(jso, "res_data", "gacha_pt");
                    string dia = jsoUtil.jsoStringRead(jso, "res_data", "dia");
                    string loveTicket = jsoUtil.jsoStringRead(jso, "res_data", "love_ticket");
                    string nice = jsoUtil.jsoStringRead(jso, "res_data", "nice");
                    string charm = jsoUtil.jsoStringRead(jso, "res_data", "charm");
                    string charNo = jsoUtil.jsoStringRead(jso, "res_data", "char_no");
                    string coin = jsoUtil.jsoStringRead(jso, "res_data", "coin");

                    Dictionary<string, csSetAvatarInfo> itemList = new Dictionary<string,csSetAvatarInfo>();

                    int itemCnt = jsoUtil.jsoIntRead(jso, "res_data", "part_cnt");
                    string strDictionary = string.Empty;
                    // Builds both the avatar part dictionary and a "kind:item" string joined by
                    // ';', and a repeated kind keeps its first entry. For parts hair:101,
                    // hair:303, top:202 the string is "hair:101;top:202": i=0 adds "hair:101;",
                    // i=1 is skipped, and i=2 is the last index, so no separator follows it.
                    for (int i = 0; i < itemCnt; i++)
                    {
                        string kind = jsoUtil.jsoStringRead(jso, "res_data", "parts", i, "kind");
                        string item = jsoUtil.jsoStringRead(jso, "res_data", "parts", i, "item_id");
                        string index = jsoUtil.jsoStringRead(jso, "res_data", "parts", i, "idx");
    
                        if (itemList.ContainsKey(kind) == false)
                        {
                            itemList.Add(kind, new csSetAvatarInfo(index, item));
                            strDictionary += kind + ":" + item;
                            
                            if (i != itemCnt - 1)
                            {
                                strDictionary += ";";
                            }
                        }
                    }
                    
                    string thrill = jsoUtil.jsoStringRead(jso, "res_data", "thrill");
                    string charItemId = jsoUtil.jsoStringRead(jso, "res_data", "char_item_id");
                    string isFriend = jsoUtil.jsoStringRead(jso, "res_data", "is_friend");

                    string introduce = jsoUtil.jsoStringRead(jso, "res_data", "introduce");
                    string comment = jsoUtil.jsoStringRead(jso, "res_data", "comment");

                    string niceState = jsoUtil.jsoStringRead(jso, "res_data", "nice_state");

                    string avatar = jsoUtil.jsoStringRead(jso, "res_data", "avatar");
                    _friendCnt = jsoUtil.jsoIntRead(jso, "res_data", "friend_cnt");
                    _friendCntMax = jsoUtil.jsoIntRead(jso, "res_data", "friend_max_cnt");

                    // Both avatars are moved back to the local origin on X and Y before the new
                    // user's images are set.
                    csAssistFunc.LocalTransformSetXAndY( objAvatarW.transform, 0f, 0f );
                    objAvatarW.GetComponent<csAvatarW>().setAvatarImagesFromDic(itemList);
                    objAvatarM.GetComponent<csAvatarM>().setAvatarManImagesFromID(charItemId);
                    csAssistFunc.LocalTransformSetXAndY( objAvatarM.transform, 0f, 0f );

                    // Only an is_friend value of "1" shows the Friend button; any other value
                    // shows the None button.
                    if (isFriend.Equals("1") == true)
                    {
                        setFriendBtn(FriendType.Friend);
                    }
                    else
                    {
                        setFriendBtn(FriendType.None);
                    }

                    // A nice_state of "Y" enables the animated dia button; any other value shows
                    // it as used.
                    if (niceState.Equals("Y"))
                    {
                        setDiaBtn(DiaType.Enable);
                    }
                    else
                    {
                        setDiaBtn(DiaType.Used);
                    }

                    _labelNickname.text = _nickName;
                    _labelNice.text = csUtil.StringToInt(nice).ToString();
                    _labelBueaty.text = csUtil.StringToInt(charm).ToString();

                    // The joined part string from the loop becomes the avatar data of _info.
                    // SetProfileImg runs after this line because it reads _info.Avatar.
                    _info = new csFriendInfo(_userId, _nickName, avatar, introduce, comment, charm, nice, string.Empty, false, false, csAvatarBase.ConvertStringToAvatar(strDictionary), false);
                    SetProfileImg();
}
                    break;
                case csNetManager.Url_Type.MyRoomGetUserStats:     break;
                case csNetManager.Url_Type.AlarmGetAlarmList:      break;
                case csNetManager.Url_Type.AlarmGetAlarmState:      break;
                case csNetManager.Url_Type.NiceSetNiceSend:
{
                    
                    string dia = jsoUtil.jsoStringRead(jso, "res_data", "dia");
                    int hp = jsoUtil.jsoIntRead(jso, "res_data", "hp");

                    string msg = csGameManager.GetString("M000004");
                    
                    csPopup.showPopupOK("evCurrentDiaOk", string.Empty, msg, evCurrentDiaOk);
                    
                    // The label shows the loaded user's nice count plus one, so "12" shows 13.
                    // _info.Nice itself is not changed and keeps the count from load time.
                    _labelNice.text = (csAssistFunc.getIntParser(_info.Nice) + 1).ToString();
                    
                    // Dia and HP in the local user info are replaced by the server values, and the
                    // dia button switches to the used state.
                    GM.GameInfo.UserInfo.Dia = dia;
                    GM.GameInfo.UserInfo.HP = hp;
                    
                    setDiaBtn(DiaType.Used);

                    // The collection count from the reply is passed on to draw any collection
                    // items gained.
                    var collectionCnt = jsoUtil.jsoIntRead(jso, "res_data", "collection_cnt");
                    GM.DrawGetColletionItem( collectionCnt, MAINPANEL );
                }
                    break;
                case csNetManager.Url_Type.TutorialSendNice:
{
                    // Shows the final tutorial box and marks the nice tutorial as finished
                    // locally.
                    csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000028");
                    GM.GameInfo.UserInfo.Tutorial.setFinishedSetNice();

                    string dia = jsoUtil.jsoStringRead(jso, "res_data", "dia");
                    // The old dia must be read before it is overwritten below, because the popup
                    // shows the old value in place of @d1 and the new one in place of @d2.
                    string curDia = GM.GameInfo.UserInfo.Dia;

                    string msg = csGameManager.GetString("M000029");
                    msg = msg.Replace("@d1", curDia);
                    msg = msg.Replace("@d2", dia);

                    csPopup.showPopupOK("evCurrentDiaOk", string.Empty, msg, evCurrentDiaOk);

                    GM.GameInfo.UserInfo.Dia = dia;
                    setDiaBtn(DiaType.Used);
                }
                    break;
                case csNetManager.Url_Type.Friend2AddFriend:
                {
                    setFriendBtn(FriendType.Friend);
                    _info.IsFriend = true;
                }
                    break;
                case csNetManager.Url_Type.ShopUseCandy:
                {
                    string itemId = jsoUtil.jsoStringRead(jso, "res_data", "item_id");
                    int useCnt = jsoUtil.jsoIntRead(jso, "res_data", "use_cnt");
                    int candyCnt = jsoUtil.jsoIntRead(jso, "res_data", "n_cnt");
                    int curHp = jsoUtil.jsoIntRead(jso, "res_data", "hp");
                    int addHp = jsoUtil.jsoIntRead(jso, "res_data", "add_hp");

                    // The local candy count and HP are replaced by the server values before the
                    // confirmation popup.
                    GM.GameInfo.HaveItemInfo.FullCandy = candyCnt;
                    GM.GameInfo.UserInfo.HP = curHp;
        
                    string msg = csGameManager.GetString("CM00013");
                    csPopup.showPopupOK(string.Empty, string.Empty, msg, null);
                }
                    break;
            }
        }
        else
        {
            // When the result check fails, nothing is updated for any request type.
            switch (type)
            {
                case csNetManager.Url_Type.UserLogin:

                    break;
        	}
    	}
        return true;
    }
}
