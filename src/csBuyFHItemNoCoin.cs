/*
 * Shows the chosen items, the player's current coins and the total they cost, with a single action
 * that only closes the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MyHashtable = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>;


//carfashion 到着時にコインが足りず、ショップに飛ばされる処理
public class csBuyFHItemNoCoin : csPopupComponentBase
{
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
	
	
	/// <summary>
	/// Same setup as csBuyFHItemGet.getObjectFromPrefab, but it loads the BuyFHItemNoCoin prefab.
	/// </summary>
	static public GameObject getObjectFromPrefab(GameObject parent ){
		string path = C.getPrefabPath() + "Common" +"/"+ "BuyFHItemNoCoin";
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
		_labelTitle.text = csGameManager.GetString("US000011");
		
		_labelMyCoin.text = GM.GameInfo.UserInfo.Coin;
		
		// The total is the list manager's sum of SaleCoin; if InitItemIds has not run before
		// Start, it shows 0.
		_labelAllCoin.text = _itemListManager.getAllNeedsCoin().ToString();
	}
	
	void OnDestroy() {
	}
	
	
	
	// user set
	public void InitItemIds(string ids){
		_buyItemIds = ids;
		_itemListManager.InitItemsIds(_buyItemIds);
	}
	
	/// <summary>
	/// Closes the popup and nothing else; this class sends no purchase request.
	/// </summary>
	void OnBuy()
	{
		OnBack();
	}
	
}
