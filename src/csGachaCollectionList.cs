/*
 * Shows a paged list of gacha collection events from the server, along with the player's two
 * ticket counts. Start requests page 1 with eight entries per page. receiveData works out the page
 * count and adds one list row per returned event. Each row's sheet tap comes back to
 * evTouchCollectionSheet. evAddAction fetches other pages only inside the known page range and
 * only while no request is in flight. If GachaAniData holds won items when a list response
 * arrives, a result popup opens with those items and the field is cleared so it shows once. Back
 * navigation depends on how Gacha was initialised.
 */
using UnityEngine;

public class csGachaCollectionList : csFullSCComponentBase
{
	//	ObjectFile
	[SerializeField] private csTableItemManager _tableManager;
	[SerializeField] private UILabel _labelGachaTicketNum;
	[SerializeField] private UILabel _labelGachaTicket5Num;
	
	/// <summary>
	/// Starts at -1 so no valid page equals it before Start sets page 1. evAddAction compares
	/// against it to avoid re-requesting the page already loaded.
	/// </summary>
	private int currentPage = -1;
	/// <summary>
	/// Stays 0 until the first list response arrives, so evAddAction rejects every page until then.
	/// </summary>
	private int mMaxPage;
	
	//	EventGachaAnimationSwapData
	private csGachaAnimationSwapData _gachaAniData;
	public csGachaAnimationSwapData GachaAniData
	{
		get{ return _gachaAniData; }
		set{ _gachaAniData = value; }
	}

	//	csGacha
	private csGacha _gacha;
	public csGacha Gacha
	{
		get{ return _gacha; }
		set{ _gacha = value; }	
	}

	/// <summary>
	/// Loads the list prefab from Resources, parents it under the given object at unit local scale,
	/// and sets its local Z to -10.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Gacha/GachaCollectionList";
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if(obj == null) 
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		csAssistFunc.LocalTransformSetZ(obj.transform, -10);
		
		return obj;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		_tableManager.StartUpdate();
		currentPage = 1;
		// The page size 8 here must match the divisor receiveData uses to compute mMaxPage.
		sendGetEventList("3", currentPage, 8);

		_labelGachaTicketNum.text = GM.GameInfo.GachaInfo.CollectionGacha.ToString();
		_labelGachaTicket5Num.text = GM.GameInfo.GachaInfo.CollectionGacha12.ToString();

