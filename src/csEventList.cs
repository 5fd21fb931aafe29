/*
 * Shows a paged list of events fetched from the server and routes a tapped entry to the matching
 * event screen. Init sets whether current or replay events are listed, and Start then requests
 * page 1 of ten entries. ReceiveData parses the reply, works out the page count, adds one row per
 * event and records each event id in arrayDic as not yet loaded. Rows call back through
 * evCompleteLoadImage and evSelectEvent, and MoveEvent ignores taps until every recorded image has
 * loaded. evAddAction requests another page within the known page range.
 */
using UnityEngine;
using System.Collections.Generic;

public class csEventList : csFullSCComponentBase
{
	/// <summary>
	/// Loads the EventList prefab and places it under parent with unit scale and a local z of -50;
	/// a failed load is only logged.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Event/EventList";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if( item == null )
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1,1,1);
		csAssistFunc.LocalTransformSetZ(item.transform, -50);
		return item;
	}

	[SerializeField]
	csTableItemManager _tableManager;

	[SerializeField]
	GameObject labelNotEvent = null;
	[SerializeField]
	GameObject labelNotReplayEvent = null;

	/// <summary>
	/// Only ReplayList is told apart, so any other value uses the current event list.
	/// </summary>
	csEvent.eEventType type;
	/// <summary>
	/// Stays -1 until Start sets page 1.
	/// </summary>
	private int currentPage = -1;
	int mMaxPage = 0;
	
	/// <summary>
	/// Keyed by event id; filled with false in ReceiveData and switched to true when that row
	/// reports its image loaded.
	/// </summary>
	private Dictionary<string, bool> arrayDic = new Dictionary<string, bool>();

	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void Start()
	{
		base.Start();
		
		_tableManager.StartUpdate();
		
		currentPage = 1;
		// Init must run before Start, because Start picks the request from type.
		if(type == csEvent.eEventType.ReplayList)
			sendGetOldEventList("0", currentPage, 10);
		else
			sendGetEventList("0", currentPage, 10);
	}
	
	public void Init(csEvent.eEventType type)
	{
		this.type = type;
	}
	
	/// <summary>
	/// Shows the empty-list label that matches type when there are no rows and hides both labels
	/// otherwise, then adds UICenterOnChild to the clipped view if it has none.
	/// </summary>
	private void setView()
	{
		if(_tableManager.getItemCount() <= 0)
		{
			if(type == csEvent.eEventType.ReplayList)
				labelNotReplayEvent.SetActive(true);
			else
				labelNotEvent.SetActive(true);	
		}
		else
		{
			labelNotReplayEvent.SetActive(false);
			labelNotEvent.SetActive(false);
		}
		
		if(_tableManager.ClippedView.GetComponent<UICenterOnChild>() == null)
		{
			_tableManager.ClippedView.AddComponent<UICenterOnChild>();
		}
	}
	
	/// <summary>
	/// Here type is the event's own byte type from the reply, not the list type field.
	/// </summary>
	private void addItem(byte type, EventData data)
	{
		GameObject obj = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Event/EventListItem");
		if(obj != null)
		{
			csEventListItem handle = null;
			handle = obj.GetComponent<csEventListItem>();

			handle.Init(type, data.Id);

			handle.evSelectEvent += MoveEvent;
			handle.evCompleteLoadImage += evCompleteLoadImage;
		}
	}
	
	private void evAddAction(int page)
	{
		Debug.Log("page : " + page);
		Debug.Log("currentPage : " + currentPage);
		Debug.Log("mMaxPage : " + mMaxPage);
		
		// mMaxPage is 0 until the first reply arrives, so before then every page is rejected.
		if(page <= 0 || currentPage == page || page > mMaxPage)
			return;
		
		if(GM.NetManager.isConnect)
			return;
		
		currentPage = page;
		
		if(type == csEvent.eEventType.ReplayList)
			sendGetOldEventList("0", currentPage, 10);
		else
			sendGetEventList("0", currentPage, 10);
	}
	
	bool isMoving = false;
	/// <summary>
	/// The type parameter is the banner link value, while this.type is the list type.
	/// </summary>
	private void MoveEvent(byte type, string event_id)
	{
		// Returns at the first image still loading; an empty dictionary lets the tap through.
		foreach(string eventId in arrayDic.Keys)
		{
			if( arrayDic[eventId] == false)
				return;
		}
		
		if(isMoving)
			return;
		
		// Nothing in this class resets isMoving, so only the first accepted tap acts, even when
		// type matches no branch.
		isMoving = true;
		
		// The first three branches close this list with OnBack and open their screen under the
		// MainPanel-tagged object, picking the replay variant for a ReplayList; KOI_EVOLVE changes
		// scene and keeps the list type in the swap data.
		if(type == (byte)EventBannerLink.STORY_GACHA)
		{
			OnBack();
			
			csEventStoryGacha ui = csEventStoryGacha.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csEventStoryGacha>();
			ui.EventId = event_id;
			if(this.type == csEvent.eEventType.ReplayList)
				ui.Init(csEvent.eEventType.StoryGachaReplay);
			else
				ui.Init(csEvent.eEventType.StoryGacha);
		}
		else if(type == (byte)EventBannerLink.SUB_STORY)
		{
			OnBack();
			
			csEventSubStory ui = csEventSubStory.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csEventSubStory>();
			ui.EventId = event_id;	
			if(this.type == csEvent.eEventType.ReplayList)
				ui.Init(csEvent.eEventType.SubStoryReplay);
			else
				ui.Init(csEvent.eEventType.SubStory);
		}
		else if(type == (byte)EventBannerLink.COLLECTION)
		{
			OnBack();
			
			csEventCollectStory ui = csEventCollectStory.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csEventCollectStory>();
			ui.EventId = event_id;	
			if(this.type == csEvent.eEventType.ReplayList)
				ui.Init(csEvent.eEventType.CollectionReplay);
			else
				ui.Init(csEvent.eEventType.Collection);
		}
		else if(type == (byte)EventBannerLink.KOI_EVOLVE)
		{
			csSceneSwapData data = new csSceneSwapData(csGameManager.SceneState.EVENT, 0, 0);
			data.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)this.type, 0, event_id);
			GM.MoveScene(csGameManager.SceneState.LOVEDATA_FOR_NEW_CHAR, data);
			
		}
	}
	
	private void evCompleteLoadImage(string event_id)
	{
		arrayDic[event_id] = true;
	}
	
	/// <summary>
	/// Parameters go as a flat key/value string array, and both senders share ReceiveData.
	/// </summary>
	private void sendGetEventList(string eventType, int page, int max_list)
	{
		string[] data;
		data = new string[]
		{
			"evt_type", eventType,
			"page", page.ToString(),
			"max_list", max_list.ToString()
			
		};
		GM.NetManager.SendPacket(data, csNetManager.Url_Type.EventGetEventList, this.gameObject, ReceiveData);
	}
	
	private void sendGetOldEventList(string eventType, int page, int max_list)
	{
		string[] data;
		data = new string[]
		{
			"evt_type", eventType,
			"page", page.ToString(),
			"max_list", max_list.ToString()
			
		};
		GM.NetManager.SendPacket(data, csNetManager.Url_Type.EventOldEventList, this.gameObject, ReceiveData);
	}
	
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// Returns false only for an empty reply; a reply that fails the result check still returns
		// true.
		if(jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject json = new JSONObject(jsonStr);
		
		if(jsoUtil.jsoResultCheck(json) == false)
		{
			return true; 
		}
		
		switch(type)
		{
		case csNetManager.Url_Type.EventGetEventList:
		case csNetManager.Url_Type.EventOldEventList:
		{
			int total = jsoUtil.jsoIntRead(json, "res_data", "total_cnt");
			Debug.Log("total : " + total);
			// Ceiling of total over 10 with a minimum of 1: total 25 gives 3, total 20 gives 3
			// then 2, and total 0 gives 1.
			mMaxPage = (total / 10) + 1;
			if(total >= 10 && total % 10 == 0)
				mMaxPage--;
			
			int count = jsoUtil.jsoIntRead(json, "res_data", "event_cnt");
			string str = "events";
			
			for(int i = 0; i < count; i++)
			{
				EventData item = new EventData();
				item.Id = jsoUtil.jsoStringRead(json, "res_data", str, i, "evt_id");
				item.Type = jsoUtil.jsoByteRead(json, "res_data", str, i, "evt_type");
				item.Title = jsoUtil.jsoStringRead(json, "res_data", str, i, "evt_title");
				item.Detail = jsoUtil.jsoStringRead(json, "res_data", str, i, "evt_detail");
				item.ImgBanner = jsoUtil.jsoStringRead(json, "res_data", str, i, "img_banner");
				byte clear = jsoUtil.jsoByteRead(json, "res_data", str, i, "clear");
				item.IsClear = clear == 1 ? true : false;
				addItem(item.Type, item);
				// Dictionary.Add throws if the same id arrives twice, for example on a later page.
				arrayDic.Add(item.Id, false);
			}
				
			
			setView();
		}
			break;
		}
		
		return true;
	}
}
