/*
 * Popup that shows one avatar item or general item and runs a two-step coin purchase for avatar
 * items. OnBuy sends PaymentRequestBuyItem. A successful reply yields a payment ID that
 * sendBuyItem sends back with PaymentBuyItem, and that reply's success shows a COMPLETE popup
 * whose OK calls OnBack. A failed result check on either request calls OnBack instead.
 */
using UnityEngine;

public class csStoreItemDetail : csPopupComponentBase {

	[SerializeField] private UILabel _labelName;
	[SerializeField] private UILabel _labelCoin;
	[SerializeField] private UITexture _textureItem;

	public csAvatarItemInfo AvatarItemInfo;
	public csItemInfo ItemInfo;

	/// <summary>
	/// Creates the popup under parent at a scale of 0.1 in X and Y and sets its local Z to -300.
	/// </summary>
	public	static GameObject getObjectFromPrefab(GameObject parent){
		string kPrefabPath = C.getPrefabPath()+"Store/StoreItemDetail";	
		
		GameObject  pfItem 		= 	Instantiate(Resources.Load( kPrefabPath ), 
		                                        new Vector3(0f,0f,0f), 
		                                        Quaternion.identity) as GameObject;
		if(pfItem == null){
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		pfItem.transform.parent 	= parent.transform;
		
		pfItem.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		
		csAssistFunc.LocalTransformSetZ(pfItem.transform, -300f);
		return pfItem;
	}

	protected override void Awake() {

		base.Awake();
	}

	protected override void Start() {

		base.Start();

		// AvatarItemInfo wins when both are set; the image loads from AvatarItem/ or Item/ plus
		// the ID and .png, at 130 by 100 in RGBA32.
		if( AvatarItemInfo != null )
		{
			_labelName.text = AvatarItemInfo.Name;
			_labelCoin.text = csGameManager.GetString("S000091") + " : " + AvatarItemInfo.Coin;
			Texture2D _texture	= ResourcesLoadFromLocal.TextureFromLocalFile("AvatarItem/"+AvatarItemInfo.ItemID+".png", 130, 100, TextureFormat.RGBA32);
			_textureItem.mainTexture = _texture;
		}
		else if( ItemInfo != null )
		{
			_labelName.text = ItemInfo.Name;
			Texture2D _texture	= ResourcesLoadFromLocal.TextureFromLocalFile("Item/"+ItemInfo.ItemId+".png", 130, 100, TextureFormat.RGBA32);
			_textureItem.mainTexture = _texture;
		}
	}

	void OnDestroy()
	{
	}

	private void close(){
		Destroy(gameObject);
	}

	void OnGUI()
	{
	}

	private void OnBuy()
	{
		Debug.Log("@@");
		// Only the avatar branch sends a request, spending the item's Coin value with type A; the
		// ItemInfo branch only logs.
		if( AvatarItemInfo != null )
		{
			Debug.Log("@@111@");
			sendRequestBuyItem(AvatarItemInfo.Coin, AvatarItemInfo.ItemID, "A");		
		}
		else if( ItemInfo != null )
		{
			Debug.Log("@@2222@");
		}

	}


	#region 패킷
	/// <summary>
	/// Only logs the coin count from the reply; no label is updated.
	/// </summary>
	private void setMyCoin(string coin)
	{
		Debug.Log("MYCOIN = " + coin);
		
	}
	
	void evPopComplete(string key)
	{
		OnBack();
	}

	// 템 구매 요청
	private void sendRequestBuyItem(string use_coin, string item_id, string type)
	{
		// use_coin	- 0원 이상
		// item_id	- 캐릭터/의상별 아이템 테이블의 아이템 아이디
		// type		- A : 의상, E : 기타

		string[] param	= {"use_coin", use_coin,
							"item_id", item_id,
							"type",	type}; 
		
		Debug.Log("sendRequestBuyItem param = " + param);
		
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.PaymentRequestBuyItem, gameObject, receiveData ); 
		
	}
	
	// 코인 구매
	private void sendBuyItem(string a_payment_id, string item_id)
	{
		// a_payment_id	- 구매 확인 코드
		// item_id		- 아이템 아이디
		
		string[] param	= {"a_payment_id", a_payment_id,
							"item_id", item_id}; 
		

		Debug.Log("sendBuyItem = " + param);	
		GM.NetManager.SendPacket(param, csNetManager.Url_Type.PaymentBuyItem, gameObject, receiveData ); 
	} 

	
	// 응답 처리 함수.
	private bool receiveData(csNetManager.Url_Type type, string jsonStr){
		
		// A null or empty reply returns false and leaves the popup open.
		if( jsonStr == null || jsonStr.Equals(string.Empty) ) return false;
		
		JSONObject json = new JSONObject(jsonStr);
		
		if( jsoUtil.jsoResultCheck(json) )
		{
			switch( type )
			{
				case csNetManager.Url_Type.PaymentRequestBuyItem:
				{
					//"res_data":{
					//"a_payment_id":"UE_53e7cfde3e9c69.55038671",			// 구매 확인 코드
					//"my_coin":"13"										// 보유코인 수
					//}
					string a_payment_id 	= jsoUtil.jsoStringRead(json, "res_data", "a_payment_id");
					string my_coin 			= jsoUtil.jsoStringRead(json, "res_data", "my_coin");
					
					setMyCoin(my_coin);

					// The payment ID goes back with the same item's ID, checking AvatarItemInfo
					// first as OnBuy and Start do.
					if( AvatarItemInfo != null )
					{
						sendBuyItem(a_payment_id, AvatarItemInfo.ItemID);		
					}
					else if( ItemInfo != null )
					{
						sendBuyItem(a_payment_id, ItemInfo.ItemId);		
					}

				}break;
				
				case csNetManager.Url_Type.PaymentBuyItem:
				{
					//"res_data":{
					//"my_coin":"13"										// 보유코인 수
					//}
					string		my_coin		= jsoUtil.jsoStringRead(json, "res_data", "my_coin");
					
					setMyCoin(my_coin);

					// The OK popup's key is empty; evPopComplete ignores the key and calls OnBack.
					csPopup.showPopupOK(string.Empty, string.Empty, "COMPLETE", evPopComplete);					
				}break;
			}
			
		}else {
			switch( type )
			{
			case csNetManager.Url_Type.PaymentRequestBuyItem:
				{
					// 구매화면 닫기
					OnBack();
				}break;
				
			case csNetManager.Url_Type.PaymentBuyItem:
				{
					// 구매화면 닫기
					OnBack();
				}break;
			}
		}
		
		return true;
	}
	
	#endregion
}
