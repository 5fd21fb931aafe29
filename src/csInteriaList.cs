/*
 * A popup that lists background items from the server in a table. getObjectFromPrefab instantiates
 * it under a parent and starts the slide-in. Start requests page 1, and ReceiveData parses the
 * reply, works out the page count and adds one row per item. Row touches go to evTouch, which
 * keeps a single selection. OnClose slides the popup down and destroys it when the tween ends, and
 * OnDestroy then empties the table.
 */
using UnityEngine;
using System.Collections;

public class csInteriaList : csPopupComponentBase
{
    
    [SerializeField]
    protected csTableItemManager _tableManager;

    //현재 페이지 번호 
	[HideInInspector]
	private int currentPage = -1;
	//전체 페이지
    private int mMaxPage;
	private int selectedIndex = -1;
	
	
    public static GameObject getObjectFromPrefab(GameObject parent)
    {

        // 인스턴스를 만듭니다.
        string prefabsPath = C.getPrefabPath() + "MyRoom/csInteriaList";
        GameObject item;

        item = Instantiate(Resources.Load(prefabsPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1, 1, 1);
        // The popup starts at local Y -350, and ShowAnimation then tweens Y to 0 over 0.2 s.
        csAssistFunc.LocalTransformSetY(item.transform, -350);
        csAssistFunc.LocalTransformSetZ(item.transform, -300);

        item.GetComponent<csInteriaList>().ShowAnimation();
        return item;

    }

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        _tableManager.StartUpdate();
        // Pages are numbered from 1; currentPage stays -1 until Start runs.
        currentPage = 1;
        sendGetItems(currentPage);
        
    }

    void OnDestroy()
    {
        _tableManager.removeAllItem();
    }

    void OnGUI()
    {
    }

    void OnClose()
    {
        HideAnimation();
    }

    void OnSave()
    {
        csPopup.showPopup(ePOPUP_TYPE.OK, "", "OnSave");
    }
	
	void addTableItem(csAvatarItemInfo itemInfo) {

        GameObject newItem = _tableManager.addItemFromPrefab(C.getPrefabPath() + "MyClothes/ClothesListItem", -1);
        if ( newItem != null )
        {
			
			csClothesListItem item = null;
			item = newItem.GetComponent<csClothesListItem>();
			item.AvatarItemInfo = itemInfo;
			item.evTouchIndex += new csTableItemBase.TableTouchIndex(evTouch);
        }
	}
	
	void evTouch(int index){
		// The first touch only records the index. A later touch on a different row clears the
		// selection on the previously selected row, if that row is still in the table.
		if(selectedIndex < 0){
			selectedIndex = index;
		}else{
			if(selectedIndex != index){
				GameObject item = _tableManager.itemAtIndex(selectedIndex);
				if(item != null){
					csClothesListItem itemSelect = item.GetComponent<csClothesListItem>();
					itemSelect.setSelect(false);
				}
			}
			selectedIndex = index;
		}
	}
	
    #region network

    private void sendGetItems(int page)
    {
        // The 20 rows per page requested here must match the divisor used for mMaxPage in
        // ReceiveData.
        string []parameters = new string[]{"kind", "BG", "page", page.ToString(),"max_list",20.ToString(),
        "order_type", "1"};

        GM.NetManager.SendPacket(parameters, csNetManager.Url_Type.ClosetGetAvatarItems, this.gameObject, ReceiveData);
    }

    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // A null or empty reply returns false. Any other reply returns true, even when the result
        // check fails and no rows are added.
        if (jsonStr == null || jsonStr.Equals(""))
            return false;

        JSONObject json = new JSONObject(jsonStr);

        if ( jsoUtil.jsoResultCheck( json) == true ) 
        {
            switch( type )
            {
		        case csNetManager.Url_Type.ClosetGetAvatarItems:
		        {
			        int totcnt = jsoUtil.jsoIntRead( json, "res_data", "total_cnt");
					// The page count is rounded up, with a minimum of one: 45 items give 45/20 + 1
					// = 3 pages, 40 give 3 and then 2 after the exact-multiple step, and 0 gives
					// 1.
					mMaxPage = (totcnt / 20 ) + 1;//더하기 1
					
					if(totcnt >= 20 && totcnt % 20 == 0){
						mMaxPage--;
					}
					
		        	int cnt = jsoUtil.jsoIntRead( json, "res_data", "item_cnt");
		        	// The loop reads item_cnt entries, the number of items in this reply, not
		        	// total_cnt.
		        	for( int i = 0; i < cnt; ++i )
		        	{
                        string kind= jsoUtil.jsoStringRead( json, "res_data", "items", i, "kind");
                        string category = jsoUtil.jsoStringRead(json, "res_data", "items", i, "category");
                        string itemId = jsoUtil.jsoStringRead(json, "res_data", "items", i, "item_id");
                        string itemCnt = jsoUtil.jsoStringRead(json, "res_data", "items", i, "cnt");
                        string itemStatus = jsoUtil.jsoStringRead(json, "res_data", "items", i, "status");
                        
                        string itemName = jsoUtil.jsoStringRead(json, "res_data", "items", i, "name");
                        string itemStyle = jsoUtil.jsoStringRead(json, "res_data", "items", i, "style");
                        string itemFootup = jsoUtil.jsoStringRead(json, "res_data", "items", i, "foot_up");
                        string itemSki = jsoUtil.jsoStringRead(json, "res_data", "items", i, "ski");
                        string itemAbility = jsoUtil.jsoStringRead(json, "res_data", "items", i, "ability"); 
                        string mixItem = jsoUtil.jsoStringRead(json, "res_data", "items", i, "mix_item");
                        string bangs = jsoUtil.jsoStringRead(json, "res_data", "items", i, "bangs");
                        string body = jsoUtil.jsoStringRead(json, "res_data", "items", i, "body");
                        string eyebrow = jsoUtil.jsoStringRead(json, "res_data", "items", i, "eyebrow");
                        string itemContent = jsoUtil.jsoStringRead(json, "res_data", "items", i, "content");
                        string itemCoin = jsoUtil.jsoStringRead(json, "res_data", "items", i, "coin");
                        string itemNew = jsoUtil.jsoStringRead(json, "res_data", "items", i, "new");

						// Every field is passed as text except new, which becomes true only for
						// the exact string "1".
						addTableItem(new csAvatarItemInfo("", itemId, category, kind, itemCnt, itemStatus, itemName, itemStyle, 
										itemFootup, itemSki, itemAbility, mixItem, bangs, 
											body, eyebrow, itemContent, itemCoin, "", itemNew.Equals("1"), "0"));
		        	}

		        }
		        break;
            }
        }

        return true;
    }

    #endregion
    
    void closePopup(){
        // Destroy triggers OnDestroy, which empties the table.
        Destroy(gameObject);
    }
    
    public void ShowAnimation()
    {
        Hashtable ht = new Hashtable();
        ht.Add("y", 0f);
        ht.Add("time", 0.2f);

        iTween.MoveTo(gameObject, ht);
    }
    
    private void HideAnimation()
    {
        Hashtable ht = new Hashtable();
        // The popup slides to Y -1 over 0.2 s and only then calls closePopup, so it is destroyed
        // after moving away.
        ht.Add("y", -1f);
        ht.Add("time", 0.2f);
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", "closePopup");

        iTween.MoveTo(gameObject, ht);
    } 
	
}
