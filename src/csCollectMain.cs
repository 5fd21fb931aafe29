/*
 * Runs the collection screen. It asks the server for the collection list on Start, fills a fixed
 * set of slot objects from the reply and handles buy taps from those slots. _infos holds the
 * parsed entries and nTotalCnt holds the user's collected count, and replies refresh both. A tap
 * on an opened story item moves to the event scene. Any other tap asks for confirmation and, if
 * the count covers the item's need, sends an exchange request whose reply updates the count and
 * shows a result popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class csCollectMain : csFullSCComponentBase
{
	[SerializeField]
	private UILabel _labelTotalCnt;
	[SerializeField]
	private GameObject[] _objItems;

	/// <summary>
	/// Starts at 0 and is set from userCnt in both replies; the confirmation handler compares it
	/// against each item's need.
	/// </summary>
	private int nTotalCnt = 0;
	private List<CollectItemInfo> _infos = new List<CollectItemInfo>();
	private string collect_item_name = "cookie";

	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		// 일단 다 끄고 시작 (NGUI에서 에러 내놓음)
		foreach ( GameObject obj in _objItems )
		{
			obj.SetActive( false );
		}

		sendGetCollectInfo();
	}

	protected override void close()
	{
		base.close();
	}

	// set List
	private void testAddList()
	{
		_infos.Clear();

		for ( int i = 0; i < 10; i ++ )
		{
			CollectItemInfo info = new CollectItemInfo();
			info.ItemId = (300000 + i).ToString();
			info.ItemType = "U";
			info.Cnt = 1000 + i;

			_infos.Add( info );
		}

		setList();
	}

	/// <summary>
	/// Unsubscribes each shown slot from evBuyItem so setList can subscribe again without doubling
	/// handlers. It walks _infos.Count, so it must run while _infos holds the same entries setList
	/// used.
	/// </summary>
	private void clearList()
	{
		for ( int i = 0; i < _infos.Count; i++ )
		{
			csCollectItem item = _objItems[ i ].GetComponent<csCollectItem>();
			item.evBuyItem -= evBuyItem;
		}
	}

	/// <summary>
	/// Shows and initialises one slot per entry, pairing _infos[i] with _objItems[i]; slots past
	/// the entry count are not touched.
	/// </summary>
	private void setList()
	{
		MyDebug.Log( "_infos.Count : " + _infos.Count );
		for ( int i = 0; i < _infos.Count; i++ )
		{
			_objItems[ i ].SetActive( true );

			csCollectItem item =  _objItems[ i ].GetComponent<csCollectItem>();
			item.evBuyItem += evBuyItem;
			item.Init( _infos[ i ], i );
		}
	}

	private void evBuyItem( CollectItemInfo info )
	{
		MyDebug.Log( "evBuyItem" );
		MyDebug.Log( "info.ItemType : " + info.ItemId );
		MyDebug.Log( "info.ItemType : " + info.ItemType );
		MyDebug.Log( "info.IsOpen : " + info.IsOpen );

		// Only a story item that is already open skips the confirmation. It jumps to the event
		// scene with the item's event id and passes COLLECT as the scene to return to.
		if ( info.ItemType.Equals( "S" ) && info.IsOpen )
		{
			MyDebug.Log( "evBuyItem@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@" );
			GM.MoveScene( csGameManager.SceneState.EVENT, new csEventSwapData( csGameManager.SceneState.COLLECT, 6, 0, info.EvtId ) );
		}
		else
		{
			csPopup.showPopupYESNO( info.ItemId, string.Empty, csGameManager.GetString( "E000042" ).Replace( "@s1", collect_item_name ).Replace( "@s2", info.Name ).Replace( "@d", info.NeedCnt.ToString() ),
				( string key ) =>
				{
					// The count check runs when yes is pressed, against nTotalCnt at that moment.
					// For example, with 5 collected and a need of 8, the shortage popup shows and
					// nothing is sent.
					if ( nTotalCnt >= info.NeedCnt )
					{
						sendBuyCollectItem( info.ItemId, info.EvtId );
					}
					else
					{
						csPopup.showPopupOK( string.Empty, string.Empty, csGameManager.GetString( "E000044" ).Replace( "@s", collect_item_name ), null );
					}
				},
				null			
			);
		}
	}

	// NetManager
	private void sendGetCollectInfo()
	{
		string[] args =
		{
		};

		GM.NetManager.SendPacket( args, csNetManager.Url_Type.EventGetCollectionList, this.gameObject, receiveData );
	}

	private void sendBuyCollectItem( string item_id, string evt_id )
	{
		string[] args =
		{
			"item_id", item_id,
			"evt_id", evt_id
		};

		GM.NetManager.SendPacket( args, csNetManager.Url_Type.EventCollectionExchange, this.gameObject, receiveData );
	}

	
	private bool receiveData( csNetManager.Url_Type type, string jsonStr )
	{
		if ( jsonStr == null || jsonStr.Equals( string.Empty ) )
		{
			return false;
		}

		JSONObject jsonObj = new JSONObject(jsonStr);
		
		if ( jsoUtil.jsoResultCheck( jsonObj ) )
		{	
			switch ( type )
			{
			case csNetManager.Url_Type.EventGetCollectionList:
			{
				TOPBAR.help_url = jsoUtil.jsoStringRead( jsonObj, "res_data", "help_url" );
				nTotalCnt = ( int )jsoUtil.jsoIntRead(jsonObj, "res_data", "userCnt" );
				_labelTotalCnt.text = csGameManager.GetString( "E000046" ).Replace( "@d", nTotalCnt.ToString() );
				int cnt = ( int )jsoUtil.jsoIntRead(jsonObj, "res_data", "itemCnt" );
				// The list is cleared before parsing so each reply replaces the previous entries;
				// itemCnt gives how many itemList elements to read.
				_infos.Clear();

				for ( int i = 0; i < cnt; i ++ )
				{
					string ireEvtId = jsoUtil.jsoStringRead( jsonObj, "res_data", "itemList", i, "evt_id" );
					string ireItemType = jsoUtil.jsoStringRead( jsonObj, "res_data", "itemList", i, "item_type" );
					string ireItemId = jsoUtil.jsoStringRead( jsonObj, "res_data", "itemList", i, "item_id" );
					string ireName = jsoUtil.jsoStringRead( jsonObj, "res_data", "itemList", i, "name" );
					int ireCnt = ( int )jsoUtil.jsoIntRead( jsonObj, "res_data", "itemList", i, "cnt" );
					int ireNeedCnt = ( int )jsoUtil.jsoIntRead( jsonObj, "res_data", "itemList", i, "need_cnt" );
					string ireSceOpenFlag = jsoUtil.jsoStringRead( jsonObj, "res_data", "itemList", i, "sce_open_flag" );

					CollectItemInfo info = new CollectItemInfo();
					info.EvtId = ireEvtId;
					info.ItemId = ireItemId;
					info.ItemType = ireItemType;
					info.Name = ireName;
					info.Cnt = ireCnt;
					info.NeedCnt = ireNeedCnt;
					// Only the flag string Y counts as open.
					info.IsOpen = ireSceOpenFlag == "Y"? true : false;

					_infos.Add( info );
				}	
				
				setList();
			}
				break;

			case csNetManager.Url_Type.EventCollectionExchange:
			{
				nTotalCnt = ( int )jsoUtil.jsoIntRead(jsonObj, "res_data", "userCnt" );
				_labelTotalCnt.text = csGameManager.GetString( "E000046" ).Replace( "@d", nTotalCnt.ToString() );
				string item_id = jsoUtil.jsoStringRead( jsonObj, "res_data", "item_id" );
				string item_type = jsoUtil.jsoStringRead( jsonObj, "res_data", "item_type" );
				
				// For a story item, the matching entry is marked open and the slots are rebuilt so
				// its button switches to move. U and A items only show a popup with the item's
				// name, and their list entries are left unchanged.
				if ( item_type.Equals( "S" ) )
				{
					csCollectItemInfo citem = GM.StringManager.getCollectItem( item_id );
					for ( int i = 0; i < _infos.Count; i ++ )
					{
						CollectItemInfo info = _infos[ i ];
						if ( info.ItemId.Equals( item_id ) )
						{
							info.IsOpen = true;
							break;
						}
					}
					clearList();
					setList();
					csPopup.showPopupOK( string.Empty, string.Empty, csGameManager.GetString( "E000045" ).Replace( "@s", citem.Name ), null );
				}
				else if ( item_type.Equals( "U" ) )
				{
					csItemInfo item = GM.StringManager.getItem( item_id );

					csPopup.showPopupOK( string.Empty, string.Empty, csGameManager.GetString("E000043").Replace( "@s", item.Name), null );
				}
				else if ( item_type.Equals( "A" ) )
				{
					csAvatarItemInfo item = GM.StringManager.getAvatarItem( item_id );
					csPopup.showPopupOK( string.Empty, string.Empty, csGameManager.GetString("E000043").Replace( "@s", item.Name), null );
				}
			}
				break;
			}
		}
		
		return true;
	}
}
