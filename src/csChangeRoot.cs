/*
 * Lets the player pick a story route for the current character. Awake reads the starting route
 * from csChangeRootSwapData, defaulting to Happy, and Start uses it to toggle the two opening
 * objects. The Happy button either offers a coin purchase, which BuyRoot checks and sends as
 * ShopOpenEnding, or confirms and sends ScenarioSetEnding through SendRoot. The Normal button
 * always confirms and sends ScenarioSetEnding. ReceiveData handles both replies: it stores the new
 * route, work and coins, clears NeedRoute and moves to READY_STORY.
 */
using System;

using UnityEngine;

/// <summary>
/// ルート変更
/// </summary>
public class csChangeRoot : csSceneBase
{
    [SerializeField]
    private GameObject[] _objOpens;

    /// <summary>
    /// Holds 1 for Happy or 2 for Normal as defined by Root_Type. Any other value from swap data
    /// leaves both opening objects untouched and makes OnHappy log an error.
    /// </summary>
    private Int32 _root_value;

    private enum Root_Type
    {
        Happy = 1,
        Normal = 2,
    }

    protected override void Awake()
    {
        base.Awake();

        if (GM.CheckSwapData<csChangeRootSwapData>() != null)
        {
            csChangeRootSwapData swapData = GM.CheckSwapData<csChangeRootSwapData>();
            this._root_value = swapData.SelectRoot;
        }
        else
        {
            this._root_value = (Int32)Root_Type.Happy;
        }
    }

    protected override void Start()
    {
        base.Start();

        // _objOpens needs at least two entries. Happy hides entry 0 and shows entry 1, while
        // Normal shows both.
        if (this._root_value == (Int32)Root_Type.Happy)
        {
            this._objOpens[0].SetActive(false);
            this._objOpens[1].SetActive(true);
        }
        else if (this._root_value == (Int32)Root_Type.Normal)
        {
            this._objOpens[0].SetActive(true);
            this._objOpens[1].SetActive(true);
        }
    }

    private void OnHome()
    {
        GM.MoveSceneLoveData();
    }

