/*
 * Shows the collection sheet of one story event, a grid of nine item slots with a count of how
 * many slots the player holds. Init stores the event and poster ids, which Start then uses to
 * request the collection from the server and to load the background. The reply arrives later in
 * receiveData, which fills the sheet built in Awake. Going back rebuilds the list screen or the
 * event's story gacha screen, chosen by the flag given to Init.
 */
using UnityEngine;

public class csGachaStoryCollection : csFullSCComponentBase
{
    private string _eventId;
    private bool _isFromList;

    private csCollectionItems _itemSheet;
    [SerializeField] private UITexture objTextureBG;
    [SerializeField] private UILabel labelCollectionCount;
    [SerializeField] private UILabel labelGachaNum;

	private string _posterId;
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
    /// Loads the prefab at "Gacha/GachaStoryCollection" under the prefab path and instantiates it
    /// at the origin. It parents the instance to the given object, resets its scale to 1 and sets
    /// its local z to -10. A failed load is only logged, and execution continues.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string PrefabName = C.getPrefabPath() + "Gacha/GachaStoryCollection";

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

        // The nine-slot sheet is built here, before Start sends the request, so it already exists
        // when receiveData writes items into it.
        _itemSheet = csCollectionItems.getObjectFromPrefab(this.gameObject, csCollectionItems.ItemMaxType.MAX_9, null).GetComponent<csCollectionItems>();
    }

	protected override void Start ()
    {
        base.Start();
        // Sends "1" as the event type. The answer comes back asynchronously through receiveData.
        sendGetCollection(_eventId, "1");
		labelGachaNum.text = GM.GameInfo.GachaInfo.StoryGacha.ToString();

        // setting texture
        if (C.IsLoadResource)
        {
            Texture texture = ResourcesLoadFromLocal.Load(_posterId);
            objTextureBG.mainTexture = texture;
        }
        else
        {
            string filename = csAssistFunc.ConvertAssetBundleImageToFilename(_posterId);
            string pathname = csAssistFunc.ConvertAssetBundleImageToPath(_posterId);

            ResourcesLoadFromLocal resource = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
            resource.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(pathname), filename, objTextureBG);
        }

        TOPBAR.evBack += OnPrevView;
	}

    /// <summary>
    /// Must be called right after getObjectFromPrefab, before Start runs, because Start reads
    /// _eventId and _posterId.
    /// </summary>
    public void Init(bool isFromList, string eventId, string posterId)
    {
        _isFromList = isFromList;
        _eventId = eventId;
        _posterId = posterId;
	}
	
	void OnDestroy ()
    {
	}
	
	void Update ()
    {
	
	}

    
    void OnHelp()
    {
        csHelp.showHelp(csHelp.MenuType.GACHA);
    }

    /// <summary>
    /// Closes this screen with OnBack first, then builds the previous screen under the "MainPanel"
    /// object. When opened from the list, the Gacha reference is handed back. Otherwise the event
    /// id is passed to csEventStoryGacha.
    /// </summary>
    void OnPrevView()
    {
        OnBack();
        if (_isFromList)
        {
            csGachaStoryList obj = csGachaStoryList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csGachaStoryList>();
            obj.Gacha = Gacha;
        }
        else
        {
            csEventStoryGacha obj = csEventStoryGacha.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csEventStoryGacha>();
            obj.EventId = _eventId;
        }
    }

    private void sendGetCollection(string eventId, string eventType)
    {
        string[] requestKey = { "evt_id", eventId, "evt_type", eventType };
        GM.NetManager.SendPacket(requestKey, csNetManager.Url_Type.EventGetCollection, this.gameObject, receiveData);
    }

    /// <summary>
    /// Returns false only for a null or empty reply. A reply that fails the result check still
    /// returns true and leaves the sheet untouched.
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
                case csNetManager.Url_Type.EventGetCollection:
                    {
                        int itemCnt = jsoUtil.jsoIntRead(json_obj, "res_data", "item_cnt");
                        int chkItemCnt = 0;

                        // Slot i receives the i-th item. For example, with counts 2, 0 and 1 in
                        // the first three of nine slots and zero in the rest, chkItemCnt becomes 2
                        // and the label reads "2/9". The denominator is fixed at 9 to match the
                        // MAX_9 sheet.
                        for (int i = 0; i < itemCnt; ++i)
                        {
                            string itemId = jsoUtil.jsoStringRead(json_obj, "res_data", "items", i, "item_id");
                            int itemCount = jsoUtil.jsoIntRead(json_obj, "res_data", "items", i, "cnt");
                            _itemSheet.addItemAtIndex(i, itemId, itemCount);
                            if (itemCount > 0) chkItemCnt++;
                        }

                        labelCollectionCount.text = chkItemCnt.ToString() + "/9";

                    }
                    break;
            }
        }

        return true;
    }
}
