/*
 * A list entry for one gacha story. Init stores the story's id, type, completion flag, poster
 * image name and detail text, and Start later uses them to load the poster and show the completion
 * mark. Clicking the entry opens an info panel with the detail text, and the read and
 * collection-sheet handlers pass the story id to subscribers through events. The gacha handler
 * shows a confirmation popup, or first a purchase view when no story-gacha tickets remain, and the
 * popup callback sends an EventGetGachaItem request. receiveData stores the new item count,
 * broadcasts a refresh and moves to the animation scene with the received item.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csGachaStoryListItem : csTableItemBase
{
    /// <summary>
    /// Popup keys handed to csPopup and given back to evGacha, which decides from them whether to
    /// send the gacha request.
    /// </summary>
    private const string kPOP_GACHA_COMPLETE = "C";
    private string _gachaStoryId;
    private string _type;
    private bool _isComplete;
    private string _posterImg;
    private string _detail;
    private const string kPOP_GACHA_NOTICKET = "N";
    private const string kPOP_GACHA_GACHA = "G";
    public delegate void TouchReadGachaStory(string storyId, bool isComplete);
    public event TouchReadGachaStory evTouchReadGachaStory;
    public delegate void TouchCollectionSheet(string storyId, string posterImg);
    public event TouchCollectionSheet evTouchCollectionSheet;
    /// <summary>
    /// Positions in ObjList: Start uses 5 for the completion texture and 6 for the poster texture,
    /// so reordering these members would break those lookups.
    /// </summary>
    enum kObjectType
    {
        button_collectionSheet = 0,
        button_gacha = 1,
        button_read = 2,
        sprite_bg_btn,
        sprite_bg_frame,
        texture_complete,
        texture_storyImage,

    };
    // Use this for initialization
    protected override void Start()
    {
        base.Start();


        // Without an id from Init no poster is loaded, but the completion mark below is still set.
        if (!string.IsNullOrEmpty(_gachaStoryId))
        {
            // When this flag is set the poster comes straight from local resources; otherwise a
            // loader component is added to this object and fills the texture from an asset bundle
            // whose file name and path are both derived from the poster name.
            if (C.IsLoadResource)
            {
                Texture resTex = ResourcesLoadFromLocal.Load(_posterImg);
                ObjList[6].GetComponent<UITexture>().mainTexture = resTex;
            }
            else
            {
                Debug.Log("_posterImg_posterImg_posterImg = " + _posterImg);
                string assetBundleName = csAssistFunc.ConvertAssetBundleImageToFilename(_posterImg);
                string assetBundlePath = csAssistFunc.ConvertAssetBundleImageToPath(_posterImg);
                ResourcesLoadFromLocal loadCs = gameObject.AddComponent(typeof(ResourcesLoadFromLocal)) as ResourcesLoadFromLocal;
                string path = ResourcesLoadFromLocal.pathForDocumentsFile(assetBundlePath);
                loadCs.LoadFromAssetbundleSingleImage(path, assetBundleName, ObjList[6].GetComponent<UITexture>());
            }
        }

        // Shows or hides the completion texture according to the flag given to Init.
        ObjList[5].SetActive(_isComplete);
        
    }

    /// <summary>
    /// Must run before Start, since Start reads these fields once; a later call does not reload the
    /// poster.
    /// </summary>
    public void Init(string storyId, string type, bool isComplete, string poster, string detail)
    {
        _gachaStoryId = storyId;
        _type = type;
        _isComplete = isComplete;
        _posterImg = poster;
        _detail = detail;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void setChildNonActive()
    {

    }
    protected override void setChildOnActive()
    {
    }

    protected override void OnClick()
    {
        // Creates the info panel under the object tagged MainPanel and hands it this entry's
        // detail text.
        csGachaScenarioInfo obj = csGachaScenarioInfo.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csGachaScenarioInfo>();
        
        obj.InfoStr = _detail;
        
    }

    private void OnCollectionSheet()
    {
        if (evTouchCollectionSheet != null)
            evTouchCollectionSheet(_gachaStoryId, _posterImg);
    }

    private void OnGacha()
    {
        csGameManager gm = csGameManager.ShareInstance<csGameManager>();

        // A completed story still offers a gacha, only with a different popup key and text; both
        // popups call back into evGacha.
        if(_isComplete)
        {
            csPopup.showPopupOK(kPOP_GACHA_COMPLETE, string.Empty, csGameManager.GetString("G000011"), evGacha, csGameManager.GetString("G000001"));
        }
        else if (gm.GameInfo.GachaInfo.StoryGacha <= 0)
        {
            // With a ticket count of zero or below, the purchase view for the story-gacha key item
            // opens first, and the gacha popup appears only after a purchase finishes.
            GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csBuySaleItems buy = obj.GetComponent<csBuySaleItems>();
            buy.InitSaleItemList(csGameManager.GetKeyItem("gachaStory"));
            buy.IsUseThisView = true;
            buy.evFinishedBuy += delegate(csSalesInfo info)
            {
                csPopup.showPopupOK(kPOP_GACHA_GACHA, string.Empty, csGameManager.GetString("G000009"), evGacha, csGameManager.GetString("G000001"));
            };
        }

        else
            csPopup.showPopupOK(kPOP_GACHA_GACHA, string.Empty, csGameManager.GetString("G000009"), evGacha, csGameManager.GetString("G000001"));

    }

    private void OnRead()
    {
        if (evTouchReadGachaStory != null)
            evTouchReadGachaStory(_gachaStoryId, _isComplete);
    }

    /// <summary>
    /// Popup callback: either gacha key sends the request for this story; any other key does
    /// nothing.
    /// </summary>
    void evGacha(string key)
    {
        switch (key)
        {
            case kPOP_GACHA_COMPLETE:
            case kPOP_GACHA_GACHA:
                {
                    sendGetGachaItem(_gachaStoryId, _type, csGameManager.GetKeyItem("gachaStory"));
                }
                break;
        }
    }

    void sendGetGachaItem(string eventId, string type, string gachaItem)
    {
        csGameManager gm = csGameManager.ShareInstance<csGameManager>();

        // Parameters go as alternating name and value pairs, and the reply is handled by
        // receiveData.
        string[] param = { "evt_id", eventId, "evt_type", type, "gacha_item_id", gachaItem };
        gm.NetManager.SendPacket(param, csNetManager.Url_Type.EventGetGachaItem, gameObject, receiveData);
    }

    /// <summary>
    /// Returns false only for a null or empty reply; a reply that fails the result check, or
    /// carries another request type, still returns true without doing anything.
    /// </summary>
    bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }

        JSONObject jsobj = new JSONObject(jsonStr);
        if (jsoUtil.jsoResultCheck(jsobj))
        {
            switch (type)
            {
                case csNetManager.Url_Type.EventGetGachaItem:
                    {
                        int gacha_item_cnt = jsoUtil.jsoIntRead(jsobj, "res_data", "gacha_item_cnt");
                        string gacha_item_id = jsoUtil.jsoStringRead(jsobj, "res_data", "gacha_item_id");
                        int collection_cnt = jsoUtil.jsoIntRead(jsobj, "res_data", "collection_cnt");

                        csGameManager gm = csGameManager.ShareInstance<csGameManager>();
                        // Stores the new count of the gacha key item before EC_refresh is
                        // broadcast.
                        gm.setMyItem(gacha_item_id, gacha_item_cnt);

                        csGameManager.SendEvent("EC_refresh");

                        int cnt = jsoUtil.jsoIntRead(jsobj, "res_data", "item_cnt");

                        // Only the first entry of items, at index 0, becomes a PremiumItemInfo,
                        // even when item_cnt is larger; with item_cnt 0 the scene does not change.
                        if (cnt > 0)
                        {
                            int i = 0;
                            PremiumItemInfo info = new PremiumItemInfo();
                            info.ItemId = jsoUtil.jsoIntRead(jsobj, "res_data", "items", i, "item_id");
                            List<PremiumItemInfo> itemList = new List<PremiumItemInfo>();
                            itemList.Add(info);

                            csGameManager gacha = csGameManager.ShareInstance<csGameManager>();
                            // The animation scene gets the GACHA state, two byte arguments, the
                            // one-item list and the collection count, and MoveSceneNoStack is used
                            // rather than a stacked scene move.
                            csGachaAnimationSwapData data = new csGachaAnimationSwapData(csGameManager.SceneState.GACHA, (byte)2, (byte)4, itemList);
                            data.CollectionCnt = collection_cnt;
                            gacha.MoveSceneNoStack(csGameManager.SceneState.ANIMATION, data);
                        }
                    }
                    break;
            }
        }
        return true;
    }

}
