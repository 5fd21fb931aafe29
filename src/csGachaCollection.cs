/*
 * Full-screen view of one event's item collection. Init must run before Start, because Start sends
 * the collection request with the stored event id and type and loads the poster from _posterImg.
 * Awake creates a 12-slot csCollectionItems sheet as a child and shows the two gacha counts.
 * receiveData fills each slot from the server's item list and shows how many are owned. Back on
 * the top bar returns to the collection list.
 */
using UnityEngine;

public class csGachaCollection : csFullSCComponentBase
{
	[SerializeField]
	private UITexture 	objTextureBG;
	[SerializeField]
	private UILabel		labelCollectionCount;
	[SerializeField]
	private UILabel 	labelGachaNum;
	[SerializeField]
	private UILabel 	labelGacha5Num;
	
	csCollectionItems _itemSheet;
	string _collectionId;
	string _type;
	string _posterImg;
	
	static public GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Gacha/GachaCollection";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ( item.transform, -10f );
		
		return item;
	}
	
	protected override void Awake() 
	{
		base.Awake();
		
		// The status list is null here; slots are filled later through addItemAtIndex as the reply
		// arrives.
		GameObject obj = csCollectionItems.getObjectFromPrefab(this.gameObject, csCollectionItems.ItemMaxType.MAX_12, null);
		_itemSheet = obj.GetComponent<csCollectionItems>();

		labelGachaNum.text = GM.GameInfo.GachaInfo.CollectionGacha.ToString();
		labelGacha5Num.text = GM.GameInfo.GachaInfo.CollectionGacha12.ToString();
	}

	protected override void Start()
	{
		base.Start();
		
		sendGetCollection(_collectionId, _type);

		if(C.IsLoadResource)
		{
			Texture tex = ResourcesLoadFromLocal.Load(_posterImg);
			objTextureBG.mainTexture = tex;
		}
		else
		{
			// An asset-bundle image name is split into a file name and a folder path, and the
			// folder is resolved under the documents path.
			string assetbundleFileName = csAssistFunc.ConvertAssetBundleImageToFilename(_posterImg);
			string assetbundleImgPath = csAssistFunc.ConvertAssetBundleImageToPath(_posterImg);
			ResourcesLoadFromLocal loadLocalRes = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
			loadLocalRes.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(assetbundleImgPath),assetbundleFileName,objTextureBG);
		}
		
		// Routes the top bar's back event to OnPrevView.
		TOPBAR.evBack += new csTopBar.TopBarBack(OnPrevView);
	}
	
	public void Init(string eventId, string eventType, string posterImg)
	{
		_collectionId = eventId;
		_type = eventType;
		_posterImg = posterImg;
	}
	
	private void OnDestroy()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnHelp()
	{
		csHelp.showHelp(csHelp.MenuType.GACHA);
	}

	void OnPrevView()
	{
		// Closes this view first, then creates a new collection list under the object tagged
		// MainPanel.
		OnBack();

		csGachaCollectionList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
	}
	
	void sendGetCollection(string eventId, string eventType)
	{
		//@evt_id(이벤트id), @evt_type(이벤트Type)
		string[] param = { "evt_id", eventId, "evt_type", eventType,};
		
		GM.NetManager.SendPacket(param , csNetManager.Url_Type.EventGetCollection, this.gameObject, receiveData);
	}

	bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if(jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject json = new JSONObject(jsonStr);
		
		if(jsoUtil.jsoResultCheck(json))
		{
			switch(type)
			{
			// ============== Event ==============
			case csNetManager.Url_Type.EventGetCollection:
			{
				//@evt_id(이벤트id), @evt_type(이벤트Type)
				//각 이벤트id에 대한 아이템 정보가 넘어온다.
				int item_cnt = jsoUtil.jsoIntRead(json, "res_data", "item_cnt");
				
				int count = 0;
				
				// Item i goes to slot CollectionItem(i+1), and only items with a positive count
				// are tallied.
				for(int i=0; i<item_cnt; ++i)
				{
					string item_id = jsoUtil.jsoStringRead(json, "res_data", "items", i,"item_id");
					
					int item_count = jsoUtil.jsoIntRead(json, "res_data", "items", i,"cnt");
					
					_itemSheet.addItemAtIndex(i, item_id, item_count);

					if(item_count > 0)
						count++;
				}
				
				// The denominator is always 12, whatever item_cnt is. For example, 12 items with 5
				// positive counts show 5/12.
				labelCollectionCount.text = count.ToString() + "/12";
			}
				break;
			// ============== Event ==============
			}
		}
		
		return true;
	}
}
