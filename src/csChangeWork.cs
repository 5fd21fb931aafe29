/*
 * Runs the screen where the player picks which ending branch to follow, and lets them buy a branch
 * that is still locked. Awake reads the number of unlocked branches from scene swap data. Start
 * turns on that many of the three _objOpens markers. OnWedding and OnHoney read those markers'
 * active state to choose between confirming the branch and offering a purchase. Both paths send a
 * server request, and the shared ReceiveData callback updates the current story route or work and
 * moves to the story-ready scene.
 */
using UnityEngine;
using System;
using System.Text;

[RequireComponent(typeof(csSceneBase))]
public class csChangeWork : csSceneBase {
    
    /// <summary>
    /// The numeric value of each member is what SendWork sends as the "work" parameter. The markers
    /// in _objOpens line up as Propose 0, Wedding 1 and Honey 2, in the order Start activates them.
    /// </summary>
    public enum Work_Type
    {
        None = 0,
        Honey = 3,
        Wedding = 2,
        Propose = 1,
    }

    /// <summary>
    /// Each marker's active state doubles as the unlock flag for one branch. OnWedding reads index
    /// 1 and OnHoney reads index 2, so the array needs at least three elements.
    /// </summary>
    [SerializeField]
    private GameObject[] _objOpens;
    /// <summary>
    /// Number of unlocked branches, taken from swap data and clamped to at most 3 in Start.
    /// </summary>
    private int _work_value;


    protected override void Awake()
    {
        base.Awake();
        // The previous scene leaves swap data that carries the selection. Without it, the scene
        // opens with only the first branch unlocked.
        if( GM.CheckSwapData<csChangeWorkSwapData>() != null )
        {
            csChangeWorkSwapData data = GM.CheckSwapData<csChangeWorkSwapData>();
            _work_value = data.SelectWork;
        }
        else
        {
            _work_value = 1;
        }
    }

    // Use this for initialization
    protected override void Start () {
        base.Start ();
       
        // Values above 3 are clamped, so at most all three markers light up. A value of 0 or below
        // matches none of the branches below and leaves the markers as the scene set them.
        // Example: a value of 2 turns on indexes 0 and 1 and turns off index 2.
        if( _work_value > 3 )
        {
            _work_value = 3;
        }

        if (_work_value == 3)
        {
            _objOpens[0].SetActive(true);
            _objOpens[1].SetActive(true);
            _objOpens[2].SetActive(true);            
        }
        else if (_work_value == 2)
        {
            _objOpens[0].SetActive(true);
            _objOpens[1].SetActive(true);
            _objOpens[2].SetActive(false);
        }
        else if (_work_value == 1)
        {
            _objOpens[0].SetActive(true);
            _objOpens[1].SetActive(false);
            _objOpens[2].SetActive(false);
        }
	}

    void OnHome()
    {
        GM.MoveSceneLoveData();
    }

