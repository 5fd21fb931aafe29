/*
 * Drives the story gacha screen of one event, where three characters each own three scenarios that
 * the player can read. On Start it requests the event detail. The reply builds _eventData, marks
 * which scenario buttons are open, loads the poster and, when GachaAniData holds a won item, shows
 * the scenario-get popup. The gacha button leads through a confirm popup, or a purchase screen
 * when no tickets remain, to evGacha. evGacha sends the gacha request, and that reply stores the
 * item count and moves to the animation scene. Character buttons open a yes/no popup whose key
 * picks the scenario to load.
 */
using UnityEngine;
using System.Collections.Generic;

public class csGachaStoryGacha : csFullSCComponentBase
{
    /// <summary>
    /// One character's three scenario buttons together with the "all" button and its text. The
    /// stored ids stay "0" until setSceType supplies them.
    /// </summary>
    [System.Serializable]
    private class Collection
    {
        public csActiveButtonMessage objBtn01;
        public csActiveButtonMessage objBtn02;
        public csActiveButtonMessage objBtn03;

        public GameObject objBtnAll;
        public GameObject objTxt;

        private string _sce_id_01 = "0";
        private string _sce_id_02 = "0";
        private string _sce_id_03 = "0";

        public string SceId01
        {
            get
            {
                return _sce_id_01;
            }
        }

        public string SceId02
        {
            get
            {
                return _sce_id_02;
            }
        }

        public string SceId03
        {
            get
            {
                return _sce_id_03;
            }
        }

        /// <summary>
        /// A sceType of "1", "2" or "3" selects a button and records its scenario id. Any other
        /// value changes nothing but still runs the check below. Once all three buttons are active,
        /// the three buttons are hidden and the "all" button and text are shown instead. Nothing
        /// here hides them again.
        /// </summary>
        public void setSceType(string sceType, string sce_id, bool isActive)
        {
            csActiveButtonMessage obj = null;

            if (sceType.Equals("1"))
            {
                obj = objBtn01;
                _sce_id_01 = sce_id;
            }
            else if (sceType.Equals("2"))
            {
                obj = objBtn02;
                _sce_id_02 = sce_id;
            }
            else if (sceType.Equals("3"))
            {
                obj = objBtn03;
                _sce_id_03 = sce_id;
            }

            if (obj != null)
            {
                obj.IsActiveMode = isActive;
            }

            if (objBtn01.IsActiveMode && objBtn02.IsActiveMode && objBtn03.IsActiveMode)
            {
                objBtn01.gameObject.SetActive(false);
                objBtn02.gameObject.SetActive(false);
                objBtn03.gameObject.SetActive(false);

                objBtnAll.SetActive(true);
                objTxt.SetActive(true);
            }
        }
    }

	[SerializeField] private UITexture objGachaBG;
    [SerializeField] private Collection _collectionChar01;
    [SerializeField] private Collection _collectionChar02;
    [SerializeField] private Collection _collectionChar03;

    [SerializeField] private UILabel _labelGachaTicketNum;

    /// <summary>
    /// Must be set through EventId before Start, otherwise no detail request is sent and _eventData
    /// stays null.
    /// </summary>
    private string _eventId;
    private string _posterId;
    /// <summary>
    /// Set through IsCleared by the creating screen. It selects the completion popup in OnGacha.
    /// </summary>
    private bool _isCleared;

    private EventData _eventData;

    private csGachaAnimationSwapData _gachaAniData = null;
    public csGachaAnimationSwapData GachaAniData
    {
        get
        {
            return _gachaAniData;
        }
        set
        {
            _gachaAniData = value;
        }
    }

    private csGacha _gacha;
    public csGacha Gacha
    {
        get
        {
            return _gacha;
        }
        set
        {
            _gacha = value;
        }
    }
    public string EventId
    {
        set
        {
            _eventId = value;
        }
    }

    public bool IsCleared
    {
        set
        {
            _isCleared = value;
        }
    }

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string PrefabName = C.getPrefabPath() + "Gacha/GachaStoryGacha";

        GameObject item = Instantiate(Resources.Load(PrefabName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1, 1, 1);

        csAssistFunc.LocalTransformSetZ(item.transform, -10);
        return item;
    }

