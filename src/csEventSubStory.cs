/*
 * Shows an event side-story screen and routes each story, mission and set-item click to the
 * matching scene or popup. Start hooks the top-bar back button and requests the event details for
 * EventId. ReceiveData turns the reply into _eventData and fills the seven-slot datas array, which
 * holds the prolog plus a main entry and an episode entry for characters 1 to 3, and it also
 * toggles the buttons and loads the banner. The click handlers read a slot from datas and choose
 * between replay, a direct story load, a mission, or a heart/love-ticket popup. They use
 * _eventData.Id, so they depend on the reply having arrived. The screen type set by Init decides
 * where back leads and whether story loads carry ScenePrevInitType 1.
 */
using UnityEngine;

/// <summary>
/// 이벤트 화면에서 외전 정보 표시창용 클래스
/// </summary>
public class csEventSubStory : csFullSCComponentBase
{
	/// <summary>
	/// Indices shared by datas, _spriteStory and _spriteSets. The values run from 0 to 6 and match
	/// the seven-element arrays. For example, Main_Char_02 is 3 and Epi_Char_02 is 4, so main
	/// entries sit at odd slots and episode entries at even slots after the prolog.
	/// </summary>
	enum Type
	{
		Prolog		=	0,
		Main_Char_01,
		Epi_Char_01,
		Main_Char_02,
		Epi_Char_02,
		Main_Char_03,
		Epi_Char_03
	};

    /// <summary>
    /// Start sends this value to the server as evt_id, so the creator must set it before Start
    /// runs.
    /// </summary>
    [HideInInspector]
    public string EventId = string.Empty;

	[SerializeField] private UITexture _textureBanner;
	[SerializeField] private UILabel _labelDetail;
	/// <summary>
	/// ReceiveData fills the three summary labels from summary1, summary2 and summary3 of the
	/// reply, in that order.
	/// </summary>
	[SerializeField] private UILabel _labelSummary01;
	[SerializeField] private UILabel _labelSummary02;
	[SerializeField] private UILabel _labelSummary03;
	/// <summary>
	/// Holds one entry per Type slot. ReceiveData replaces entries by sce_type and char_no, and a
	/// slot the reply does not cover keeps its previous value. The story click handlers return
	/// early when their slot is null.
	/// </summary>
	[SerializeField] private EventSubStoryData[] datas = new EventSubStoryData[7];
	/// <summary>
	/// Story buttons per slot. ReceiveData enables a button only when that slot's isOpen is true.
	/// </summary>
	[SerializeField] private GameObject[] _spriteStory = new GameObject[7];
	/// <summary>
	/// Set-item buttons per slot. Their "Background" child sprite is switched to a completion
	/// sprite once the set is bought, either from the reply or right after a purchase here.
	/// </summary>
	[SerializeField] private GameObject[] _spriteSets = new GameObject[7];

	/// <summary>
	/// Built only when an EventGetEventDetail reply arrives. Its Id is passed on by every story,
	/// mission and closet transition in this class.
	/// </summary>
	private EventData _eventData;
	/// <summary>
	/// Screen mode given by Init. SubStoryReplay sends back to the replay list and marks each story
	/// load with ScenePrevInitType 1.
	/// </summary>
	private csEvent.eEventType type;

