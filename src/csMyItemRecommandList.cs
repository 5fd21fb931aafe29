/*
 * Popup that offers one package for purchase and sends the buy request. getObjectFromPrefab
 * instantiates it under a parent, and Init must store the package id before Start runs. Start
 * picks that package's entry from the package list, shows its contents and price, and colours the
 * price by whether the user can afford it. OnBuy either redirects to buying coins or sends the
 * purchase, and receiveData applies the server's reply to the user's coins and items.
 */
using UnityEngine;
using System.Collections.Generic;

public class csMyItemRecommandList : csPopupComponentBase
{
	[SerializeField] private string _pakage_id = string.Empty;
	[SerializeField] csMyItemRecommandListItem _item;
	[SerializeField] UILabel _labelDetail;
	[SerializeField] UILabel _labelHelp;
	[SerializeField] UILabel _labelMyCoin;
	[SerializeField] UILabel _labelAllCoin;

	private List<Dictionary<string, string>> _itemList;

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string resourceRoute = C.getPrefabPath() + "MyItems/MyItemRecommandList";
		GameObject _item = Instantiate(Resources.Load(resourceRoute), new Vector3 (0f,0f,0f), Quaternion.identity) as GameObject;
		
		if ((_item == null)) { Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		_item.transform.parent = parent.transform;
		// The popup is shrunk to a tenth of the scale and placed at local z -300 under the parent.
		_item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		csAssistFunc.LocalTransformSetZ(_item.transform, -300);
		return _item;
	}

	protected override void Awake ()
	{
		base.Awake();
	}

	protected override void Start ()
	{
		base.Start ();

		_labelHelp.text = csGameManager.GetString("CM00012");

		_itemList = GM.StringManager.getPackageDicList();

		foreach(Dictionary<string, string> dic in _itemList) {
			// Only entries whose state is "R" and whose package_id matches are taken. If several
			// match, the last one wins; if none does, ItemDic stays as it was.
			bool flag = dic["state"].Equals("R");
			if (flag)
			{
				string success_yn = dic["package_id"];
				if(success_yn.Equals(_pakage_id))
				{
					_item.ItemDic = dic;
				}
			}
		}

		_labelDetail.text = _item.ItemDic["contents"];

		resetCoinLabel();
	}

	public void Init(string pakage_id)
	{
		_pakage_id = pakage_id;
	}

	void OnDestroy()
	{
	}

	void resetCoinLabel()
	{
		_labelMyCoin.text = GM.GameInfo.UserInfo.Coin;
		int total = getAllNeedsCoin();
		if (total > GM.GameInfo.UserInfo.getCoin()) {
			// The prefix is an NGUI colour tag: red when the total exceeds the user's coins, white
			// otherwise.
			_labelAllCoin.text = "[FF0000]" + total.ToString();
		} else {
			_labelAllCoin.text = "[FFFFFF]" + total.ToString();
		}
	}

	int getAllNeedsCoin()
	{
		int coin = 0;
		coin += int.Parse(_item.ItemDic["sale_coin"]);
		return coin;
	}

	void OnBuy()
	{
		string sale_id = string.Empty;
		string name = string.Empty;
		int coin = 0;

		Dictionary<string, string> _dic = null;

		_dic = _item.ItemDic;
				
		sale_id = _dic["package_id"];
		name = _dic["name"];
		coin = int.Parse(_dic["sale_coin"]);
		
		int user_coin = GM.GameInfo.UserInfo.getCoin();

		// When the user has too few coins, they are sent to buy coins instead of purchasing.
		if (coin > user_coin) {
			GM.BuyCoin();
			return;
		}
		sendBuySaleItem(string.Empty, "300036", "1", _dic["package_id"]);
	}

	public void sendBuySaleItem(string saleId, string itemId, string cnt, string packageId)
	{
		// Parameters go as alternating name and value entries. This overload adds package_id as a
		// fourth pair; the one below sends three pairs.
		string[] getData = new string[8];
		getData[0] = "sale_id";		getData[1] = saleId;	// 할인 ID 없으면 공백
		getData[2] = "item_id";		getData[3] = itemId;	// 구매 아이템 아이디
		getData[4] = "cnt";			getData[5] = cnt;		// 구매 수량
		getData[6] = "package_id";	getData[7] = packageId;		// 구매 패키지 아이디

		GM.NetManager.SendPacket(getData, csNetManager.Url_Type.ShopBuyItem, gameObject, receiveData);
	}
	public void sendBuySaleItem(string saleId, string itemId, string cnt)
	{
		string[] getData = new string[6];
		getData[0] = "sale_id";		getData[1] = saleId;	// 할인 ID 없으면 공백
		getData[2] = "item_id";		getData[3] = itemId;	// 구매 아이템 아이디
		getData[4] = "cnt";			getData[5] = cnt;		// 구매 수량

		GM.NetManager.SendPacket(getData, csNetManager.Url_Type.ShopBuyItem, gameObject, receiveData);
	}

	bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty reply returns false. Any other reply returns true, whether or not the result
		// check passes.
		if (jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		JSONObject jsonObj = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jsonObj)) {  //success
			switch(type) {
			case csNetManager.Url_Type.ShopBuyItem: // 구매하기
				// Reply fields are applied only in the IsKorVer branch. The new coin total is
				// stored and items of type "U" are added to the inventory. Then the popup closes,
				// refresh events go out, a message popup shows and the collection count is drawn.
				if(C.IsKorVer) {
					string my_coin = jsoUtil.jsoStringRead(jsonObj, "res_data", "my_coin");
					GM.GameInfo.UserInfo.Coin = my_coin;
					
					int item_cnt = jsoUtil.jsoIntRead(jsonObj, "res_data", "item_cnt");
					for(int i = 0; i < item_cnt; i++) {
						string item_id = jsoUtil.jsoStringRead(jsonObj, "res_data", "items", i, "item_id");
						int cnt = jsoUtil.jsoIntRead(jsonObj, "res_data", "items", i, "cnt");
						string item_type = jsoUtil.jsoStringRead(jsonObj, "res_data", "items", i, "item_type");
						if(item_type.Equals("U")) {
							GM.addMyItem(item_id, cnt);
						}
					}

					OnBack();
					csGameManager.SendEvent("EITB_refresh");
					csGameManager.SendEvent("EC_refresh");

					csPopup.showPopupOK(string.Empty, string.Empty,
					                    csGameManager.GetString("CM00006"),
					                    null);

					int param = jsoUtil.jsoIntRead(jsonObj, "res_data", "collection_cnt");
					GM.DrawGetColletionItem(param, GameObject.FindGameObjectWithTag("MainPanel"));
				}
				break;
			}
		}
		return true;
	}
}
