/*
 * One row of the collection list. Init stores an event id, type and poster image, and Start then
 * loads the poster into the row's texture, either from local resources or from an asset bundle
 * depending on C.IsLoadResource. The sheet button raises evCollectionSheet with the stored values
 * for the parent list to handle. The gacha button opens a yes/no popup whose two choices draw with
 * the CollectionGacha or the CollectionGacha12 ticket. If the player holds none of the chosen
 * ticket, a purchase view opens first and the draw is sent only after a purchase finishes. The
 * draw response stores the new ticket count, broadcasts a refresh and moves to the animation scene
 * with the won items.
 */
using UnityEngine;
using System.Collections.Generic;

public class csGachaCollectionListItem : csTableItemBase 
{
	/// <summary>
	/// Values are used as indexes into ObjList, so each must match that object's position in it.
	/// </summary>
	private enum kObjectType
	{
		button_collectionSheet = 0,
		button_gacha = 1,
		sprite_bg_btn = 2,
		sprite_bg_frame = 3,
		texture_storyImage = 4,
	}

	private string _gachaCollectionId;
	private string _type;
	private string _posterImg;

	public delegate void TouchCollectionSheet(string collectionId, string type, string posterImg);
	public event TouchCollectionSheet evCollectionSheet;

	protected override void Start()
	{
		base.Start();

		// Init has to run before Start; without an id no poster is loaded.
		if(!string.IsNullOrEmpty(_gachaCollectionId))
		{
			if (C.IsLoadResource)
			{
				Texture image = ResourcesLoadFromLocal.Load(_posterImg);
				ObjList[(int)kObjectType.texture_storyImage].GetComponent<UITexture>().mainTexture = image;
			}
			else
			{
				// For asset bundles the poster reference is split into a file name and a path. A
				// loader component added to this row fills the texture.
				string fileName = csAssistFunc.ConvertAssetBundleImageToFilename(_posterImg);
				string path = csAssistFunc.ConvertAssetBundleImageToPath(_posterImg);
				ResourcesLoadFromLocal loader = gameObject.AddComponent<ResourcesLoadFromLocal>();
				loader.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(path), fileName, ObjList[(int)kObjectType.texture_storyImage].GetComponent<UITexture>()); 
			}
		}
		
	}

	public void Init(string gachaCollectionId, string type, string posterImg)
	{
		_gachaCollectionId = gachaCollectionId;
		_type = type;
		_posterImg = posterImg;
	}

	protected override void Update()
	{
		base.Update();
	}

	protected override void setChildNonActive()
	{
		
	}

	protected override void setChildOnActive()
	{
		
	}

	protected override void OnClick()
	{
		
	}
	/// <summary>
	/// Forwards the stored id, type and poster to the subscribed list; nothing happens if there is
	/// no subscriber.
	/// </summary>
	private void OnCollectionSheet()
	{
		if(evCollectionSheet != null)
		{
			evCollectionSheet( _gachaCollectionId, _type, _posterImg );
		}
	}

	private void OnGacha()
	{
		// Each popup choice goes to its own handler, and neither handler uses its key argument.
		csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("G000013"), evGacha, evGacha12, csGameManager.GetString("G000001"), csGameManager.GetString("G000012"));
	}

	private void evGacha(string key)
	{
		csGameManager gm = csGameManager.ShareInstance<csGameManager>();
		// With zero or fewer tickets the draw is deferred. A sale list for the related key item
		// opens, and the draw request is sent only from its evFinishedBuy callback.
		if(gm.GameInfo.GachaInfo.CollectionGacha <= 0)
		{
			List<csSalesInfo> saleList = csGameManager.searchRelationItem(csGameManager.GetKeyItem("gachaCollection"));
			GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csBuySaleItems scene = obj.GetComponent<csBuySaleItems>();
			scene.InitSaleItemList(saleList, csGameManager.GetString("G000014"));

			scene.IsUseThisView = true;
			scene.evFinishedBuy += (csSalesInfo info) =>
			{
				// Sends the same request as the path below that already has tickets, once a
				// purchase completes.
				sendGetGachaItem(_gachaCollectionId, _type, csGameManager.GetKeyItem("gachaCollection"));
			};
		}
		else
		{
			sendGetGachaItem(_gachaCollectionId, _type, csGameManager.GetKeyItem("gachaCollection"));
		}
	}

	/// <summary>
	/// Mirrors evGacha, but checks CollectionGacha12 and uses the "gachaCollection12" key item and
	/// its own sale message.
	/// </summary>
	private void evGacha12(string key)
	{
		csGameManager gm = csGameManager.ShareInstance<csGameManager>();
		if(gm.GameInfo.GachaInfo.CollectionGacha12 <= 0)
		{
			List<csSalesInfo> saleList = csGameManager.searchRelationItem(csGameManager.GetKeyItem("gachaCollection12"));
			GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csBuySaleItems scene = obj.GetComponent<csBuySaleItems>();
			scene.InitSaleItemList(saleList, csGameManager.GetString("G000015"));
			
			scene.IsUseThisView = true;
			scene.evFinishedBuy += (csSalesInfo info) =>
			{
				sendGetGachaItem(_gachaCollectionId, _type, csGameManager.GetKeyItem("gachaCollection12"));
			};
		}
		else
		{
			sendGetGachaItem(_gachaCollectionId, _type, csGameManager.GetKeyItem("gachaCollection12"));
		}
	}

	/// <summary>
	/// SendPackets
	/// <summary>
	private void sendGetGachaItem(string eventId, string type, string gachaItem)
	{
		csGameManager gm = csGameManager.ShareInstance<csGameManager>();
		// gacha_item_id carries the key item chosen in evGacha or evGacha12.
		string[] MemberList = new string[]{"evt_id", eventId,
											"evt_type", type,
											"gacha_item_id", gachaItem};
		
		gm.NetManager.SendPacket(MemberList, csNetManager.Url_Type.EventGetGachaItem, this.gameObject, receiveData);
	}
	
	/// <summary>
	/// PacketsToJsonObject
	/// <summary>
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if(jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		
		JSONObject jso = new JSONObject(jsonStr);
		if( jsoUtil.jsoResultCheck(jso) )
		{
			switch(type)
			{
				case csNetManager.Url_Type.EventGetGachaItem:
				{
					// item_cnt sets how many entries of res_data.items are read.
					int itemCnt = jsoUtil.jsoIntRead(jso, "res_data", "item_cnt");
					int collection_cnt = jsoUtil.jsoIntRead(jso, "res_data", "collection_cnt");
					
					List<PremiumItemInfo> itemList = new List<PremiumItemInfo>();
					for(int i = 0; i < itemCnt; i++)
					{
						PremiumItemInfo info = new PremiumItemInfo();
						
						int itemId = jsoUtil.jsoIntRead(jso, "res_data", "items", i, "item_id");
						// Only item_id comes from the response. Each item gets a false scenario
						// flag and a SceEvtId of 0.
						byte isSceEvt = 0;
						int sceEvtId = 0;
						
						info.ItemId = itemId;
						info.SetEventScenrioOpen(isSceEvt > 0);
						info.SceEvtId = sceEvtId;
						
						itemList.Add(info);
					}
					
					int gachaItemCnt = jsoUtil.jsoIntRead(jso, "res_data", "gacha_item_cnt");
					string gachaItemId = jsoUtil.jsoStringRead(jso, "res_data", "gacha_item_id");
					// Stores the server's count for the ticket item, then EC_refresh tells
					// listeners to redraw.
					SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>().setMyItem(gachaItemId, gachaItemCnt);
					
					csGameManager.SendEvent("EC_refresh");
					
					csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
					// Hands the won items and collection_cnt to the animation scene. The move does
					// not push onto the scene stack.
					csGachaAnimationSwapData gachaData = new csGachaAnimationSwapData(csGameManager.SceneState.GACHA, 2, 3, itemList);
					gachaData.CollectionCnt = collection_cnt;

					gm.MoveSceneNoStack(csGameManager.SceneState.ANIMATION, gachaData);
					
					break;
				}
			}
		}
		// A non-empty response returns true whatever the result check says.
		return true;
	}
}
