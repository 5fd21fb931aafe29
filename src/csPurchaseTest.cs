/*
 * Shows a purchase counter on screen and sends a product purchase to _googleManager when payments
 * are available.
 */
using UnityEngine;

public class csPurchaseTest : MonoBehaviour 
{
	
	public StoreKitEventListener _storeListener;
	public csGoogleIABMGR _googleManager;
	
	private int _buyCount = 0;
	
	// Use this for initialization
	void Start ()
	{
		_buyCount = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI () 
	{
		GUI.Label (new Rect (100, 100, 100, 50), "_buyCount = " + _buyCount );
	}
	
	void purchaseTestItem(string productId)
	{
		// Skips the purchase with a log message when the store reports it cannot take payments.
		if(_googleManager.canMakePayments())
		{
			_googleManager.purchaseProcess(productId);
		}
		else
		{
			Debug.Log("not support purchase");
		}
	}
	
	
	
	void purchaseFailed(string error)
	{
		Debug.Log("purchaseFailed");
	}
	
	void purchaseCancelled(string error)
	{
		Debug.Log("purchaseCancelled");
		
	}
	
	void purchaseSuccessful(string productIdentifier)
	{
		Debug.Log("successful : " + productIdentifier);
		// Only successful purchases raise the count that OnGUI displays each frame.
		_buyCount++;
	}
	
	void restoreTransactionsFinished()
	{
		Debug.Log("restore transactionsFinished");
	}
	
}