		// evBack chooses the destination when the top bar's back button fires.
		TOPBAR.evBack += evBack;
	}

	void OnDestroy()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Closes this view and recreates the gacha top screen under the object tagged "MainPanel".
	/// </summary>
	private void OnPrevView()
	{
		OnBack();
		csGachaTop.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
	}

	private void OnHelp()
	{
		csHelp.showHelp(csHelp.MenuType.GACHA);
	}

	private void evBack()
	{
		// When the list was opened from an event, back returns to the previous scene instead of
		// the gacha top screen.
		if(Gacha != null && Gacha.MyInitType == csGacha.InitType.CollectionListFromEvent)
		{
			GM.MovePrevScene();
		}
		else
		{
			OnPrevView ();
		}
	}

	private void addItem(string gachaCollectionId, string type, string posterImg)
	{
		GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Gacha/GachaCollectionListItem");
		
		if (item != null) {
			csGachaCollectionListItem scrollItem = null;
			
			scrollItem = item.GetComponent<csGachaCollectionListItem>();
			scrollItem.Init(gachaCollectionId, type, posterImg);
			// A tap on a row's sheet button reaches evTouchCollectionSheet, which replaces this
			// list with the collection view.
			scrollItem.evCollectionSheet += evTouchCollectionSheet;
		}
	}

	private void evAddAction(int page)
	{
		// Rejects non-positive pages, the page already shown, and pages past mMaxPage.
		if(page <= 0 || currentPage == page || page > mMaxPage ){
			return ;
		}

		// Skips the request while GM.NetManager.isConnect is true. currentPage is left unchanged,
		// so the same page can be asked for again later.
		if ( GM.NetManager.isConnect == true ) {
			return ;
		}

		currentPage = page;
		sendGetEventList("3", currentPage, 8);
	}

	private void evTouchCollectionSheet(string collectionId, string type, string posterImg)
	{
		// Closes this list first, then builds the collection view under "MainPanel" and passes it
		// the tapped row's id, type and poster image.
		OnBack ();
		GameObject parent = GameObject.FindGameObjectWithTag("MainPanel");
		csGachaCollection collection = csGachaCollection.getObjectFromPrefab(parent).GetComponent<csGachaCollection> ();
		collection.Init(collectionId, type, posterImg);
	}
	/// <summary>
	/// SendPackets
	/// <summary>
	private void sendGetEventList(string eventType, int page, int max_list)
	{
		// Flattened key/value pairs, where each name is followed by its value.
		string[] MemberList = new string[]{"evt_type", eventType,
											"page", page.ToString(),
											"max_list", max_list.ToString()};
		
		GM.NetManager.SendPacket(MemberList, csNetManager.Url_Type.EventGetEventList, this.gameObject, receiveData);
	}

	/// <summary>
	/// PacketsToJsonObject
	/// <summary>
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// A null or empty response returns false without touching the list.
		if(jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}

		JSONObject jso = new JSONObject(jsonStr);
		if( jsoUtil.jsoResultCheck(jso) )
		{
			switch(type)
			{
				case csNetManager.Url_Type.EventGetEventList:
					int total_cnt = jsoUtil.jsoIntRead(jso, "res_data", "total_cnt");
					// Rounds up when dividing by the page size of 8. For 20 entries, 20/8+1 = 3
					// pages. For 16 entries it also gives 3, then the exact-multiple branch lowers
					// it to 2. For 0 entries it gives 1.
					mMaxPage = (total_cnt / 8) + 1;
					
					if(total_cnt >= 8 && (total_cnt % 8) == 0){
						mMaxPage--;
					}

					int item_cnt = jsoUtil.jsoIntRead(jso, "res_data", "event_cnt");
					// Loops over event_cnt rather than total_cnt, so only the entries in this
					// response are added.
					for(int i = 0; i < item_cnt; i++)
					{
						string gachaCollectionId = jsoUtil.jsoStringRead(jso, "res_data", "events", i, "evt_id");
						string evtType = jsoUtil.jsoStringRead(jso, "res_data", "events", i, "evt_type");
						string posterImg = jsoUtil.jsoStringRead(jso, "res_data", "events", i, "img_poster");
						
						addItem(gachaCollectionId, evtType, posterImg);
					}

						// Checked on every list response while won items are pending. Setting
						// _gachaAniData to null below makes the popup open only once.
						if(_gachaAniData != null && _gachaAniData.ItemList.Count > 0)
						{
						GameObject obj = csGachaGetItem.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
						csGachaGetItem getItem =  obj.GetComponent<csGachaGetItem>() ;
						getItem.ItemList = _gachaAniData.ItemList;
						_gachaAniData = null;

						// Going to the closet from the result popup passes GACHA in the swap data.
						getItem.evMoveToCloset += () =>
						{
							csSceneSwapData data = new csSceneSwapData( csGameManager.SceneState.GACHA, (byte)0, (byte)0 );	
							GM.MoveScene(csGameManager.SceneState.MYCLOTHES, data);
						};

						// The story button builds story-load swap data with MYROOM and
						// EVENT_STORY, sets the story id from the popup, and moves without pushing
						// onto the scene stack.
						getItem.evStory += (int id) =>
						{
							csLoadStorySwapData data = new csLoadStorySwapData( csGameManager.SceneState.MYROOM, StoryType.EVENT_STORY );	
							data.ScenePrevInitType = 1;
							data.EventStoryId = id;

							GM.MoveSceneNoStack( csGameManager.SceneState.STORY_LOAD, data );
						};
					}

					break;
			}
		}
		// Any non-empty response returns true, whether or not the result check passed.
		return true;
	}
}
