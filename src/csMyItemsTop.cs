/*
 * Runs the owned-items screen. Awake finds the game manager by tag, and Start uses it to register
 * a refresh event and request the item list. The reply sets counts on the serialized root items
 * and, when a set store table is assigned, fills it with packages. Buy and use clicks from root
 * items open purchase, recommendation or use popups. Using a heal item sends ShopUseCandy, and the
 * reply updates HP and counts, then offers another use while HP is below 100. OnDestroy removes
 * the registration made in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class csMyItemsTop : MonoBehaviour {
	/// <summary>
	/// Each root item carries one item id. Its count is set from matching ids in server replies.
	/// </summary>
	[SerializeField] private List<csMyItemRootItem> _list;
	[SerializeField] private csSetStoreTable _setStoreTable;

	/// <summary>
	/// Resolved in Awake from the object tagged GameManager, so it is set before Start and the
	/// event handlers use it.
	/// </summary>
	private csGameManager GM;
	
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string preb_name = C.getPrefabPath() + "MyItems/MyItemsTop";
		GameObject converSceneItem = Instantiate(Resources.Load(preb_name), new Vector3( 0f, 0f, 0f ), Quaternion.identity) as GameObject;
	    if(converSceneItem == null)
	    {    
	        Debug.Log ("ERROR !!!! createInstance !!!!!!!!! item is null");
	    }
		
	    converSceneItem.transform.parent = parent.transform;
	    // Kept at unit scale and placed at local z -10 under the parent.
	    converSceneItem.transform.localScale = new Vector3(1f,1f,1f);
	    csAssistFunc.LocalTransformSetZ(converSceneItem.transform,-10f);
		
     	return converSceneItem;
	}
	
	// Use this for initialization
	void Awake () {
		if(GM == null)
		{
			GameObject go = GameObject.FindGameObjectWithTag("GameManager");
			GM = go.GetComponent<csGameManager>();
		}
	}
	void Start () {
		// The handler is registered by method name, so renaming sendGetItems would break it. The
		// same triple is removed in OnDestroy.
		GM.registEvent("EITB_refresh",gameObject,"sendGetItems");
		sendGetItems();
		// Subscribed once in Start, so items added to _list later get no handlers.
		foreach(csMyItemRootItem obj in _list)
		{
			obj.evOnBuy += evOnBuy;
			obj.evOnAction += evOnItem;
		}
	}
	
	private void OnDestroy()
	{
		GM.removeEvent("EITB_refresh",gameObject,"sendGetItems");
	}
	
	private void OnHelp()
	{
		csHelp.showHelp(csHelp.MenuType.ITEM);
	}
	
	private void OnCloset()
	{
		GM.MoveScene(csGameManager.SceneState.MYCLOTHES,new csSceneSwapData(csGameManager.SceneState.MYITEMS,0,0));
	}
	
	private void OnGacha()
	{
		GM.MoveScene(csGameManager.SceneState.GACHA,new csSceneSwapData(csGameManager.SceneState.MYITEMS,0,0));
	}
	
	private void evOnBuy(csMyItems.ItemType type, string itemId)
	{
		// Recommended buys need a non-empty package list. The key-item name pads the type and the
		// current character to two digits; for example, type 1 and character 3 give
		// "sale_item_list_01_ch03". The id found under that name initializes the recommendation
		// list.
		if(type == csMyItems.ItemType.Recommand)
		{
			List<Dictionary<string,string>> list = GM.StringManager.getPackageDicList();
			if(list.Count == 0)
			{
				csPopup.showPopup(ePOPUP_TYPE.OK,string.Empty,csGameManager.GetString("NO RECOMMAND ITEM"));
				return;
			}
			
			csMyItemRecommandList obj = csMyItemRecommandList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csMyItemRecommandList>();
			string substr = "sale_item_list_" + ((int)type).ToString("00") + "_ch" + GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString("00");
			string id = csGameManager.GetKeyItem(substr);
			
			obj.Init(id);
		}
		else
		{
			Debug.Log(itemId);
			// Any other type opens the sale-item popup for the clicked item id.
			GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csBuySaleItems itemList = obj.GetComponent<csBuySaleItems>();
			itemList.InitSaleItemList(itemId);
		}
		
	}
	
	private void evOnItem(csMyItems.ItemType type, string itemId)
	{
		// Recommended items cannot be used from this screen; the click is only logged.
		if(type == csMyItems.ItemType.Recommand)
		{
			MyDebug.Log("NONO RECOMMAND ITEM IS DONT USE");
			return;
		}
		
		GameObject obj = csUseItem.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csUseItem useItem = obj.GetComponent<csUseItem>();
		
		csItemInfo itemInfo = csGameManager.GetItemInfo(itemId);
		
		// Ticket and scope types get F000011, and gacha types get F000013. Every other type leaves
		// message null.
		string message = null;
		switch(csMyItems.getType(itemInfo))
		{
		case csMyItems.ItemType.LoveTicket:
		case csMyItems.ItemType.MiracleLoveTicket:
		case csMyItems.ItemType.LoveScope:
			message = csGameManager.GetString("F000011");
			break;
			
		case csMyItems.ItemType.PremiumGacha:
		case csMyItems.ItemType.PremiumGacha5:
		case csMyItems.ItemType.StoryGacha:
			message = csGameManager.GetString("F000013");
			break;
		}
		
		// The use popup gets the item's usability on this screen, the type-specific message, and
		// callbacks for use and refusal.
		useItem.InitSaleId(itemInfo.ItemId,checkIsUseThisView(itemInfo),message,evUseItem,evCantUseItem,null);
	}

	void evUseItem(csItemInfo itemInfo)
	{
		// Only the two heal types are handled. At HP 100 or more a popup is shown instead of a
		// request, and otherwise one unit is sent.
		switch(csMyItems.getType(itemInfo))
		{
		case csMyItems.ItemType.FullHeal:
		case csMyItems.ItemType.Heal:
			if(GM.GameInfo.UserInfo.HP >= 100)
			{
				csPopup.showPopup(ePOPUP_TYPE.OK,string.Empty,csGameManager.GetString("I000017"));			
			}
			else
			{
				sendUseCandy(itemInfo.ItemId,"1");
			}
			break;
			
		default:
			Debug.LogError("@@@@@ AAAAAAAAA OH MY GOD!!!");
			break;
		}
	}
	
	void evCantUseItem(csItemInfo itemInfo)
	{
		MyDebug.Log("evCantUseItem");
		csMyItems.CantUseItem(itemInfo);
	}

	/// <summary>
	/// The key item "use_thisview_heal" holds ids separated by colons, and the result is true if
	/// any part equals the item id exactly. For example, "101:102" matches "102" but not "10". The
	/// loop does not stop at the first match.
	/// </summary>
	bool checkIsUseThisView(csItemInfo itemInfo)
	{
		bool isIt = false;
		string itemIds = csGameManager.GetKeyItem("use_thisview_heal");
		MyDebug.Log("itemIds : " + itemIds);
		MyDebug.Log("itemInfo.ItemId : " + itemInfo.ItemId);
		
		string[] strAry = itemIds.Split(':');
		foreach(string temp in strAry)
		{
			Debug.Log(temp + " = " + itemInfo.ItemId);
			if(itemInfo.ItemId.Equals(temp))
			{
				isIt = true;
			}
		}
		
		return isIt;
	}
	
	
	void sendUseCandy(string itemId, string cnt)
	{
		// The story position fields are sent empty for use from this screen.
		string[] datas =
		{
			"item_id",itemId
			,"cnt",cnt
			,"part_no",string.Empty
			,"char_no",string.Empty
			,"stage_no",string.Empty
			,"scene_no",string.Empty
		};
		
		GM.NetManager.SendPacket(datas,csNetManager.Url_Type.ShopUseCandy,gameObject,receiveData);
	}
	
	void sendGetItems()
	{
		string[] datas =
		{
		};
		
		GM.NetManager.SendPacket(datas,csNetManager.Url_Type.ShopGetMyItemList,gameObject,receiveData);
	}
	
	/// <summary>
	/// An empty reply returns false. Any other reply returns true, even when the result check
	/// fails.
	/// </summary>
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
			case csNetManager.Url_Type.ShopGetMyItemList:
				
				// When _list is null, both the counts and the package table are skipped.
				if(_list != null)
				{
					// Maps item id to count as a string. If an id repeats in the reply, the first
					// count is kept.
					Dictionary<string,string> dic = new Dictionary<string,string>();
					int cnt = jsoUtil.jsoIntRead(jso,"res_data","item_cnt");
					for(int i = 0; i < cnt; ++i)
					{
						string itemId = jsoUtil.jsoStringRead(jso,"res_data","items",i,"item_id");
						string itemCnt = jsoUtil.jsoStringRead(jso,"res_data","items",i,"cnt");
						
						if(dic.ContainsKey(itemId) == false)
						{
							dic.Add(itemId,itemCnt);
						}
					}
					
					if(_setStoreTable != null)
					{
						List<csSetItemInfo> setList = new List<csSetItemInfo>();
						// Each package has up to seven typed item slots, read as type, id and
						// count, plus price fields.
						int pacCnt =  jsoUtil.jsoIntRead(jso,"res_data","package_cnt");
						
						for(int i = 0; i < pacCnt; ++i)
						{
							string package_id = jsoUtil.jsoStringRead(jso,"res_data","package",i,"package_id");
					        string item_id = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_id");
					        string name = jsoUtil.jsoStringRead(jso,"res_data","package",i,"name");
					        byte char_no = jsoUtil.jsoByteRead(jso,"res_data","package",i,"char_no");
					        string item_type_1 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_type_1");
					        string item_id_1 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_id_1");
					        int cnt_1 = jsoUtil.jsoIntRead(jso,"res_data","package",i,"cnt_1");
					        string item_type_2 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_type_2");
					        string item_id_2 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_id_2");
					        int cnt_2 = jsoUtil.jsoIntRead(jso,"res_data","package",i,"cnt_2");
					        string item_type_3 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_type_3");
					        string item_id_3 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_id_3");
					        int cnt_3 = jsoUtil.jsoIntRead(jso,"res_data","package",i,"cnt_3");
					        string item_type_4 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_type_4");
					        string item_id_4 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_id_4");
					        int cnt_4 = jsoUtil.jsoIntRead(jso,"res_data","package",i,"cnt_4");
					        string item_type_5 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_type_5");
					        string item_id_5 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_id_5");
					        int cnt_5 = jsoUtil.jsoIntRead(jso,"res_data","package",i,"cnt_5");
					        string item_type_6 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_type_6");
					        string item_id_6 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_id_6");
					        int cnt_6 = jsoUtil.jsoIntRead(jso,"res_data","package",i,"cnt_6");
					        string item_type_7 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_type_7");
					        string item_id_7 = jsoUtil.jsoStringRead(jso,"res_data","package",i,"item_id_7");
					        int cnt_7 = jsoUtil.jsoIntRead(jso,"res_data","package",i,"cnt_7");
					        string contents = jsoUtil.jsoStringRead(jso,"res_data","package",i,"contents");
					        int coin = jsoUtil.jsoIntRead(jso,"res_data","package",i,"coin");
					        int sale_coin = jsoUtil.jsoIntRead(jso,"res_data","package",i,"sale_coin");
					        // Any positive new value marks the package as new.
					        int _new = jsoUtil.jsoIntRead(jso,"res_data","package",i,"new");
							
							csSetItemInfo info = new csSetItemInfo(
										package_id,item_id , name , char_no, item_type_1 , item_id_1 , cnt_1 , item_type_2 , item_id_2 , cnt_2
											, item_type_3 , item_id_3 , cnt_3 , item_type_4 , item_id_4 , cnt_4 , item_type_5 , item_id_5 , cnt_5
												, item_type_6 , item_id_6 , cnt_6 , item_type_7 , item_id_7 , cnt_7 , contents , coin , sale_coin, _new > 0 );
							
							setList.Add(info);
						}
						
						_setStoreTable.Init(setList);
					}
					
					// Root items whose id is missing from the reply keep their previous count.
					foreach(csMyItemRootItem obj in _list)
					{
						string itemId = obj.getItemId();
						
						if(dic.ContainsKey(itemId))
						{
							obj.setItemCount(dic[itemId]);
						}
					}
				}
				
				break;
			case csNetManager.Url_Type.ShopUseCandy:
				
			{
				string itemId = jsoUtil.jsoStringRead(jso,"res_data","item_id");
				int use_cnt = jsoUtil.jsoIntRead(jso,"res_data","use_cnt");
				int n_cnt = jsoUtil.jsoIntRead(jso,"res_data","n_cnt");
				int hp = jsoUtil.jsoIntRead(jso,"res_data","hp");
				int add_hp = jsoUtil.jsoIntRead(jso,"res_data","add_hp");
				
				// The stored FullCandy count is updated only when the used item is the one named
				// by key item sale_item_list_03.
				if(csGameManager.GetKeyItem("sale_item_list_03") == itemId)
				{
					GM.GameInfo.HaveItemInfo.FullCandy = n_cnt;
				}
				
				// HP is taken from the server reply rather than computed locally.
				GM.GameInfo.UserInfo.HP = hp;
				
				foreach(csMyItemRootItem obj in _list)
				{
					string id = obj.getItemId();
					// Root items are matched on their ItemId property and shown the remaining
					// count n_cnt.
					if(itemId.Equals(obj.ItemId))
					{
						obj.setItemCount(n_cnt.ToString());
					}
				}
				
				// At HP 100 or more a closing popup is shown. Below that, a YES/NO popup offers
				// one more unit of the same item, so confirming repeats this request and reply.
				if(hp >= 100)
				{
					csPopup.showPopupOK(string.Empty,string.Empty,csGameManager.GetString("I000018"),null);
				}
				else
				{
					csPopup.showPopupYESNO(string.Empty,string.Empty,csGameManager.GetString("ETC00012"),(string key)=>{sendUseCandy(itemId,"1");},null);
				}
				
				
			}				
				
				break;
				
			}
		}
		
		return true;
	}	
}