    protected override void Awake()
    {
        base.Awake();
    }

	protected override void Start ()
    {
        base.Start();
        SetButtons();

        TOPBAR.evBack += evBack;

	}

    /// <summary>
    /// Skips the request when no event id was given. The ticket label is refreshed either way.
    /// </summary>
    private void SetButtons()
    {
        if (_eventId != null)
        {
            sendGetEventDetail(_eventId);
        }

        resetLabels();
    }

	void OnDestroy ()
    {
	}
	
	void Update ()
    {
	
	}

    private void resetLabels()
    {
        _labelGachaTicketNum.text = GM.GameInfo.GachaInfo.StoryGacha.ToString();
    }
	
	void OnHelp()
	{
		csHelp.showHelp(csHelp.MenuType.GACHA);
	}

    /// <summary>
    /// Passes false as the list flag so that going back from the collection returns to
    /// csEventStoryGacha. _posterId is filled only once the detail reply has arrived.
    /// </summary>
    void OnCollection()
    {
        OnBack();
        csGachaStoryCollection obj = csGachaStoryCollection.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csGachaStoryCollection>();
        obj.Init(false, _eventId, _posterId);
        obj.Gacha = Gacha;

    }

    /// <summary>
    /// There are three outcomes. A cleared event shows the completion popup. With zero or fewer
    /// tickets, the purchase screen for the "gachaStory" key item opens, and after a purchase the
    /// normal gacha popup follows. Otherwise the normal gacha popup opens at once. Both popup keys
    /// reach evGacha, which sends the same request.
    /// </summary>
    void OnGacha()
    {
        if (_isCleared)
        {
            csPopup.showPopupOK(kPOP_GACHA_COMPLETE, string.Empty, csGameManager.GetString("G000011"),
                evGacha, csGameManager.GetString("G000001"));
        }
        else if (GM.GameInfo.GachaInfo.StoryGacha <= 0)
        {
            GameObject buySaleItemCommon = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csBuySaleItems buySaleItems = buySaleItemCommon.GetComponent<csBuySaleItems>();
            buySaleItems.InitSaleItemList(csGameManager.GetKeyItem("gachaStory"));
            buySaleItems.IsUseThisView = true;
            buySaleItems.evFinishedBuy += (saleItem) =>
            {
                csPopup.showPopupOK(kPOP_GACHA_GACHA, string.Empty, csGameManager.GetString("G000009"),
                evGacha, csGameManager.GetString("G000001"));
            };
        }
        else
        {
            csPopup.showPopupOK(kPOP_GACHA_GACHA, string.Empty, csGameManager.GetString("G000009"),
              evGacha, csGameManager.GetString("G000001"));
        }
    }

    /// <summary>
    /// Keys passed as the popup's first argument. evGacha matches them on the key it receives back.
    /// </summary>
    private const string kPOP_READSTORY = "S";
    private const string kPOP_GACHA_COMPLETE = "C";
    private const string kPOP_GACHA_NOTICKET = "N";
    private const string kPOP_GACHA_GACHA = "G";

    /// <summary>
    /// Reads _eventData, which is set only by the event detail reply.
    /// </summary>
    void OnInfo()
    {
        csGachaScenarioInfo obj = csGachaScenarioInfo.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csGachaScenarioInfo>();
        obj.InfoStr = _eventData.Detail;
    }

    /// <summary>
    /// The button's param becomes the popup key. evReadStoryChar01 switches on the key it gets,
    /// expecting "char01" to "char03" or "all". The same pattern holds for the next two handlers.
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
    /// A gacha opened from an event scene returns to the previous scene. Any other case closes this
    /// screen and rebuilds the story list.
    /// </summary>
    private void evBack()
    {
        if (Gacha != null && Gacha.MyInitType == csGacha.InitType.StoryFromEvent)
        {
            GM.MovePrevScene();
            return;
        }

        OnBack();
        csGachaStoryList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
    }

