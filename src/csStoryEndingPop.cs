/*
 * Full-screen ending screen for the current story. Start loads the illustration for the current
 * work and character, then asks the server which endings this story already has. If any of the
 * three is missing, the reply opens the buy-another-ending popup with one flag per missing ending.
 * Restart resets the scenario on the server and refreshes tickets, talk points and free passes
 * from the reply. It then reloads the scenario and goes home.
 */
using UnityEngine;

public class csStoryEndingPop : csFullSCComponentBase {

    private const string kPOPUP_SENDCOMP = "S";

    [SerializeField]
    private UITexture _textureEndingImage;


    public delegate void OnCallback();

    public static GameObject getObjectFromPrefab( GameObject parent ) {
		string strPath	        = C.getPrefabPath() + "Story/StoryEndingPop";
		Object obj		        = Resources.Load( strPath );
		GameObject item	        = Instantiate( obj , new Vector3( 0, 0, 0 ) , Quaternion.identity ) as GameObject;
		if( item == null ) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		item.transform.parent       = parent.transform;
		item.transform.localScale   = new Vector3( 1f , 1f , 1f );
		csAssistFunc.LocalTransformSetZ( item.transform , 0.0f );
		
		return item;
	}

	protected override void Awake () {
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();

        string strPath = string.Empty;

        // The image key combines the ending kind with the character number padded to two digits:
        // Wedding for character 2 looks up il_wed_ch02. The XML value is then prefixed with BG/.
        // An unknown work falls back to Common/empty.
        switch( (csChangeWork.Work_Type)GM.GameInfo.CurrentStoryInfo.CurrentWork )
        {
		case csChangeWork.Work_Type.Propose:
			strPath = "BG/" + GM.StringManager.GetKeyItemFromXML( "il_propo_ch" + GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString("00") );
			break;
        case csChangeWork.Work_Type.Wedding:
            strPath = "BG/" + GM.StringManager.GetKeyItemFromXML("il_wed_ch" + GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString("00"));
            break;

        case csChangeWork.Work_Type.Honey:
            strPath = "BG/" + GM.StringManager.GetKeyItemFromXML("il_honey_ch" + GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString("00"));
			break;
		default:
			strPath = "Common/empty";
			break;
        }



        // Resource mode loads the image directly. Otherwise an added loader component fetches the
        // asset bundle image into the texture.
        if ( C.IsLoadResource ) {
        	_textureEndingImage.mainTexture = ResourcesLoadFromLocal.Load( strPath );
		}
		else {
			string assetbundleName	= csAssistFunc.ConvertAssetBundleImageToFilename( strPath );
			string filefolder		= csAssistFunc.ConvertAssetBundleImageToPath( strPath );
			
			ResourcesLoadFromLocal loadCs	= gameObject.AddComponent< ResourcesLoadFromLocal >();
			loadCs.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( filefolder ) , assetbundleName , _textureEndingImage );
		}

