/*
 * Popup that lets the player buy one of the happy endings offered for the current story. The
 * creator calls Init with three flags marking which endings to offer, before the first frame.
 * Start hands those flags to the list manager, which builds one selectable item per true flag.
 * OnBuy maps the selected item's type and the current character to a sale ID, checks the price
 * against the player's coins, and then either posts the unlock request or opens the coin purchase
 * flow. Both server replies go through ReceiveData: the unlock reply updates coins and story state
 * and requests the scenario again, and that reply moves to the love data scene.
 */
using UnityEngine;

public class csStoryBuyAnotherEndingPop : csPopupComponentBase {

    [SerializeField]
    private csStoryEndingItemListManager list_manager;

    [SerializeField]
    private UILabel _labelCoin;
    [SerializeField]
    private UILabel _labelText;

    /// <summary>
    /// One slot per ending kind, indexed by Work_Type minus one. Init fills it and Start passes it
    /// to the list manager, so Init must run before Start or the list receives all false.
    /// </summary>
    private bool[] _flags = new bool[3];

    private byte _work_value;

	/// <summary>
	/// Loads the popup prefab from Resources and parents it under parent. It scales X and Y to 0.1
	/// and sets local Z to -300. The caller gets the GameObject and fetches the component itself.
	/// </summary>
	public static GameObject getObjectFromPrefab( GameObject parent ) {
		string strPath	= C.getPrefabPath() + "Story/StoryBuyAnotherEndingPop";
		Object obj		= Resources.Load( strPath );
		GameObject item	= Instantiate( obj , new Vector3( 0, 0, 0 ) , Quaternion.identity ) as GameObject;
		if( item == null ) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3( 0.100f , 0.100f , 1f );
		csAssistFunc.LocalTransformSetZ( item.transform , -300.0f );

		return item;
	}

	protected override void Awake () {
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();

        // Shows the stored coin balance, and fills the SC00026 text by putting the current
        // character name in place of @s.
        _labelCoin.text = GM.GameInfo.UserInfo.Coin;
        _labelText.text = csGameManager.GetString("SC00026").Replace("@s", csGameManager.GetCurrentCharName());

        // The list manager copies these flags and counts the true ones to decide how many items to
        // show and how to lay them out.
        list_manager.Init(GM, _flags);
	}

    /// <summary>
    /// 해피엔딩.
    /// </summary>
    public void Init(bool propose, bool wedding, bool honey) {
        // Each flag lands in the slot for its ending kind, Work_Type minus one. The list manager
        // reverses this mapping with j + 1 when it assigns item types.
        _flags[(int)csChangeWork.Work_Type.Propose - 1] = propose;
        _flags[(int)csChangeWork.Work_Type.Wedding - 1] = wedding;
        _flags[(int)csChangeWork.Work_Type.Honey - 1]   = honey;
    }

	private void OnBuy() {
        csStoryEndingListItem[] list = list_manager.GetEndingItems();


        string sale_id = string.Empty;

		// The selected item's type is its Work_Type stored as a byte, so it compares directly with
		// the enum values cast to int below.
		int work_type = list[list_manager.SelectedPosition].GetItemType();
    	
		// The sale ID depends on both the ending kind and the current character. Only characters 1
		// to 3 have IDs, so any other character leaves sale_id empty for the lookup. For example,
		// a Wedding item with character 2 picks the wedding sale ID for character 02.
		switch( work_type ){
			case (int)csChangeWork.Work_Type.Honey:
                switch (GM.GameInfo.CurrentStoryInfo.CurrentChar)
                {
                    case 1:
                        sale_id = C.OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_01();
                        break;
                    case 2:
                        sale_id = C.OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_02();
                        break;
                    case 3:
                        sale_id = C.OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_03();
                        break;
                    default:

                        break;
                }
				break;
			case (int)csChangeWork.Work_Type.Wedding:
                switch (GM.GameInfo.CurrentStoryInfo.CurrentChar)
                {
                    case 1:
                        sale_id = C.OPEN_WEDDING_ENDING_SALE_ID_CHAR_01();
                        break;
                    case 2:
                        sale_id = C.OPEN_WEDDING_ENDING_SALE_ID_CHAR_02();
                        break;
                    case 3:
                        sale_id = C.OPEN_WEDDING_ENDING_SALE_ID_CHAR_03();
                        break;
                    default:

                        break;
                }
				break;
			case (int)csChangeWork.Work_Type.Propose:
                switch (GM.GameInfo.CurrentStoryInfo.CurrentChar)
                {
                    case 1:
                        sale_id = C.OPEN_PROPOSE_ENDING_SALE_ID_CHAR_01();
                        break;
                    case 2:
                        sale_id = C.OPEN_PROPOSE_ENDING_SALE_ID_CHAR_02();
                        break;
                    case 3:
                        sale_id = C.OPEN_PROPOSE_ENDING_SALE_ID_CHAR_03();
                        break;
                    default:

                        break;
                }
				break;
			default:
				break;
		}
				

		// If there is no sale entry, or the entry has no item ID, the purchase stops here with
		// only a log, and the popup stays open.
		csSalesInfo info = GM.StringManager.getSales( sale_id );
		if( info == null || string.IsNullOrEmpty( info.ItemId ) ) {
			MyDebug.Log( "Item is null sale id = " + sale_id );
			
			return;
		}

		// A price equal to the balance is enough. With a price of 30 and 30 coins the unlock
		// request is sent; with 29 coins the coin purchase flow opens instead.
		if( info.getCoin() <= GM.GameInfo.UserInfo.getCoin() ) {
            // The route argument is always the string 0. Work is the numeric ending kind, and part
            // and character come from the current story state.
            sendOpenEnding(sale_id, "0", work_type.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString());
		}
		else {
			GM.BuyCoin();
		}
	}

