/*
 * Runs an event screen where each of three characters has up to three story episodes and a
 * ticket-based draw is offered. Start asks the server for the event's details when an event id has
 * been set, and receiveData spreads the returned episodes over three Collection groups by
 * character number, loading thumbnails, scenario ids and the banner. Tapping an episode or "all"
 * button opens a yes/no popup, and the matching evReadStoryCharNN handler turns the chosen key
 * into story-load swap data and changes scene. The draw button checks the cached StoryGacha count
 * and either opens a purchase list or sends the draw request, whose reply updates item counts and
 * moves to the animation scene. The ticket label is set on Start and again through the
 * "EITB_refresh" registration made in Awake and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csEventStoryGacha : csFullSCComponentBase
{
    /// <summary>
    /// evGacha matches its key argument against kPOP_GACHA_COMPLETE and kPOP_GACHA_GACHA, and
    /// OnGacha opens its draw popup with kPOP_GACHA_GACHA as the popup's first argument.
    /// </summary>
    private const string kPOP_READSTORY = "S";
    private const string kPOP_GACHA_COMPLETE = "C";
    private const string kPOP_GACHA_NOTICKET = "N";
    private const string kPOP_GACHA_GACHA = "G";

    /// <summary>
    /// Receives the event banner image once the event-detail reply has been parsed.
    /// </summary>
    [SerializeField]
    UITexture objGachaBG;

    /// <summary>
    /// receiveData routes each scenario whose char_no is "1" to this group, "2" to
    /// _collectionChar02 and "3" to _collectionChar03.
    /// </summary>
    [SerializeField]
    Collection _collectionChar01;

    [SerializeField]
    Collection _collectionChar02;

    [SerializeField]
    Collection _collectionChar03;

    [SerializeField]
    UILabel _labeldetail;

    [SerializeField]
    UILabel _labelGachaTicketNum;

    /// <summary>
    /// Set through EventId before Start; when it is still null, SetButtons sends no detail request
    /// and the collections keep their initial state.
    /// </summary>
    string _eventId;
    bool _isCleared;
    /// <summary>
    /// Stays null until an EventGetEventDetail reply passes the result check; OnInfo and evGacha
    /// both read members from it.
    /// </summary>
    EventData _eventData;

    /// <summary>
    /// Set by Init and written as a byte into every swap data built here; the value
    /// StoryGachaReplay also changes what evBack opens and sets ScenePrevInitType on story swap
    /// data.
    /// </summary>
    csEvent.eEventType type;

    [Serializable]
    class Collection
    {
        public UITexture objBtn01;
        public UITexture thumnailBtn01;
        public UITexture objBtn02;
        public UITexture thumnailBtn02;
        public UITexture objBtn03;
        public UITexture thumnailBtn03;
        [SerializeField]
        UILabel labelSummary;
        [SerializeField]
        GameObject label01;
        [SerializeField]
        GameObject label02;
        [SerializeField]
        GameObject label03;
        public GameObject _objSprite01;
        public GameObject _objSprite02;
        public GameObject _objSprite03;
        public GameObject objBtnAll;

        /// <summary>
        /// Each id stays "0" until setSceType stores a server id for that slot, so an "all" read of
        /// a slot that never appeared in the reply passes "0".
        /// </summary>
        string _sce_id_01 = "0";
        string _sce_id_02 = "0";
        string _sce_id_03 = "0";

        #region PROPERTY
        public string SceId01 { get { return _sce_id_01;} }
        public string SceId02 { get { return _sce_id_02;} }
        public string SceId03 { get { return _sce_id_03;} }
        #endregion

        /// <summary>
        /// A sceType of "1", "2" or "3" picks the slot whose button and label are shown or hidden
        /// by isActive and whose id is stored; any other value still sets the summary and reruns
        /// the all-button check. The summary is overwritten on every call, so the last call for a
        /// character decides its text.
        /// </summary>
        public void setSceType(string sceType, string sce_id, string summary, bool isActive)
        {
            labelSummary.text = summary;
            UITexture btn = null;
            UITexture thumbnail = null;
            switch (sceType)
            {
                case "1":
                    btn = objBtn01;
                    thumbnail = thumnailBtn01;
                    label01.SetActive(isActive);
                    _sce_id_01 = sce_id;
                    break;

                case "2":
                    btn = objBtn02;
                    thumbnail = thumnailBtn02;
                    label02.SetActive(isActive);
                    _sce_id_02 = sce_id;
                    break;

                case "3":
                    btn = objBtn03;
                    thumbnail = thumnailBtn03;
                    label03.SetActive(isActive);
                    _sce_id_03 = sce_id;
                    break;
            }

            if (btn != null)
            {
                btn.gameObject.SetActive(isActive);
                if (!isActive)
                {
                    // Multiplies the thumbnail by half grey for a closed slot; nothing in this
                    // method sets the colour back when a slot is later opened.
                    thumbnail.color = new Color(0.5f, 0.5f, 0.5f);
                }
            }

            // The "all" button is enabled only while all three slot buttons are active. For
            // example, a reply that opens slots 1 and 3 but sends slot 2 with opened "0" hides
            // objBtn02, so objBtnAll is disabled.
            if (objBtn01.gameObject.activeSelf && objBtn02.gameObject.activeSelf && objBtn03.gameObject.activeSelf)
            {
                csAssistFunc.SetEnableGameObject(objBtnAll, true);
            }
            else
            {
                csAssistFunc.SetEnableGameObject(objBtnAll, false );
            }
        }
        
    }

    #region PROPERTY
    public string EventId { set { _eventId = value; } }
    public bool IsCleared { set { _isCleared = value; } }
    public csGachaAnimationSwapData GachaAniData { get; set; }
    #endregion

    #region Client Initialize Methods

    /// <summary>
    /// Instantiates the screen prefab at the origin, attaches it under the given parent, resets its
    /// local scale to one and sets its local Z to -10 before handing it back.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "Event/EventStoryGacha";
        GameObject go = Instantiate(Resources.Load( path ), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (go == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        go.transform.parent = parent.transform;
        go.transform.localScale = new Vector3(1, 1, 1f);
        csAssistFunc.LocalTransformSetZ(go.transform, -10f);

        return go;
    }

    protected override void Awake()
    {
        base.Awake();

        // Registers resetLabels against the "EITB_refresh" event by method name; OnDestroy removes
        // the same registration.
        GM.registEvent("EITB_refresh", this.gameObject, "resetLabels");
    }

    protected override void Start()
    {
        base.Start();

        // GachaAniData is expected to be set by the creator before Start; when present, a gacha
        // result view is created on the tagged MainPanel, and its closet event moves to the
        // MYCLOTHES scene with swap data that names EVENT.
        if (GachaAniData != null)
        {
            GameObject go = csGachaGetItem.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csGachaGetItem comp = go.GetComponent<csGachaGetItem>();
            comp.ItemList = GachaAniData.ItemList;
            comp.evMoveToCloset += delegate()
            {
                MyDebug.Log("evMoveToCloset");
                csSceneSwapData swapData = new csSceneSwapData(csGameManager.SceneState.EVENT, 0, 0);
                GM.MoveScene(csGameManager.SceneState.MYCLOTHES, swapData);
            };
        }

        SetButtons();
        // Subscribes evBack to the top bar's back event after the buttons have been set up.
        TOPBAR.evBack += new csTopBar.TopBarBack(evBack);
    }

    /// <summary>
    /// Stores the screen's event type, which evBack and the three story handlers read later.
    /// </summary>
    public void Init(csEvent.eEventType type)
    {
        this.type = type;
    }


    #endregion

    #region Client Update Methods

    /// <summary>
    /// The detail request answers asynchronously through receiveData, so the collections fill in
    /// later, while resetLabels writes the cached ticket count at once.
    /// </summary>
    void SetButtons()
    {
        if (_eventId != null)
        {
            sendGetEventDetail(_eventId);
        }
        resetLabels();
    }

    void OnDestroy()
    {
        GM.removeEvent("EITB_refresh", this.gameObject, "resetLabels");
    }

    void Update()
    {

    }

    /// <summary>
    /// The label reference is checked because the ticket label may be left unassigned in the
    /// prefab.
    /// </summary>
    void resetLabels()
    {
        if (_labelGachaTicketNum != null)
        {
            _labelGachaTicketNum.text = GM.GameInfo.GachaInfo.StoryGacha.ToString();
        }
    }

    void OnHelp()
    {
        csHelp.showHelp(csHelp.MenuType.GACHA);
    }

    /// <summary>
    /// A count of zero or less opens a popup whose yes-callback goes to evBuy with an empty key;
    /// any positive count opens the draw confirmation keyed kPOP_GACHA_GACHA, handled by evGacha.
    /// </summary>
    void OnGacha()
    {
        if (GM.GameInfo.GachaInfo.StoryGacha <= 0)
        {
            csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("E000006"), evBuy, null);
        }
        else {
            csPopup.showPopupYESNO(kPOP_GACHA_GACHA, string.Empty, csGameManager.GetString("E000005"), evGacha, null);
        }

    }

    /// <summary>
    /// Ignores the key and always opens the purchase list.
    /// </summary>
    void evBuy(string key)
    {
        OnBuy();
    }

    /// <summary>
    /// Opens the sale-item screen on the MainPanel, filled with the list for the key item
    /// "gachaStory".
    /// </summary>
    void OnBuy()
    {
        GameObject go = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
        csBuySaleItems comp = go.GetComponent<csBuySaleItems>();
        comp.InitSaleItemList(csGameManager.GetKeyItem("gachaStory"));
    }

    /// <summary>
    /// Shows the event's detail text in a separate info view; this reads _eventData, which is set
    /// only after the detail reply.
    /// </summary>
    void OnInfo()
    {
        GameObject go = csGachaScenarioInfo.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
        csGachaScenarioInfo comp = go.GetComponent<csGachaScenarioInfo>();
        comp.InfoStr = _eventData.Detail;
    }

    /// <summary>
    /// The button supplies "story01", "story02", "story03" or "all" as param, which is passed on as
    /// the popup key and later selects the case in evReadStoryChar01.
    /// </summary>
    void OnClickChar01(string param)
    {
        csPopup.showPopupYESNO(param, string.Empty, csGameManager.GetString("G000008"), evReadStoryChar01, null);
    }

    void OnClickChar02(string param)
    {
        csPopup.showPopupYESNO(param, string.Empty, csGameManager.GetString("G000008"), evReadStoryChar02, null);
    }

    void OnClickChar03(string param)
    {
        csPopup.showPopupYESNO(param, string.Empty, csGameManager.GetString("G000008"), evReadStoryChar03, null);
    }

    /// <summary>
    /// Called only when a draw reply carries result "B"; answering yes leads to evAddItemSlot.
    /// </summary>
    void showPopOverFlow()
    {
        csPopup.showPopupYESNO(string.Empty , string.Empty , csGameManager.GetString("P000016") ,evAddItemSlot,null );
    }

    /// <summary>
    /// Opens the sale-item screen with the list for the key item "sale_item_list_10", whatever key
    /// the popup passes.
    /// </summary>
    void evAddItemSlot(string key)
    {
        GameObject go = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
        csBuySaleItems comp = go.GetComponent<csBuySaleItems>();
        comp.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_10"));
    }

    /// <summary>
    /// Runs the base back handling, then creates the event list on the main panel; only the replay
    /// type calls Init on it, and here with ReplayList.
    /// </summary>
    private void evBack()
    {
        OnBack();

        csEventList eventList = csEventList.getObjectFromPrefab(MAINPANEL).GetComponent<csEventList>();

        if (type == csEvent.eEventType.StoryGachaReplay)
        {
            eventList.Init(csEvent.eEventType.ReplayList);


        }
    }

    /// <summary>
    /// Each "storyNN" key picks sce_no 1 to 3 and the matching id from the first character's group;
    /// "all" instead sends all three ids as an array with sce_no 1 and GACHA_ALL, and returns
    /// early. An unmatched key still reaches the scene change with GACHA_SINGLE, sce_no 0 and an
    /// empty id.
    /// </summary>
    private void evReadStoryChar01(string key)
    {
        StoryType type = StoryType.GACHA_SINGLE;
        int sce_no = 0;
        string sce_id = string.Empty;
        csLoadStorySwapData swapData = null;
        switch (key)
        {
            case "story01":
                type = StoryType.GACHA_SINGLE;
                sce_no = 1;
                sce_id = _collectionChar01.SceId01;
                Debug.Log("sce_id : " + sce_id);
                break;
            case "story02":
                type = StoryType.GACHA_SINGLE;
                sce_no = 2;
                sce_id = _collectionChar01.SceId02;
                break;
            case "story03":
                type = StoryType.GACHA_SINGLE;
                sce_no = 3;
                sce_id = _collectionChar01.SceId03;
                break;
            case "all":
                type = StoryType.GACHA_ALL;
                sce_no = 1;
                string[] sceArray = { _collectionChar01.SceId01, _collectionChar01.SceId02, _collectionChar01.SceId03 };
                swapData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, type, _eventId, sceArray, sce_no);
                // The previous-scene data records MYROOM together with the screen's type and event
                // id, and ScenePrevInitType is set to 1 only for the replay type.
                swapData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)this.type, 0, _eventId);
                if (this.type == csEvent.eEventType.StoryGachaReplay)
                {
                    swapData.ScenePrevInitType = 1;
                }
                GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
                return;
        }

        swapData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, type, _eventId, sce_id, sce_no);
        swapData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)this.type, 0, _eventId);
        if (this.type == csEvent.eEventType.StoryGachaReplay)
        {
            swapData.ScenePrevInitType = 1;
        }

        GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
    }

    /// <summary>
    /// Same key mapping and scene change as evReadStoryChar01, reading ids from the second
    /// character's group.
    /// </summary>
    private void evReadStoryChar02(string key)
    {
        StoryType type = StoryType.GACHA_SINGLE;
        int sce_no = 0;
        string sce_id = string.Empty;
        csLoadStorySwapData swapData = null;
        switch (key)
        {
            case "story01":
                type = StoryType.GACHA_SINGLE;
                sce_no = 1;
                sce_id = _collectionChar02.SceId01;
                break;
            case "story02":
                type = StoryType.GACHA_SINGLE;
                sce_no = 2;
                sce_id = _collectionChar02.SceId02;
                break;
            case "story03":
                type = StoryType.GACHA_SINGLE;
                sce_no = 3;
                sce_id = _collectionChar02.SceId03;
                break;
            case "all":
                type = StoryType.GACHA_ALL;
                sce_no = 1;
                string[] sceArray = { _collectionChar02.SceId01, _collectionChar02.SceId02, _collectionChar02.SceId03 };
                swapData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, type, _eventId, sceArray, sce_no);
                swapData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)this.type, 0, _eventId);
                if (this.type == csEvent.eEventType.StoryGachaReplay)
                {
                    swapData.ScenePrevInitType = 1;
                }
                GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
                return;
        }

        swapData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, type, _eventId, sce_id, sce_no);
        swapData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)this.type, 0, _eventId);
        if (this.type == csEvent.eEventType.StoryGachaReplay)
        {
            swapData.ScenePrevInitType = 1;
        }
        GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
    }

    /// <summary>
    /// Same key mapping and scene change as evReadStoryChar01, reading ids from the third
    /// character's group.
    /// </summary>
    private void evReadStoryChar03(string key)
    {
        StoryType type = StoryType.GACHA_SINGLE;
        int sce_no = 0;
        string sce_id = string.Empty;
        csLoadStorySwapData swapData = null;
        switch (key)
        {
            case "story01":
                type = StoryType.GACHA_SINGLE;
                sce_no = 1;
                sce_id = _collectionChar03.SceId01;
                Debug.Log("sce_id : " + sce_id);
                break;
            case "story02":
                type = StoryType.GACHA_SINGLE;
                sce_no = 2;
                sce_id = _collectionChar03.SceId02;
                break;
            case "story03":
                type = StoryType.GACHA_SINGLE;
                sce_no = 3;
                sce_id = _collectionChar03.SceId03;
                break;
            case "all":
                type = StoryType.GACHA_ALL;
                sce_no = 1;
                string[] sceArray = { _collectionChar03.SceId01, _collectionChar03.SceId02, _collectionChar03.SceId03 };
                swapData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, type, _eventId, sceArray, sce_no);
                swapData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)this.type, 0, _eventId);
                if (this.type == csEvent.eEventType.StoryGachaReplay)
                {
                    swapData.ScenePrevInitType = 1;
                }
                GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
                return;
        }

        swapData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, type, _eventId, sce_id, sce_no);
        swapData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)this.type, 0, _eventId);
        if (this.type == csEvent.eEventType.StoryGachaReplay)
        {
            swapData.ScenePrevInitType = 1;
        }
        GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
    }

    /// <summary>
    /// Both recognised keys send the same draw request for the event's id and type with the
    /// "gachaStory" item; any other key does nothing.
    /// </summary>
    private void evGacha(string key)
    {
        switch (key)
        {
            case kPOP_GACHA_COMPLETE:
                sendGetGachaItem(_eventData.Id, _eventData.Type, csGameManager.GetKeyItem("gachaStory") );

                break;

            case kPOP_GACHA_GACHA:

                sendGetGachaItem(_eventData.Id, _eventData.Type, csGameManager.GetKeyItem("gachaStory"));
                break;



        }

    }



    #endregion

    /// <summary>
    /// Picks the slot by sceType and returns without loading for any value other than "1" to "3".
    /// It then loads the same "AvatarItem/" + item_id image into both the thumbnail and the button,
    /// either directly when C.IsLoadResource is set or through an asset-bundle loader.
    /// </summary>
    void SetImage(Collection c ,string sceType, string item_id , bool clear)
    {
        UITexture objBtn = null;
        UITexture thumnailBtn = null;
        switch(sceType) 
        {
            case "1":
                objBtn = c.objBtn01;
                thumnailBtn = c.thumnailBtn01;
                break;
            case "2":
                objBtn = c.objBtn02;
                thumnailBtn = c.thumnailBtn02;
                break;
            case "3":
                objBtn = c.objBtn03;
                thumnailBtn = c.thumnailBtn03;
                break;
        }

        if (objBtn == null)
        {
            return;
        }
        
        if (C.IsLoadResource)
        {
            var image = ResourcesLoadFromLocal.Load("AvatarItem/" + item_id);
            thumnailBtn.mainTexture = image;
        }
        else
        {
            var filename = csAssistFunc.ConvertAssetBundleImageToFilename("AvatarItem/" + item_id);
            var path = csAssistFunc.ConvertAssetBundleImageToPath("AvatarItem/" + item_id);

            // A new loader component is added to this object for each image, so one call on this
            // path adds two components.
            var load = gameObject.AddComponent<ResourcesLoadFromLocal>();
            load.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(path), filename, thumnailBtn);
        }


        if (C.IsLoadResource)
        {
            var image = ResourcesLoadFromLocal.Load("AvatarItem/" + item_id);
            objBtn.mainTexture = image;
        }
        else
        {
            var filename = csAssistFunc.ConvertAssetBundleImageToFilename("AvatarItem/" + item_id);
            var path = csAssistFunc.ConvertAssetBundleImageToPath("AvatarItem/" + item_id);

            var load = gameObject.AddComponent<ResourcesLoadFromLocal>();
            load.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(path), filename, objBtn);
        }
    }

    #region SEND

    private void sendGetEventDetail(string eventId)
    {
        // Parameters are written as alternating name and value entries.
        var param = new string[]{
		          "evt_id"      , eventId};
        GM.NetManager.SendPacket(param, csNetManager.Url_Type.EventGetEventDetail, this.gameObject, receiveData);
    }

    private void sendGetGachaItem(string eventId, byte type, string gachaItem)
    {
        csGameManager game = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        // The event type byte is sent in its decimal string form, for example a type of 3 becomes
        // "3".
        var param = new string[]{
		          "evt_id"      , eventId,
                  "evt_type"    , type.ToString(),
                  "gacha_item_id"   , gachaItem};
        game.NetManager.SendPacket(param, csNetManager.Url_Type.EventGetGachaItem, this.gameObject, receiveData);
    }


    #endregion
    #region RECEIVE

    private bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // A null or empty reply returns false; every reply that gets past this check returns true,
        // whether or not it was handled.
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }

        /*jsonをデコード*/
        JSONObject jso = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
                case csNetManager.Url_Type.EventGetEventDetail:
                    {
                        var evt_id = jsoUtil.jsoStringRead(jso, "res_data", "evt_id");
                        var evt_type = jsoUtil.jsoByteRead(jso, "res_data", "evt_type");
                        var evt_title = jsoUtil.jsoStringRead(jso, "res_data", "evt_title");
                        var evt_detail = jsoUtil.jsoStringRead(jso, "res_data", "evt_detail");
                        var summary1 = jsoUtil.jsoStringRead(jso, "res_data", "summary1");
                        var summary2 = jsoUtil.jsoStringRead(jso, "res_data", "summary2");
                        var summary3 = jsoUtil.jsoStringRead(jso, "res_data", "summary3");
                        var banner = jsoUtil.jsoStringRead(jso, "res_data", "banner");
                        var img_thumbnail = jsoUtil.jsoStringRead(jso, "res_data", "img_thumbnail");
                        var poster = jsoUtil.jsoStringRead(jso, "res_data", "poster");
                        var img_title = jsoUtil.jsoStringRead(jso, "res_data", "img_title");
                        var opendate = jsoUtil.jsoStringRead(jso, "res_data", "opendate");
                        var closedate = jsoUtil.jsoStringRead(jso, "res_data", "closedate");

                        _eventData = new EventData(
                               evt_id, evt_type, evt_title, evt_detail,
                               summary1, summary2, summary3,
                               banner, img_thumbnail, poster, img_title,
                               opendate, closedate, string.Empty, string.Empty);

                        // sce_cnt gives the number of entries read from the sces array. For
                        // example, an entry with char_no "2", sce_type "3" and opened "1" loads
                        // its image into slot 3 of _collectionChar02 and stores its id there as
                        // open; char_no values other than "1" to "3" are skipped.
                        int size = jsoUtil.jsoIntRead(jso, "res_data", "sce_cnt");

                        for (int i = 0; i < size; ++i)
                        {
                            var sce_id = jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "sce_id");
                            var sce_num = jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "char_no");
                            var sce_type = jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "sce_type");
                            var clear_item_id = jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "clear_item_id");
                            var opened = jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "opened");
                            // Only the exact string "1" counts as opened.
                            bool cleared = opened.Equals("1");
                            if (sce_num.Equals("1"))
                            {
                                SetImage(_collectionChar01, sce_type, clear_item_id, cleared);
                                _collectionChar01.setSceType(sce_type, sce_id, summary1, cleared);
                            }
                            else if (sce_num.Equals("2"))
                            {
                                SetImage(_collectionChar02, sce_type, clear_item_id, cleared);
                                _collectionChar02.setSceType(sce_type, sce_id, summary2, cleared);
                            }
                            else if (sce_num.Equals("3"))
                            {
                                SetImage(_collectionChar03, sce_type, clear_item_id, cleared);
                                _collectionChar03.setSceType(sce_type, sce_id, summary3, cleared);
                            }
                        }
                        _labeldetail.text = evt_detail;

                        // The banner path joins the event id and banner name; for example, evt_id
                        // "12" and banner "bg" give "Event12/bg".
                        if (C.IsLoadResource)
                        {
                            var image = ResourcesLoadFromLocal.Load("Event" + evt_id + "/" + banner);
                            objGachaBG.mainTexture = image;
                        }
                        else
                        {
                            var filename = csAssistFunc.ConvertAssetBundleImageToFilename("Event" + evt_id + "/" + banner);
                            var path = csAssistFunc.ConvertAssetBundleImageToPath("Event" + evt_id + "/" + banner);

                            var load = gameObject.AddComponent<ResourcesLoadFromLocal>();
                            load.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(path), filename, objGachaBG);
                        }

                        break;
                    }

                case csNetManager.Url_Type.EventGetGachaItem:
                    {
                        int avr_item_cnt = jsoUtil.jsoIntRead(jso, "res_data", "gacha_item_cnt");  /*アバター所持数*/
                        var avr_item_id = jsoUtil.jsoStringRead(jso, "res_data", "gacha_item_id");             /*アバターアイテムID*/
                        var cntCollection = jsoUtil.jsoIntRead(jso, "res_data", "collection_cnt");      /*図鑑登録済み*/

                        // Stores the new count for the drawn item, then raises "EC_refresh" for
                        // any listeners.
                        GM.setMyItem(avr_item_id, avr_item_cnt);
                        csGameManager.SendEvent("EC_refresh");

                        int itemSize = jsoUtil.jsoIntRead(jso, "res_data", "item_cnt");
                        // Only the first entry of the items array is turned into a result, even
                        // when item_cnt is larger; a count of zero leaves the screen where it is.
                        if (itemSize > 0)
                        {
                            int index = 0;
                            PremiumItemInfo gachaItem = new PremiumItemInfo();
                            gachaItem.ItemId             = jsoUtil.jsoIntRead(jso, "res_data", "items", index, "item_id");

                            List<PremiumItemInfo> itemList = new List<PremiumItemInfo>();
                            itemList.Add(gachaItem);

                            var game = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
                            // The swap data carries this screen's type, the event id, the one-item
                            // list and the collection count read above, and the scene is entered
                            // with MoveSceneNoStack.
                            var swapData = new csGachaAnimationSwapData(csGameManager.SceneState.EVENT, 4, (byte)this.type, itemList, _eventId);
                            swapData.CollectionCnt = cntCollection;
                            game.MoveSceneNoStack(csGameManager.SceneState.ANIMATION, swapData);
                        }
                        break;
                    }
            }
        }
        else if (jsoUtil.jsoStringRead(jso, "res_data", "result").Equals("B"))
        {
            switch (type)
            {
                case csNetManager.Url_Type.EventGetGachaItem:
                    showPopOverFlow();
                    break;
            }
        }

        return true;
    }



    #endregion


}
