/*
 * Starts an in-app coin purchase for the market type in _gm.GameInfo.marketType, turns the store's
 * success result into a payment record, and has the game server check it. OnBuyCoin reads the
 * store product id from the item dictionary and calls purchaseItem. The per-market success
 * handlers look the product up again and either hand a Purchase to evComplete (Mode.NewChar) or
 * post it through sendPaymentMarketItem. receiveData then applies the server's answer: free-pass
 * flags in FreePass mode, otherwise a follow-up PaymentResponseCoin call, the new coin total and a
 * tracking event, ending in responseCoinReceiveData, which raises evSuccess. The fields mode and
 * _payment_id carry state from the start of a purchase to these later callbacks, so a second
 * purchase started before the first returns overwrites them.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPurchaseManager : MonoBehaviour {

	public delegate void ClosePop();
	public delegate void CompletePurchase(Purchase p);

	/// <summary>
	/// Raised by responseCoinReceiveData after the second server call succeeds; init replaces its
	/// handler rather than adding to it.
	/// </summary>
	public event ClosePop evSuccess;
	/// <summary>
	/// Raised with the built Purchase in Mode.NewChar instead of a server call, and with null after
	/// a FreePass purchase is applied; each new-style OnBuyCoin call replaces its handler.
	/// </summary>
	public event CompletePurchase evComplete;

	/// <summary>
	/// Object holding the csGoogleIABMGR used for ANDROID purchases; set in the Inspector.
	/// </summary>
	[SerializeField]
	private GameObject
		_purchaseManager;
	/// <summary>
	/// Created on demand by OnBuyCoin for the Naver market only; the Naver branch of purchaseItem
	/// relies on that having happened first.
	/// </summary>
	private csNIAManager _naverManager;

	/// <summary>
	/// Found in a parent object at Start; the purchase methods all read it, so none of them may run
	/// before Start.
	/// </summary>
	private csGameManager _gm;

	/// <summary>
	/// Item row passed to the last OnBuyCoin call; keys such as a_payment_id, n_payment_id and
	/// price are read from it.
	/// </summary>
	private Dictionary<string, string> _buyDic;

	public enum Mode {
		Common,
		NewChar,
		FreePass
	}

	/// <summary>
	/// Set only by the new-style OnBuyCoin; the old one leaves it unchanged, which is Common on a
	/// fresh component since that is the enum's first value. Success, failure and server handlers
	/// branch on it.
	/// </summary>
	private Mode mode;

	/// <summary>
	/// Payment record handed to evComplete in NewChar mode; its fields match
	/// sendPaymentMarketItem's arguments and all start as the empty string.
	/// </summary>
	public class Purchase {
		public string org = string.Empty;		// 구글은 purchase.originalJson 그 외 마켓은 etc or ""
		// 전문
		public string enc = string.Empty;		// 구글은 purchase.signature 그 외 마켓은 etc or ""
		public string payid = string.Empty;	// 구글은 purchase.orderId 그 외 마켓은 /결제고유번호/결제승인번호 or ""
		public string itemid = string.Empty;	// 구매한 코인 아이템 아이디
		public string coin = string.Empty;		// 구매한 코인 수
		public string price = string.Empty;	// 구매한 가격
		public string market = string.Empty;	// 구매 처리된 마켓 구분 A 아이폰 : I NSHOP : N SKT : T
	};

	private void Start() {
		if (_gm == null) {
			_gm = gameObject.GetComponentInParent<csGameManager>();
		}
	}

	public void init(ClosePop cb) {
		evSuccess = cb;
	}

	// 신형 구매계
	public void OnBuyCoin(Dictionary<string, string> dic, Mode mode, CompletePurchase evComplete) {

		// The Naver store component has to exist before purchaseItem runs, so it is added on the
		// first Naver purchase and reused afterwards.
		if (_gm.GameInfo.marketType == MaketType.Naver) {
			if (_naverManager == null) {
				_naverManager = gameObject.AddComponent<csNIAManager> () as csNIAManager;
				_naverManager.objTarget = gameObject;
			}
		}	
		
		// Assigning replaces any previous subscriber, so only this call's callback sees the
		// result.
		this.evComplete = evComplete;

		this.mode = mode;

		string product_id = string.Empty;
		int pay_price = 0;

		_buyDic = dic;

		string searchKey = string.Empty;
		

		// Each market reads its own product id key. Naver and SK also need the integer price: for
		// example, price "1100" gives pay_price 1100. A missing key throws KeyNotFoundException,
		// and unlisted market types fall back to a_payment_id.
		switch (_gm.GameInfo.marketType) {
		case MaketType.ANDROID:
			searchKey = "a_payment_id";
			product_id = _buyDic [searchKey];
			break;
		case MaketType.IPHONE:
			searchKey = "i_payment_id";
			product_id = _buyDic [searchKey];
			break;
		case MaketType.Naver:
			searchKey = "n_payment_id";
			product_id = _buyDic [searchKey];
			pay_price = csAssistFunc.getIntParser(_buyDic["price"]);		// 네이버, 텐에이 가격 꼭 필요
			break;			
		case MaketType.SK:
			searchKey = "t_payment_id";
			product_id = _buyDic [searchKey];
			pay_price = csAssistFunc.getIntParser(_buyDic["price"]);		// 네이버, 텐에이 가격 꼭 필요
			break;	
		default:
			searchKey = "a_payment_id";
			product_id = _buyDic [searchKey];
			break;
		}
		
		purchaseItem(product_id, pay_price);
	}

	// 구형 구매계
	public void OnBuyCoin(Dictionary<string, string> dic)
	{
		// Legacy entry: it asks the user to confirm first and starts the purchase only from inside
		// the popup's delegate. It does not set mode, so the last mode stays in force.
		if (_gm.GameInfo.marketType == MaketType.Naver) {
			if (_naverManager == null) {
				_naverManager = gameObject.AddComponent<csNIAManager> () as csNIAManager;
				_naverManager.objTarget = gameObject;
			}
		}
		
		// coin_cnt is used only in the confirmation text, where it replaces @d; for example, "100"
		// puts 100 in place of the placeholder.
		string coin_count = dic ["coin_cnt"];
		
		csPopup.showPopupYESNO(string.Empty, string.Empty,
		                       csGameManager.GetString("CM00011").Replace("@d", coin_count),
		                       delegate(string key)
		                       {
			// Same key selection as the new OnBuyCoin; the popup's key argument is not read.
			string product_id = string.Empty;
			int pay_price = 0;
			
			_buyDic = dic;

			string searchKey = string.Empty;
			
			switch (_gm.GameInfo.marketType)
			{
			case MaketType.ANDROID:
				searchKey = "a_payment_id";
				product_id = _buyDic[searchKey];
				
				break;
			case MaketType.IPHONE:
				searchKey = "i_payment_id";
				product_id = _buyDic[searchKey];
				
				break;
			case MaketType.Naver:
				searchKey = "n_payment_id";
				product_id = _buyDic[searchKey];
				pay_price = csAssistFunc.getIntParser(_buyDic["price"]);		// 네이버, 텐에이 가격 꼭 필요
				
				break;			
			case MaketType.SK:
				searchKey = "t_payment_id";
				product_id = _buyDic[searchKey];
				pay_price = csAssistFunc.getIntParser(_buyDic["price"]);		// 네이버, 텐에이 가격 꼭 필요
				
				break;	
			default:
				searchKey = "a_payment_id";
				product_id = _buyDic[searchKey];
				break;
			}

			purchaseItem(product_id, pay_price);
		},
		null
		);	//delegate
	}
	
	/// <summary>
	/// Hands the product to the store for the current market. ANDROID first asks csGoogleIABMGR
	/// whether payments are possible and shows the generic failure popup if not. Naver also passes
	/// pay_price, and SK passes this object's name with the product id. Other market types start
	/// nothing here.
	/// </summary>
	private void purchaseItem(string productId, int pay_price)
	{
		MyDebug.Log("productId = "+ productId);

		MyDebug.Log("Android Purchase");

		
		switch (_gm.GameInfo.marketType) {
        case MaketType.ANDROID:

			csGoogleIABMGR iabmgr = _purchaseManager.GetComponent<csGoogleIABMGR>();

			if(iabmgr.canMakePayments())
			{
				iabmgr.purchaseProcess(productId);
			}
			else
			{
				MyDebug.Log("not support purchase");
				purchaseFailed(string.Empty);
			}
            break;
			
		case MaketType.Naver:
			_naverManager.purchasePayment(productId, pay_price, string.Empty);
			break;

		case MaketType.SK:
			SKIAB.purchaseProduct(productId, gameObject.name);	
			break;
		}
	}
	
	/// <summary>
	/// Picks the failure text. FreePass mode gets US000027. On market "N", a non-empty store error
	/// is shown as is. Everything else, including the empty error from purchaseItem, gets US000019.
	/// </summary>
	private void purchaseFailed(string error)
	{
		MyDebug.Log("purchaseFailed");
		if(mode == Mode.FreePass) {
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty,
			                  csGameManager.GetString("US000027"));
		} else if (C.getMarket().Equals("N") && !string.IsNullOrEmpty(error)) {
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty,
			                  error);
		} else {
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty,
			                  csGameManager.GetString("US000019"));
		}
	}

	/// <summary>
	/// Shows US000026 for FreePass and US000018 otherwise; the error text itself is not shown.
	/// </summary>
	private void purchaseCancelled(string error)
	{
		MyDebug.Log("purchaseCancelled");
		if(mode == Mode.FreePass) {
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty,
			                  csGameManager.GetString("US000026"));
		} else {
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty,
			                  csGameManager.GetString("US000018"));
		}
	}

	private void purchaseSuccessful(string productIdentifier)
	{
		MyDebug.Log("successful : " + productIdentifier);
	}

	/// <summary>
	/// Store product id of the purchase in progress. Each success handler writes it, and
	/// receiveData reads it to look up the price and tracking ids; when it is empty, receiveData
	/// skips tracking.
	/// </summary>
	string _payment_id = string.Empty;

	/// <summary>
	/// Maps the store product id to an item row (the coin table for Common and FreePass, the new
	/// table for NewChar), then sends the receipt and transaction id with market code I. Unlike the
	/// other handlers, it takes the price from the usd column; coin is always sent empty.
	/// </summary>
	private void purchaseSuccessiPhone(StoreKitEventListener.iPhonePurchase purchase)
	{
		_payment_id = purchase.PaymentID;

		Dictionary<string, string> payment_dic = null;

		if(mode == Mode.Common || mode == Mode.FreePass) {
			payment_dic = _gm.StringManager.getCoinDicWithPaymentId(_payment_id);
		} else if(mode == Mode.NewChar) {
			payment_dic = _gm.StringManager.getCoinNewDicWithPaymentId(_payment_id);
		}

		MyDebug.Log("purchaseSuccessiPhone values = " + payment_dic);
		
		MyDebug.Log("purchase.Receip" + purchase.Receip);
		MyDebug.Log("purchase.PaymentID = " + purchase.PaymentID);
		MyDebug.Log("purchase.TransactionIdentifier = " + purchase.TransactionIdentifier);
		
		string item_id = payment_dic["coin_id"];
		string coin = string.Empty;
		string price = payment_dic["usd"];
		
		// NewChar purchases are not sent to the server here; the caller's evComplete receives the
		// Purchase instead.
		if(mode == Mode.NewChar) {
			Purchase p = new Purchase ();
			p.org = string.Empty;
			p.enc = purchase.Receip;
			p.payid = purchase.TransactionIdentifier;
			p.itemid = item_id;
			p.coin = coin;
			p.price = price;
			p.market = "I";

			if(evComplete != null)
				evComplete(p);
		} else {
			sendPaymentMarketItem(
				string.Empty,
				purchase.Receip,
				purchase.TransactionIdentifier,
				item_id,
				coin,
				price,
				"I");
		}
	}

	/// <summary>
	/// Google result: productId selects the item row, and originalJson, signature and orderId go
	/// out as org, enc and payid with market code A.
	/// </summary>
	private void purchaseSuccessGoogle(GooglePurchase purchase)
	{
		MyDebug.Log("purchase Log Log Log" + purchase.ToString());

		//
		// 구매 처리가 완료되면서 SKU(제품아이디, ....,ex 36)로 반환됨 
		//

		_payment_id = purchase.productId;

		Dictionary<string, string> payment_dic = null;

		if(mode == Mode.Common || mode == Mode.FreePass) {
			payment_dic = _gm.StringManager.getCoinDicWithPaymentId(_payment_id);
		} else if(mode == Mode.NewChar) {
			payment_dic = _gm.StringManager.getCoinNewDicWithPaymentId(_payment_id);
		}

		string item_id = payment_dic["coin_id"];
		string coin = string.Empty;
		string price = string.Empty;

		price = payment_dic["price"];

		if(mode == Mode.NewChar) {
			Purchase p = new Purchase ();
			p.org = purchase.originalJson;
			p.enc = purchase.signature;
			p.payid = purchase.orderId;
			p.itemid = item_id;
			p.coin = coin;
			p.price = price;
			p.market = "A";

			if(evComplete != null)
				evComplete(p);
		} else {
			sendPaymentMarketItem(
				purchase.originalJson,
				purchase.signature,
				purchase.orderId,
				item_id,
				coin,
				price,
				"A");
		}
	}

	/// <summary>
	/// payid joins the payment sequence and time with an underscore: for example, seq 123 and time
	/// 456 give "123_456". Market code is N.
	/// </summary>
	private void purchaseSuccessNaver(NIAPPurchase purchase)
	{
		_payment_id = purchase.getProductCode();

		Dictionary<string, string> payment_dic = null;

		if(mode == Mode.Common || mode == Mode.FreePass) {
			payment_dic = _gm.StringManager.getCoinDicWithPaymentId(_payment_id);
		} else if(mode == Mode.NewChar) {
			payment_dic = _gm.StringManager.getCoinNewDicWithPaymentId(_payment_id);
		}

		string item_id = payment_dic["coin_id"];
		string coin = string.Empty;
		string price = payment_dic["price"];
		
		if(mode == Mode.NewChar) {
			Purchase p = new Purchase ();
			p.org = purchase.getOriginalPurchaseAsJsonText();
			p.enc = purchase.getSignature();
			p.payid = purchase.getPaymentSeq() + "_" + purchase.getPaymentTime();
			p.itemid = item_id;
			p.coin = coin;
			p.price = price;
			p.market = "N";
			
			if(evComplete != null)
				evComplete(p);
		} else {
			sendPaymentMarketItem(
				purchase.getOriginalPurchaseAsJsonText(), // 전문
				purchase.getSignature(), // 구매서명
				purchase.getPaymentSeq() + "_" + purchase.getPaymentTime(),
				item_id,
				coin,
				price,
				"N");
		}
	}

	/// <summary>
	/// Parses a pipe-separated string that must have at least five parts, or the indexing throws.
	/// ret[4] goes out as org, ret[1] as enc and ret[0] as payid, and ret[3] is the product id used
	/// for the lookup; ret[2] is read but not sent. Market code is T.
	/// </summary>
	private void purchaseSuccessful_SK(string result)
	{
		MyDebug.Log("purchaseSuccessful_SK  : " + result);
		
		string org = string.Empty;
		string enc = string.Empty;
		string transsionIdentifier = string.Empty;
		string payment_id = string.Empty;
		string transactionReceipt = string.Empty;
		
		string[] ret = result.Split('|');
		MyDebug.Log("ret length : " + ret.Length);
		
		org = ret[0];		// 구매서명 org 
		enc = ret[1];		// 구매 서명 enc 
		transsionIdentifier = ret[2];		// 거래 id 
		payment_id = ret[3];		// 마켓제품번호 
		transactionReceipt = ret[4];		// 전문 

		_payment_id = payment_id;
		
		Dictionary<string, string> payment_dic = null;

		if(mode == Mode.Common || mode == Mode.FreePass) {
			payment_dic = _gm.StringManager.getCoinDicWithPaymentId(_payment_id);
		} else if(mode == Mode.NewChar) {
			payment_dic = _gm.StringManager.getCoinNewDicWithPaymentId(_payment_id);
		}

		string item_id = payment_dic["coin_id"];
		string coin = string.Empty;
		string price = payment_dic["price"];
		
		if(mode == Mode.NewChar) {
			Purchase p = new Purchase ();
			p.org = transactionReceipt;
			p.enc = enc;
			p.payid = org;
			p.itemid = item_id;
			p.coin = coin;
			p.price = price;
			p.market = "T";
			
			if(evComplete != null)
				evComplete(p);
		} else {
			sendPaymentMarketItem(
				transactionReceipt,
				enc,
				org,
				item_id,
				coin,
				price,
				"T");
		}
	}
	
	private void restoreTransactionsFinished()
	{
		MyDebug.Log("restore transactionsFinished");
	}

	/// <summary>
	/// 마켓별 결제 확인 서버 콜
	/// </summary>
	private void sendPaymentMarketItem(string org, string enc, string payid, string itemid, string coin, string price, string market)
	{
		// Flat key/value array: even entries are parameter names, and each one is followed by its
		// value.
		string[] parameters = {
			"org_data", org,
			"enc_data", enc,
			
			"payment_id", payid, // 마켓의 결제 고유 번호 
			"item_id", itemid, // 구매한 상품 아이템 ID 
			"coin", coin,
			"price", price,
			"market", market,
		};

		// The reply to this PaymentChargeCoin call comes back to receiveData on this object, and
		// any error to receiveError.
		_gm.NetManager.SendPacket(parameters, csNetManager.Url_Type.PaymentChargeCoin, gameObject, receiveData, receiveError);
	}
	
	/// <summary>
	/// Handles the PaymentChargeCoin reply. An empty body returns false, and a body that fails
	/// jsoResultCheck returns true without any popup.
	/// </summary>
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		
		MyDebug.Log("receiveDatareceiveDatareceiveData");
		
		MyDebug.Log(jsonStr);
		
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		
		JSONObject response_vo = new JSONObject(jsonStr);
		
		if (jsoUtil.jsoResultCheck(response_vo)) {
			
			string market = jsoUtil.jsoStringRead(response_vo, "res_data", "market");
			string paymentId = jsoUtil.jsoStringRead(response_vo, "res_data", "payment_id");
			string idx = jsoUtil.jsoStringRead(response_vo, "res_data", "idx");

			// FreePass purchases end here. The returned coin_id minus 900000 picks which
			// DicFreePass slots to set: for example, coin_id 900034 gives 34, which sets slot 2 to
			// "h", while 38 or 39 set slots 1 to 3. Any other value changes no slot, and
			// evComplete is raised with null.
			if(mode == Mode.FreePass) {
				int coin_id = jsoUtil.jsoIntRead(response_vo, "res_data", "coin_id");

				int freepass_id = coin_id - 900000;
				MyDebug.Log("id : " + freepass_id);
				
				switch(freepass_id) {
				case 32: MyDebug.Log("HAPPY_01 : " + freepass_id);
					_gm.GameInfo.UserInfo.DicFreePass[1] = "h";
					break;
				case 33: MyDebug.Log("NORMAL_01 : " + freepass_id);
					_gm.GameInfo.UserInfo.DicFreePass[1] = "n";
					break;
				case 34: MyDebug.Log("HAPPY_02 : " + freepass_id);
					_gm.GameInfo.UserInfo.DicFreePass[2] = "h";
					break;
				case 35: MyDebug.Log("NORMAL_02 : " + freepass_id);
					_gm.GameInfo.UserInfo.DicFreePass[2] = "n";
					break;
				case 36: MyDebug.Log("HAPPY_03 : " + freepass_id);
					_gm.GameInfo.UserInfo.DicFreePass[3] = "h";
					break;
				case 37: MyDebug.Log("NORMAL_03 : " + freepass_id);
					_gm.GameInfo.UserInfo.DicFreePass[3] = "n";
					break;
				case 38: MyDebug.Log("HAPPY_ALL : " + freepass_id);
					_gm.GameInfo.UserInfo.DicFreePass[1] = "h";
					_gm.GameInfo.UserInfo.DicFreePass[2] = "h";
					_gm.GameInfo.UserInfo.DicFreePass[3] = "h";
					break;
				case 39: MyDebug.Log("NORMAL_ALL : " + freepass_id);
					_gm.GameInfo.UserInfo.DicFreePass[1] = "n";
					_gm.GameInfo.UserInfo.DicFreePass[2] = "n";
					_gm.GameInfo.UserInfo.DicFreePass[3] = "n";
					break;
				}

				if(evComplete != null)
					evComplete(null);

				return true;
			}
			
			// 성공했다 신고 보내기 그리고 서버 콜 보내기
			
			string[] parameters = {
				"market", market,
				"payment_id", paymentId,
				"idx", idx,
			};
			
			// The second call, PaymentResponseCoin, echoes market, payment_id and idx from the
			// reply. Its answer goes to responseCoinReceiveData, and no error handler is
			// registered for it.
			_gm.NetManager.SendPacket(parameters, csNetManager.Url_Type.PaymentResponseCoin, gameObject, responseCoinReceiveData);
			
			// 갖고 있는 코인 정보 on screen display 수정 하기
			
			string my_coin = jsoUtil.jsoStringRead(response_vo, "res_data", "my_coin");

			// The coin total from the reply is stored, and screens are told to refresh, before the
			// second call has answered.
			_gm.GameInfo.UserInfo.Coin = my_coin;
			
			csGameManager.SendEvent("EC_refresh");

			if (string.IsNullOrEmpty(_payment_id))
			{
				return true;
			}

			// Always reads the Common coin table, whatever the mode, to get the price and this
			// market's product id for tracking.
			Dictionary<string, string> payment_dic = _gm.StringManager.getCoinDicWithPaymentId(_payment_id);

			string price = string.Empty;
			string payment_id_market = string.Empty;

			price = payment_dic["price"];

			// IPHONE and other unlisted market types leave payment_id_market empty, and
			// double.Parse below throws if price is not a number.
			switch (_gm.GameInfo.marketType) 
			{
			case MaketType.ANDROID:
				payment_id_market = payment_dic["a_payment_id"];
				break;
			case MaketType.Naver:	
				payment_id_market = payment_dic["n_payment_id"];
				break;
			case MaketType.SK:
				payment_id_market = payment_dic["t_payment_id"];
				break;
			}

			// 코인 결제 성공 트랙1 보내기 - 결제 성공
			
			csUtil.sendTrackPurchaseWithFiveRocks(payment_id_market, "KRW", double.Parse(price));
		}

		return true;
	}

	/// <summary>
	/// Handles the PaymentResponseCoin reply. Any non-empty body shows the completion popup,
	/// refreshes screens and raises evSuccess; the body itself is not parsed.
	/// </summary>
	private bool responseCoinReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		
		MyDebug.Log("responseCoinReceivedDataresponseCoinReceivedData");
		
		MyDebug.Log(jsonStr);

		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}

		csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, // 구매완료
		                  csGameManager.GetString("US000020"));
	
		csGameManager.SendEvent("EC_refresh");

		if(evSuccess != null)
			evSuccess();

		return true;
	}

	
	
	/// <summary>
	/// For PaymentChargeCoin, the error text is shown as is. For other types it is parsed as JSON
	/// and its res_message is shown, and an empty message returns false.
	/// </summary>
	private bool receiveError(csNetManager.Url_Type type, string errorMessage)
	{
		
		MyDebug.Log("receiveErrorreceiveErrorreceiveError");

		if(type == csNetManager.Url_Type.PaymentChargeCoin) {
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, errorMessage);
		} else {
		
			if (errorMessage == null || errorMessage.Equals(string.Empty))		
			{
				return false;
			}

			JSONObject response_vo = new JSONObject(errorMessage);
			
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, jsoUtil.jsoStringRead(response_vo, "res_message"));
		}

		return true;
	}
}
