/*
 * Runs the gacha top screen. It shows ticket counts and the gacha point, switches between the Free
 * and Premium panels, asks for confirmation through popups, sends draw requests and, on the
 * server's reply, moves to the ANIMATION scene with the drawn items. When the screen is opened
 * with _gachaAniData already set, Start shows those results (or tutorial TU0000018) instead of
 * waiting for input. While _isTutorial is true, the story, free and switch buttons do nothing, so
 * the chained tutorial popups drive the flow. Labels reload on resetLabels, which is also bound to
 * the "EITB_refresh" event from Start until OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class csGachaTop : csFullSCComponentBase
{
	/// <summary>
	/// Popup keys: showPopupYESNO is given one of these, and callbacks such as evFreeGacha and
	/// MoveMyItem compare the key they receive against them to decide what to do.
	/// </summary>
	private const string kPOP_1ST = "1";
	private const string kPOP_2ND = "2";
	private const string kPOP_FREEGACHA = "F";
	private const string kPOP_USE_GACHAPOINT = "U";
	private const string kPOP_NO_GACHAPOINT = "N";
	private const string kPOP_MOVE_MYITEM = "MI";

	[SerializeField]
	private UILabel	_labelGachaPoint;
	[SerializeField]
	private UILabel	_labelPreGachaNum;
	[SerializeField]
	private UILabel	_labelPreGacha5Num;
	[SerializeField]
	private UILabel	_labelCollectionNum;
	[SerializeField]
	private UILabel	_labelCollection5Num;
	[SerializeField]
	private UILabel	_labelStoryNum;
	[SerializeField]
	private UITexture	_texturePremiumBG;

	[SerializeField]
	private GameObject	_objSwitchingBtn;

    [SerializeField]
    private GameObject objPremium;
    [SerializeField]
    private GameObject objFree;
    [SerializeField]
    private UISprite spriteBtnFree;
    [SerializeField]
    private UISprite spriteBtnPremium;

	/// <summary>
	/// Selects which premium counts and background are shown: false uses the PremiumGacha values
	/// and "gacha_char_0" textures, true uses the Premium2ndGacha values and "gacha_2nd_char_0"
	/// textures.
	/// </summary>
	private bool		_is2ndStory = false;

	/// <summary>
	/// Must be assigned through Gacha before Start runs the returning, non-tutorial branch, which
	/// reads _gacha.MyInitType; OnPrevView falls back to going home when it is null.
	/// </summary>
	private csGacha				_gacha;
	public csGacha Gacha
	{
		set	{ _gacha = value; }
	}

	private csGachaAnimationSwapData _gachaAniData;	//돌아갔을때 다시 컨텐츠 보여줄때
	public csGachaAnimationSwapData GachaAniData
	{
		set { _gachaAniData = value; }
		get { return _gachaAniData; }
	}

	/// <summary>
	/// Set once in Awake and never cleared here, so the buttons it blocks stay blocked for the life
	/// of this screen.
	/// </summary>
	private bool _isTutorial = false;

	/// <summary>
	/// Instantiates the GachaTop prefab under parent with unit local scale and a local z of -10,
	/// and returns the new object. The caller then sets Gacha and GachaAniData on its component.
	/// </summary>
	static public GameObject getObjectFromPrefab(GameObject parent)	//static
	{
		string path = C.getPrefabPath() + "Gacha/GachaTop";

		GameObject prefab = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		if (prefab == null)
		{	//assert!!
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		prefab.transform.parent = parent.transform;
		prefab.transform.localScale = new Vector3(1, 1, 1);
		
		csAssistFunc.LocalTransformSetZ(prefab.transform, -10f);
		return prefab;
	}

	/// <summary>
	/// Picks the tutorial step that applies: a returning visit (_gachaAniData set) checks the
	/// mailbox step, a fresh visit checks the gacha-ticket step. Either one sets _isTutorial unless
	/// tutorials are off.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		if(_gachaAniData != null) //이 ui로 돌아왔을 때
		{
			if(!C.IsTutorialOffMode && !GM.GameInfo.UserInfo.Tutorial.IsMailBox)	
				_isTutorial = true;
		}
		else
		{
			if(!C.IsTutorialOffMode && !GM.GameInfo.UserInfo.Tutorial.IsUseGachaTicket)	
				_isTutorial = true;
		}

	
	}

	protected override void Start()
	{
		base.Start();


		// Labels and the Premium panel are set first, so the Free switch below can override the
		// panel.
		resetLabels();
		OnChangePanel("Premium");

		if( _gachaAniData != null) //이 ui로 돌아왔을 때
		{
			if( !C.IsTutorialOffMode && !GM.GameInfo.UserInfo.Tutorial.IsMailBox)	//튜토리얼
			{
				csTutorialBox tutorial = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000018");
				TU0000018 tu18 = tutorial.gameObject.GetComponent<TU0000018>();

				// TU0000018 is initialised with the first drawn item's id. An empty list only
				// logs, which leaves the tutorial box uninitialised.
				if(_gachaAniData.ItemList.Count > 0)
				{
					tu18.Init(_gachaAniData.ItemList[0].ItemId.ToString());
				}
				else
				{
					MyDebug.Log("COUNT IS ZERO ");
				}
			
			}
			else //튜토리얼이 아닐 때
			{
				// A draw started from the Free side brings the user back to the Free panel.
				if(_gacha.MyInitType == csGacha.InitType.Free)
				{
					OnChangePanel("Free");
				}

				GameObject obj = csGachaGetItem.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
				csGachaGetItem contents = obj.GetComponent<csGachaGetItem>();
				contents.ItemList              = _gachaAniData.ItemList;
				// Moving to the closet passes a swap with GACHA as the origin scene; the story
				// button loads the event story with MYROOM as the origin and no scene stack entry.
				contents.evMoveToCloset		+= ()=>{
					csSceneSwapData swap	= new csSceneSwapData(csGameManager.SceneState.GACHA, 0, 0);
					GM.MoveScene(csGameManager.SceneState.MYCLOTHES, swap);
				};
				contents.evStory			+= (id)=>{
					csLoadStorySwapData swap	= new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.EVENT_STORY);
					swap.ScenePrevInitType	= 1;
					swap.EventStoryId			= id;
					GM.MoveSceneNoStack(csGameManager.SceneState.STORY_LOAD, swap);
				};
			}
		}
		else
		{
			// Fresh-visit tutorial: TU0000016 leads to TU0000017, whose next step sends the
			// tutorial draw. The server reply then marks the step finished in receiveData.
			if( !C.IsTutorialOffMode && !GM.GameInfo.UserInfo.Tutorial.IsUseGachaTicket)	// 튜토리얼
			{
				csTutorialBox tutorial16 = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000016");	
				tutorial16.evNextProc += (currentTuto16)=>
				{
					csTutorialBox tutorial17 = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000017");	
					tutorial17.evNextProc += (currentTuto17)=>
					{
						sendTutorialGacha();
					};
				};
			}
		}

		GM.registEvent("EITB_refresh", this.gameObject, "resetLabels");
	}

	void OnDestroy()
	{
		GM.removeEvent("EITB_refresh", this.gameObject, "resetLabels");
	}

	void OnGUI()
	{
	}

	/// <summary>
	/// The texture name ends with the current character number, e.g. CurrentChar 2 gives
	/// "gacha_char_02" or "gacha_2nd_char_02". The background is only replaced when C.IsKorVer is
	/// false. With IsLoadResource it loads at once; otherwise each call adds another
	/// ResourcesLoadFromLocal component, which loads from the documents asset bundle into
	/// _texturePremiumBG.
	/// </summary>
	private void setPremiumGachaContents()
	{
		if (_is2ndStory == false)
		{
			_labelPreGachaNum.text  = GM.GameInfo.GachaInfo.PremiumGacha.ToString();
			_labelPreGacha5Num.text = GM.GameInfo.GachaInfo.PremiumGacha5.ToString();

			if (C.IsKorVer == false)
			{
				if(C.IsLoadResource == true)
				{
                    Texture tex = ResourcesLoadFromLocal.Load("Gacha/gacha_char_0" + GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString());
					_texturePremiumBG.mainTexture = tex;
				}
				else
				{
					ResourcesLoadFromLocal sc = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
					sc.LoadFromAssetbundleSingleImage(
						ResourcesLoadFromLocal.pathForDocumentsFile("Gacha/"), "gacha_char_0" + GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), _texturePremiumBG);	
				}
			}
		}
		else
		{
			_labelPreGachaNum.text  = GM.GameInfo.GachaInfo.Premium2ndGacha.ToString();
			_labelPreGacha5Num.text = GM.GameInfo.GachaInfo.Premium2ndGacha5.ToString();

			if (C.IsKorVer == false)
			{
				if(C.IsLoadResource == true)
				{
					Texture tex = ResourcesLoadFromLocal.Load("Gacha/gacha_2nd_char_0" + GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString());
					_texturePremiumBG.mainTexture = tex;
				}
				else
				{
					ResourcesLoadFromLocal sc = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
					sc.LoadFromAssetbundleSingleImage(
						ResourcesLoadFromLocal.pathForDocumentsFile("Gacha/"), "gacha_2nd_char_0" + GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), _texturePremiumBG);	
				}
			}
		}
	}

	/// <summary>
	/// Always returns to first-story mode, so any OnSwitchPremium toggle is undone and the switch
	/// button is hidden. The null checks let those labels be left unassigned in the prefab; the
	/// premium labels and texture have no such check.
	/// </summary>
	public void resetLabels()
	{
		_is2ndStory = false;
		setPremiumGachaContents();

		if (_labelGachaPoint != null)
			_labelGachaPoint.text 		= GM.GameInfo.UserInfo.GachaPoint;
		if (_labelCollectionNum != null)
			_labelCollectionNum.text 	= GM.GameInfo.GachaInfo.CollectionGacha.ToString();
		if (_labelCollection5Num != null)
			_labelCollection5Num.text 	= GM.GameInfo.GachaInfo.CollectionGacha12.ToString();
		if (_labelStoryNum != null)
			_labelStoryNum.text 		= GM.GameInfo.GachaInfo.StoryGacha.ToString();
		if (_objSwitchingBtn != null)
			_objSwitchingBtn.SetActive(_is2ndStory);
	}
	
	/// <summary>
	/// Without a csGacha owner there is no previous view to return to, so it goes home.
	/// </summary>
	private void OnPrevView()
	{
		if(_gacha == null)
		{
			GM.MoveSceneHome();	
		}
		else
		{
			_gacha.OnPrevView();
		}
	}

	private void OnHelp()
	{
		csHelp.showHelp(csHelp.MenuType.GACHA);
	}
	
	/// <summary>
	/// Closes this screen before opening the story gacha list on the main panel.
	/// </summary>
	private void OnStoryGacha()
	{
		if (_isTutorial == true)
			return;

		OnBack();
		csGachaStoryList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
	}
	
	/// <summary>
	/// When no free draw is left, a draw costs 300 gacha points. For example, GachaPoint "250"
	/// parses to 250, which is below 300, so only message G000007 is shown. The free and point-paid
	/// confirmations both call evFreeGacha and request the same "gachaFree" item. int.Parse needs
	/// GachaPoint to be numeric; receiveData stores "0" when the server sends none.
	/// </summary>
	private void OnFreeGacha()
	{
		if (_isTutorial == true)
			return;

        if (GM.GameInfo.GachaInfo.FreeGacha == true)
		{
            csPopup.showPopupYESNO(kPOP_FREEGACHA, "", csGameManager.GetString("G000005"), evFreeGacha);
        }
        else
        {
            //가챠 1회 300

            if (int.Parse(GM.GameInfo.UserInfo.GachaPoint) < 300)
            {
                csPopup.showPopup(ePOPUP_TYPE.OK, "", csGameManager.GetString("G000007"));
            }
            else
            {
                csPopup.showPopupYESNO(kPOP_USE_GACHAPOINT, "", csGameManager.GetString("G000006"), evFreeGacha);
            }
        }
	}

	private void OnSwitchPremium()
	{
		if (_isTutorial == true)
			return;

		// Toggles between the first and second premium sets without a server call; only the labels
		// and background change.
		_is2ndStory = !_is2ndStory;
		setPremiumGachaContents();
	}

    /// <summary>
    /// Swaps the tab sprites and shows exactly one of objPremium and objFree. Any other param
    /// leaves the panel unchanged.
    /// </summary>
    private void OnChangePanel(string param)
    {
        switch (param)
        {
            case "Free":
                spriteBtnFree.spriteName = "gacha_btn_free_on";
                spriteBtnPremium.spriteName = "gacha_btn_premium_off";
                objPremium.SetActive(false);
                objFree.SetActive(true);
                break;
            case "Premium":
                spriteBtnFree.spriteName = "gacha_btn_free_off";
                spriteBtnPremium.spriteName = "gacha_btn_premium_on";
                objPremium.SetActive(true);
                objFree.SetActive(false);
                break;
            
        }
    }

    private void OnHelp(string param)
    {
        switch (param)
        {
        case "Free":
            break;
        case "Premium":
            break;
        }
    }

    /// <summary>
    /// Both confirmed keys send the same request. Whether the draw is free is decided in
    /// sendGetGachaItem from the current FreeGacha flag.
    /// </summary>
    void evFreeGacha( string key )
    {
        switch (key)
        {
        case kPOP_FREEGACHA:
            MyDebug.Log("GO  kPOP_FREEGACHA");
            sendGetGachaItem( csGameManager.GetKeyItem( "gachaFree"));
            break;
        case kPOP_USE_GACHAPOINT:
            MyDebug.Log("GO USE GACHA POINT");
            sendGetGachaItem(csGameManager.GetKeyItem("gachaFree"));
            break;
        }
    }

	/// <summary>
	/// With no single tickets left, the user is offered a purchase instead. Otherwise the popup key
	/// is the "premium" item id, so sendGetGachaItem gets it as gachaItemId when confirmed.
	/// </summary>
	private void OnPremiumGacha(string key)
	{
		if (GM.GameInfo.GachaInfo.PremiumGacha <= 0)
			csPopup.showPopupYESNO("", "", csGameManager.GetString("G000002"), evBuyPremiumGacha);
		else
			csPopup.showPopupYESNO(csGameManager.GetKeyItem("premium"), "", csGameManager.GetString("G000001"), sendGetGachaItem);
	}

	/// <summary>
	/// Same flow as OnPremiumGacha, but uses the five-draw count, the "premium5" item id and
	/// message G000003.
	/// </summary>
	private void OnPremiumGacha5(string key)
	{
		if (GM.GameInfo.GachaInfo.PremiumGacha5 <= 0)
			csPopup.showPopupYESNO("", "", csGameManager.GetString("G000002"), evBuyPremiumGacha5);
		else
			csPopup.showPopupYESNO(csGameManager.GetKeyItem("premium5"), "", csGameManager.GetString("G000003"), sendGetGachaItem);
	}

	//프리미엄 가챠뽑기 없을 때 
	private void evBuyPremiumGacha(string key)
	{
		GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		
		csBuySaleItems contensts = obj.GetComponent<csBuySaleItems>();
		contensts.InitSaleItemList(csGameManager.GetKeyItem("premium"));
	}
	
	private void evBuyPremiumGacha5(string key)
	{
		List<csSalesInfo> infoList = csGameManager.searchRelationItem(csGameManager.GetKeyItem("premium5"));
		
		GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		
		csBuySaleItems contensts = obj.GetComponent<csBuySaleItems>();
		contensts.InitSaleItemList(csGameManager.GetKeyItem("premium5"));
	}
	
	/// <summary>
	/// Reached when a draw reply fails with result "B". Offers the "sale_item_list_10" sale through
	/// evAddItemSlot.
	/// </summary>
	private void showPopOverFlow()
	{
		csPopup.showPopupYESNO("", "", csGameManager.GetString("P000016"), evAddItemSlot);
	}

	private void evAddItemSlot(string key)
	{
		GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		
		csBuySaleItems contensts = obj.GetComponent<csBuySaleItems>();
		contensts.InitSaleItemList(csGameManager.GetKeyItem( "sale_item_list_10"));
	}

	private void BuyCoin()
	{
		GM.BuyCoin();
	}

	private void OnBuyTicket()
	{
		csPopup.showPopupYESNO(kPOP_MOVE_MYITEM, "", 
		                       csGameManager.GetString("G000013"),
		                       MoveMyItem);
	}

	private void MoveMyItem(string key)
	{
		// Acts only on the kPOP_MOVE_MYITEM key. Any other key leaves the user on this screen.
		if(key.Equals(kPOP_MOVE_MYITEM))
		{
			GM.MoveScene(csGameManager.SceneState.MYITEMS, new csSceneSwapData(csGameManager.SceneState.GACHA, 0, 0));
		}
	}

	/// <summary>
	/// Sends no parameters; the reply is handled by the TutorialGetGachaItem case of receiveData.
	/// </summary>
	private void sendTutorialGacha()
	{
		string[] param = new string[]
		{
		};
		
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.TutorialGetGachaItem, this.gameObject, receiveData);
	}
	
	private void sendGetGachaItem(string gachaItemId)
	{
		// Reports "Y" while a free draw is still available and "N" otherwise. The reply echoes
		// this value, and receiveData uses it to choose the animation.
		bool isFreeGacha = GM.GameInfo.GachaInfo.FreeGacha;
		
		string[] param = new string[]
		{
			"gacha_item_id", gachaItemId,
			"freeGacha", (isFreeGacha == true ? "Y" : "N")
		};

		GM.NetManager.SendPacket(param, csNetManager.Url_Type.GachaGetGachaItem, this.gameObject, receiveData);
	}

	private void setShopUserClosetAdd()
	{
		string[] param = new string[]
		{
			"sale_id", csGameManager.GetKeyItem( "use_closet_add")
		};
		
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.ShopUseClosetAdd, this.gameObject, receiveData);
	}
	
	/// <summary>
	/// Returns false only for a null or empty reply. Every parsed reply returns true, whether or
	/// not the result check passed.
	/// </summary>
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if (jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject jsonObject = new JSONObject(jsonStr);
		if (jsoUtil.jsoResultCheck(jsonObject) == true)
		{
			switch (type)
			{
                case csNetManager.Url_Type.TutorialGetGachaItem:
                    {
                        int itemId = jsoUtil.jsoIntRead(jsonObject, "res_data", "item_id");

                        List<PremiumItemInfo> itemList = new List<PremiumItemInfo>();
                        PremiumItemInfo itemInfo = new PremiumItemInfo();
                        itemInfo.ItemId = itemId;
                        itemInfo.SetEventScenrioOpen(false);
                        itemInfo.SceEvtId = 0;
                        itemList.Add(itemInfo);
                        // The tutorial step is marked finished before the scene change, so a
                        // return visit takes the mailbox tutorial path in Awake.
                        GM.GameInfo.UserInfo.Tutorial.setFinishedUseGachaTicket();
                        csGachaAnimationSwapData swap = new csGachaAnimationSwapData(
                            csGameManager.SceneState.GACHA, 2, 2, itemList);
                        GM.MoveSceneNoStack(csGameManager.SceneState.ANIMATION, swap);
                    }
                    break;
				case csNetManager.Url_Type.GachaGetGachaItem:
					{
						// The echoed free flag picks the animation below, while able_free_gacha
						// replaces the local free-draw availability for the next OnFreeGacha.
						bool isFreeGacha 					                = jsoUtil.jsoStringRead(jsonObject, "res_data", "freeGacha").Equals("Y");
						GM.GameInfo.GachaInfo.FreeGacha 	                = (jsoUtil.jsoIntRead(jsonObject, "res_data", "able_free_gacha")) > 0 ? true : false;
						
						int	getCount 				= jsoUtil.jsoIntRead(jsonObject, "res_data", "item_cnt");
						List<PremiumItemInfo> itemList  = new List<PremiumItemInfo>();
						
						for (int index = 0; index < getCount; index++)
						{
							PremiumItemInfo itemInfo 	= new PremiumItemInfo();
							int 	itemId 		= jsoUtil.jsoIntRead	(jsonObject,  "res_data", "items", index, "item_id");
							// A positive is_sce_evt marks the item as opening an event scenario.
							// Only the first EventStoryInfo whose SceEvtId matches is set open.
							byte	sceEvt		= jsoUtil.jsoByteRead	(jsonObject,  "res_data", "items", index, "is_sce_evt");
							int 	sceEvtId 	= jsoUtil.jsoIntRead(jsonObject,  "res_data", "items", index, "sce_evt_id");
							itemInfo.ItemId		= itemId;
							
							itemInfo.SetEventScenrioOpen(sceEvt > 0);
							itemInfo.SceEvtId = sceEvtId;
							
							if (sceEvt > 0)
							{
								foreach (EventStoryInfo eventStoryInfo in GM.GameInfo.EventStoryInfoList)
								{
									if (eventStoryInfo.SceEvtId == sceEvtId)
									{
										eventStoryInfo.IsOpen = true;
										break;
									}
								}
							}
							
							itemList.Add(itemInfo);
						}
						
						int		gachaItemCount			            = jsoUtil.jsoIntRead(jsonObject, 	"res_data", "gacha_item_cnt");
						string	gachaItemId				            = jsoUtil.jsoStringRead(jsonObject, "res_data", "gacha_item_id");
						string	gachaPoint				            = jsoUtil.jsoStringRead(jsonObject, "res_data", "gacha_pt");
						// An empty or missing gacha_pt is stored as "0", which keeps the int.Parse
						// in OnFreeGacha working.
						GM.GameInfo.UserInfo.GachaPoint 	       		= !string.IsNullOrEmpty( gachaPoint) ? gachaPoint : "0";
						GM.setMyItem(gachaItemId, gachaItemCount);

						int	collectionCount			            = jsoUtil.jsoIntRead(jsonObject, 	"res_data", "collection_cnt");
						csGachaAnimationSwapData swap 	    = null;
						// Free draws use arguments 5 and 1. Other draws use 2 for a single item
						// and 3 otherwise, so a five-item reply (item_cnt 5) gives 3, 2. Both
						// carry collection_cnt.
						if (isFreeGacha)
						{
							swap					= new csGachaAnimationSwapData(
								csGameManager.SceneState.GACHA, 5, 1, itemList);
							swap.CollectionCnt		= collectionCount;
						}
						else
						{
							swap					= new csGachaAnimationSwapData(
								csGameManager.SceneState.GACHA,
								getCount <= 1 ? (byte)2 : (byte)3, 
								2, 
								itemList);									//정방향 스왑
							swap.CollectionCnt		= collectionCount;
						}
						GM.MoveSceneNoStack(csGameManager.SceneState.ANIMATION, swap);
					}
					break;
                case csNetManager.Url_Type.ShopUseClosetAdd:
                    {
                        // closet_cnt is only logged; the new coin value is stored, and
                        // "EC_refresh" updates listeners before the confirmation popup.
                        int maxClosetCnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "closet_cnt");

                        MyDebug.Log("maxClosetCnt = " + maxClosetCnt );
                        string coin = jsoUtil.jsoStringRead(jsonObject, "res_data", "coin");
                        GM.GameInfo.UserInfo.setCoin(csAssistFunc.getIntParser(coin));

                        csGameManager.SendEvent("EC_refresh");
                        csPopup.showPopupOK("", "", csGameManager.GetString("C000016"));
                    }
                    break;
			}
		}
		else
		{
			// A failed result of "B" on a draw request opens the slot-purchase offer. Other
			// failures and request types get no popup here.
			if (jsoUtil.jsoStringRead(jsonObject, "res_data", "result").Equals("B") == true)
			{
				switch (type)
				{
				case csNetManager.Url_Type.GachaGetGachaItem:
					showPopOverFlow();
					break;
				}
			}
		}
		return true;
	}    
}