        // The ownership query is sent on every start, and its reply decides whether the purchase
        // popup appears.
        sendGetBuyAbleEnding();
    }

	/// <summary>
	/// Init runs right after instantiation, before the popup's own Start, which is where the flags
	/// are read.
	/// </summary>
	private void BuyEndingPop( bool propose, bool wedding, bool honey) {
        csStoryBuyAnotherEndingPop pop = csStoryBuyAnotherEndingPop.getObjectFromPrefab(MAINPANEL).GetComponent<csStoryBuyAnotherEndingPop>();

        pop.Init( propose, wedding, honey );
    }

    private void OnHome() {
		GM.MoveSceneLoveData();
    }

    /// <summary>
    /// Closes this screen first, then switches to character selection without stacking, telling it
    /// the request came from the ending scene.
    /// </summary>
    private void OnChangeChar() {
        OnBack();

        GM.MoveSceneNoStack(csGameManager.SceneState.CHANGECHARA, new csSceneSwapData(csGameManager.SceneState.ENDING, (byte)0, (byte)0));
    }

    /// <summary>
    /// Nothing is sent unless the player confirms; the no button has no callback.
    /// </summary>
    private void OnRestart() {
        csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("SC00028"), 
            (string message) =>
            {
                resetScenario();
            },
            null
        );
    }

    #region send recv.
    private void resetScenario()
    {
        string[] paramData = {
            "part_no"	, GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString() ,
            "char_no"	, GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString()
		};

        GM.NetManager.SendPacket(paramData, csNetManager.Url_Type.ScenarioResetScenario, this.gameObject, ReceiveData);

    }

	private void GetMyScenario() {
		string[] paramData = {
			"char_no"   , GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(),
			"part_no"   , GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString()
		};

		GM.NetManager.SendPacket(paramData, csNetManager.Url_Type.ScenarioGetMyScenario, this.gameObject, ReceiveData);
	}

    /// <summary>
    /// stage_no is fixed at 16 for this query.
    /// </summary>
    private void sendGetBuyAbleEnding() {
        string[] paramData = {
			"part_no"   , GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString()
            , "char_no"   , GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString()
            , "stage_no"   , "16"
		};

        GM.NetManager.SendPacket(paramData, csNetManager.Url_Type.ShopGetBuyAbleEnding, this.gameObject, ReceiveData);
    }

    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }

        JSONObject jso = new JSONObject(jsonStr);
        Debug.Log("story Receive type : " + type);
        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
				case csNetManager.Url_Type.ScenarioGetMyScenario:
					csStory.setGetMyScenario( jso );
					GM.MoveSceneHome();
					break;
                case csNetManager.Url_Type.ScenarioResetScenario:
                    string love_ticket      = jsoUtil.jsoStringRead(jso,    "res_data" , "love_ticket");
                    string charge_time      = jsoUtil.jsoStringRead(jso,    "res_data" , "love_ticket_charge_time");
                    string talk_pt           = jsoUtil.jsoStringRead(jso,    "res_data" , "talk_pt");

                    GM.GameInfo.UserInfo.TalkPoint = talk_pt;

                    // An empty charge time is treated as 0, so double.Parse gets a number.
                    if (string.IsNullOrEmpty(charge_time)) {
                        charge_time = "0";
                    }
                    GM.GameInfo.UserInfo.LoveTicketChargeTime = double.Parse(charge_time);
                    GM.SetLoveTicketChargeTime();

                    GM.GameInfo.UserInfo.Heart = love_ticket;

                    // Free passes are rebuilt from scratch. The collection is cleared, then
                    // exactly three entries are added, from indexes 0 to 2 of happy_nomal.
                    GM.GameInfo.UserInfo.DicFreePass.Clear();
                    int size            = jsoUtil.jsoIntRead(   jso,    "res_data",     "happy_nomal_cnt");
                    for (int i = 0 ; i < 3 ; ++i) {
                        byte char_no            = jsoUtil.jsoByteRead(  jso,    "res_data",     "happy_nomal",  i,  "char_no");
                        string item_type        = jsoUtil.jsoStringRead( jso,   "res_data",     "happy_nomal", i,  "item_type");
                        GM.GameInfo.UserInfo.DicFreePass.Add(char_no, item_type);
                    }

                    // The scenario is requested again only after local state is updated. That
                    // reply stores the scenario and moves to the home scene.
                    GetMyScenario();
                    break;
                case csNetManager.Url_Type.ShopGetBuyAbleEnding:
                    int my_coin = jsoUtil.jsoIntRead(jso, "res_data", "my_coin");

                    GM.GameInfo.UserInfo.setCoin(my_coin);

                    int work_cnt = jsoUtil.jsoIntRead(jso, "res_data", "work_cnt");

                    int[] works = new int[work_cnt];

                    for (int i = 0; i < work_cnt; i++)
                    {
                        works[i] = jsoUtil.jsoIntRead(jso, "res_data", "works", i, "work");
                    }

                    // bbb[k] becomes true when work k + 1 appears in works, and values outside 1
                    // to 3 are skipped. For example, works = [2] gives {false, true, false}.
                    bool[] bbb = new bool[3];
                    for (int i = 1; i < 4; i++)
                    {
                        foreach (int work in works )
                        {
                            bool success = (i == work) ? true : false;

                            if ( success )
                            {
                                bbb[i-1] = success;
                            }
                        }
                        
                    }
						
					
					// The popup receives the negated flags, so works = [2] makes it offer propose
					// and honeymoon. When all three are owned, no popup opens.
					if ( !bbb[0] || !bbb[1] || !bbb[2] ) {
						BuyEndingPop( !bbb[0], !bbb[1], !bbb[2] );
					}

                    break;
                default:
                    break;
            }
        }
        return true;
    }
    #endregion send recv
}