	/// <summary>
	/// Loads the EventSubStory prefab under C.getPrefabPath() and instantiates it at the origin. It
	/// then parents it under parent, resets its local scale to 1 and sets its local Z to -50.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string prefabPath = C.getPrefabPath() + "Event/EventSubStory";
		GameObject obj = Instantiate(Resources.Load(prefabPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(obj == null) { Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null"); }
		obj.transform.parent		= parent.transform;
		obj.transform.localScale	= new Vector3(1.0f, 1.0f, 1.0f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -50.0f);
		return obj;
	}

	protected override void Start()
	{
		base.Start();
		// Routes the top-bar back button to evBack for as long as this screen is up.
		TOPBAR.evBack += new csTopBar.TopBarBack( evBack );

        // The request is answered asynchronously, and the labels, buttons and datas stay unfilled
        // until ReceiveData handles the reply.
        SendGetEventList(EventId);
	}

	/// <summary>
	/// 이벤트 화면관련 초기화시
	/// </summary>
	/// <param name="type">이벤트 화면 종류</param>
	public void Init(csEvent.eEventType type)
	{
		this.type	=	type;
	}

	/// <summary>
	/// 상단바 뒤로가기 이벤트
	/// </summary>
	private void evBack()
	{
		// OnBack from the base component runs first, and then a new event list is created under
		// MAINPANEL.
		OnBack();
		csEventList load = csEventList.getObjectFromPrefab(MAINPANEL).GetComponent<csEventList>();
		// Only replay mode initialises the new list as ReplayList. In any other mode the list is
		// left as its prefab sets it up.
		if(type == csEvent.eEventType.SubStoryReplay)
		{
			load.Init(csEvent.eEventType.ReplayList);
		}
	}

	/// <summary>
	/// 외전 프롤로그 클릭시
	/// </summary>
	private void OnProlog()
	{
		string event_id	=	_eventData.Id;
		// The prolog's scenario id comes from slot 0, which ReceiveData fills from an entry with
		// sce_type 0.
		string event_no	=	datas[(int)Type.Prolog].sce_id;
        
		csLoadStorySwapData nextInitData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, StoryType.SUBSTORY_PROLOG, event_id, event_no, (int)0);
        // Passes MYROOM, the screen type as a byte, and the event id along with the story request.
        // The story scene can use these to return to this event screen.
        nextInitData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)type, 0, event_id);
		if(type == csEvent.eEventType.SubStoryReplay)
		{
			// Marks that the story was opened from the replay list, mirroring the back behaviour
			// in evBack.
			nextInitData.ScenePrevInitType = 1; 
		}
		GM.MoveScene(csGameManager.SceneState.STORY_LOAD, nextInitData);
	}
	
	/// <summary>
	/// 정편 1화 클릭시
	/// </summary>
	private void OnMainStory(string param)
	{
		EventSubStoryData event_data = null;
		// param "1" to "3" selects the character's main slot. Any other value leaves event_data
		// null, so the method returns without action.
		switch(param)
		{
		case "1":
			event_data = datas[(int)Type.Main_Char_01];
			break;
		case "2":
			event_data = datas[(int)Type.Main_Char_02];
			break;
		case "3":
			event_data = datas[(int)Type.Main_Char_03];
			break;
		}

		if(event_data == null) return;
		// Closed slots ignore clicks, which matches their buttons being hidden by ReceiveData.
		if(event_data.isOpen == false) return;

		// 클리어한 경우 다시보기
		if(event_data.is_clear == true)
		{
			// A cleared story is replayed from its open stage with scene 0, and no cost is
			// checked.
			csLoadStorySwapData nextInitData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, StoryType.SUBSTORY_REPLAY, _eventData.Id.ToString(), event_data.sce_id, (int)event_data.open_stage_no, 0);
			nextInitData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)type, 0, _eventData.Id);
			if(type == csEvent.eEventType.SubStoryReplay)
			{
				nextInitData.ScenePrevInitType = 1;
			}
			GM.MoveScene(csGameManager.SceneState.STORY_LOAD, nextInitData);
		}
		else if(event_data.isUseSetitem)
		{
			// Once the set item is bought, the story opens directly at the stored open stage and
			// scene, with no heart or ticket check.
			csLoadStorySwapData nextInitData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, StoryType.SUBSTORY_MAIN, _eventData.Id.ToString(), event_data.sce_id, (int)event_data.open_stage_no, (int)event_data.open_scene_no);
			nextInitData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)type, 0, _eventData.Id);
			if(type == csEvent.eEventType.SubStoryReplay)
			{
				nextInitData.ScenePrevInitType = 1; 
			}
			GM.MoveScene(csGameManager.SceneState.STORY_LOAD, nextInitData);
		}
		else if(event_data.mission > 0)
		{
			// A positive mission count sends the player to the mission scene instead of the story.
			MoveStoryMission(event_data);
			return;
		}
		else
		{
			csFileManager file = new csFileManager(GM);
			// Reads the locally stored story data for this event, scenario, character and stage. A
			// positive size lets the story open without spending anything.
			int bubble_size = file.ReadSubStoryData(_eventData.Id, 
			                                        event_data.sce_id.ToString(), 
			                                        event_data.char_no.ToString(), 
			                                        event_data.open_stage_no.ToString());
			if(bubble_size > 0)
			{
				csLoadStorySwapData nextInitData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, StoryType.SUBSTORY_MAIN, _eventData.Id.ToString(), event_data.sce_id, (int)event_data.open_stage_no, (int)event_data.open_scene_no);
				nextInitData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)type, 0, _eventData.Id);
				if(type == csEvent.eEventType.SubStoryReplay)
				{
					nextInitData.ScenePrevInitType = 1; 
				}
				GM.MoveScene(csGameManager.SceneState.STORY_LOAD, nextInitData);
			}
			else
			{
				// This path charges a heart or a love ticket through UseLoveTicket, and the string
				// ids are parsed to int. An open_scene_no of 0 is sent as scene 1, while a value
				// of 3 stays 3.
				UseLoveTicket(event_data.char_no, csAssistFunc.getIntParser(event_data.sce_id), csAssistFunc.getIntParser(_eventData.Id), event_data.open_stage_no, event_data.open_scene_no <= 0 ? (byte)1 : event_data.open_scene_no);
			}
		}


	}

	/// <summary>
	/// 에피소드 0화 클릭시
	/// </summary>
	private void OnEpiStory(string param)
	{
		EventSubStoryData event_data = null;
		// Follows the same branch order as OnMainStory, which is cleared, then set bought, then
		// mission, then local data, then ticket. Here param "1" to "3" maps to the episode slots
		// 2, 4 and 6.
		switch(param)
		{
		case "1":
			event_data = datas[(int)Type.Epi_Char_01];
			break;
		case "2":
			event_data = datas[(int)Type.Epi_Char_02];
			break;
		case "3":
			event_data = datas[(int)Type.Epi_Char_03];
			break;
		}

		if(event_data == null) return;
		if(event_data.isOpen == false) return;

		if(event_data.is_clear == true)
		{
			// 클리어한 경우 다시보기
			csLoadStorySwapData nextInitData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, StoryType.SUBSTORY_REPLAY, _eventData.Id.ToString(), event_data.sce_id, (int)event_data.open_stage_no, 0);
			nextInitData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)type, 0, _eventData.Id);
			if(type == csEvent.eEventType.SubStoryReplay)
			{
				nextInitData.ScenePrevInitType = 1; 
			}
			GM.MoveScene(csGameManager.SceneState.STORY_LOAD, nextInitData);
		}
		else if(event_data.isUseSetitem)
		{
			csLoadStorySwapData nextInitData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, StoryType.SUBSTORY_MAIN, _eventData.Id.ToString(), event_data.sce_id, (int)event_data.open_stage_no, (int)event_data.open_scene_no);
			nextInitData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)type, 0, _eventData.Id);
			if(type == csEvent.eEventType.SubStoryReplay)
			{
				nextInitData.ScenePrevInitType = 1; 
			}
			GM.MoveScene(csGameManager.SceneState.STORY_LOAD, nextInitData);
		}
		else if(event_data.mission > 0)
		{
			MoveStoryMission(event_data);
			return;
		}
		else
		{
			csFileManager file = new csFileManager(GM);
			int bubble_size = file.ReadSubStoryData(_eventData.Id, 
			                                        event_data.sce_id.ToString(), 
			                                        event_data.char_no.ToString(), 
			                                        event_data.open_stage_no.ToString());
			if(bubble_size > 0)
			{
				csLoadStorySwapData nextInitData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, StoryType.SUBSTORY_MAIN, _eventData.Id.ToString(), event_data.sce_id, (int)event_data.open_stage_no, (int)event_data.open_scene_no);
				nextInitData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)type, 0, _eventData.Id);
				if(type == csEvent.eEventType.SubStoryReplay)
				{
					nextInitData.ScenePrevInitType = 1; 
				}
				GM.MoveScene(csGameManager.SceneState.STORY_LOAD, nextInitData);
			}
			else
			{
				// Uses the same ticket path and scene-0-to-1 clamp as the main story.
				UseLoveTicket(event_data.char_no, csAssistFunc.getIntParser(event_data.sce_id), csAssistFunc.getIntParser(_eventData.Id), event_data.open_stage_no, event_data.open_scene_no <= 0 ? (byte)1 : event_data.open_scene_no);
			}
		}
	}

	/// <summary>
	/// 스토리 미션 실행
	/// </summary>
	private void MoveStoryMission(EventSubStoryData event_data)
	{
		// The mission swap data takes the event id and scenario id as ints. Note that the open
		// scene number comes before the open stage number here, which is the reverse of the story
		// swap data order.
		csMissionSwapData nextInitData = new csMissionSwapData(csMission.Type.SubStory, 
		                                                       csAssistFunc.getIntParser(_eventData.Id), 
		                                                       event_data.char_no, 
		                                                       csAssistFunc.getIntParser(event_data.sce_id), 
		                                                       (int)event_data.open_scene_no, 
		                                                       (int)event_data.open_stage_no, false, false);
		// Records this event screen as the scene the mission was launched from.
		nextInitData.PrevScene     = csGameManager.SceneState.EVENT;
		// 2단계 전 씬으로 이동처리
		nextInitData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, 1, 0, _eventData.Id);
		GM.MoveScene(csGameManager.SceneState.MISSION, nextInitData);
	}

	/// <summary>
	/// popup overflow window
	/// </summary>
	private void showPopOverFlow()
	{
		// YES opens the item-slot shop through evAddItemSlot, and NO only closes the popup.
		csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("E000034")/*아이템 슬롯이 초과되었습니다. 장착 슬롯을 1칸 추가하시겠습니까?*/, new csPopup.PopupActionYes(evAddItemSlot), null);
	}

	/// <summary>
	/// 아이템 슬롯을 추가한다.
	/// </summary>
	private void evAddItemSlot(string key)
	{
		// Looks up the main panel by its "MainPanel" tag and opens the sale list stored under
		// "sale_item_list_10".
		GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csBuySaleItems saleItems = obj.GetComponent<csBuySaleItems>();
		saleItems.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_10"));
	}

	/// <summary>
	/// 정편 클릭시 정편세트아이템관련 처리
	/// </summary>
	private void OnBuyMainSet(string param)
	{
		string key		=	param;
		string subKey	=	string.Empty;
		// This local type shadows the screen-mode field, so the closures below capture the slot
		// index. Any param other than "1" to "3" leaves it at 0 and leaves subKey empty.
		int type		=	0;
		switch(key)
		{
		case "1":
			type		=	(int)Type.Main_Char_01;
			subKey		=	C.SUBSTORY_SETITEM_MAIN_CHAR01();
			break;
		case "2":
			type		=	(int)Type.Main_Char_02;
			subKey		=	C.SUBSTORY_SETITEM_MAIN_CHAR02();
			break;
		case "3":
			type		=	(int)Type.Main_Char_03;
			subKey		=	C.SUBSTORY_SETITEM_MAIN_CHAR03();
			break;
		}

		//-- 이미 구입한 경우 확인시킨뒤 return
		if(datas[type].isUseSetitem)
		{
			csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("E000031"), null);
			return;
		}
		//-- 열리지 않은 경우 외전 진행시키지 못하게 처리
		else if(!datas[type].isOpen)
		{
			return;
		}
		// 클리어한 경우 팝업 호출 안되도록 처리
		else if(datas[type].is_clear == true) return;
		
		// The config key resolves to a sale id, and the sale id resolves to its sales info. When
		// no sales info is found, nothing is shown.
		string sale_id		=	GM.StringManager.GetKeyItemFromXML(subKey);
		csSalesInfo salesInfo = GM.StringManager.getSales(sale_id);
		if(salesInfo != null)
		{
			csEventBuyItem eventBuyItem	=	csEventBuyItem.getObjectFromPrefab(MAINPANEL).GetComponent<csEventBuyItem>();
			// First shows the clear item and mission items as a preview. The purchase view opens
			// only when the player answers yes.
			eventBuyItem.Init(datas[type].clear_item_id, datas[type].mission_items);
			eventBuyItem.evYes += delegate() { 
				csBuySaleItems buySaleItem = csBuySaleItems.getObjectFromPrefab(MAINPANEL).GetComponent<csBuySaleItems>();
				// Sets up a purchase of one unit of the set sale for this event and slot.
				buySaleItem.InitSaleItem(1, sale_id, _eventData.Id, datas[type]);
				buySaleItem.IsUseThisView	=	true;
				buySaleItem.evFinishedBuy	+=	delegate(csSalesInfo saleInfo) 
					{ 
					// Marks the slot as bought locally, so that later clicks take the isUseSetitem
					// branch without waiting for a new server reply.
					datas[type].isUseSetitem = true;
					_spriteSets[type].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "event_prequel_btn_set_item_completion";
					csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("E000021")/*구입한 의상으로 코디하시겠습니까?*/, 
						new csPopup.PopupActionYes(evMoveCloset), null);
					};
				// When the purchase fails for lack of item slots, the player is offered to add a
				// slot.
				buySaleItem.evAddSlot 		+= 	new csBuySaleItems.AddSlot(showPopOverFlow);
			};
		}
	}
	
	/// <summary>
	/// 에피소드 0화 클릭시 에피소드 세트아이템관련 처리
	/// </summary>
	private void OnBuyEpiSet(string param)
	{
		// Mirrors OnBuyMainSet for the episode slots. The differences are the episode set keys and
		// the "_01" completion sprite.
		string key		=	param;
		string subKey	=	string.Empty;
		int type		=	0;
		switch(key)
		{
		case "1":
			type		=	(int)Type.Epi_Char_01;
			subKey		=	C.SUBSTORY_SETITEM_EPIA_CHAR01();
			break;
		case "2":
			type		=	(int)Type.Epi_Char_02;
			subKey		=	C.SUBSTORY_SETITEM_EPIA_CHAR02();
			break;
		case "3":
			type		=	(int)Type.Epi_Char_03;
			subKey		=	C.SUBSTORY_SETITEM_EPIA_CHAR03();
			break;
		}

		//-- 이미 구입한 경우 확인시킨뒤 return
		if(datas[type].isUseSetitem)
		{
			csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("E000031"), null);
			return;
		}
		//-- 열리지 않은 경우 외전 진행시키지 못하게 처리
		else if(!datas[type].isOpen)
		{
			return;
		}
		// 클리어한 경우 팝업 호출 안되도록 처리
		else if(datas[type].is_clear == true) return;

		string sale_id		=	GM.StringManager.GetKeyItemFromXML(subKey);
		csSalesInfo salesInfo = GM.StringManager.getSales(sale_id);
		if(salesInfo != null)
		{
			csEventBuyItem eventBuyItem	=	csEventBuyItem.getObjectFromPrefab(MAINPANEL).GetComponent<csEventBuyItem>();
			eventBuyItem.Init(datas[type].clear_item_id, datas[type].mission_items);
			eventBuyItem.evYes += delegate() { 
				csBuySaleItems buySaleItem = csBuySaleItems.getObjectFromPrefab(MAINPANEL).GetComponent<csBuySaleItems>();
				buySaleItem.InitSaleItem(1, sale_id, _eventData.Id, datas[type]);
				buySaleItem.IsUseThisView	=	true;
				buySaleItem.evFinishedBuy	+=	delegate(csSalesInfo saleInfo) 
				{ 
						// The local update makes later episode clicks skip the ticket check, as in
						// the main-story purchase.
						datas[type].isUseSetitem = true;
						_spriteSets[type].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "event_prequel_btn_set_item_completion_01";
						csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("E000021")/*구입한 의상으로 코디하시겠습니까?*/, 
								new csPopup.PopupActionYes(evMoveCloset), null);
				};
			};
		}
	}
	
	/// <summary>
	/// 의상구입후 옷장으로 이동한다.
	/// </summary>
	private void evMoveCloset(string key)
	{
		//옷장으로 GOTO~
		csSceneSwapData initData = new csSceneSwapData(csGameManager.SceneState.EVENT, 0, 0);
		// Opens the closet with a return path to this event, using a fixed screen-type byte of 1.
		initData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, 1, 0, _eventData.Id);
		GM.MoveScene(csGameManager.SceneState.MYCLOTHES, initData);
	}

	/// <summary>
	/// 외전의 세트아이템을 획득한다.
	/// </summary>
	private void GetSetItem(EventSubStoryData data, string sale_id)
	{
	}

	/// <summary>
	/// 하트 재화 소모 검사 처리
	/// </summary>
	private void UseLoveTicket(byte char_no, int sce_id, int event_id, byte stage, byte scene)
	{
		// Checks funds in a fixed order. Hearts (parsed from a string) are used first, then love
		// tickets, and otherwise the shop opens. For example, with Heart "0" and LoveTicket 2, the
		// popup opens in mode 3.
		if(int.Parse(GM.GameInfo.UserInfo.Heart) > 0)
		{
			GameObject obj		=	csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csStoryUseTicketPop useTicketPop	=	obj.GetComponent<csStoryUseTicketPop>();
			useTicketPop.Init(2, event_id, sce_id, stage, scene, char_no);
			// The story loads only after the popup reports that the player chose to continue.
			useTicketPop.evNextStory	+=	delegate()  {
				csLoadStorySwapData nextInitData	=	new csLoadStorySwapData(csGameManager.SceneState.EVENT, StoryType.SUBSTORY_MAIN, event_id.ToString(), sce_id.ToString(), stage, scene);
				nextInitData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)type, 0, _eventData.Id);
				if(type == csEvent.eEventType.SubStoryReplay)
				{
					nextInitData.ScenePrevInitType = 1; 
				}
				GM.MoveScene(csGameManager.SceneState.STORY_LOAD, nextInitData);
			};
		}
		else if(GM.GameInfo.HaveItemInfo.LoveTicket > 0)
		{
			GameObject obj		=	csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csStoryUseTicketPop useTicketPop	=	obj.GetComponent<csStoryUseTicketPop>();
			// Mode 3 sets up the same popup for spending a love ticket instead of a heart.
			useTicketPop.Init(3, event_id, sce_id, stage, scene, char_no);
			useTicketPop.evNextStory	+=	delegate() { 
				csLoadStorySwapData nextInitData	=	new csLoadStorySwapData(csGameManager.SceneState.EVENT, StoryType.SUBSTORY_MAIN, event_id.ToString(), sce_id.ToString(), stage, scene);
				nextInitData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)type, 0, _eventData.Id);
				if(type == csEvent.eEventType.SubStoryReplay)
				{
					nextInitData.ScenePrevInitType = 1; 
				}
				GM.MoveScene(csGameManager.SceneState.STORY_LOAD, nextInitData);
			};
		}
		// 구입창으로 가서 추가한 다음 다시 구입처리 진행
		else
		{
			GameObject obj		=	csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csBuySaleItems saleItems = obj.GetComponent<csBuySaleItems>();
			// With neither hearts nor tickets, the sale list stored under "sale_item_list_01"
			// opens.
			saleItems.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_01"));
			saleItems.IsUseThisView	=	true;
			saleItems.evFinishedBuy	+=	delegate(csSalesInfo salesInfo) {
				// After a purchase, the method runs again, so the funds are checked anew and the
				// matching popup opens.
				UseLoveTicket(char_no, sce_id, event_id, stage, scene);
			};
		}
	}

	/// <summary>
	/// 외전 구입리스트
	/// </summary>
	private void SendGetEventList(string evt_id)
	{
        // The packet contents are a flat list in which each key is followed by its value.
        string[] contents		=	new string[]{"evt_id", evt_id};
		// The reply goes to ReceiveData along with the request's Url_Type.
		GM.NetManager.SendPacket(contents, csNetManager.Url_Type.EventGetEventDetail, gameObject, new System.Func<csNetManager.Url_Type, string, bool>(ReceiveData));
	}

	/// <summary>
	/// 패킷 받은 이벤트
	/// </summary>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// A null or empty reply returns false. Any other reply returns true, even when the result
		// check fails.
		if (jsonStr == null || jsonStr.Equals(string.Empty)) { return false; }

		JSONObject jso = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jso))
		{
			switch(type)
			{
			case csNetManager.Url_Type.EventGetEventDetail:
				{
					string evt_id	=	jsoUtil.jsoStringRead(jso, "res_data", "evt_id");
					byte evt_type	=	jsoUtil.jsoByteRead(jso, "res_data", "evt_type");
					string evt_title=	jsoUtil.jsoStringRead(jso, "res_data", "evt_title");
					string evt_de	=	jsoUtil.jsoStringRead(jso, "res_data", "evt_detail");
					string summary1	=	jsoUtil.jsoStringRead(jso, "res_data", "summary1");
					string summary2	=	jsoUtil.jsoStringRead(jso, "res_data", "summary2");
					string summary3	=	jsoUtil.jsoStringRead(jso, "res_data", "summary3");
					string banner	=	jsoUtil.jsoStringRead(jso, "res_data", "banner");
					string thumb	=	jsoUtil.jsoStringRead(jso, "res_data", "img_thumbnail");
					string poster	=	jsoUtil.jsoStringRead(jso, "res_data", "poster");
					string img_title=	jsoUtil.jsoStringRead(jso, "res_data", "img_title");
					string opendate	=	jsoUtil.jsoStringRead(jso, "res_data", "opendate");
					string closedate=	jsoUtil.jsoStringRead(jso, "res_data", "closedate");
					// Every detail field is read from under res_data, and the last two constructor
					// arguments are passed as empty strings.
					_eventData = new EventData(evt_id, evt_type, evt_title, evt_de, summary1, summary2, summary3, banner, thumb, poster, img_title, opendate, closedate, string.Empty, string.Empty);

					int sce_cnt		=	jsoUtil.jsoIntRead(jso, "res_data", "sce_cnt");
					// sce_cnt bounds the loop over the sces array, so a count of 0 leaves datas
					// unchanged.
					for(int i = 0; i < sce_cnt; i++)
					{
						string sce_id				=	jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "sce_id");
						byte char_no				=	jsoUtil.jsoByteRead(jso, "res_data", "sces", i, "char_no");
						byte sce_type				=	jsoUtil.jsoByteRead(jso, "res_data", "sces", i, "sce_type");
						string clear_item_id		=	jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "clear_item_id");
						string isOpen				=	jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "opened");
						string isNeedTicket			=	jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "need_loveticket");
						string isUseSetitem			=	jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "use_setitem");
						byte open_stage_no			=	jsoUtil.jsoByteRead(jso, "res_data", "sces", i, "open_stage_no");
						byte open_scene_no			=	jsoUtil.jsoByteRead(jso, "res_data", "sces", i, "open_scene_no");
						string mission_items		=	jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "mission_items");
						byte mission_cnt			=	jsoUtil.jsoByteRead(jso, "res_data", "sces", i, "mission");
						string mission_item_id		=	jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "mission_item_id");
						string is_clear				=	jsoUtil.jsoStringRead(jso, "res_data", "sces", i, "is_clear");
						EventSubStoryData data		=	new EventSubStoryData(
							sce_id, 
	                        sce_type,
                            char_no,
                            clear_item_id, 
                            isOpen.Equals("1"), 
							isNeedTicket.Equals("1"), 
							isUseSetitem.Equals("1"), 
                            open_stage_no, 
							open_scene_no,
							mission_items, 
							mission_cnt,
							mission_item_id,
							is_clear.Equals("1"));
						MyDebug.Log("charNo : " + char_no);
						// Slots are chosen by sce_type and char_no. For example, sce_type 3 with
						// char_no 2 fills datas[4] (Epi_Char_02). Types 2 and 4, and char_no
						// values outside 1 to 3, are read but not stored.
						switch(sce_type)
						{
						case 0:
								datas[0]	=	data;
							break;
						case 1:
							if(char_no == 1)
							{
								datas[(int)Type.Main_Char_01]	=	data;

								// Both the story button and the set button for this slot are shown
								// only while the slot is open.
								csAssistFunc.SetEnableGameObject(_spriteStory[(int)Type.Main_Char_01], data.isOpen);
								csAssistFunc.SetEnableGameObject(_spriteSets[(int)Type.Main_Char_01], data.isOpen);
								if(data.isUseSetitem)
								{
									// A set already bought shows the completion sprite. Main slots
									// use the base name, while episode slots use the "_01"
									// variant.
									_spriteSets[(int)Type.Main_Char_01].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "event_prequel_btn_set_item_completion";
								}
							}
							else if(char_no == 2)
							{
								datas[(int)Type.Main_Char_02]	=	data;

								csAssistFunc.SetEnableGameObject(_spriteStory[(int)Type.Main_Char_02], data.isOpen);
								csAssistFunc.SetEnableGameObject(_spriteSets[(int)Type.Main_Char_02], data.isOpen);
								if(data.isUseSetitem)
								{
									_spriteSets[(int)Type.Main_Char_02].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "event_prequel_btn_set_item_completion";
								}
							}
							else if(char_no == 3)
							{
								datas[(int)Type.Main_Char_03]	=	data;

								csAssistFunc.SetEnableGameObject(_spriteStory[(int)Type.Main_Char_03], data.isOpen);
								csAssistFunc.SetEnableGameObject(_spriteSets[(int)Type.Main_Char_03], data.isOpen);
								if(data.isUseSetitem)
								{
									_spriteSets[(int)Type.Main_Char_03].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "event_prequel_btn_set_item_completion";
								}
							}
							break;
						case 2:
								break;
						case 3:
							if(char_no == 1)
							{
								datas[(int)Type.Epi_Char_01]	=	data;

								csAssistFunc.SetEnableGameObject(_spriteStory[(int)Type.Epi_Char_01], data.isOpen);
								csAssistFunc.SetEnableGameObject(_spriteSets[(int)Type.Epi_Char_01], data.isOpen);
								if(data.isUseSetitem)
								{
									_spriteSets[(int)Type.Epi_Char_01].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "event_prequel_btn_set_item_completion_01";
								}
							}
							else if(char_no == 2)
							{
								datas[(int)Type.Epi_Char_02]	=	data;

								csAssistFunc.SetEnableGameObject(_spriteStory[(int)Type.Epi_Char_02], data.isOpen);
								csAssistFunc.SetEnableGameObject(_spriteSets[(int)Type.Epi_Char_02], data.isOpen);
								if(data.isUseSetitem)
								{
									_spriteSets[(int)Type.Epi_Char_02].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "event_prequel_btn_set_item_completion_01";
								}
							}
							else if(char_no == 3)
							{
								datas[(int)Type.Epi_Char_03]	=	data;

								csAssistFunc.SetEnableGameObject(_spriteStory[(int)Type.Epi_Char_03], data.isOpen);
								csAssistFunc.SetEnableGameObject(_spriteSets[(int)Type.Epi_Char_03], data.isOpen);
								if(data.isUseSetitem)
								{
									_spriteSets[(int)Type.Epi_Char_03].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "event_prequel_btn_set_item_completion_01";
								}
							}
							break;
						case 4:
							break;
						}
					}

					//이벤트 상세 정보 표시
					_labelDetail.text = evt_de;
					// The reply's summaries replace the label texts each time it arrives.
					_labelSummary01.text = summary1;
					_labelSummary02.text = summary2;
					_labelSummary03.text = summary3;

					// Builds the banner path from the event id and the banner name. For example,
					// evt_id "12" with banner "b" gives "Event12/b".
					string bannerImage = "Event" + evt_id + "/" + banner;
					// When IsLoadResource is set, the texture is loaded directly. Otherwise it is
					// loaded from an asset bundle in the documents folder by a component added to
					// this object.
					if (C.IsLoadResource)
					{
						Texture eventImage = ResourcesLoadFromLocal.Load(bannerImage);
						_textureBanner.mainTexture = eventImage;
					}
					else
					{
						string fileName = csAssistFunc.ConvertAssetBundleImageToFilename(bannerImage);
						string path = csAssistFunc.ConvertAssetBundleImageToPath(bannerImage);
						
						// A new loader component is added for each reply that reaches this point.
						ResourcesLoadFromLocal localLoad = gameObject.AddComponent<ResourcesLoadFromLocal>();
						localLoad.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(path), fileName, _textureBanner);
					}
				}
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// 도움말
	/// </summary>
	private void OnHelp()
	{
		// Opens the help panel for the event menu.
		csHelp.showHelp(csHelp.MenuType.EVENT);
	}
}
