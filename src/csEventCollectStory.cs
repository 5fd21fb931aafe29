/*
 * Shows a collection event's story list. A caller sets EventId and calls Init with the event type,
 * then Start asks the server for the event's details. The reply fills the title and detail labels,
 * stores each scenario in _arrayCollectEventInfos and enables or disables one story button per
 * scenario by its opened flag. A story button passes its 1-based number to OnStory, which starts
 * story loading for that scenario. The top bar's back button closes the screen and opens the event
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class csEventCollectStory : csFullSCComponentBase
{
	[SerializeField]
	private UILabel _labelDetail;
	[SerializeField]
	private UILabel _labelTitle;
	
	/// <summary>
	/// Set by Init; it picks the event list mode on back and the return setup when a story starts.
	/// </summary>
	private csEvent.eEventType type;
	private string _eventId;
	[SerializeField] GameObject []_btnStory;
	EventData _eventData;
	
	/// <summary>
	/// Entries are appended in the order of the server's sces array, so index i matches
	/// _btnStory[i] and story button number i+1.
	/// </summary>
	[SerializeField] List<CollectEventInfo> _arrayCollectEventInfos = new List<CollectEventInfo>();
	
	public string EventId
	{
		set
		{	
			_eventId = value;
		}
	}

	private class CollectEventInfo
	{
		public string sce_id = string.Empty;
		public string char_no = string.Empty;
		public int stage_no = 0;
		public bool opened = false;
	}
	
	
	/// <summary>
	/// Loads the screen prefab at full scale, parents it and sets local z to -50. EventId and Init
	/// must be set before Start runs.
	/// </summary>
	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		string PATH = C.getPrefabPath() + "Event/EventCollectStory";
		
		GameObject obj = Instantiate( Resources.Load( PATH ) , new Vector3( 0f, 0f, 0f), Quaternion.identity ) as GameObject;
		if ( obj == null )
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent        = parent.transform;
		// 원하는 스케일 값
		obj.transform.localScale    = new Vector3( 1f, 1f, 1f );
		csAssistFunc.LocalTransformSetZ( obj.transform, -50f );
		
		return obj;
	}
	
	// Use this for initialization
	protected override void Start()
	{
		base.Start();
		TOPBAR.evBack += evBack;


		SendGetEventDetail( _eventId );
	}

	public void Init( csEvent.eEventType type )
	{
		this.type = type;
	}
	
	/// <summary>
	/// Closes this screen and creates the event list under MAINPANEL. Only CollectionReplay tells
	/// the list to show the replay list; other types call no Init on it.
	/// </summary>
	private void evBack()
	{
		OnBack();
		
		csEventList eventlist = csEventList.getObjectFromPrefab( MAINPANEL ).GetComponent<csEventList>();		
		if ( type == csEvent.eEventType.CollectionReplay )
		{
			eventlist.Init( csEvent.eEventType.ReplayList );
		}
	}

	/// <summary>
	/// param is the button's 1-based story number, so "2" becomes index 1. The swap data records
	/// this screen's type and event id for the return trip, and CollectionReplay also sets
	/// ScenePrevInitType to 1.
	/// </summary>
	void OnStory( string param )
	{
		int id = int.Parse( param );
		id--;

		CollectEventInfo info = _arrayCollectEventInfos[ id ];

		csLoadStorySwapData swapdata = null;
		
		swapdata = new csLoadStorySwapData( csGameManager.SceneState.EVENT, StoryType.GACHA_SINGLE, _eventId, info.sce_id, info.stage_no );
		swapdata.PrevInitSwapData = new csEventSwapData( csGameManager.SceneState.MYROOM, (byte)this.type, 0, _eventId );

		if ( type == csEvent.eEventType.CollectionReplay )
			swapdata.ScenePrevInitType = 1;
		
		GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapdata);
	}

	private void SendGetEventDetail( string evt_id )
	{
		string[] args =
		{
			"evt_id", evt_id,
		};
		
		GM.NetManager.SendPacket( args, csNetManager.Url_Type.EventGetEventDetail, this.gameObject, ReceiveData );	
	}
	
	private bool ReceiveData( csNetManager.Url_Type type, string jsonStr )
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
			case csNetManager.Url_Type.EventGetEventDetail:
			{
				string evt_id = jsoUtil.jsoStringRead(jsonObj, "res_data", "evt_id" );
				byte evt_type = jsoUtil.jsoByteRead(jsonObj, "res_data", "evt_type" );
				string evt_title = jsoUtil.jsoStringRead(jsonObj, "res_data", "evt_title" );
				string evt_detail = jsoUtil.jsoStringRead(jsonObj, "res_data", "evt_detail" );
				string summary1 = jsoUtil.jsoStringRead(jsonObj, "res_data", "summary1" );
				string summary2 = jsoUtil.jsoStringRead(jsonObj, "res_data", "summary2" );
				string summary3 = jsoUtil.jsoStringRead(jsonObj, "res_data", "summary3" );
				string banner = jsoUtil.jsoStringRead(jsonObj, "res_data", "banner" );
				string img_thumbnail = jsoUtil.jsoStringRead(jsonObj, "res_data", "img_thumbnail" );
				string poster = jsoUtil.jsoStringRead(jsonObj, "res_data", "poster" );
				string img_title = jsoUtil.jsoStringRead(jsonObj, "res_data", "img_title" );
				string opendate = jsoUtil.jsoStringRead(jsonObj, "res_data", "opendate" );
				string closedate = jsoUtil.jsoStringRead(jsonObj, "res_data", "closedate" );
				_eventData = new EventData( evt_id, evt_type, evt_title, evt_detail, summary1, summary2, summary3
				                            , banner, img_thumbnail, poster, img_title, opendate, closedate, string.Empty, string.Empty );
				int sce_cnt = (int)jsoUtil.jsoIntRead(jsonObj, "res_data", "sce_cnt" );
				// sce_cnt gives the number of scenario entries; each entry enables or disables the
				// button at the same index.
				for ( int i = 0 ; i < sce_cnt ; i++ )
				{
					CollectEventInfo info = new CollectEventInfo();
					string ireSceId = jsoUtil.jsoStringRead( jsonObj, "res_data", "sces", i, "sce_id" );
					string ireCharNo = jsoUtil.jsoStringRead( jsonObj, "res_data", "sces", i, "char_no" );
					int ireStageNo = ( int )jsoUtil.jsoIntRead( jsonObj, "res_data", "sces", i, "stage_no" );
					string ireOpend = jsoUtil.jsoStringRead( jsonObj, "res_data", "sces", i, "opened" );
					// A scenario counts as opened only when its flag string is exactly 1.
					bool ireIsOpend = ( ireOpend.Equals( "1" ) ? true : false );

					info.sce_id = ireSceId;
					info.char_no = ireCharNo;
					info.stage_no = ireStageNo;
					info.opened = ireOpend == "1" ? true : false;

					csAssistFunc.SetEnableGameObject( _btnStory[ i ], ireIsOpend );
					_arrayCollectEventInfos.Add( info );
				}
				
				_labelTitle.text = evt_title;
				_labelDetail.text = evt_detail;
			}
				break;
			}
		}
		
		return true;
	}
}
