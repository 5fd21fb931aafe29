/*
 * Shows a popup listing the fashion items the player has obtained and, for event types, sends the
 * purchase request itself, then reports the outcome through its events. A caller instantiates it
 * with getObjectFromPrefab and calls an InitItemIds overload before Unity runs Start, because
 * Start reads _type and the stored event fields to choose between SendUseSetItem, SendClearMission
 * or no request. ReceiveData handles the replies: it updates coins, points the item list at the
 * item the server returned, shows it and raises evCompleteBuyItem, or raises evOverFlowItem on a
 * "B" result. The button handlers close the popup first, then either act directly for Type.None or
 * hand control back through the button events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MyHashtable = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>;


public class csBuyFHItemGet : csPopupComponentBase
{
	[SerializeField]
	private csStore _store= null;
	[SerializeField]
	private csBuyItemsListManager _itemListManager= null;
	[SerializeField]
	private UILabel _labelTitle= null;
	[SerializeField]
	private UILabel _labelText= null;
	[SerializeField]
	private UILabel _labelButton01= null;
	[SerializeField]
	private UILabel _labelButton02= null;
	/// <summary>
	/// _title also works as a switch: SetLabel uses the caller's strings for all four labels only
	/// when it is non-null.
	/// </summary>
	private string _title;
	private string _text;
	private string _button_name01;
	private string _button_name02;

	public delegate void OnCompleteBuyItem();
	private OnCompleteBuyItem _onCompleteBuyItem;
	public delegate void OnClickButton();
	private OnClickButton _onClickButton01;
	private OnClickButton _onClickButton02;
	private OnClickButton _onClose;
	/// <summary>
	/// Raised with the buy ids, the box ids and the closet_sale_coin string when a present request
	/// comes back with result "B".
	/// </summary>
	public delegate void OnOverFlowItem(string ids, string boxItemIds, string coin);
	private OnOverFlowItem _onOverFlowItem;


	/// <summary>
	/// Cast from the byte passed to InitItemIds. A byte outside these values behaves like None in
	/// Start but matches no branch in the button handlers.
	/// </summary>
	public enum Type
	{
		None,

		SubStorySetItem,
		Mission,
		SubStoryClearItem
	};
	
	private Type _type;
	
	/// <summary>
	/// Colon-separated ids shown by _itemListManager; _boxItemIds is what sendUseAvatarPresent
	/// sends, and both go into the overflow event.
	/// </summary>
	string _buyItemIds = string.Empty;
	string _boxItemIds = string.Empty;
	
	/// <summary>
	/// Request fields sent as strings by SendUseSetItem and SendClearMission. Only the
	/// SubStoryMissionInfo overload fills _clear_item_id and _next_scene_no from data; the other
	/// overloads set _clear_item_id to empty.
	/// </summary>
	string _event_id = string.Empty;
	string _sce_id= string.Empty;
	string _scene_no= string.Empty;
	string _stage_no= string.Empty;
	string _char_no= string.Empty;
	string _clear_item_id= string.Empty;
	string _next_scene_no= string.Empty;
	string _sale_id= string.Empty;
	
	
	

	public event OnCompleteBuyItem evCompleteBuyItem
	{
		add { _onCompleteBuyItem += value;}
		remove { _onCompleteBuyItem -= value;}
	}
	public event OnClickButton evClickButton01
	{
		add { _onClickButton01 += value;}
		remove { _onClickButton01 -= value;}
	}
	public event OnClickButton evClickButton02
	{
		add { _onClickButton02 += value;}
		remove { _onClickButton02 -= value;}
	}
	public event OnClickButton evClose
	{
		add { _onClose += value;}
		remove { _onClose -= value;}
	}
	public event OnOverFlowItem evOverFlowItem
	{
		add { _onOverFlowItem += value;}
		remove { _onOverFlowItem -= value;}
	}

	
	//Property
	//---------------------------------------------
	public string BuyItemIds{
		set{
			_buyItemIds = value;
		}
	}
	
	public string BoxItemIds{
		set{
			_boxItemIds = value;
		}
	}

	
	/// <summary>
	/// Setting parent keeps the world transform, so the 0.1 scale and the z of -300 are applied
	/// afterwards to make them local to parent. Unity runs Start later, before the object's first
	/// frame update, so the caller can still call InitItemIds on the returned object.
	/// </summary>
	static public GameObject getObjectFromPrefab(GameObject parent ){
		string path = C.getPrefabPath() + "Common" +"/"+ "BuyFHItemGet";
		GameObject src_object = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(path),new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if(src_object==null){
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
			
		}
		
		src_object.transform.parent = parent.transform;
		src_object.transform.localScale = new Vector3(0.1f,0.1f,1f);
		csAssistFunc.LocalTransformSetZ(src_object.transform, -300.0f);
		return src_object;
	}
	protected override void Awake(){
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		
		Debug.Log("_title = " + _title);
		Debug.Log("_text  = " + _text);

		// The title default replaces @s1 with _title, but it is only displayed when _title is
		// null, and string.Replace with a null value simply removes the marker.
		SetLabel(_labelTitle,csGameManager.GetString("US000010").Replace("@s1", _title),_title);
		SetLabel(_labelText,csGameManager.GetString("F000018"),_text);
		SetLabel(_labelButton01,csGameManager.GetString("CM00001"),_button_name01);
		SetLabel(_labelButton02,csGameManager.GetString("CM00027"),_button_name02);
		
		// default is stacked on case None, so an out-of-range type sends nothing; SubStorySetItem
		// and Mission share the set-item request.
		switch(_type){
			
		default:
			
		case Type.None:
			break;
		
		case Type.SubStorySetItem:
			
			SendUseSetItem();
		    break;
			
		case Type.Mission:
						
			SendUseSetItem();
			break;
		
		case Type.SubStoryClearItem:
			SendClearMission();
			break;
			
		}
		
	}

	
	/// <summary>
	/// Chooses by _title rather than by text2: with no title every label takes its localized
	/// default, and with a title every label takes the caller's string.
	/// </summary>
	void SetLabel(UILabel label,string text1,string text2)
	{
		if(_title == null )
		{
			label.text = text1;
		}
		else
		{
			label.text = text2;
		}
	}

	void OnDestroy() {
	}
	
	
	
	// user set
	public void InitItemIds(string ids, string boxItemIds){
		_buyItemIds = ids;
		_itemListManager.InitItemsIds(_buyItemIds);
		_boxItemIds = boxItemIds;
	}
	
	
	/// <summary>
	/// Stores the request fields only; unlike the character and mission overloads, it leaves the
	/// item list untouched.
	/// </summary>
	public void InitItemIds(string event_id,string sce_id,string scene_no,string stage_no,string char_no,byte type,string sale_id,string title,string text,string button_name01,string button_name02)
	{
		_event_id = event_id;
		_sce_id = sce_id;
		_scene_no = scene_no;
		_stage_no = stage_no;
		_char_no = char_no;
		_type = (Type)type;
		_sale_id = sale_id;
		
		_clear_item_id = string.Empty;
		_title = title;
		_text = text;
		_button_name01 = button_name01;
		_button_name02 = button_name02;
	}
	
	/// <summary>
	/// Same as the string overload but takes the character number from event_data; it also leaves
	/// the item list untouched.
	/// </summary>
	public void InitItemIds(EventData event_data,EventEpisodeInfo info,byte type,string sale_id,string title,string text,string button_name01,string button_name02)
	{
		_event_id = event_data.Id;
		_sce_id = info.SceId.ToString();
		_scene_no = event_data.SceneNo.ToString();
		_stage_no = event_data.StageNo.ToString();
		_char_no = event_data.CharNo.ToString();
		_type = (Type)type;
		_sale_id = sale_id;
		
		_clear_item_id = string.Empty;
		_title = title;
		_text = text;
		_button_name01 = button_name01;
		_button_name02 = button_name02;
        
	}
	

	
	public void InitItemIds(EventData event_data,EventCharInfo info,byte type,string sale_id,string title,string text,string button_name01,string button_name02)
	{
		_event_id = event_data.Id;
		_sce_id = info.SceId.ToString();
		_scene_no = event_data.SceneNo.ToString();
		_stage_no = event_data.StageNo.ToString();
		_char_no = info.CharNo.ToString();
		_type = (Type)type;
		_sale_id = sale_id;
		
		_clear_item_id = string.Empty;
		_title = title;
		_text = text;
		_button_name01 = button_name01;
		_button_name02 = button_name02;
		
		// For every type except SubStoryClearItem, the list shows the items named by sale_id.
		_buyItemIds = (_type != Type.SubStoryClearItem) ? _sale_id : _clear_item_id;
		_itemListManager.InitItemsIds(_buyItemIds);
        
	}
	
	/// <summary>
	/// The only overload that fills _clear_item_id and _next_scene_no from data, and
	/// SendClearMission sends both.
	/// </summary>
	public void InitItemIds(csMission.SubStoryMissionInfo info,byte type,string sale_id,string title,string text,string button_name01,string button_name02)
	{
		_event_id = info.EventId.ToString();
		_sce_id = info.SceId.ToString();
		_scene_no = info.SceneNo.ToString();
		_stage_no = info.StageNo.ToString();
		_char_no = info.CharNo.ToString();
		_clear_item_id = info.ClearItemId.ToString();
		_next_scene_no = info.NextSceneNo.ToString();
		
		_type = (Type)type;
		_sale_id = sale_id;
		
		_title = title;
		_text = text;
		_button_name01 = button_name01;
		_button_name02 = button_name02;
		

		// Example: type SubStoryClearItem with ClearItemId 12 shows item "12"; any other type
		// shows the ids in sale_id.
		_buyItemIds = (_type != Type.SubStoryClearItem) ? _sale_id : _clear_item_id;
		_itemListManager.InitItemsIds(_buyItemIds);
		
		
		
		string logtext1;
		string logtext2;	
		
		// Only when C.IsShowDebugLogsLog is set does this log to the console and copy both lines
		// into the game manager's DebugLogs under two fixed keys.
		if( C.IsShowDebugLogsLog ){
			
			logtext1 = "_event_id = " + _event_id + ",_sce_id = " + _sce_id + ",_scene_no = " + _scene_no + ",_stage_no = " + _stage_no + ",_char_no = " + _char_no;
			logtext2 = ",_next_scene_no = " + _next_scene_no + ",_type = " + _type + ",_sale_id = " + _sale_id + ",_title = " + _title + ",_text = " + _text;
			Debug.Log( logtext1 );
			Debug.Log( logtext2 );
			csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
			gm.DebugLogs["csBuyFHItemGet InitItemIds1"] = logtext1;
			gm.DebugLogs["csBuyFHItemGet InitItemIds2"] = logtext2;
			
		}
		
        
	}


	/// <summary>
	/// Closes the popup before acting. For Type.None it sends the stored box ids as presents; the
	/// three event types hand control to evClickButton01.
	/// </summary>
	void OnUseFashionItem()
	{
		OnBack();

		
		
		if(_type == Type.None){
			sendUseAvatarPresent(_boxItemIds);
		}else if(_type == Type.SubStorySetItem){
			_onClickButton01();
		}else if(_type == Type.Mission){
			_onClickButton01();
		}else if(_type == Type.SubStoryClearItem){
			_onClickButton01();
		}
		
	}
	
	
	/// <summary>
	/// For Type.None it clears the previous swap data, stores new swap data built from the STORE
	/// state, and loads the mailbox scene; the event types hand control to evClickButton02.
	/// </summary>
	void OnMoveBox()
	{
		OnBack();
		
		
		if(_type == Type.None){
			GM.ClearSwapData();
			GM.SwapData = new csSceneSwapData(csGameManager.SceneState.STORE);
			GM.MoveSceneDrawLoading(csGameManager.SceneState.MAILBOX);
		}else if(_type == Type.SubStorySetItem){
			_onClickButton02();
		}else if(_type == Type.Mission){
			_onClickButton02();
		}else if(_type == Type.SubStoryClearItem){
			_onClickButton02();
		}
		
	}
	/// <summary>
	/// Unlike the other two handlers, this one invokes its event only when a subscriber exists.
	/// </summary>
	void OnClose()
	{
		OnBack();
		
		if(_onClose != null){
			_onClose();
		}

	}

	  

	//	send_use_avatar_present
	public void sendUseAvatarPresent( string itemids )
	{

		// SendPacket takes a flat key, value, key, value array; the reply comes back to
		// ReceiveData with the PresentBuyAvatarItem type.
		string[] Tag = {"present_ids",itemids};
		GM.NetManager.SendPacket( Tag, csNetManager.Url_Type.PresentBuyAvatarItem, this.gameObject, ReceiveData);
	}

	public void SendUseSetItem()
	{
		string[] Tag = {"evt_id",_event_id,"sce_id",_sce_id,"scene_no",_scene_no,"stage_no",_stage_no,"sale_id",_sale_id,"char_no",_char_no};
		GM.NetManager.SendPacket( Tag, csNetManager.Url_Type.EventUseSetItem, this.gameObject, ReceiveData);
	}
	
	
		
	public void SendClearMission()
	{
		// Same fields as SendUseSetItem plus next_scene and clear_item_id, which only the mission
		// overload of InitItemIds fills.
		string[] Tag = {"evt_id",_event_id,"sce_id",_sce_id,"scene_no",_scene_no,"stage_no",_stage_no,"sale_id",_sale_id,"char_no",_char_no,"next_scene",_next_scene_no,"clear_item_id",_clear_item_id};
		GM.NetManager.SendPacket( Tag, csNetManager.Url_Type.EventClearMission, this.gameObject, ReceiveData);
	}


	/// <summary>
	/// Returns false only for a null or empty reply; every parsed reply returns true, whether the
	/// result check passed or not.
	/// </summary>
	bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		
		JSONObject json = new JSONObject( jsonStr );
		if (jsoUtil.jsoResultCheck(json)){

			switch(type)
			{
			case csNetManager.Url_Type.PresentBuyAvatarItem:
				{
					// Rebuilds the avatar parts from the reply and replaces the user's whole set.
					// If two parts share a kind, the first one read is kept.
					Dictionary<string, csSetAvatarInfo>     _avatarParts = new Dictionary<string, csSetAvatarInfo>();         
					int parts_cnt = jsoUtil.jsoIntRead(json, "res_data","parts_cnt");
					for(int i = 0 ; i < parts_cnt; i++){
						string kind  	= jsoUtil.jsoStringRead(json, "res_data","parts",i, "kind" );
						string item_id  = jsoUtil.jsoStringRead(json, "res_data","parts",i, "item_id" );
						string idx  	= jsoUtil.jsoStringRead(json, "res_data","parts",i, "idx" );
						if(!_avatarParts.ContainsKey(kind)){
							_avatarParts.Add(kind,new csSetAvatarInfo(idx,item_id));
						}
					}
					
					GM.GameInfo.UserInfo.AvatarParts = _avatarParts;
					
					csGameManager.SendEvent ("ESA_refresh");
				}
				break;
				
			case csNetManager.Url_Type.EventUseSetItem:
				{
					string item_id = jsoUtil.jsoStringRead(json, "res_data","item_id" );
					int use_coin = jsoUtil.jsoIntRead(json, "res_data","use_coin" );
					int coin = jsoUtil.jsoIntRead(json, "res_data","coin" );
					
					// Applies the spent amount and the server's coin total through GM.useCoin
					// before the list is redrawn.
					GM.useCoin(use_coin,coin);				

					// Switches the list to the single item the server granted, using it as both
					// buy and box id; ViewItem then reruns the list manager's Start to show it.
					InitItemIds(item_id,item_id);
					
					_itemListManager.ViewItem();
					
					_onCompleteBuyItem();
				}
				break;
			case csNetManager.Url_Type.EventClearMission:
				{
					string stage_no = jsoUtil.jsoStringRead(json, "res_data","stage_no" );
					string item_id = jsoUtil.jsoStringRead(json, "res_data","item_id" );
					int next_scene_no = jsoUtil.jsoIntRead(json, "res_data","next_scene_no" );
					string sce_id = jsoUtil.jsoStringRead(json, "res_data","sce_id" );
					int char_no = jsoUtil.jsoIntRead(json, "res_data","char_no" );
					int use_coin = jsoUtil.jsoIntRead(json, "res_data","use_coin" );
					int coin = jsoUtil.jsoIntRead(json, "res_data","coin" );
					
					// Same coin update, list switch and completion event as the set-item reply.
					GM.useCoin(use_coin,coin);
					InitItemIds(item_id,item_id);
					
					_itemListManager.ViewItem();
					
					_onCompleteBuyItem();

				}
				break;
			case csNetManager.Url_Type.ShopUseClosetAdd:
				{
					string popup = csGameManager.GetString("F000020");	// アイテムをクローゼットに入れたよ！
					csPopup.showPopup( ePOPUP_TYPE.OK, string.Empty, popup );
					return true;
				}
			}

			 
		}
		else
		{
			// A "B" result ends handling here for every type, so the popup stays open. Only a
			// present request also raises the overflow event with the stored ids.
			if(jsoUtil.jsoStringRead(json, "res_data","result").Equals("B")){

				
				switch(type)
				{
				case csNetManager.Url_Type.PresentBuyAvatarItem:
				{
					string coin   	= jsoUtil.jsoStringRead(json, "res_data","closet_sale_coin" );
					
					_onOverFlowItem(_buyItemIds,_boxItemIds,coin);
				}
				break;
				}
				return true;
			}

	
			// Other failed event requests close the popup; other failed request types leave it
			// open.
			switch(type)
			{
			case csNetManager.Url_Type.EventUseSetItem:
			case csNetManager.Url_Type.EventClearMission:
				{
					OnBack();
				}
				break;
			}
		}
		
		return true;
	}

}
