/*
 * Requests the list of purchasable coin items from the server and fills a table with one row per
 * returned entry. Each row's details come from the game manager's coin dictionary, looked up by
 * coin id. Start picks the request from two one-shot flags on the game info, checking the sale
 * flag first and clearing whichever flag it uses. Rows pass buy clicks on to the target object by
 * message.
 */
using UnityEngine;
using System.Collections.Generic;

public class csCoinManager : MonoBehaviour {

	[SerializeField] private GameObject target;

	private csGameManager _gm;
	private Dictionary<string, Dictionary<string, string>>	_coinItemList;
	
	[SerializeField] private csTableItemManager	_tableManager = null;


	void Start () {		

		// Requires an object tagged GameManager that carries a csGameManager component.
		GameObject obj = GameObject.FindGameObjectWithTag ("GameManager");
		_gm = obj.GetComponent<csGameManager> ();

		_coinItemList = _gm.StringManager.getCoinDics();
		
		MyDebug.Log ("_coinItemList.Count : " + _coinItemList.Count);

		if (_gm.GameInfo.bOpenSaleCoin) {
			_gm.GameInfo.bOpenSaleCoin = false;
			sendGetSaleCoinList ();
		} else if( _gm.GameInfo.bOpenMissionCoin ) {
			_gm.GameInfo.bOpenMissionCoin = false;
			sendGetMissionCoinList ();
		} else {
			sendGetCoinList ();
		}
	}

	/// <summary>
	/// The coin id must be a key of _coinItemList, and the lookup runs even when no row object
	/// could be created.
	/// </summary>
	private void addItem( string coin_id, int add_coin )
	{		
		var obj = _tableManager.addItemFromPrefab (C.getPrefabPath() + "Common/CoinListItem", -1.0f );
		Dictionary<string, string> item = _coinItemList [coin_id];
		if (obj != null) {
			csBuyCoinListItem cs = null;
			cs = obj.GetComponent<csBuyCoinListItem>();
			cs.setInfo (item, add_coin );
			cs.evBuy += OnBuy;
		}
	}

	/// <summary>
	/// Sends an OnBuy message with the row's dictionary to target; a target without such a method
	/// causes no error.
	/// </summary>
	void OnBuy( Dictionary<string, string> dic )
	{
		target.SendMessage ("OnBuy", dic, SendMessageOptions.DontRequireReceiver);		
	}

	/// <summary>
	/// The three requests send no parameters, differ only by URL type, and all answers go to
	/// receiveData.
	/// </summary>
	private void sendGetSaleCoinList()
	{
		string[] param = new string[] { };		

		_gm.NetManager.SendPacket(param, csNetManager.Url_Type.PaymentGetCoinPopList, gameObject, receiveData); // 세일 보석 구입
	}

	private void sendGetMissionCoinList()
	{
		string[] param = new string[] { };		
		
		_gm.NetManager.SendPacket(param, csNetManager.Url_Type.PaymentGetCoinMissionList, gameObject, receiveData); // 미션 보석 구입
	}

	private void sendGetCoinList()
	{
		string[] param = new string[] { };		

		_gm.NetManager.SendPacket(param, csNetManager.Url_Type.PaymentGetCoinList, gameObject, receiveData); // 일반 보석 구입
	}
	
	/// <summary>
	/// Returns false only for a null or empty response; a failed result check still returns true
	/// without touching the table.
	/// </summary>
	private bool receiveData( csNetManager.Url_Type type, string jsonStr )
	{		
		if (jsonStr == null || jsonStr.Equals (string.Empty)) {			
			return false;
		}
		
		JSONObject jsonObj = new JSONObject (jsonStr);
		
		if (jsoUtil.jsoResultCheck (jsonObj)) {			

			switch (type)
			{

			case csNetManager.Url_Type.PaymentGetCoinList:
            case csNetManager.Url_Type.PaymentGetCoinPopList:
            case csNetManager.Url_Type.PaymentGetCoinMissionList:
                {                    
					// coinEventCnt tells how many coinEventList entries to read. For example, a
					// count of 2 adds rows for entries 0 and 1.
					int event_cnt = jsoUtil.jsoIntRead (jsonObj, "res_data", "coinEventCnt");
					_tableManager.StartUpdate ();

					bool isNotUsePackage = false;
					
					if( !isNotUsePackage ) {

						for (int i = 0; i < event_cnt; i++) {
							string coin_id = jsoUtil.jsoStringRead (jsonObj, "res_data", "coinEventList", i, "coin_id");
							int add_coin = jsoUtil.jsoIntRead (jsonObj, "res_data", "coinEventList", i, "add_coin");
							addItem (coin_id, add_coin );
						}
					} else {
						Dictionary<string, Dictionary<string, string>> dic = _gm.StringManager.getCoinDics();
						foreach( var key in dic.Keys ) {
							Dictionary<string, string> item = dic[key];
							string coin_id = item["coin_id"];
							int add_coin = 0;
							addItem (coin_id, add_coin );
						}
					}
				}
				break;
			}
		}
		
		return true;
	}
}