    /// <summary>
    /// 결혼 엔딩, 신혼 엔딩 등등의 엔딩을 해금 합니다.. par 값은 현재 라우트랑 워크를 준다, result에서 온값을 보고 어떤 워크를 열었는지를 판단한다.
    /// </summary>
    private void sendOpenEnding(string saleId, string route, string work, string partNo, string charNo) {
        // Parameters are a flat array of alternating keys and values.
        string[] param = {
            "sale_id"   , saleId
		  , "route"     ,  route
          , "work"      , work
          , "part_no"   , partNo
          , "char_no"   , charNo
		};
        GM.NetManager.SendPacket(param, csNetManager.Url_Type.ShopOpenEnding, this.gameObject, ReceiveData);
    }

    private void OnClose() {
        OnBack();
    }

	private void sendGetMyScenario() {
		string[] param = { 
			"char_no" , GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString() ,
			"part_no" , GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString() ,
		};
		
		GM.NetManager.SendPacket( param , csNetManager.Url_Type.ScenarioGetMyScenario , this.gameObject , ReceiveData );
	}

	/// <summary>
	/// Returns false only for a null or empty reply. A reply that fails the result check still
	/// returns true and changes nothing.
	/// </summary>
	private bool ReceiveData( csNetManager.Url_Type type , string jsonStr ) {
		if ( jsonStr == null || jsonStr.Equals( string.Empty ) ) {
			return false;
		}
		
		JSONObject jso = new JSONObject( jsonStr );
		
		if ( jsoUtil.jsoResultCheck( jso ) ) {
			switch ( type ) {
                case csNetManager.Url_Type.ShopOpenEnding:
                    // end_type tells which story field end_value belongs to: 1 updates the current
                    // route and 2 the current work. Any other type only updates coins.
                    byte work_type = jsoUtil.jsoByteRead(jso, "res_data", "end_type");
                    byte work_value = jsoUtil.jsoByteRead(jso, "res_data", "end_value");
                    
                    string coin = jsoUtil.jsoStringRead(jso, "res_data", "my_coin");
                    GM.GameInfo.UserInfo.Coin = coin;

                    if (work_type == 1)
                    {
                        GM.GameInfo.CurrentStoryInfo.CurrentRoute = work_value;
                    }
                    else if (work_type == 2)
                    {
                        GM.GameInfo.CurrentStoryInfo.CurrentWork = work_value;
                    }

                    // The notice names the unlocked ending by reading end_value as a Work_Type.
                    // Confirming and dismissing both request the scenario again, so story state is
                    // refreshed either way.
                    csPopup.showPopupOK(string.Empty, string.Empty,
                        csGameManager.GetString("SC00063").Replace("@s", csChangeWork.getStringFromType((csChangeWork.Work_Type)work_value)),
                        (string message) =>
                        {
                            sendGetMyScenario();
                        },
                        (string message) =>
                        {
                            sendGetMyScenario();
                        }
                    );
                    break;
				// Stores the fresh scenario data, then moves to the love data scene.
				case csNetManager.Url_Type.ScenarioGetMyScenario:
				
					csStory.setGetMyScenario( jso );
					GM.MoveSceneLoveData();
				
					break;
			}
		}
		
		return true;
	}
}
