/*
 * Runs a purchase popup: it fills a csBuySaleListManager with sale entries, shows the user's coin
 * balance against the cost of the selection, and on confirm sends one of several purchase requests
 * through GM.NetManager. Every request sends its reply to receiveData, which updates the cached
 * coin balance, broadcasts refresh events and closes the view through evBuyOk or OnBack. The mode
 * in _type is set by the Init methods and decides both the request sent and, in Start, whether the
 * coin panel shows, so an Init call has to come before Start. Callers hear the outcome through
 * evFinishedBuy, evCancelBuy or evAddSlot.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GameDB;

/// <summary>
/// Subscribers are told the outcome through the three delegate types below; each is raised only
/// when it has at least one handler.
/// </summary>
public class csBuySaleItems : csPopupComponentBase
{
	//-------------------------------------------------------------------------------------------//
	public delegate void FinishedBuy(csSalesInfo salesInfo);
	//-------------------------------------------------------------------------------------------//
	public delegate void CancelBuy();
	//-------------------------------------------------------------------------------------------//
	public delegate void AddSlot();
	//-------------------------------------------------------------------------------------------//
	public enum Type
	{
		/// <summary>
		/// Chooses the request OnBuy sends: None buys from the shop, SubStory_SetItem uses an event
		/// set item, SubStory_Mission clears a mission, and FreePass skips the coin check and goes
		/// through GM.BuyFreePass. InitSaleItem casts a raw int to this enum, so callers must pass
		/// the position, 0 to 3.
		/// </summary>
		None
		, SubStory_SetItem
		, SubStory_Mission
		, FreePass
	}
	//-------------------------------------------------------------------------------------------//
	[SerializeField] csBuySaleListManager _itemListManager;

	//-------------------------------------------------------------------------------------------//
	[SerializeField] UILabel _labelTitle; 
	[SerializeField] UILabel _labelMyCoin; 
	[SerializeField] UILabel _labelAllCoin; 
	[SerializeField] UILabel _labelDetail;

	[SerializeField] GameObject _objCoin;

	/// <summary>
	/// Remembered when a coin purchase is sent and handed to evFinishedBuy subscribers when the
	/// reply arrives; the FreePass path never sets it.
	/// </summary>
	csSalesInfo _requestSaleInfo = null;

	event FinishedBuy _evFinishedBuy = null;
	public event FinishedBuy evFinishedBuy
	{
		add{
			_evFinishedBuy += value;
		}
		remove{
			_evFinishedBuy -= value;
		}
	}

	event CancelBuy _evCancelBuy = null;
	public event CancelBuy evCancelBuy
	{
		add{
			_evCancelBuy += value;
		}
		remove{
			_evCancelBuy -= value;
		}
	}

	event AddSlot _evAddSlot = null;
	public event AddSlot evAddSlot
	{
		add{
			_evAddSlot += value;
		}
		remove{
			_evAddSlot -= value;
		}
	}
	
	/// <summary>
	/// The entries on show; its Count picks the title text, and a ShopGetItemSaleList reply
	/// overwrites the prices of its entries in place.
	/// </summary>
	List<csSalesInfo> _list = new List<csSalesInfo>();
	string _strTitle = string.Empty;
	string _selectItemName = string.Empty;
	
	bool _isUseThisView = false;
	/// <summary>
	/// evBuyOk raises evFinishedBuy only when this is true; it starts false, so set it before
	/// buying if the callback is needed.
	/// </summary>
	public bool IsUseThisView{ set{ _isUseThisView = value;}}
	
	private Type _type = Type.None;

	/// <summary>
	/// Each is filled only by its own InitSaleItem overload and read by sendUseItem or
	/// sendBuyMission, so the matching overload must have run before OnBuy.
	/// </summary>
	EventSubStoryData data;
	csMission.SubStoryMissionInfo mission_data;

	/// <summary>
	/// Set when a coin purchase is sent and not reset anywhere in this class, so later OnBuy calls
	/// on the same instance return at once.
	/// </summary>
	bool isSendBuy;

	Dictionary<string, string> _buyDic;

	[SerializeField]
	GameObject _purchaseManager;

	string event_id = string.Empty;
	/// <summary>
	/// Loads the Common/BuySaleItems prefab under C.getPrefabPath(), instantiates it at the origin,
	/// parents it to parent, scales it to 0.1 by 0.1 and sets its local Z to -500 before returning
	/// it.
	/// </summary>
	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		string path = C.getPrefabPath() + "Common/BuySaleItems";
		
		GameObject itemprefb = UnityEngine.Object.Instantiate( Resources.Load( path ), new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
		
		if( itemprefb == null )
			Debug.Log( "ERROR !!!! createInstance !!!!!!!!! item is null" );
		
		itemprefb.transform.parent = parent.transform;
		itemprefb.transform.localScale = new Vector3( 0.1f, 0.1f, 1 );
		itemprefb.transform.LocalTransformSetZ( -500 );
		return itemprefb;
	}
	protected override void Awake()
	{
		base.Awake();
		// Subscribing in Awake means the handler is attached before any Init call made right after
		// instantiation, so the first selection already updates the labels.
		_itemListManager.evChangeSelectedItem += evChangeSelectedItem;
	}
	protected override void Start()
	{
		base.Start();
		// _type is read only here, so InitFreePassItem has to run before Start for the coin panel
		// to be hidden.
		if( _type == Type.FreePass )
		{
			_objCoin.SetActive( false );
		}
		
		// receiveData broadcasts EC_refresh after each balance change; the handler is removed in
		// OnDestroy so no event reaches a destroyed object.
		GM.registEvent( "EC_refresh" , gameObject , "resetCoinLabel" );
		resetCoinLabel();
	}
	void OnDestroy()
	{
		GM.removeEvent( "EC_refresh" , gameObject , "resetCoinLabel" );
	}
	public void InitFreePassItem() 
	{
		_type = Type.FreePass;

		// The list manager gets the coin product dictionaries; csBuySaleListItem reads their
		// price, usd and coin_id keys.
		_itemListManager.InitFreePassItem( GM , GM.StringManager.getCoinDicLists() );
	}

	public void InitSaleItem( int type , string sale_id , string event_id , EventSubStoryData data )
	{
		// The int is cast straight to Type, e.g. 1 gives SubStory_SetItem and 2 gives
		// SubStory_Mission.
		_type = (Type)type;
		this.event_id = event_id;
		this.data = data;

		List<csSalesInfo> list = new List<csSalesInfo>();
		// A single sale makes a one-entry list, so setSelectItemLabel shows the single-item title.
		list.Add( GM.StringManager.getSales( sale_id ) );
		
		InitSaleItemList( list );
	}

	public void InitSaleItem( int type , string sale_id , csMission.SubStoryMissionInfo mission_data )
	{
		_type = (Type)type;
		this.mission_data = mission_data;

		List<csSalesInfo> list = new List<csSalesInfo>();
		list.Add( GM.StringManager.getSales( sale_id ) );
		
		InitSaleItemList( list );
	}

	public void InitSaleItemList( List<csSalesInfo> list )
	{
		// A copy is kept, so the caller can change its own list later; receiveData passes _list
		// itself back in here.
		_list = new List<csSalesInfo>( list );
		if( _type == Type.SubStory_Mission )
		{
			// Mission mode also gives the list manager the type and the mission's ClearItemId as a
			// string; other modes give only the list.
			_itemListManager.InitItemsIds( list , _type , mission_data.ClearItemId.ToString() );
		}
		else 
		{
			_itemListManager.InitItemsIds( list );
		}
	}

	public void InitSaleItemList( string item_id )
	{
		// The related items come from local data first; their prices are then asked of the server,
		// and receiveData merges the reply into _list.
		_list = csGameManager.searchRelationItem( item_id );
		
		sendGetSaleList( item_id );
	}

	public void InitSaleItemList( List<csSalesInfo> list , string title )
	{
		InitSaleItemList( list );
		_strTitle = title;
	}
	//-------------------------------------------------------------------------------------------//
	void OnBuy()
	{ 
		// FreePass skips both the isSendBuy guard and the coin check: the selected package goes to
		// GM.BuyFreePass, whose callback asks for the scenario, and that reply closes the view.
		if( _type == Type.FreePass )
		{			
			Dictionary<string, string> dic = _itemListManager.getSelectedPakageItem();
			
			GM.BuyFreePass( dic , delegate(csPurchaseManager.Purchase purchase) {
				
				sendGetMyScenario();
			} );	
		}
		else 
		{
			if( isSendBuy )
			{
				Debug.Log( "isSendBuy : " + isSendBuy );
				return;
			}

			// Buying needs a balance at least equal to the cost: cost 120 with 100 coins opens
			// GM.BuyCoin and leaves isSendBuy false so the user can retry, while cost 100 with 100
			// coins goes ahead.
			int needs = _itemListManager.getAllNeedsCoin();
			if( needs > GM.GameInfo.UserInfo.getCoin() )
			{
				GM.BuyCoin();	
			}
			else 
			{
				isSendBuy = true;
				csSalesInfo saleinfo = _itemListManager.getSelectedSaleInfo();
				if( _type == Type.None )
				{
					// Plain shop purchases send an empty package_id.
					sendBuySaleItem( saleinfo.SaleId , saleinfo.ItemId , saleinfo.Cnt , string.Empty );
				}
				else if( _type == Type.SubStory_SetItem )
				{
					sendUseItem( saleinfo.SaleId );
				}
				else if( _type == Type.SubStory_Mission )
				{
					sendBuyMission( saleinfo.SaleId );
				}
				// Kept so that evBuyOk can hand the bought entry to evFinishedBuy.
				_requestSaleInfo = saleinfo;
			}
		}
	}
	//-------------------------------------------------------------------------------------------//
	private void SetTouchEnabled( bool enabled )
	{

	}
	//-------------------------------------------------------------------------------------------//
	void OnPopClose()
	{
		SetTouchEnabled( true );

		// Closes without raising evCancelBuy; OnClose is the path that tells subscribers about a
		// cancel.
		OnBack();
	}
	//-------------------------------------------------------------------------------------------//
	void OnClose()
	{
		if( _evCancelBuy != null )
			_evCancelBuy();
		OnBack();
	}
	//-------------------------------------------------------------------------------------------//
	void evChangeSelectedItem()
	{
		// The list manager raises this on each selection change; a null selection gives an empty
		// name, and the detail and coin labels are then refreshed for the new selection.
		csSalesInfo info = _itemListManager.getSelectedSaleInfo();
		_selectItemName = (info == null) ? string.Empty : info.Name;
		setLabels();
		
		_labelDetail.text = _itemListManager.getDetailSelectItem();
		
		resetCoinLabel();
	}
	//-------------------------------------------------------------------------------------------//
	void evCantUseItem( csItemInfo itemInfo )
	{
		// csMyItems.CantUseItem handles the item, then the view is closed.
		csMyItems.CantUseItem( itemInfo );		
		OnBack();
	}
	//-------------------------------------------------------------------------------------------//
	void evBuyOk( string key )
	{
		// Used as the callback for both popup buttons, so dismissing either way closes the view;
		// the key is ignored.
		if( _isUseThisView )
			{
			if( _evFinishedBuy != null )
				_evFinishedBuy( _requestSaleInfo );	
			}

		OnBack();
	}
	//-------------------------------------------------------------------------------------------//
	void setLabels()
	{
		setSelectItemLabel();
	}
	//-------------------------------------------------------------------------------------------//
	void setSelectItemLabel()
	{
		// The title depends only on the entry count: exactly one entry or any other number.
		if( _list.Count == 1 )
			_labelTitle.text = csGameManager.GetString( "CM00024" );
		else
			_labelTitle.text = csGameManager.GetString( "CM00012" );
	}

	//-------------------------------------------------------------------------------------------//
	void resetCoinLabel()
	{
		// The Coin string is shown as is, while getCoin gives the number used in the comparison
		// below.
		_labelMyCoin.text = GM.GameInfo.UserInfo.Coin;
		
		int needs = _itemListManager.getAllNeedsCoin();
		
		// The NGUI color tag turns the total red when the cost exceeds the balance and white
		// otherwise, e.g. cost 150 with 100 coins shows "[FF0000]150".
		if( needs > GM.GameInfo.UserInfo.getCoin() )
			_labelAllCoin.text = "[FF0000]" + _itemListManager.getAllNeedsCoin().ToString();
		else 
			_labelAllCoin.text = "[FFFFFF]" + _itemListManager.getAllNeedsCoin().ToString();
	}

	/// <summary>
	/// Parameters are flat key, value pairs; the reply comes back to receiveData as ShopBuyItem.
	/// </summary>
	void sendBuySaleItem( string saleId , string itemId , string cnt , string packageId )
	{
		string[] parameters = { 
			"sale_id", saleId,
			"item_id", itemId,
			"cnt", cnt,
			"package_id", packageId };
		
		GM.NetManager.SendPacket( parameters , csNetManager.Url_Type.ShopBuyItem , this.gameObject , receiveData );				
	}

	/// <summary>
	/// Same request without the package_id pair.
	/// </summary>
	void sendBuySaleItem( string saleId , string itemId , string cnt )
	{
		string[] parameters = { 
			"sale_id", saleId,
			"item_id", itemId,
			"cnt", cnt };
		
		GM.NetManager.SendPacket( parameters , csNetManager.Url_Type.ShopBuyItem , this.gameObject , receiveData );				
	}

	/// <summary>
	/// Reads event_id and data, which only the EventSubStoryData overload of InitSaleItem sets.
	/// </summary>
	void sendUseItem( string saleId )
	{
		string[] parameters = { 
			"evt_id", event_id,
			"sce_id", data.sce_id, 
			"sale_id", saleId, 
			"char_no", data.char_no.ToString() };
		
		GM.NetManager.SendPacket( parameters , csNetManager.Url_Type.EventUseSetItem , this.gameObject , receiveData );				
	}

	void sendGetSaleList( string item_id )
	{
		string[] parameters = { 
			"item_id", item_id };
		
		GM.NetManager.SendPacket( parameters , csNetManager.Url_Type.ShopGetItemSaleList , this.gameObject , receiveData );						
	}

	/// <summary>
	/// Every field comes from mission_data, which only the mission overload of InitSaleItem sets.
	/// </summary>
	void sendBuyMission( string saleId )
	{
		string[] parameters = { 
			"evt_id", mission_data.EventId.ToString(),
			"sce_id", mission_data.SceId.ToString(),
			"sale_id", saleId,
			"char_no", mission_data.CharNo.ToString(),
			"clear_item_id", mission_data.ClearItemId.ToString(),
			"stage_no", mission_data.StageNo.ToString(),
			"scene_no", mission_data.SceneNo.ToString() };
		
		GM.NetManager.SendPacket( parameters , csNetManager.Url_Type.EventClearMission , this.gameObject , receiveData );				
	}

	/// <summary>
	/// Asks for the current character and part; receiveData stores the reply, closes the view and
	/// confirms the purchase.
	/// </summary>
	void sendGetMyScenario()
	{
		string[] parameters = { 
			"char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(),
			"part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString() };
		
		GM.NetManager.SendPacket( parameters , csNetManager.Url_Type.ScenarioGetMyScenario , this.gameObject , receiveData );				
		
	}

	/// <summary>
	/// Returns false only for a null or empty reply; any parsed reply returns true, whether or not
	/// its result check passed.
	/// </summary>
	bool receiveData( csNetManager.Url_Type type , string jsonStr )
	{
		if ( ( null == jsonStr ) || ( jsonStr.Equals( string.Empty ) ) )
			return false;		
		
		JSONObject jso = new JSONObject( jsonStr );		

		if ( jsoUtil.jsoResultCheck( jso ) )
		{
			switch( type )
			{
			case csNetManager.Url_Type.ShopGetItemSaleList:
			{	
				// For each server entry, _list is searched by SaleId and the first match gets its
				// Coin and SaleCoin overwritten; server entries with no match are ignored, and
				// local entries with no match keep their old prices.
				int count = jsoUtil.jsoIntRead( jso , "res_data" , "saleitemsCnt" );
				
				MyDebug.Log( "saleitemsCnt : " + count );
				for( int i=0; i<count; i++ )
				{
					string sale_id = jsoUtil.jsoStringRead( jso , "res_data" , "saleitems" , i , "sale_id" );
					string coin = jsoUtil.jsoStringRead( jso , "res_data" , "saleitems" , i , "coin" );
					string sale_coin = jsoUtil.jsoStringRead( jso , "res_data" , "saleitems" , i , "sale_coin" );
					
					MyDebug.Log( "sale_id : " + sale_id );
					
					for( int j=0; j<_list.Count; j++ )
					{
						MyDebug.Log( "_list[j].SaleId : " + _list[j].SaleId );
						
						if( _list[j].SaleId == sale_id )
						{
							MyDebug.Log( "sale_id : " + sale_id );
							
							_list[j].Coin = coin;
							_list[j].SaleCoin = sale_coin;
							break;
						}	
					}
				}

				// Running the list through the list manager again makes it show the merged prices.
				InitSaleItemList( _list );
			}
			break;
			
			case csNetManager.Url_Type.ShopBuyItem:
			{
				bool isCloset = false;
				// isCloset turns true if any returned item_id equals this key item, which switches
				// the popup to the text that uses the closet values.
				string itemKeyValue = csGameManager.GetKeyItem( "sale_item_list_10" );
				string money = jsoUtil.jsoStringRead( jso , "res_data", "my_coin" );
				// The balance is replaced before EC_refresh goes out, so resetCoinLabel shows the
				// new total.
				GM.GameInfo.UserInfo.Coin = money;		

				int itemCount = jsoUtil.jsoIntRead( jso , "res_data" , "item_cnt" );
				for( int i=0; i<itemCount; i++ )
				{
					string item_id = jsoUtil.jsoStringRead( jso , "res_data" , "items" , i , "item_id" );	
					int cnt= jsoUtil.jsoIntRead( jso , "res_data" , "items" , i , "cnt" );	
					string item_type = jsoUtil.jsoStringRead( jso , "res_data" , "items" , i , "item_type" );	

					if( false == isCloset )
						if( item_id.Equals( itemKeyValue ) )
							isCloset = true;

					// 유저가 구매한것들만 업데이트한다.
					if( item_type.Equals( "U" ) )
						GM.addMyItem( item_id , cnt );
				}
				csGameManager.SendEvent( "EITB_refresh" );
				csGameManager.SendEvent( "EC_refresh" );

				if( isCloset )
				{
					int addCloset = jsoUtil.jsoIntRead( jso , "res_data" , "add_closet" );
					int current = jsoUtil.jsoIntRead( jso , "res_data" , "closet" );
					// @d1 is the closet count before the purchase and @d2 the count after, e.g.
					// closet 12 with add_closet 2 gives 10 and 12.
					csPopup.showPopupOK( string.Empty , string.Empty , csGameManager.GetString("C000017").Replace("@d1",(current-addCloset).ToString() ).Replace("@d2",current.ToString() ) , evBuyOk , evBuyOk);	
				}
				else 
				{
					csPopup.showPopupOK( string.Empty , string.Empty , csGameManager.GetString("CM00006"), evBuyOk , evBuyOk);	
				}

				int _collection_cnt = jsoUtil.jsoIntRead( jso , "res_data" ,  "collection_cnt");
				GameObject MainPanel = GameObject.FindGameObjectWithTag( "MainPanel" );
				// The collection count is drawn on the object tagged MainPanel.
				GM.DrawGetColletionItem( _collection_cnt , MainPanel );
			}
			break;
			
			case csNetManager.Url_Type.EventUseSetItem:
			case csNetManager.Url_Type.EventClearMission:
			{
				// Both sub-story replies read the balance from "coin", not "my_coin", then close
				// through evBuyOk.
				string money = jsoUtil.jsoStringRead( jso , "res_data", "coin" );
				GM.GameInfo.UserInfo.Coin = money;		
				csGameManager.SendEvent( "EC_refresh" );
				evBuyOk( "" );
			}
				break;

			case csNetManager.Url_Type.PaymentChargeCoin:
			{	
				string market = jsoUtil.jsoStringRead( jso , "res_data" , "market" );
				string itemid = jsoUtil.jsoStringRead( jso , "res_data" , "payment_id" );
				string idx = jsoUtil.jsoStringRead( jso , "res_data" , "idx" );
				int coin_id = jsoUtil.jsoIntRead( jso , "res_data" , "coin_id" );
				// The id is coin_id minus 900000, e.g. 900034 gives 34, which sets DicFreePass[2]
				// to "h"; 38 and 39 set all three slots, 1 to 3, and any other id changes no slot
				// but still asks for the scenario.
				int id = coin_id - 900000;
				MyDebug.Log( "id : " + id );

				switch( id )
				{
					case 32:
						MyDebug.Log( "HAPPY_01 : " + id );	
						GM.GameInfo.UserInfo.DicFreePass[1] = "h";
					break;

					case 33:
						MyDebug.Log( "NORMAL_01 : " + id );	
						GM.GameInfo.UserInfo.DicFreePass[1] = "n";
					break;

					case 34:
						MyDebug.Log( "HAPPY_02 : " + id );	
						GM.GameInfo.UserInfo.DicFreePass[2] = "h";
					break;

					case 35:
						MyDebug.Log( "NORMAL_02 : " + id );	
						GM.GameInfo.UserInfo.DicFreePass[2] = "n";
					break;

					case 36:
						MyDebug.Log( "HAPPY_03 : " + id );	
						GM.GameInfo.UserInfo.DicFreePass[3] = "h";
					break;

					case 37:
						MyDebug.Log( "NORMAL_03 : " + id );	
						GM.GameInfo.UserInfo.DicFreePass[3] = "n";
					break;

					case 38:
						MyDebug.Log( "HAPPY_ALL : " + id );		
						GM.GameInfo.UserInfo.DicFreePass[1] = "h";
						GM.GameInfo.UserInfo.DicFreePass[2] = "h";
						GM.GameInfo.UserInfo.DicFreePass[3] = "h";
					break;

					case 39:
						MyDebug.Log( "NORMAL_ALL : " + id );		
						GM.GameInfo.UserInfo.DicFreePass[1] = "n";
						GM.GameInfo.UserInfo.DicFreePass[2] = "n";
						GM.GameInfo.UserInfo.DicFreePass[3] = "n";
					break;
				}

				sendGetMyScenario();
				break;			
			}

			case csNetManager.Url_Type.ScenarioGetMyScenario:	
				// The view is closed before the confirmation popup, and FR_refresh is broadcast
				// afterwards.
				csStory.setGetMyScenario( jso );	
				OnBack();
				csPopup.showPopupOK( string.Empty , string.Empty , csGameManager.GetString("CM00006"));	
				csGameManager.SendEvent( "FR_refresh" );
				break;
			}
		}

		// 보류
		else if( jsoUtil.jsoStringRead( jso , "res_data", "result" ).Equals( "B" ) )
		{			
			// When the result check fails but the result is "B", the sub-story requests close the
			// view and raise evAddSlot; other request types get no response here.
			switch( type )
			{
			case csNetManager.Url_Type.EventUseSetItem:
			case csNetManager.Url_Type.EventClearMission:					
				OnBack();
				if( _evAddSlot != null )
					_evAddSlot();
				break;
			}
		}
		return true;
	}
	
	/// <summary>
	/// ShopBuyItem errors show errorMessage as it stands; other types parse it as JSON and show
	/// res_message, and an empty message returns false without closing the view. Otherwise the view
	/// closes through OnPopClose, with no cancel event.
	/// </summary>
	bool receiveError( csNetManager.Url_Type type , string errorMessage )
	{
		SetTouchEnabled( true );
		
		MyDebug.Log("receiveErrorreceiveErrorreceiveError");
		

		if( (int)type == (int)csNetManager.Url_Type.ShopBuyItem )
		{
			csPopup.showPopup( ePOPUP_TYPE.OK , string.Empty , errorMessage );
		}
		else 
		{
			if( ( null == errorMessage ) || ( errorMessage.Equals( string.Empty ) ) )
				return false;		
			
			JSONObject jso = new JSONObject( errorMessage );		
			csPopup.showPopup( ePOPUP_TYPE.OK , string.Empty , jsoUtil.jsoStringRead( jso , "res_message" ) );
		}
		
		OnPopClose();
		return true;
	}
}
