/*
 * Runs the mailbox screen. Start asks the server for page 1 of the present list, and receiveData
 * turns each reply into screen changes. List replies add one row per present through addItem, and
 * use replies copy the returned currencies and item counts into the game info, then reload page 1.
 * The tutorial reply ends the tutorial, and closet-expansion replies retry the last get. Get-all,
 * get-selected and a row's own get all end in a request carrying colon-separated present ids.
 * While _isTutorial is set, navigation and get-all do nothing, and get-selected skips its
 * confirmation and uses the tutorial endpoint.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class csMailboxTop : csFullSCComponentBase 
{
	#region 상수

	/// <summary>
	/// Popup keys; the get buttons also store them in lastGetType, and evPopGetYes only checks for
	/// kPOP_SELECT, treating any other key as get-all.
	/// </summary>
	private const string		kPOP_ALL						= "A";
	private const string		kPOP_SELECT						= "S";
	private const string		kPOP_OVER						= "O";
	/// <summary>
	/// Sent as max_list on each list request and used to turn total_cnt into mMaxPage.
	/// </summary>
	private const int			kPRESENT_LIST_MAX_COUNT			= 30;
	#endregion


	#region SerializeField, private변수

	[SerializeField]
	private csTableItemManager				_tableManager				= null;
	
	[SerializeField]
	private GameObject						_objNoList					= null;
	#endregion

	#region 펑션
	/// <summary>
	/// Last page number from the latest list reply; evAddAction refuses pages above it.
	/// </summary>
	private int mMaxPage;
	private int maxClosetCnt;
	private int curClosetCnt;
	/// <summary>
	/// Popup key of the last get request, reused as the key of the retry popup after a closet
	/// expansion.
	/// </summary>
	private string lastGetType;
	/// <summary>
	/// Set in Start when csTutorialBox reports a pending mailbox tutorial, after the first list
	/// request is sent, and cleared by the tutorial get reply.
	/// </summary>
	private bool _isTutorial = false;
	/// <summary>
	/// Holds -1 until Start requests page 1.
	/// </summary>
	private int currentPage = -1;

	/// <summary>
	/// Instantiates the MailBox/MailBoxTop prefab under parent at unit scale and local z -10.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + @"MailBox/MailBoxTop";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if (item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		item.transform.parent = parent.transform;

		item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		csAssistFunc.LocalTransformSetZ(item.transform, -10.0f);
		
		return item;
	}
	
	protected override void Awake ()
	{
		base.Awake();
	}
	
	/// <summary>
	/// TOPBAR hides its coin button and the table starts updating before the first list request
	/// goes out.
	/// </summary>
	protected override void Start ()
	{
		base.Start ();
		TOPBAR.setRemoveCoinBtn();

		_tableManager.StartUpdate();

		_objNoList.SetActive( false );

		currentPage = 1;
		sendGetPresentList( currentPage, kPRESENT_LIST_MAX_COUNT );
		
		string tutorialKey = csTutorialBox.checkTutorial(csTutorialBox.TutorialType.MailBox);
		
		if( tutorialKey != null )
			_isTutorial = true;

		// Opening the mailbox clears the new-present flag.
		GM.GameInfo.bPresentNew	= false;
	}
	

	void OnDestroy()
	{
	}

	void OnHome()
	{
		if (_isTutorial)
			return;

		GM.MoveSceneHome();
	}

		void OnPrevView()
	{
		if (_isTutorial)
			return;

		GM.MovePrevScene();
	}
	
	void OnHelp()
	{
		if (_isTutorial)
			return;

		Debug.Log("HELP");
	}

	void OnAllGet()
	{
		if (_isTutorial)
			return;

		lastGetType = kPOP_ALL;
		csPopup.showPopupYESNO( kPOP_ALL, string.Empty,
		                       	csGameManager.GetString( "P000001" ),
		                       	new csPopup.PopupActionYes( evPopGetYes ), null );		
	}
	
	/// <summary>
	/// Unlike get-all, this works during the tutorial, where it calls evPopGetYes at once instead
	/// of asking first.
	/// </summary>
	void OnSelectedGet()
	{
		lastGetType = kPOP_SELECT;

		if(_isTutorial)
		{
			evPopGetYes( kPOP_SELECT );
		}
		else
		{
			csPopup.showPopupYESNO( kPOP_SELECT, string.Empty,
		    	                   	csGameManager.GetString( "P000002" ),
		        	               	new csPopup.PopupActionYes( evPopGetYes ), null );
		}
	}
	
	/// <summary>
	/// Shown when a use request comes back with result "B"; yes opens the purchase list through
	/// evAddItemSlot.
	/// </summary>
	void showPopOverFlow()
	{
		string saleId = csGameManager.GetKeyItem( "use_closet_add" );		
		csSalesInfo _info = GM.StringManager.getSales( saleId );
		
		csPopup.showPopupYESNO( saleId, string.Empty,
		                        csGameManager.GetString( "P000016" ),
		                    	new csPopup.PopupActionYes( evAddItemSlot ), null );
	}
	
	/// <summary>
	/// Adds a row from the PresentListItem prefab and sets its Info right away. That is before the
	/// row's Start reads it, since Unity calls Start later, before the row's first Update. Returns
	/// null if the table manager gives no object.
	/// </summary>
	private csMailBoxListItem addItem(csMailBoxInfo info)
	{
		GameObject item = _tableManager.addItemFromPrefab( C.getPrefabPath() + @"MailBox/PresentListItem", -1.0f );
		csMailBoxListItem charItem = null;
		if (null != item)
		{
			charItem = item.GetComponent<csMailBoxListItem>();
			charItem.Info = info;
			// Each row's get opens a P000004 confirm popup keyed by its present id, with
			// sendReceivePresent as the yes action, so a single present is requested without going
			// through evPopGetYes.
			charItem.evGetItem	+= ( param ) => {
				csPopup.showPopupYESNO( param, string.Empty, 
				                        csGameManager.GetString( "P000004" ), 
				                   	new csPopup.PopupActionYes( sendReceivePresent ), null );
			};
		}
		
		return charItem;
	}

	/// <summary>
	/// Loads another page into the existing rows without clearing them. It ignores page 0 or below,
	/// the current page, pages above mMaxPage, and any call while the net manager's isConnect is
	/// true.
	/// </summary>
	private void evAddAction(int page)
	{
		if( page <= 0 || currentPage == page || page > mMaxPage )
			return;

		if (((csGameManager)GM).GetComponent<csNetManager>().isConnect)
			return;
		
		currentPage = page;
		sendGetPresentList( currentPage, kPRESENT_LIST_MAX_COUNT );
	}

	/// <summary>
	/// OK action after a successful use: drops every row and reloads from page 1.
	/// </summary>
	private void evGetComplete(string key)
	{
		_tableManager.removeAllItem();
		_tableManager.StartUpdate();
		currentPage = 1;
		sendGetPresentList( currentPage, kPRESENT_LIST_MAX_COUNT );
	}

	private void evCompleteClosetAdd(string key)
	{
		OnSelectedGet();
	}
	
	/// <summary>
	/// Builds the id list from every row, or only from selected rows when key is kPOP_SELECT; each
	/// id gets a trailing colon, so rows with ids 11 and 12 give "11:12:".
	/// </summary>
	private void evPopGetYes(string key)
	{
		int avatarCount = 0;
		bool isOne = key.Equals( kPOP_SELECT );
		string presentIds = string.Empty;

		csMailBoxListItem item = null;
		// 선택한 아이템
		foreach( var it in _tableManager.List )
		{
			item = it.GetComponent<csMailBoxListItem>();
			if (isOne)
			{
				if ( item.IsSelected )
				{
					presentIds += item.Info.PresentId + ":";

					if ( item.Info.ItemType == csMailBoxInfo.MailBoxItemType.Avatar )
						avatarCount++;
				}
			}
			else
			{
				presentIds += item.Info.PresentId + ":";

				if ( item.Info.ItemType == csMailBoxInfo.MailBoxItemType.Avatar )
					avatarCount++;
			}
		}
		
		// An empty list means there are no rows, or nothing is selected, so P000007 is shown and
		// no request is sent.
		if (presentIds.Equals(string.Empty))
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty,
				               csGameManager.GetString("P000007"));
			return;
		}

		if( _isTutorial )
		{
			sendReceivePresentTutorial( presentIds );
		}
		else
		{
			sendReceivePresent( presentIds );
		}
	}

	/// <summary>
	/// Moves to the MYCLOTHES scene, passing MAILBOX as the first swap-data value.
	/// </summary>
	private void evMoveCloset( string key )
	{
		GM.MoveScene( csGameManager.SceneState.MYCLOTHES, new csSceneSwapData( csGameManager.SceneState.MAILBOX, (byte)0, (byte)0 ) );
	}

	/// <summary>
	/// Opens the sale item list named by key sale_item_list_10 under the MainPanel object.
	/// </summary>
	private void evAddItemSlot( string key )
	{
		GameObject buySaleItem = csBuySaleItems.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
		csBuySaleItems buyComponent = buySaleItem.GetComponent<csBuySaleItems>();
		buyComponent.InitSaleItemList( csGameManager.GetKeyItem("sale_item_list_10") );
	}
	
	private void BuyCoin()
	{
		GM.BuyCoin();
	}

	#endregion

	#region  서버 통신
	private void sendMyStatusItem()
	{
		string[] arrData = {
		};

		GM.NetManager.SendPacket( arrData, csNetManager.Url_Type.MemberMyStatusItem, gameObject, receiveData );
	}

	// 선택한 상품하나만 구매.
	private void setShopUserClosetAdd()
	{
		string[] arrData = {
			"sale_id", csGameManager.GetKeyItem("use_closet_add")
		};
		
		GM.NetManager.SendPacket( arrData, csNetManager.Url_Type.ShopUseClosetAdd, gameObject, receiveData );
	}

	private void sendGetPresentList(int page, int max_list)
	{
		// Arrays alternate field name and value; every reply is handled by receiveData.
		string[] arrData = {
			"page"			, page.ToString(),
			"max_list"		, max_list.ToString(),
		};

		GM.NetManager.SendPacket( arrData, csNetManager.Url_Type.PresentGetPresents, gameObject, receiveData );
	}
	
	private void sendReceivePresentTutorial(string presentIds)
	{
		string[] arrData = {
			"present_ids"	, presentIds,
		};
		
		GM.NetManager.SendPacket( arrData, csNetManager.Url_Type.TutorialGetPresent, gameObject, receiveData );
	}
	
	private void sendReceivePresent(string presentIds)
	{
		string[] arrData = {
			"present_ids"	, presentIds
		};

		GM.NetManager.SendPacket( arrData, csNetManager.Url_Type.PresentUsePresents, gameObject, receiveData );
	}

	/// <summary>
	/// Returns false only for a null or empty reply and true otherwise, even when the result check
	/// fails. Successful replies are handled by type. A failed reply with result "B" on a use
	/// request opens the closet-overflow popup, and other failures get no handling here.
	/// </summary>
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if ((jsonStr == null) || (jsonStr.Equals( string.Empty )))
			return false;
			
		JSONObject jsObj = new JSONObject( jsonStr );
		if (jsoUtil.jsoResultCheck( jsObj ))
		{
			switch (type)
			{
				case csNetManager.Url_Type.PresentGetPresents:
					maxClosetCnt = jsoUtil.jsoIntRead( jsObj, "res_data", "max_closet_cnt" );
					curClosetCnt = jsoUtil.jsoIntRead( jsObj, "res_data", "cur_closet_cnt" );
					int total_cnt = jsoUtil.jsoIntRead( jsObj, "res_data", "total_cnt" );
					// Page count from total_cnt at 30 per page: 65 gives 65/30+1 = 3, 0 gives 1,
					// and an exact multiple such as 60 gives 3 and is then reduced to 2 below.
					mMaxPage = (total_cnt /kPRESENT_LIST_MAX_COUNT) + 1;
					
					if( total_cnt >= kPRESENT_LIST_MAX_COUNT && total_cnt % kPRESENT_LIST_MAX_COUNT == 0)
					   mMaxPage--;
					
					int present_cnt = jsoUtil.jsoIntRead( jsObj, "res_data", "present_cnt" );
					csMailBoxListItem item = null;
					// The csMailBoxInfo constructor takes registdate before state, unlike the read
					// order.
					for (int i=0;i<present_cnt;i++)
					{
						string present_id		= jsoUtil.jsoStringRead( jsObj, "res_data", "presents", i, "present_id" );
						string from_user_id		= jsoUtil.jsoStringRead( jsObj, "res_data", "presents", i, "from_user_id" );
						string nickname			= jsoUtil.jsoStringRead( jsObj, "res_data", "presents", i, "nickname" );
						string item_type		= jsoUtil.jsoStringRead( jsObj, "res_data", "presents", i, "item_type" );
						string item_id			= jsoUtil.jsoStringRead( jsObj, "res_data", "presents", i, "item_id" );
						string title			= jsoUtil.jsoStringRead( jsObj, "res_data", "presents", i, "title" );
						string contents			= jsoUtil.jsoStringRead( jsObj, "res_data", "presents", i, "contents" );
						string cnt				= jsoUtil.jsoStringRead( jsObj, "res_data", "presents", i, "cnt" );
						string state			= jsoUtil.jsoStringRead( jsObj, "res_data", "presents", i, "state" );
						string registdate		= jsoUtil.jsoStringRead( jsObj, "res_data", "presents", i, "registdate" );
						
						csMailBoxInfo info = new csMailBoxInfo(present_id,
						                                       from_user_id,
						                                       nickname,
						                                       item_type,
						                                       item_id,
						                                       title,
						                                       contents,
						                                       cnt,
															   registdate,
						                                       state);

						// During the tutorial the first created row is kept in item; every row is
						// still added.
						if (_isTutorial && item == null)
						{
							item = addItem(info);
						}
						else
						{
							addItem(info);
						}
					}

					// The empty-list marker reflects only the count in this reply.
					if (present_cnt <= 0)
					{
						_objNoList.SetActive( true );
					}
					else
					{
						_objNoList.SetActive( false );
					}
					break;
				// Overwrites coin, HP, dia, points, charm and heart on the user info with the
				// returned values, and closet capacity with closet_cnt.
				case csNetManager.Url_Type.PresentUsePresents:
					int coin = jsoUtil.jsoIntRead( jsObj, "res_data", "coin" );
					int hp = jsoUtil.jsoIntRead( jsObj, "res_data", "hp" );
					string dia = jsoUtil.jsoStringRead( jsObj, "res_data", "dia" );
					int closet_cnt = jsoUtil.jsoIntRead( jsObj, "res_data", "closet_cnt" );
					
					string strGachaPoint = jsoUtil.jsoStringRead( jsObj, "res_data", "gacha_pt" );
					string strTalkPoint = jsoUtil.jsoStringRead( jsObj, "res_data", "talk_pt" );
					string strCharm = jsoUtil.jsoStringRead( jsObj, "res_data", "charm" );
					
					string strheart = jsoUtil.jsoStringRead( jsObj, "res_data", "love_ticket" );

					UserInfo userInfo = GM.GameInfo.UserInfo;
					userInfo.setCoin(coin);
					userInfo.HP = hp;
					userInfo.Dia = dia;
					maxClosetCnt = closet_cnt;
					
					userInfo.GachaPoint = strGachaPoint;
					userInfo.TalkPoint = strTalkPoint;
					userInfo.Charm = strCharm;

					userInfo.Heart = strheart;

					
					int item_cnt = jsoUtil.jsoIntRead( jsObj, "res_data", "item_cnt" );
					
					// Add throws if the reply repeats an item_id. Only counts whose key items
					// appear in this map are updated below; the others keep their previous values.
					Dictionary<string, int>	itemList = new Dictionary<string, int>();
					for (int i=0;i<item_cnt;i++)
					{
						string item_id		= jsoUtil.jsoStringRead( jsObj, "res_data", "items", i, "item_id" );
						int cnt    		= jsoUtil.jsoIntRead( jsObj, "res_data", "items", i, "cnt" );			
						
						itemList.Add( item_id, cnt );
					}
					//사탕포장 상자 카운트
					if( itemList.ContainsKey( csGameManager.GetKeyItem("sale_item_list_03") ) )
						GM.GameInfo.HaveItemInfo.FullCandy = itemList[csGameManager.GetKeyItem("sale_item_list_03")];
					//러브스코프 카운트
					if( itemList.ContainsKey( csGameManager.GetKeyItem("sale_item_list_05") ) )
						GM.GameInfo.HaveItemInfo.LoveScope = itemList[csGameManager.GetKeyItem("sale_item_list_05")];
					//러브티켓
					if( itemList.ContainsKey( csGameManager.GetKeyItem("sale_item_list_01") ) )
						GM.GameInfo.HaveItemInfo.LoveTicket = itemList[csGameManager.GetKeyItem("sale_item_list_01")];
					//기적의 티켓
					if( itemList.ContainsKey( csGameManager.GetKeyItem("sale_item_list_02") ) )
						GM.GameInfo.HaveItemInfo.MiracleTicket = itemList[csGameManager.GetKeyItem("sale_item_list_02")];
					// + 프리미엄
					if( itemList.ContainsKey( csGameManager.GetKeyItem("premium") ) )
						GM.GameInfo.GachaInfo.PremiumGacha = itemList[csGameManager.GetKeyItem("premium")];
					// + 프리미엄x5
					if( itemList.ContainsKey( csGameManager.GetKeyItem("premium5") ) )
						GM.GameInfo.GachaInfo.PremiumGacha5 = itemList[csGameManager.GetKeyItem("premium5")];
					// 프리미엄 NEW!
					if( itemList.ContainsKey( csGameManager.GetKeyItem("premium2nd") ) )
						GM.GameInfo.GachaInfo.Premium2ndGacha = itemList[csGameManager.GetKeyItem("premium2nd")];
					// 프리미엄 NEW! (5)
					if( itemList.ContainsKey( csGameManager.GetKeyItem("premium2nd5") ) )
						GM.GameInfo.GachaInfo.Premium2ndGacha5 = itemList[csGameManager.GetKeyItem("premium2nd5")];
					//컬렉션 가챠
					if( itemList.ContainsKey( csGameManager.GetKeyItem("gachaCollection") ) )
						GM.GameInfo.GachaInfo.CollectionGacha = itemList[csGameManager.GetKeyItem("gachaCollection")];

					//컬렉션 가챠
					if( itemList.ContainsKey( csGameManager.GetKeyItem("gachaCollection12") ) )
						GM.GameInfo.GachaInfo.CollectionGacha12 = itemList[csGameManager.GetKeyItem("gachaCollection12")];

					//스토리 가챠
					if( itemList.ContainsKey( csGameManager.GetKeyItem("gachaStory") ) )
						GM.GameInfo.GachaInfo.StoryGacha = itemList[csGameManager.GetKeyItem("gachaStory")];
					//인연가챠 상자
					if( itemList.ContainsKey( csGameManager.GetKeyItem("gachaFree") ) )
						GM.GameInfo.GachaInfo.FreeGacha = ( itemList[csGameManager.GetKeyItem("gachaFree")] == 1 ) ? true : false;
					
					// FreeGacha above becomes true only for a count of exactly 1. The OK action
					// evGetComplete then reloads the list.
					csPopup.showPopupOK( string.Empty, string.Empty, 
					                    csGameManager.GetString("P000006"),
					                    new csPopup.PopupActionOk( evGetComplete ) );
					break;
				// Ends tutorial mode, shows tutorial text TU0000022 under MainPanel and records
				// the mailbox tutorial as finished; the list is not reloaded here.
				case csNetManager.Url_Type.TutorialGetPresent:
					_isTutorial = false;
					csTutorialBox talkBoxObj = csTutorialBox.getComponentFromPrefab( GameObject.FindGameObjectWithTag("MainPanel"), "TU0000022" );

					GM.GameInfo.UserInfo.Tutorial.setFinishedMailBox();

					break;
				// Updates capacity, and updates coins by parsing their string with getIntParser.
				// It then raises EC_refresh and shows C000016 keyed by lastGetType; both OK and
				// back call evPopGetYes with that key to retry the get.
				case csNetManager.Url_Type.ShopUseClosetAdd:
					maxClosetCnt = jsoUtil.jsoIntRead( jsObj, "res_data", "closet_cnt" );
					MyDebug.Log("maxClosetCnt = " + maxClosetCnt);

					string strCoin = jsoUtil.jsoStringRead( jsObj, "res_data", "coin" );
					GM.GameInfo.UserInfo.setCoin(csAssistFunc.getIntParser(strCoin));
					
					csGameManager.SendEvent("EC_refresh");
					csPopup.showPopupOK( lastGetType, string.Empty,
				                       	csGameManager.GetString( "C000016" ),
				                       	new csPopup.PopupActionOk( evPopGetYes ),
				                         new csPopup.PopupActionBack( evPopGetYes ));
					break;
			}	
		}
		else if (jsoUtil.jsoStringRead( jsObj, "res_data", "result" ).Equals( "B" ))	// 옷장 공간 없음
		{
			switch (type)
			{
				case csNetManager.Url_Type.PresentUsePresents:
					showPopOverFlow();
					break;
			}
		}
		
		return true;
	}
	#endregion
}
