/*
 * Shows a paged list of story gacha events, eight per page. Start requests page 1. Each reply
 * works out the page count and appends one row per event, and each row's touches lead either to
 * the event's story gacha screen or to its collection sheet. evAddAction requests other pages.
 * When GachaAniData holds a won item, the first reply also shows the scenario-get popup and then
 * clears the data.
 */
using UnityEngine;

public class csGachaStoryList : csFullSCComponentBase
{
	[SerializeField]
	private csTableItemManager _tableManager;
    [SerializeField] private UILabel _labelGachaTicketNum;
    private int mMaxPage;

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

    /// <summary>
    /// Stays -1 until Start sets it to 1.
    /// </summary>
    private int currentPage = -1;


    /// <summary>
    /// Instantiates "Gacha/GachaStoryList" at the origin under the given parent, with scale 1 and
    /// local z -10. A failed load is only logged.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string PrefabName = C.getPrefabPath() + "Gacha/GachaStoryList";
        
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
	    // The table manager is started before the first request so that rows added by the reply
	    // have somewhere to go.
	    _tableManager.StartUpdate();

        currentPage = 1;
        sendGetEventList("1", currentPage, 8);
        _labelGachaTicketNum.text = GM.GameInfo.GachaInfo.StoryGacha.ToString();

        TOPBAR.evBack += evBack;
    }
	
	void OnDestroy ()
    {
	}
	
	void Update ()
    {
	
	}

    void OnPrevView()
    {
        OnBack();
        csGachaTop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
    }

    void OnHelp()
    {
        csHelp.showHelp(csHelp.MenuType.GACHA);
    }

	/// <summary>
	/// Rows are appended to the table, so each page reply adds to the rows already there. A null
	/// from the table manager skips the row. Both touch events of each row are subscribed here.
	/// </summary>
	private void addItem(string gachaStoryId, string type, bool isComplete, string poster, string detail)
	{
		GameObject newObject = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Gacha/GachaStoryListItem");

		if(newObject != null)
		{
			csGachaStoryListItem listItem = null;
			listItem = newObject.GetComponent<csGachaStoryListItem>();
			listItem.Init(gachaStoryId, type, isComplete, poster, detail);
			listItem.evTouchReadGachaStory += evTouchStoryGacha;
			listItem.evTouchCollectionSheet += evTouchCollectionSheet;
		}
	}

    /// <summary>
    /// A gacha opened from an event scene returns to the previous scene. Otherwise the gacha top
    /// screen is rebuilt through OnPrevView.
    /// </summary>
    private void evBack()
    {
        if (Gacha != null && Gacha.MyInitType == csGacha.InitType.StoryFromEvent)
        {
            GM.MovePrevScene();
            return;
        }

        OnPrevView();
    }

	/// <summary>
	/// A page is ignored when it is zero or negative, equals the current page, exceeds mMaxPage, or
	/// arrives while a request is still connecting. Otherwise it becomes the current page and is
	/// requested with eight rows.
	/// </summary>
	private void evAddAction(int page)
	{
        if (page <= 0 || currentPage == page || page > mMaxPage) return;
        
        if (GM.NetManager.isConnect) return;
        currentPage = page;
		sendGetEventList("1", currentPage, 8);
	}

	/// <summary>
	/// Builds csEventStoryGacha and passes it the event id and the cleared flag from the row.
	/// </summary>
	private void evTouchStoryGacha(string storyGachaId, bool isComplete)
	{
		OnBack();
		csEventStoryGacha obj = csEventStoryGacha.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csEventStoryGacha>();
		obj.EventId = storyGachaId;
		obj.IsCleared = isComplete;
	}

	/// <summary>
	/// Passes true as the list flag so that going back from the collection returns to this list.
	/// </summary>
	private void evTouchCollectionSheet(string storyGachaId, string posterImg)
	{
		OnBack();
		csGachaStoryCollection obj = csGachaStoryCollection.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csGachaStoryCollection>();
		obj.Init(true, storyGachaId, posterImg);
        obj.Gacha = Gacha;
    }
    
    // net func
    private void sendGetEventList(string eventType, int page, int max_list)
    {
        string[] requestKey = { "evt_type", eventType, "page", page.ToString(), "max_list", max_list.ToString() };
        GM.NetManager.SendPacket(requestKey, csNetManager.Url_Type.EventGetEventList, this.gameObject, receiveData);
    }

    /// <summary>
    /// Returns false only for a null or empty reply. A reply that fails the result check returns
    /// true and adds nothing.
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
                case csNetManager.Url_Type.EventGetEventList:
                    {
                        int total_cnt = jsoUtil.jsoIntRead(json_obj, "res_data", "total_cnt");
                        // Takes the ceiling of total_cnt / 8, with at least one page. For 17
                        // events, 17 / 8 + 1 = 3. For 16 events it is first 3, then drops to 2
                        // because 16 is a nonzero multiple of 8. For 0 events it stays 1.
                        mMaxPage = (total_cnt / 8) + 1;

                        if (total_cnt >= 8 && total_cnt%8 == 0)
                        {
                            mMaxPage--;
                        }

                        int evt_cnt = jsoUtil.jsoIntRead(json_obj, "res_data", "event_cnt");

                        for(int i = 0; i < evt_cnt; ++i)
                        {
                            string eventId = jsoUtil.jsoStringRead(json_obj, "res_data", "events", i, "evt_id");
                            string eventType = jsoUtil.jsoStringRead(json_obj, "res_data", "events", i, "evt_type");
                            string detail = jsoUtil.jsoStringRead(json_obj, "res_data", "events", i, "evt_detail");
                            string poster = jsoUtil.jsoStringRead(json_obj, "res_data", "events", i, "img_poster");
							string completeType = jsoUtil.jsoStringRead(json_obj, "res_data", "events", i, "clear");
							addItem(eventId, eventType, completeType.Equals("1"), poster, detail);
                        }

				        // _gachaAniData is cleared before Init, so later page replies do not show
				        // the popup again. The mail button moves to the mailbox with swap data
				        // pointing back to the gacha scene.
				        if (_gachaAniData != null && _gachaAniData.ItemList.Count > 0)
				        {
				            GameObject obj = csGachaGetScenario.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
				            csGachaGetScenario gachaGetScenario = obj.GetComponent<csGachaGetScenario>();
				            PremiumItemInfo item = _gachaAniData.ItemList[0];
				            _gachaAniData = null;
				            gachaGetScenario.Init(item.GetAvatarInfo().Name, item.ItemId.ToString());
				            gachaGetScenario.evMoveToMail += delegate ()
				            {
				                GM.MoveScene(csGameManager.SceneState.MAILBOX, new csSceneSwapData(csGameManager.SceneState.GACHA, 0, 4));
				            };
				        }	
					}
                    break;
            }
        }
        return true;
    }
}