    /// <summary>
    /// The key selects scenario number 1 to 3 and its id from the first character's collection,
    /// then moves to the story load scene without stacking. "all" sends all three ids as GACHA_ALL
    /// with scenario type 1 and returns early. Any other key falls through as GACHA_SINGLE with
    /// type 0 and an empty id.
    /// </summary>
    private void evReadStoryChar01(string key)
    {
        StoryType type = StoryType.GACHA_SINGLE;
        int storyScenarioType = 0;
        string playStoryId = string.Empty;
        switch (key)
        {
            case "char01":
                type = StoryType.GACHA_SINGLE;
                storyScenarioType = 1;
                playStoryId = _collectionChar01.SceId01;
                Debug.Log("sce_id : " + playStoryId);
                break;
            case "char02":
                type = StoryType.GACHA_SINGLE;
                storyScenarioType = 2;
                playStoryId = _collectionChar01.SceId02;
                break;
            case "char03":
                type = StoryType.GACHA_SINGLE;
                storyScenarioType = 3;
                playStoryId = _collectionChar01.SceId03;
                break;
            case "all":
                type = StoryType.GACHA_ALL;
                storyScenarioType = 1;
                string[] storyIds = new string[] {_collectionChar01.SceId01,
                    _collectionChar01.SceId02, _collectionChar01.SceId03 };
                GM.MoveSceneNoStack(csGameManager.SceneState.STORY_LOAD, new csLoadStorySwapData(csGameManager.SceneState.GACHA, type, _eventId, storyIds, storyScenarioType));
                return;
        }

        csLoadStorySwapData swapData = new csLoadStorySwapData(csGameManager.SceneState.GACHA, type, _eventId, playStoryId, storyScenarioType);
        GM.MoveSceneNoStack(csGameManager.SceneState.STORY_LOAD, swapData);
    }

    /// <summary>
    /// Same key mapping for the second character's collection. Single scenarios move to the story
    /// scene with MoveScene, while "all" uses MoveSceneNoStack.
    /// </summary>
    private void evReadStoryChar02(string key)
    {
        StoryType type = StoryType.GACHA_SINGLE;
        int storyScenarioType = 0;
        string playStoryId = string.Empty;
        switch (key)
        {
            case "char01":
                type = StoryType.GACHA_SINGLE;
                storyScenarioType = 1;
                playStoryId = _collectionChar02.SceId01;
                break;
            case "char02":
                type = StoryType.GACHA_SINGLE;
                storyScenarioType = 2;
                playStoryId = _collectionChar02.SceId02;
                break;
            case "char03":
                type = StoryType.GACHA_SINGLE;
                storyScenarioType = 3;
                playStoryId = _collectionChar02.SceId03;
                break;
            case "all":
                type = StoryType.GACHA_ALL;
                storyScenarioType = 1;
                string[] storyIds = new string[] {_collectionChar02.SceId01,
                    _collectionChar02.SceId02,_collectionChar02.SceId03 };
                GM.MoveSceneNoStack(csGameManager.SceneState.STORY_LOAD, new csLoadStorySwapData(csGameManager.SceneState.GACHA, type, _eventId, storyIds, storyScenarioType));
                return;
        }

        csLoadStorySwapData swapData = new csLoadStorySwapData(csGameManager.SceneState.GACHA, type, _eventId, playStoryId, storyScenarioType);
		GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
    }

    /// <summary>
    /// Same key mapping for the third character's collection. Single scenarios use MoveScene, while
    /// "all" uses MoveSceneNoStack.
    /// </summary>
    private void evReadStoryChar03(string key)
    {
        StoryType type = StoryType.GACHA_SINGLE;
        int storyScenarioType = 0;
        string playStoryId = string.Empty;
        switch (key)
        {
            case "char01":
                type = StoryType.GACHA_SINGLE;
                storyScenarioType = 1;
                playStoryId = _collectionChar03.SceId01;
                Debug.Log("sce_id : " + playStoryId);
                break;
            case "char02":
                type = StoryType.GACHA_SINGLE;
                storyScenarioType = 2;
                playStoryId = _collectionChar03.SceId02;
                break;
            case "char03":
                type = StoryType.GACHA_SINGLE;
                storyScenarioType = 3;
                playStoryId = _collectionChar03.SceId03;
                break;
            case "all":
                type = StoryType.GACHA_ALL;
                storyScenarioType = 1;
                string[] storyIds = new string[] {_collectionChar03.SceId01,_collectionChar03.SceId02,
                    _collectionChar03.SceId03 };
                GM.MoveSceneNoStack(csGameManager.SceneState.STORY_LOAD, new csLoadStorySwapData(csGameManager.SceneState.GACHA, type, _eventId, storyIds, storyScenarioType));
                return;
        }

        csLoadStorySwapData swapData = new csLoadStorySwapData(csGameManager.SceneState.GACHA, type, _eventId, playStoryId, storyScenarioType);
		GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
    }