    private void OnHappy()
    {
        if (this._root_value == (Int32)Root_Type.Happy)
        {
            String product = string.Empty;

            // Each of the three characters has its own sale id; any other CurrentChar leaves
            // product empty before the sale lookup.
            switch ((CharSelect)GM.GameInfo.CurrentStoryInfo.CurrentChar)
            {
                case CharSelect.CHAR1:
                    product = C.OPEN_HAPPY_ROOT_SALE_ID_CHAR_01();
                    break;

                case CharSelect.CHAR2:
                    product = C.OPEN_HAPPY_ROOT_SALE_ID_CHAR_02();
                    break;

                case CharSelect.CHAR3:
                    product = C.OPEN_HAPPY_ROOT_SALE_ID_CHAR_03();
                    break;
            }

            csSalesInfo sale = GM.StringManager.getSales(product);
            // The confirmation text fills @d with the sale's coin price and @s with the string
            // keyed SC00034, and BuyRoot is the yes action.
            csPopup.showPopupYESNO(product, String.Empty, csGameManager.GetString("SC00031").Replace("@d", sale.SaleCoin).Replace("@s", csGameManager.GetString("SC00034")), new csPopup.PopupActionYes(this.BuyRoot), null);
        }

        else if (this._root_value == (Int32)Root_Type.Normal)
        {
            // In this state choosing Happy needs no purchase: after the OK popup the Happy route
            // is sent directly.
            csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("SC00030").Replace("@s", csGameManager.GetString("SC00034")), delegate(string key){
                this.SendRoot(Root_Type.Happy);
            });
        }
        else
        {
            Debug.LogError("_root_value is wrong");
        }
    }

    /// <summary>
    /// ルート解放に必要なコイン
    /// </summary>
    private void BuyRoot(string key)
    {
        csSalesInfo saleInfo = GM.StringManager.getSales(key);

        // SaleCoin is a string, so it is parsed before comparing. With 100 coins and a price of
        // 120, nothing is sent and control goes to GM.BuyCoin instead.
        if (GM.GameInfo.UserInfo.getCoin() >= csAssistFunc.getIntParser(saleInfo.SaleCoin))
        {
            string[] sendData = { "sale_id", key, "route", GM.GameInfo.CurrentStoryInfo.CurrentRoute.ToString(), "work", GM.GameInfo.CurrentStoryInfo.CurrentWork.ToString(), "part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(), "char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString() };
            GM.NetManager.SendPacket(sendData, csNetManager.Url_Type.ShopOpenEnding, base.gameObject, ReceiveData);
        }
        else
        {
            this.BuyCoin();
        }
    }

    private void BuyCoin()
    {
        GM.BuyCoin();
    }

    private void OnNormal()
    {
        csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("SC00030").Replace("@s", csGameManager.GetString("SC00035")), delegate(string key){
            this.SendRoot(Root_Type.Normal);
            });
    }

    private void SendRoot(Root_Type type)
    {
        // The stage number is sent as the fixed value 14 and work as 0. Route is the Root_Type
        // number, so Normal sends 2.
        string[] sendData = { "part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(), "char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), "stage_no", "14", "route", ((int)type).ToString(), "work", "0" };
        GM.NetManager.SendPacket(sendData, csNetManager.Url_Type.ScenarioSetEnding, base.gameObject, ReceiveData);
    }

    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // Returns false only for an empty reply; a reply that fails jsoResultCheck still returns
        // true without changing anything.
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }

        JSONObject jsonMessage = new JSONObject(jsonStr);
        if (jsoUtil.jsoResultCheck(jsonMessage))
        {
            switch (type)
            {
                case csNetManager.Url_Type.ShopOpenEnding:

                    byte endType = jsoUtil.jsoByteRead(jsonMessage, "res_data", "end_type");
                    byte endValue = jsoUtil.jsoByteRead(jsonMessage, "res_data", "end_value");
                    String coin = jsoUtil.jsoStringRead(jsonMessage, "res_data", "my_coin");

                    GM.GameInfo.UserInfo.Coin = coin;

                    // end_type decides which story field receives end_value: 1 sets CurrentRoute
                    // and 2 sets CurrentWork. Other values change neither, though the coin balance
                    // has already been updated.
                    if (endType == (byte)1)
                    {
                        GM.GameInfo.CurrentStoryInfo.CurrentRoute = endValue;
                    }
                    else if (endType == (byte)2)
                    {
                        GM.GameInfo.CurrentStoryInfo.CurrentWork = endValue;
                    }

                    if (GM.GameInfo.CurrentStoryInfo.NeedRoute > 0)
                    {
                        GM.GameInfo.CurrentStoryInfo.NeedRoute = 0;
                    }

                    // Both replies finish the same way: READY_STORY with CHANGE_ROOT as the
                    // previous scene and Raffle as the previous init type.
                    GM.MoveScene(csGameManager.SceneState.READY_STORY, new csSceneSwapData(csGameManager.SceneState.CHANGE_ROOT, (byte)SceneInitializeType.None, (byte)SceneInitializeType.Raffle));
                    break;

                case csNetManager.Url_Type.ScenarioSetEnding:
                    byte getRoute = jsoUtil.jsoByteRead(jsonMessage, "res_data", "route");
                    byte getWork = jsoUtil.jsoByteRead(jsonMessage, "res_data", "work");

                    GM.GameInfo.CurrentStoryInfo.CurrentRoute = getRoute;
                    GM.GameInfo.CurrentStoryInfo.CurrentWork = getWork;

                    if (GM.GameInfo.CurrentStoryInfo.NeedRoute > 0)
                    {
                        GM.GameInfo.CurrentStoryInfo.NeedRoute = 0;
                    }

                    GM.MoveScene(csGameManager.SceneState.READY_STORY, new csSceneSwapData(csGameManager.SceneState.CHANGE_ROOT, (byte)SceneInitializeType.None, (byte)SceneInitializeType.Raffle));
                    break;
            }
        }
        return true;
    }
}
