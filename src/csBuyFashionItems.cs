/*
 * Confirms buying a set of fashion items, showing the player's coins and the total cost in red or
 * white. OnBuy compares the total with the coins held: if it is higher, the popup closes and coin
 * purchase opens; otherwise one buy request is sent for all ids. On a successful reply it stores
 * the new coin balance, closes itself and opens a csBuyFHItemGet popup for the bought items. That
 * popup receives the overflow subscribers and the present ids the server created.
 */
using System.Text;
using System;
using System.Collections.Generic;
using UnityEngine;
using MyHashtable = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>;


//carfashion 到着時にコインが足りず、ショップに飛ばされる処理
public class csBuyFashionItems : csPopupComponentBase
{
	/// <summary>
	/// Subscribers are handed on to the csBuyFHItemGet popup opened after a successful purchase;
	/// this class does not invoke them itself.
	/// </summary>
	private csBuyFHItemGet.OnOverFlowItem _onOverFlowItem;
	
	[SerializeField]
	private csBuyItemsListManager _itemListManager= null;
	[SerializeField]
	private UILabel _labelTitle= null;
	[SerializeField]
	private UILabel _labelMyCoin= null;
	[SerializeField]
	private UILabel _labelAllCoin= null;
	
	
	
	string _buyItemIds = string.Empty;
	
	
	
	//Property
	//---------------------------------------------
	public string BuyItemIds{
		set{
			_buyItemIds = value;
		}
	}
	
	public event csBuyFHItemGet.OnOverFlowItem evOverFlowItem
	{
		add { _onOverFlowItem += value;}
		remove { _onOverFlowItem -= value;}
	}
	
	static public GameObject getObjectFromPrefab(GameObject parent ){
		string path = C.getPrefabPath() + "Common" +"/"+ "BuyFashionItems";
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
		_labelTitle.text = csGameManager.GetString("F000021");
		
		_labelMyCoin.text = GM.GameInfo.UserInfo.Coin;

		int need = _itemListManager.getAllNeedsCoin();
		// The NGUI color tag shows the total in red when it exceeds the coins the player holds.
		if(need > GM.GameInfo.UserInfo.getCoin()){
			_labelAllCoin.text = "[FF0000]" + _itemListManager.getAllNeedsCoin().ToString();
		}else{
			_labelAllCoin.text = "[FFFFFF]" + _itemListManager.getAllNeedsCoin().ToString();
		}

	}
	
	void OnDestroy() {
	}
	
	
	
	// user set
	public void InitItemIds(string ids){
		_buyItemIds = ids;
		_itemListManager.InitItemsIds(_buyItemIds);
	}
	
	void OnBuy()
	{
		int need = _itemListManager.getAllNeedsCoin();
		// The comparison is strict: with 300 coins, a total of 300 is bought, while a total of 301
		// goes to coin purchase.
		if(need > GM.GameInfo.UserInfo.getCoin()){
			OnBack();
			GM.BuyCoin();
		}else{
			sendBuyItems(_buyItemIds);
		}
		
	}
	
	
	
	
	//	send_buy_items
	//		String	item_ids			購入対象アイテムID
	public void sendBuyItems( string itemids )
	{
		// item_ids is the same colon-separated string the list manager splits.
		string[] Tag = 	{"item_ids",itemids}
		;
		
		GM.NetManager.SendPacket( Tag, csNetManager.Url_Type.ShopAllAvatarShopItem, this.gameObject, ReceiveData);
	}
	
	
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
				
			case csNetManager.Url_Type.ShopAllAvatarShopItem:
			{
				string my_coin   = jsoUtil.jsoStringRead( json, "res_data","my_coin" );
				int present_cnt = jsoUtil.jsoIntRead(json, "res_data","present_cnt");
				string presents = string.Empty;

				// Joins the returned present ids with ':', e.g. p1 and p2 become "p1:p2", the form
				// InitItemsIds splits.
				for(int i = 0 ; i < present_cnt ; i++ ){
					if(i == 0){
						presents = jsoUtil.jsoStringRead(json, "res_data","presents", i ,"present_id");
					}else{
						presents = presents + ":" + jsoUtil.jsoStringRead(json, "res_data","presents", i ,"present_id");
					}
				}
				
				string present_id   = jsoUtil.jsoStringRead( json, "res_data","present_id" );
				
				GM.GameInfo.UserInfo.Coin = my_coin;
				csGameManager.SendEvent ("EC_refresh");
				
				OnBack();
				

				GameObject popup = csBuyFHItemGet.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
				csBuyFHItemGet item_get = popup.GetComponent<csBuyFHItemGet>();
				// The += copies the current invocation list, so handlers added to this popup later
				// do not reach the new one.
				item_get.evOverFlowItem += _onOverFlowItem;
				item_get.InitItemIds(_buyItemIds,presents);
				
			}
			break;
			}
			
		}
		
		// Failed results are ignored and the popup stays open; false is returned only for an empty
		// reply.
		return true;
	}
	
	
	
}
