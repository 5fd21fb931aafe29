/*
 * Fills a store table with set-item rows and handles their purchase. Init adds one StoreListItem
 * prefab per csSetItemInfo and subscribes to that row's buy event. The buy handler opens a
 * csBuySetItem popup, and a confirmed buy either sends a ShopBuyItem packet or, when coins fall
 * short, goes to GM.BuyCoin. ReceiveData then stores the new coin total, raises EC_refresh, shows
 * a confirmation popup and draws the collection count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class csSetStoreTable : csStoreContentBase 
{
    [SerializeField] protected csTableItemManager _tableManager;

    /// <summary>
    /// base.Start runs first so that GM is set before any buy handler uses it.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        _tableManager.StartUpdate();
    }

    public void Init(List<csSetItemInfo> info)
    {
        SetItems( info );
    }

    void OnDestroy()
    {
        _tableManager.removeAllItem();
    }

    private void SetItems(List<csSetItemInfo> info)
    {
        foreach (csSetItemInfo itemInfo in info)
        {
            addTableItem(itemInfo);
        }
    }

    private void addTableItem(csSetItemInfo itemInfo)
    {
        GameObject button = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Store/StoreListItem", -1.0f);
        
        // When the prefab cannot be created, that item gets no row and no buy subscription.
        if (button != null)
        {
            csStoreListItem itemRoutine = null;
            itemRoutine = button.GetComponent<csStoreListItem>();
            itemRoutine.SetItemInfo = itemInfo;
            itemRoutine.evBuySetItem += new csStoreListItem.OnBuySetItem(evBuySetItem);
        }
    }

    private void evBuySetItem(csSetItemInfo info)
    {
        if (info == null)
        {
            MyDebug.Log("info == null");
        }

        csBuySetItem buySetItem = csBuySetItem.getObjectFromPrefab(this.gameObject).GetComponent<csBuySetItem>();
        buySetItem.Init(info);
        buySetItem.evClickBuy += delegate(csSetItemInfo Info) 
        {
            // A purchase goes out only when the sale price is at or below the user's coins; for
            // example, SaleCoin 50 with 40 coins opens the coin purchase instead.
            if (Info.SaleCoin <= GM.GameInfo.UserInfo.getCoin())
            {
                SendBuySetItem(info.ItemId, info.PackageId);
            }
            else
            {
                GM.BuyCoin();
            }
        };
    }

	public void SendBuySetItem (string item_id, string packageId)
	{
		
		string[] body = new string[] {
            "sale_id", string.Empty,
			"item_id", "300036",
			"cnt", "1",
            "package_id", packageId
		};

        GM.NetManager.SendPacket(body, csNetManager.Url_Type.ShopBuyItem, this.gameObject, ReceiveData);
	}

    bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // A null or empty reply returns false; any other reply returns true, even when the result
        // check fails and nothing is updated.
        if (jsonStr == null || jsonStr.Equals(string.Empty)) {
            return false;
        }
            
        JSONObject jso = new JSONObject(jsonStr);
        
        if( jsoUtil.jsoResultCheck(jso) )
        {
            switch (type)
            {
                case csNetManager.Url_Type.ShopBuyItem:
                    {
                        string sCoin = jsoUtil.jsoStringRead( jso, "res_data", "my_coin" );
                        GM.GameInfo.UserInfo.Coin = sCoin;

                        csGameManager.SendEvent("EC_refresh");

                        csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("F000008"), null);

                        // The collection count comes from the same reply and is drawn over the
                        // object tagged MainPanel.
                        int colletionCnt = jsoUtil.jsoIntRead(jso, "res_data", "collection_cnt");
                        GM.DrawGetColletionItem(colletionCnt, GameObject.FindGameObjectWithTag("MainPanel"));
                    }
                    break;
            }
        }
        return true;
    }
}
