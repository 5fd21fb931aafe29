/*
 * Popup for buying gacha tickets with coins. Init maps a ListType to a related-item key and a
 * title string, then fills the csGachaTicketItem slots with the matching csSalesInfo entries. It
 * subscribes evTouch so that one slot is selected at a time. OnBuy checks the selected price
 * against the user's coin balance and then starts a two-step purchase. sendRequestBuyItem obtains
 * a payment id, and receiveData passes it with the remembered item to sendBuyItem. The second
 * reply updates the balance and closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class csGachaBuyGachaTicket : csPopupComponentBase
{
    public enum ListType
    {
        Premium = 0,
        Premium5,
        Premium2nd,
        Premium2nd5,
        Collection,
        Collection12,
        StoryGacha,
    }

    [SerializeField]
    private List<csGachaTicketItem> _list;

    [SerializeField]
    private UILabel _labelTitle;

    [SerializeField]
    private UILabel _labelCoin;

    /// <summary>
    /// Set in OnBuy before the first request and read when the payment-id reply arrives, so it
    /// carries the chosen item across both network steps.
    /// </summary>
    csSalesInfo _buyItemInfo = null;

    static public GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "Gacha/GachaBuyGachaTicket";
        GameObject item = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        // Unlike the full-screen collection view, this popup is created at a tenth of its size and
        // placed further forward at z -300.
        item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300f);

        return item;
    }
    
    public void Init(ListType type)
    {
        string title = string.Empty;

        List < csSalesInfo > lists = null; 

                // Premium and Premium2nd share one title string, and Premium5 and Premium2nd5
                // share another; only the related-item key differs.
                switch (type)
                {
                    case ListType.Collection: lists = csGameManager.searchRelationItem(csGameManager.GetKeyItem("gachaCollection")); title = csGameManager.GetString("G000014"); break;
                    case ListType.Collection12: lists = csGameManager.searchRelationItem(csGameManager.GetKeyItem("gachaCollection12")); title = csGameManager.GetString("G000015"); break;

                    case ListType.Premium: lists = csGameManager.searchRelationItem(csGameManager.GetKeyItem("premium")); title = csGameManager.GetString("G000017"); break;
                    case ListType.Premium5: lists = csGameManager.searchRelationItem(csGameManager.GetKeyItem("premium5")); title = csGameManager.GetString("G000018"); break;
                    case ListType.Premium2nd: lists = csGameManager.searchRelationItem(csGameManager.GetKeyItem("premium2nd")); title = csGameManager.GetString("G000017"); break;
                    case ListType.Premium2nd5: lists = csGameManager.searchRelationItem(csGameManager.GetKeyItem("premium2nd5")); title = csGameManager.GetString("G000018"); break;
                    case ListType.StoryGacha: lists = csGameManager.searchRelationItem(csGameManager.GetKeyItem("gachaStory")); title = csGameManager.GetString("G000010"); break;
                }
                
                // Only one or three results are laid out. One result hides the outer slots and
                // shows the middle slot, preselected. Three results fill the slots in order, with
                // the first selected. Other counts leave the slots as they were.
                if(lists.Count > 0)
                {
                    if(lists.Count == 1)
                    {
                        _list[0].gameObject.SetActive(false);
                        _list[2].gameObject.SetActive(false);
                        _list[1].gameObject.SetActive(true);
                        
                        _list[1].setSelect(true);
                        _list[1].Info = lists[0];
                    }
                    else if(lists.Count == 3)
                    {
                        _list[0].setSelect(true);
                        _list[1].setSelect(false);
                        _list[2].setSelect(false);
                        _list[0].Info = lists[0];
                        _list[1].Info = lists[1];
                        _list[2].Info = lists[2];
                    }
                }

        foreach (csGachaTicketItem item in _list)
        {
            // Routes each slot's touch to evTouch, which enforces single selection.
            item.evTouch += new csGachaTicketItem.TouchItem(evTouch);
        }

        _labelTitle.text = title;
        // The balance is held as a string and shown as is.
        _labelCoin.text = GM.GameInfo.UserInfo.Coin;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    private void OnDestroy()
    {
    }

    protected override void Update()
    {
        base.Update();
    }

    void OnBuy()
    {

        csGachaTicketItem selectItem = null;

        // Takes the first selected slot; evTouch and Init leave exactly one selected once a layout
        // has been applied.
        foreach (csGachaTicketItem item in _list)
        {
            if(item.IsSelected)
            {
                selectItem = item;
                break;
            }
        }

        // Coin values are strings parsed here. For example, a price of 300 against a balance of
        // 250 shows the no-coin popup and sends nothing.
        int use_coin = int.Parse(selectItem.Info.Coin);
        int coin = int.Parse(GM.GameInfo.UserInfo.Coin);
        if (use_coin > coin)
        {
            csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("@NO COIN"));
        }
        else
        {
            _buyItemInfo = selectItem.Info;
            // NowPrice and SaleId go to the first request with type "U"; the reply is handled in
            // receiveData.
            sendRequestBuyItem(_buyItemInfo.NowPrice, _buyItemInfo.SaleId, "U");
        }
    }

    /// <summary>
    /// Clears every slot, then selects the touched one.
    /// </summary>
    void evTouch(csGachaTicketItem item)
    {
        foreach (csGachaTicketItem _item in _list)
        {
            _item.setSelect(false);
        }

        item.setSelect(true);
    }

    #region NETWORK METHODS
    /// <summary>
    /// Parameters are a flat array of alternating names and values. Both requests name receiveData
    /// as the reply handler, which tells them apart by Url_Type.
    /// </summary>
    void sendRequestBuyItem(string useCoin, string itemId, string type)
    {
        //@use_coin(사용코인), @item_id(구매아이템), @charge(충전여부)//U
        string[] param = { "use_coin", useCoin, "item_id", itemId, "type", type};

        GM.NetManager.SendPacket(param, csNetManager.Url_Type.PaymentRequestBuyItem, gameObject, receiveData);
    }

    void sendBuyItem(string paymentId, string itemId)
    {
        //@a_payment_id(결재id), @item_id(상품id)
        string[] param = { "a_payment_id", paymentId, "item_id", itemId};

        GM.NetManager.SendPacket(param, csNetManager.Url_Type.PaymentBuyItem, gameObject, receiveData);
    }


    bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // A null or empty reply returns false and changes nothing. A reply that fails
        // jsoResultCheck still returns true, leaving the popup open with no state changed.
        if (jsonStr == null || jsonStr.Equals(string.Empty))
            return false;

        JSONObject json = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(json))
        {
            switch (type)
            {
                // ============== Payment ==============
                case csNetManager.Url_Type.PaymentRequestBuyItem:
                    {
                        // 가차 티켓 구매	
                        // @use_coin(사용코인), @item_id(구매아이템), @charge(충전여부)//U	
                        // {"result":{"isSuccess":"true","resultCode":"S0001","message":"requestBuyItem Success"},"res_data":{"a_payment_id":"2000100000024"}}	
                        // @a_payment_id(결재id)
                        string a_payment_id = jsoUtil.jsoStringRead(json, "res_data", "a_payment_id");

                        // Pairs the server's payment id with the item id of the entry chosen in
                        // OnBuy.
                        sendBuyItem(a_payment_id, _buyItemInfo.ItemId);
                    }
                    break;
                case csNetManager.Url_Type.PaymentBuyItem:
                    {
                        csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("@BUY COIN COMPLETE"));

                        string my_coin = jsoUtil.jsoStringRead(json, "res_data", "my_coin");
                        // The server's balance replaces the local one; the price is never
                        // subtracted locally.
                        GM.GameInfo.UserInfo.Coin = my_coin;

                        OnBack();
                    }
                    break;
                // ============== Payment ==============
            }
        }

        return true;
    }
    #endregion
}