    /// <summary>
    /// Both the completion and the normal keys send the same request for the "gachaStory" key item.
    /// Any other key does nothing. It reads _eventData, so it depends on the detail reply having
    /// arrived.
    /// </summary>
    void evGacha(string key)
    {
        switch (key)
        {
            case kPOP_GACHA_COMPLETE:
                {
                    sendGetGachaItem(_eventData.Id, _eventData.Type, csGameManager.GetKeyItem("gachaStory"));
                }
                break;
            case kPOP_GACHA_GACHA:
                {
                    sendGetGachaItem(_eventData.Id, _eventData.Type, csGameManager.GetKeyItem("gachaStory"));
                }
                break;
        }
    }

    // net func
    private void sendGetEventDetail(string eventId)
    {
        string[] requestKey = { "evt_id", eventId,};
        GM.NetManager.SendPacket(requestKey, csNetManager.Url_Type.EventGetEventDetail, this.gameObject, receiveData);
    }

    /// <summary>
    /// The byte event type is sent as its decimal string.
    /// </summary>
    private void sendGetGachaItem(string eventId, byte type, string gachaItem)
    {
        csGameManager gm = csGameManager.ShareInstance<csGameManager>();
        string[] requestKey = { "evt_id", eventId, "evt_type", type.ToString(), "gacha_item_id", gachaItem};
        gm.NetManager.SendPacket(requestKey, csNetManager.Url_Type.EventGetGachaItem, this.gameObject, receiveData);
    }