    /// <summary>
    /// An unlocked Wedding only asks for confirmation and then sends the choice. A locked one looks
    /// up the character's wedding sale, puts its coin price into the message and opens a yes/no
    /// popup with the sale id as its first argument and BuyWork as the confirm callback.
    /// </summary>
    void OnWedding()
    {
        if(_objOpens[1].activeSelf )
        {
            csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("SC00033").Replace("@s", getStringFromType(Work_Type.Wedding)),
            delegate (string key)
            {
                SendWork(Work_Type.Wedding);
            }
            );
        }
        else
        {
            string key = GetSaleIdWork2();
            csSalesInfo info = GM.StringManager.getSales(key);

            csPopup.showPopupYESNO(key, string.Empty, csGameManager.GetString("SC00032").Replace("@d", info.SaleCoin).Replace("@s", getStringFromType(Work_Type.Wedding)), BuyWork, null);
        }
    }

    /// <summary>
    /// Same flow as OnWedding, but gated on marker 2 and using the honeymoon sale ids.
    /// </summary>
    void OnHoney()
    {

        if (_objOpens[2].activeSelf)
        {
            csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("SC00033").Replace("@s", getStringFromType(Work_Type.Honey)),
            delegate (string key)
            {
                SendWork(Work_Type.Honey);
            }
            );
        }
        else
        {
            string key = GetSaleIdWork3();
            csSalesInfo info = GM.StringManager.getSales(key);
            csPopup.showPopupYESNO(key, string.Empty, csGameManager.GetString("SC00032").Replace("@d", info.SaleCoin).Replace("@s", getStringFromType(Work_Type.Honey)), BuyWork, null);
        }

    }

    /// <summary>
    /// Propose has no purchase path: the handler checks no marker and goes straight to
    /// confirmation.
    /// </summary>
    void OnPropose()
    {
        
        csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("SC00033").Replace("@s", getStringFromType(Work_Type.Propose)),
            delegate (string key)
            {
                SendWork(Work_Type.Propose);
            }
        );
    }

    /// <summary>
    /// Compares the user's coin balance with the sale price parsed to an int. With enough coins it
    /// asks the server to open the ending, sending the sale id plus the current route, work, part
    /// and character; otherwise it starts the coin purchase flow. The new balance comes back in the
    /// ShopOpenEnding reply handled by ReceiveData.
    /// </summary>
    void BuyWork(string key)
    {
        csSalesInfo info = GM.StringManager.getSales(key);
        if (GM.GameInfo.UserInfo.getCoin() >= csAssistFunc.getIntParser(info.SaleCoin))
        {
            string[] param = new string[] { "sale_id", key, "route", GM.GameInfo.CurrentStoryInfo.CurrentRoute.ToString()
                                    , "work", GM.GameInfo.CurrentStoryInfo.CurrentWork.ToString()
                                    , "part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString()
                                    , "char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString() };
            GM.NetManager.SendPacket(param, csNetManager.Url_Type.ShopOpenEnding, this.gameObject, ReceiveData);
        }
        else
        {
            BuyCoin();
        }
    }

    void BuyCoin()
    {        
        GM.BuyCoin();
    }

    /// <summary>
    /// Maps the current character number to its wedding sale id. Only characters 1, 2 and 3 have
    /// one; any other number returns an empty string.
    /// </summary>
    private string GetSaleIdWork2()
    {
        string saleId = string.Empty;
        switch (GM.GameInfo.CurrentStoryInfo.CurrentChar)
        {
            case 1:
                saleId = C.OPEN_WEDDING_ENDING_SALE_ID_CHAR_01();
                break;
            case 2:
                saleId = C.OPEN_WEDDING_ENDING_SALE_ID_CHAR_02();
                break;
            case 3:
                saleId = C.OPEN_WEDDING_ENDING_SALE_ID_CHAR_03();
                break;
        }
        return saleId;
    }

    /// <summary>
    /// Honeymoon counterpart of GetSaleIdWork2, with the same character mapping.
    /// </summary>
    private string GetSaleIdWork3()
    {
        string saleId = string.Empty;
        switch (GM.GameInfo.CurrentStoryInfo.CurrentChar)
        {
            case 1:
                saleId = C.OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_01();
                break;
            case 2:
                saleId = C.OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_02();
                break;
            case 3:
                saleId = C.OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_03();
                break;
        }
        return saleId;
    }

    /// <summary>
    /// Same character mapping as the other sale-id lookups, using the secret ending ids.
    /// </summary>
    private string GetSaleIdWork4()
    {
        string saleId = string.Empty;
        switch (GM.GameInfo.CurrentStoryInfo.CurrentChar)
        {
            case 1:
                saleId = C.OPEN_SECRET_ENDING_SALE_ID_CHAR_01();
                break;
            case 2:
                saleId = C.OPEN_SECRET_ENDING_SALE_ID_CHAR_02();
                break;
            case 3:
                saleId = C.OPEN_SECRET_ENDING_SALE_ID_CHAR_03();
                break;
        }
        return saleId;
    }

    public static string getStringFromType(Work_Type type)
    {
        string str = string.Empty;
        switch( type )
        {
            case Work_Type.Honey:
                str = csGameManager.GetString("SC00038");
                break;
            case Work_Type.Propose:
                str = csGameManager.GetString("SC00036");
                break;
            case Work_Type.Wedding:
                str = csGameManager.GetString("SC00037");
                break;
        }
        return str;
    }

    /// <summary>
    /// Tells the server which branch was chosen. The enum's numeric value goes as "work", the route
    /// is fixed at "0", and stage number 16 is sent as a literal. The reply comes back through
    /// ReceiveData as ScenarioSetEnding.
    /// </summary>
    void SendWork(Work_Type type)
    {
        string[] param = new string[] {"part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString()
                                , "char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString()
                                , "stage_no", ((byte)16).ToString()
                                , "route", "0"
                                , "work", ((int)type).ToString()};
        GM.NetManager.SendPacket(param, csNetManager.Url_Type.ScenarioSetEnding, this.gameObject, ReceiveData);
    }
    /// <summary>
    /// Shared callback for both requests. It returns false only for a null or empty body. A parsed
    /// reply that fails the result check still returns true and changes nothing, so the scene stays
    /// put.
    /// </summary>
    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {

        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }

        JSONObject json = new JSONObject(jsonStr);
        if (jsoUtil.jsoResultCheck(json))
        {
            switch (type)
            {
                case csNetManager.Url_Type.ScenarioSetEnding:
                    {
                        // The server's route and work replace the local story state before the
                        // scene change, so the next scene starts from them.
                        byte route = jsoUtil.jsoByteRead(json, "res_data", "route");
                        byte work = jsoUtil.jsoByteRead(json, "res_data", "work");

                        GM.GameInfo.CurrentStoryInfo.CurrentRoute = route;
                        GM.GameInfo.CurrentStoryInfo.CurrentWork = work;

                        // Any pending NeedWork value is reset to 0 once the chosen branch is
                        // stored.
                        if( GM.GameInfo.CurrentStoryInfo.NeedWork > 0 ) {
                            GM.GameInfo.CurrentStoryInfo.NeedWork = 0;
                        }

                        GM.MoveScene( csGameManager.SceneState.READY_STORY, new csSceneSwapData(csGameManager.SceneState.CHANGE_WORK, (byte)0, (byte)1));

                    }
                    break;

                case csNetManager.Url_Type.ShopOpenEnding:
                    {
                        // end_type decides which story field the purchased value goes to: 1 writes
                        // end_value to CurrentRoute, 2 writes it to CurrentWork. Any other type
                        // changes neither field but still stores the coins and moves on. Example:
                        // end_type 2 with end_value 3 sets CurrentWork to 3.
                        byte endingType = jsoUtil.jsoByteRead(json, "res_data", "end_type");
                        byte endingValue = jsoUtil.jsoByteRead(json, "res_data", "end_value");
                        string coin = jsoUtil.jsoStringRead(json, "res_data", "my_coin");

                        // The coin balance arrives as a string and is stored unchanged.
                        GM.GameInfo.UserInfo.Coin = coin;

                        if( endingType == 1 )
                        {
                            GM.GameInfo.CurrentStoryInfo.CurrentRoute = endingValue;
                        }
                        else if( endingType == 2 )
                        {
                            GM.GameInfo.CurrentStoryInfo.CurrentWork = endingValue;
                        }

                        if (GM.GameInfo.CurrentStoryInfo.NeedWork > 0)
                        {
                            GM.GameInfo.CurrentStoryInfo.NeedWork = 0;
                        }

                        GM.MoveScene( csGameManager.SceneState.READY_STORY, new csSceneSwapData(csGameManager.SceneState.CHANGE_WORK, (byte)0, (byte)1) );

                    }
                    break;

            }

        }

        return true;
    }

    
}
