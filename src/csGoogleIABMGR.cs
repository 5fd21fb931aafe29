/*
 * Runs Google Play in-app purchases on Android builds. Start initialises billing when the game
 * manager reports the Android market, and billing support then gates purchaseProcess, which
 * queries inventory for the requested product. Items found in the Purchased state are consumed
 * first, and the consume result handlers then buy the requested product; an empty or failed query
 * buys it directly. Results reach _target by SendMessage as purchaseSuccessGoogle or
 * purchaseFailed.
 */
using UnityEngine;
using System.Collections.Generic;

public class csGoogleIABMGR : MonoBehaviour {

	public GameObject _target;

	csGameManager _gm;

	string	_purchaseItemId;

	GooglePurchase purchases;

	/// <summary>
	/// Set while a purchase waits for leftover items to be consumed; the consume handlers clear it
	/// and start the purchase.
	/// </summary>
	bool _bQueryInventory;
	bool _boolBillingSupport = false;

	int _billingCountInit = 0;

	/// <summary>
	/// Blocks a second inventory query; cleared only in OnApplicationPause, so later
	/// purchaseProcess calls do nothing until the app pauses or resumes.
	/// </summary>
	bool _boolIsQueryInventory = false;

	void OnDestroy() {
		if(Application.platform == RuntimePlatform.Android)
		{
			if(_gm.GameInfo.marketType == MaketType.ANDROID) 
			{
				GoogleIAB.unbindService();
			}
		}
	}
	// Use this for initialization
	void Start () {
		GameObject o = GameObject.FindGameObjectWithTag("GameManager");
		_gm = o.GetComponent<csGameManager> ();

		if (_gm.GameInfo.marketType == MaketType.ANDROID) {
			_boolIsQueryInventory = false;
			GoogleIABInit ();
		}
	}

	void	OnApplicationPause( bool pause )
	{
		if (_boolIsQueryInventory == true) {
			if (_gm.GameInfo.marketType == MaketType.ANDROID) {
				_boolIsQueryInventory = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}


	public bool canMakePayments() {
		Debug.Log ("_boolBillingSupport : " + _boolBillingSupport);
		return _boolBillingSupport;
	}

	public void	purchaseProcess(string productId) {
		_purchaseItemId = productId;

		if (_boolBillingSupport == true) {

			if (_boolIsQueryInventory == false) {
				_boolIsQueryInventory = true;
				string[] _productInfo = new string[1]{ _purchaseItemId };
				GoogleIAB.queryInventory (_productInfo);
			}
		}
	}

	public void GoogleIABInit()
	{
		GameObject o = GameObject.FindGameObjectWithTag("GameManager");
		csGameManager gm = o.GetComponent<csGameManager> ();

		if (gm.GameInfo.marketType == MaketType.ANDROID) {
			string base64EncodedPublicKey = "";

			// The license key passed to init depends on C.IsKatokMode.
			if (C.IsKatokMode == true) {
				base64EncodedPublicKey = 
					"<GOOGLE_PLAY_LICENSE_KEY_KATOK>";
			} else {
				base64EncodedPublicKey = 
					"<GOOGLE_PLAY_LICENSE_KEY>";
			}
			
			// Construct the publicKey here or get from parameter.
			GoogleIAB.init( base64EncodedPublicKey );
			GoogleIAB.enableLogging( false );
			GoogleIAB.setAutoVerifySignatures( true );
		}
	}
	
	public void queryInventoryFailedEvent( string error )
	{
		MyDebug.Log("queryInventoryFailedEvent .... call purchaseFailedEvent");

		// A failed query does not stop the purchase; it is attempted anyway.
		GoogleIAB.purchaseProduct (_purchaseItemId, "1");
	}

	public void queryInventorySucceededEvent(List<GooglePurchase> gp)
	{
		MyDebug.Log ("queryInventorySucceededEvent");
		_bQueryInventory = true;
		// A null list is handled like an empty one: buy at once.
		if (gp == null) {
			GoogleIAB.purchaseProduct (_purchaseItemId, "1");
			return;
		}
		
		try {
			int count = gp.Count;
			if (count > 0)
			{
				// 이전에 구매했던 기록이 있을 경우 소비시킨다
				List<string> _items = new List<string>();
				for( int i=0; i<gp.Count; i++ ) {
					if(gp[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
						_items.Add(gp[i].productId);
				}
				
				// _bQueryInventory stays true here so the consume handler, on success or failure,
				// then buys _purchaseItemId.
				GoogleIAB.consumeProducts( _items.ToArray() );
			}
			else
			{
				// 이전에 구매했던 기록이 없을 경우 바로 구매를 시도한다
				_bQueryInventory = false;
				GoogleIAB.purchaseProduct (_purchaseItemId, "1");
			}
		}
		catch {
			_bQueryInventory = false;
			GoogleIAB.purchaseProduct (_purchaseItemId, "1");
		}
	}

	public void billingSupportedEvent()
	{
		_boolBillingSupport = true;
	}

	public void billingNotSupportedEvent( string error )
	{
		// Retries init up to three more times before recording billing as unsupported.
		if(_billingCountInit < 3) {
			_billingCountInit++;
			GoogleIABInit();
		} else
			_boolBillingSupport = false;
	}

	public void		consumeProduct(string productId) {
		GoogleIAB.consumeProduct (productId);
	}

	public void purchaseSucceededEvent(GooglePurchase purchase)
	{
		purchases = purchase;
		// Consumes the bought item right away so the same product can be bought again.
		GoogleIAB.consumeProduct (_purchaseItemId);
		_target.SendMessage("purchaseSuccessGoogle", purchase);
	}
	
	public void purchaseFailedEvent( string error )
	{
		_target.SendMessage("purchaseFailed", error);
	}
	

	public void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		if (_bQueryInventory == true)
		{
			_bQueryInventory = false;
			GoogleIAB.purchaseProduct (_purchaseItemId, "1");
		}
	}
	
	public void consumePurchaseFailedEvent( string error )
	{
		if (_bQueryInventory == true)
		{
			_bQueryInventory = false;
			GoogleIAB.purchaseProduct (_purchaseItemId, "1");
		}
	}

	public void purchaseCompleteAwaitingVerificationEvent( string error )
	{
		_target.SendMessage("purchaseFailed", error);
	}
	
}