    /// <summary>
    /// Returns false only for a null or empty reply. Replies that fail the result check return true
    /// without changing anything.
    /// </summary>
    private bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }
        JSONObject json_obj = new JSONObject(jsonStr);
        if (jsoUtil.jsoResultCheck(json_obj))
        {
            switch (type)
            {
                case csNetManager.Url_Type.EventGetEventDetail:
                    {
                        string eventId = jsoUtil.jsoStringRead(json_obj, "res_data", "evt_id");
                        byte evt_type = jsoUtil.jsoByteRead(json_obj, "res_data", "evt_type");
                        string evt_title = jsoUtil.jsoStringRead(json_obj, "res_data", "evt_title");
                        string evt_detail = jsoUtil.jsoStringRead(json_obj, "res_data", "evt_detail");
                        string summary = jsoUtil.jsoStringRead(json_obj, "res_data", "summary");
                        string banner = jsoUtil.jsoStringRead(json_obj, "res_data", "img_banner");
                        string thumbnail = jsoUtil.jsoStringRead(json_obj, "res_data", "img_thumbnail");
                        string poster = jsoUtil.jsoStringRead(json_obj, "res_data", "img_poster");
                        string title = jsoUtil.jsoStringRead(json_obj, "res_data", "img_title");
						string opendate = jsoUtil.jsoStringRead(json_obj, "res_data", "opendate");
                        string closedate = jsoUtil.jsoStringRead(json_obj, "res_data", "closedate");
                        // Fields that the reply does not carry are passed as empty strings.
                        _eventData = new EventData(eventId, evt_type, evt_title, evt_detail, summary, string.Empty, string.Empty, banner, thumbnail,
                            poster, title, opendate, closedate, string.Empty, string.Empty);

                        int sceCnt = jsoUtil.jsoIntRead(json_obj, "res_data", "sce_cnt");

                        // Each scenario entry is routed by char_no to one of the three
                        // collections, and opened "1" makes its button active. For example,
                        // char_no "2", sce_type "3" and opened "1" activate the third button of
                        // the second character and store its id as SceId03. A char_no outside "1"
                        // to "3" is ignored.
                        for (int i = 0; i < sceCnt; ++i)
                        {
                            string sceId = jsoUtil.jsoStringRead(json_obj, "res_data", "sces", i, "sce_id");
                            string charNo = jsoUtil.jsoStringRead(json_obj, "res_data", "sces", i, "char_no");
                            string sceType = jsoUtil.jsoStringRead(json_obj, "res_data", "sces", i, "sce_type");
                            string strOpend = jsoUtil.jsoStringRead(json_obj, "res_data", "sces", i, "opened");
                            bool isOpened = strOpend.Equals("1");


                            if (charNo.Equals("1"))
                            {
                                _collectionChar01.setSceType(sceType, sceId, isOpened);
                            }
                            else if (charNo.Equals("2"))
                            {
                                _collectionChar02.setSceType(sceType, sceId, isOpened);
                            }
                            else if (charNo.Equals("3"))
                            {
                                _collectionChar03.setSceType(sceType, sceId, isOpened);
                            }
                        }

                        // Kept for OnCollection, which passes it to the collection sheet.
                        _posterId = poster;
						// setting texture
                        if (C.IsLoadResource)
                        {
                            Texture texture = ResourcesLoadFromLocal.Load(poster);
                            objGachaBG.mainTexture = texture;
                        }
                        else
                        {
                            string filename = csAssistFunc.ConvertAssetBundleImageToFilename(poster);
                            string pathname = csAssistFunc.ConvertAssetBundleImageToPath(poster);

                            ResourcesLoadFromLocal resource = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
                            resource.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(pathname), filename, objGachaBG);
				        }

				        // Only the first won item is shown. Its mail button moves to the mailbox
				        // with swap data that points back to this gacha and event.
				        if (_gachaAniData != null && _gachaAniData.ItemList.Count > 0)
				        {
				            GameObject obj = csGachaGetScenario.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
				            csGachaGetScenario gachaGetScenario = obj.GetComponent<csGachaGetScenario>();
				            PremiumItemInfo item = _gachaAniData.ItemList[0];
				            gachaGetScenario.Init(item.GetAvatarInfo().Name, item.ItemId.ToString());
				            gachaGetScenario.evMoveToMail += delegate ()
				            {
				                csSceneSwapData csdata = new csSceneSwapData(csGameManager.SceneState.GACHA, 0, 5);
				                csdata.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.GACHA, 5, 0, _eventId);
				                GM.MoveScene(csGameManager.SceneState.MAILBOX, csdata);
				            };
				        }
					}
                    break;
                case csNetManager.Url_Type.EventGetGachaItem:
                    {
                        // The returned ticket count replaces the stored item count, and
                        // "EC_refresh" is sent before the scene changes.
                        int count = jsoUtil.jsoIntRead(json_obj, "res_data", "gacha_item_cnt");
                        string itemId = jsoUtil.jsoStringRead(json_obj, "res_data", "gacha_item_id");
                        
                        int collectionCnt = jsoUtil.jsoIntRead(json_obj, "res_data", "collection_cnt");
                        GM.setMyItem(itemId, count);

                        csGameManager.SendEvent("EC_refresh");

            			int itemCnt = jsoUtil.jsoIntRead(json_obj, "res_data", "item_cnt");
                        // Only items[0] is read and wrapped in a one-item list for the animation
                        // scene, which also receives collection_cnt. When item_cnt is 0 the screen
                        // stays where it is.
                        if (itemCnt > 0)
            			{
            				int idx = 0;
                            PremiumItemInfo item = new PremiumItemInfo();
                            item.ItemId = jsoUtil.jsoIntRead(json_obj, "res_data", "items", idx, "item_id");
            				List<PremiumItemInfo> itemList = new List<PremiumItemInfo>();
                            itemList.Add(item);
            
            				csGameManager gm = csGameManager.ShareInstance<csGameManager>();
                            csGachaAnimationSwapData swapData = new csGachaAnimationSwapData(csGameManager.SceneState.GACHA, 2, 5, itemList, _eventId);
                            swapData.CollectionCnt = collectionCnt;
                            gm.MoveSceneNoStack(csGameManager.SceneState.ANIMATION, swapData);
            			}
                    }
                    break;
            }
        }
        return true;
    }
}
