/*
 * Lists server events in a popup. Start begins the table update and requests EventEventList. The
 * reply adds one item per event with its contents and link_url, then setView toggles the empty
 * label and adds child centering. Clicking an item calls OnBack, then either sends a one-letter
 * code to an in-game screen or store, or opens the url externally.
 */
using UnityEngine;
using System.Collections.Generic;

public class csNoticeListPop : csPopupComponentBase {
	
	[SerializeField] private GameObject labelNotEvent;
	
	[SerializeField] private csTableItemManager _tableManager;

	[SerializeField] private csDownloadManager _dm;
	
	/// <summary>
	/// One event row: the text shown and the link handled on click.
	/// </summary>
	public class NoticeData
	{
		public string contents = string.Empty;
		public string url = string.Empty;
	}
	
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string preb_name = C.getPrefabPath() + "Notice/NoticeListPop";
		GameObject converSceneItem = Instantiate(Resources.Load(preb_name), new Vector3( 0f, 0f, 0f ), Quaternion.identity) as GameObject;
	    if(converSceneItem == null)
	    {    
	        Debug.Log ("ERROR !!!! createInstance !!!!!!!!! item is null");
	    }
		
	    converSceneItem.transform.parent = parent.transform;
	    // Scaled to a tenth on every axis and placed at local z -450 under the parent.
	    converSceneItem.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	    csAssistFunc.LocalTransformSetZ(converSceneItem.transform,-450f);
		
	    return converSceneItem;
	}
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
	}
	
	protected override void Start () {
		base.Start();
		_tableManager.StartUpdate();
		
		sendGetEventList();
	}
	
	private void setView()
	{
		// The no-event label shows only when the table holds no items; a missing label is skipped.
		if(_tableManager.getItemCount() <= 0)
		{
			if(labelNotEvent != null)
			{
				labelNotEvent.SetActive(true);
			}
		}
		else
		{
			if(labelNotEvent != null)
			{
				labelNotEvent.SetActive(false);
			}
		}

		
		// The centering component is added only if absent, so repeated setView calls do not stack
		// copies.
		if(_tableManager.ClippedView.GetComponent<UICenterOnChild>() == null)
		{
			_tableManager.ClippedView.AddComponent<UICenterOnChild>();
		}
		
	}
	
	/// <summary>
	/// Static and built on first click, so all instances share one map of link codes to actions.
	/// </summary>
	private static Dictionary<string,int> _ev_url_dic;
	
	void OnClickItem(string url)
	{
		// OnBack runs before any branch, so it also runs for codes that do nothing.
		OnBack();
				
		if(_ev_url_dic == null)
		{
			_ev_url_dic = new Dictionary<string, int>(7) 
		     {
		       {"F",0},
		       {"G",1},
		       {"S",2},
				{"D",3},	
				{"E",4},
				{"M",5},
				{"L",6}
		     };
		}
		
		int ev_type = -1;
		// An exact, case-sensitive code match is handled in the app and returns. Any other url
		// falls through to Application.OpenURL.
		if(url != null && _ev_url_dic.TryGetValue(url,out ev_type))
		{
			switch(ev_type)
			{
			case 0:
				// If free-pass entries 1, 2 and 3 are all non-empty, a popup is shown. Otherwise
				// the free-pass purchase list opens.
				if(	!string.IsNullOrEmpty(GM.GameInfo.UserInfo.DicFreePass[(byte)1]) &&
					!string.IsNullOrEmpty(GM.GameInfo.UserInfo.DicFreePass[(byte)2]) &&
					!string.IsNullOrEmpty(GM.GameInfo.UserInfo.DicFreePass[(byte)3]))
				{
					csPopup.showPopupOK(string.Empty,string.Empty,csGameManager.GetString("ETC00018"),null);
				}
				else
				{
					GameObject obj = 
					csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
					csBuySaleItems itemList = obj.GetComponent<csBuySaleItems>();
					itemList.InitFreePassItem();
				}
				break;
				
			case 1:
				GM.MoveScene(csGameManager.SceneState.GACHA,new csSceneSwapData(csGameManager.SceneState.MYROOM,0,0));
				break;
				
			case 2:
				GM.MoveScene(csGameManager.SceneState.MYITEMS,new csSceneSwapData(csGameManager.SceneState.MYROOM,0,0));
				break;
				
			case 3:
				GM.MoveScene(csGameManager.SceneState.STORY_LOAD, new csLoadStorySwapData(csGameManager.SceneState.MYROOM
					,StoryType.MINI_GAME_STORY));
				break;
				
			case 4:
				GM.MoveScene(csGameManager.SceneState.EVENT,new csSceneSwapData(csGameManager.SceneState.MYROOM,0,0));
				break;
				
			// Codes M and L do nothing, but they still return, so those urls are never opened
			// externally.
			case 5:
				break;
				
			case 6:
				break;
				
			}
			return;
		}
		Application.OpenURL(url);
	}
	
	private void addItem(NoticeData data)
	{
		GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Notice/NoticeListPopItem",-1f);
		// If no item is created, the event is only logged and skipped.
		if(item != null)
		{
			MyDebug.Log("item is not null");
			csNoticeListPopItem obj = null;
			obj = item.GetComponent<csNoticeListPopItem>();
			obj.setDownloadmanager(_dm);
			obj.Init(data);
			
			obj.evClickItem += OnClickItem;
		}
		else
		{
			MyDebug.Log("item is null");
		}
	}
	
	private void sendGetEventList()
	{
		string[] datas =
		{
		};
		
		GM.NetManager.SendPacket(datas,csNetManager.Url_Type.EventEventList,gameObject,this.receiveData);
	}
	
	
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if(jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		
		JSONObject jso = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jso))
		{
			switch(type)
			{
			case csNetManager.Url_Type.EventEventList:
				
				// The number of rows comes from event_cnt, and each row is read from the events
				// array by index.
				int cnt_2 = jsoUtil.jsoIntRead(jso,"res_data","event_cnt");
				string kd = "events";
				for(int i = 0; i < cnt_2; ++i)
				{
					NoticeData data = new NoticeData();
					
					data.contents = jsoUtil.jsoStringRead(jso,"res_data",kd,i,"contents");
		        	data.url = jsoUtil.jsoStringRead(jso,"res_data",kd,i,"link_url");

					addItem(data);
				}
				
				// Runs after all rows are added, including when there are none, so the empty label
				// reflects the final count.
				setView();
				
				break;
			}
		}
		
		return true;
	}
}
