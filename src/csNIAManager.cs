/*
 * Runs an in-app purchase through the NIAP native extension and reports the outcome to another
 * object by message. OnEnable initializes the extension with a key; purchasePayment then requests
 * a payment and, when it returns purchase data and a signature, consumes the purchase before
 * reporting success. Each outcome is forwarded to objTarget through SendMessage as a success,
 * cancel or failure message.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// NIAPの管理
/// </summary>
public class csNIAManager : MonoBehaviour
{
	/// <summary>
	/// Receives every result message; DontRequireReceiver means nothing fails when it has no
	/// matching method.
	/// </summary>
	public GameObject objTarget;

	void OnEnable()
	{
		string publicKey = "YOUR_NIAP_PUBLIC_KEY";
		// OnEnable runs on every enable, so the extension is initialized again each time this
		// component is re-enabled.
		NIAPNativeExtension.Instance.initialize(publicKey);
	}

	/// <summary>
	/// Purchases the payment.
	/// </summary>
	/// <param name="productCode">Product code.</param>
	/// <param name="paymentPrice">Payment price.</param>
	/// <param name="extra">Extra.</param>
	public void purchasePayment (string productCode , int paymentPrice , string extra )
	{
		// The three callbacks handle success, cancellation and error; only the success path can
		// end in the success message.
		NIAPNativeExtension.Instance.requestPayment (
			productCode , paymentPrice , extra , (NIAPPurchase result) => {

			if(result != null)
			{
				MyDebug.Log("result.getDeveloperPayload() == extra");

				if(result.getOriginalPurchaseAsJsonText() != null && 
				   result.getSignature() != null)
				{
					MyDebug.Log("getOriginalPurchaseAsJsonText : " + (result.getOriginalPurchaseAsJsonText()));
					MyDebug.Log("getSignature : " + (result.getSignature()));
					
					// Success is reported only after consumption succeeds, and the purchase object
					// from the payment, not the consume result, is passed on.
					NIAPNativeExtension.Instance.requestConsume(result.getOriginalPurchaseAsJsonText(), result.getSignature(), 
					                                            (NIAPResult niapResult) => {
						
						onPaymentCompleted(result);
					}, (NIAPResultError error) => {
						
						if(error == null)
						{
							MyDebug.Log("error is null");
							onError(string.Empty);
						}
						else
						{
							MyDebug.Log("error : " + (error.getMessage()));
							onError(error.getMessage());
						}
					});
				}
				else
				{
					if(result.getOriginalPurchaseAsJsonText() == null)
					{
						MyDebug.Log("result.getOriginalPurchaseAsJsonText() == null");
					}
					
					if(result.getSignature() == null)
					{
						MyDebug.Log("result.getSignature() == null");
					}
					// Either missing field fails the purchase with an empty message, after logging
					// which one was absent.
					onError(string.Empty);
				}
			}
			else
			{
				MyDebug.Log("result == null");
				onError(string.Empty);
			}
			
		},(NIAPResult result) => {
			
			onPaymentCanceled(string.Empty);
			
		}, (NIAPResultError error) => {
			
			// For error code "2005" the stored purchases are fetched and each entry is consumed
			// one by one; this path sends no message to objTarget, whatever the outcome.
			if(error != null && error.getCode() == "2005")
			{
				MyDebug.Log("error.getCode() == 2005");
				
				NIAPNativeExtension.Instance.getPurchases((NIAPResult result) => {
					
					MyDebug.Log("result : " + (result.getResult()));
					
					// The result text is read as a JSON array whose elements are looked up by the
					// parameter names in NIAPConstant.
					var myModel = SimpleJSON.JSON.Parse(result.getResult());
					var jsonArray = myModel.AsArray;				
					
					int length = jsonArray.Count;
					for(int i = 0; i < length; i++)
					{
						var jsonNode = jsonArray[i];
						
						string originalPurchaseAsJsonText = (string)jsonNode[NIAPConstant.Param.originalPurchaseAsJsonText];
						string signature = (string)jsonNode[NIAPConstant.Param.signature];
						
						NIAPNativeExtension.Instance.requestConsume(
							originalPurchaseAsJsonText, 
							signature, 
							(NIAPResult niapResult) => {
							
						},(NIAPResultError result_error) => {
							
						});
					}
					
				},(NIAPResultError result_error) => {
					
				});
			}
			else if(error == null)
			{
				MyDebug.Log("error is null");
				onError(string.Empty);
			}
			else
			{
				MyDebug.Log("error : " + (error.getMessage()));
				onError(error.getMessage());
			}
			
		});
	}

	public void onPaymentCompleted(NIAPPurchase result){
		objTarget.SendMessage ("purchaseSuccessNaver", result, SendMessageOptions.DontRequireReceiver);
	}
	
	public void onReceivedProductInfos(NIAPResult result){
	}
	
	public void onReceivedPaymentSeq(NIAPResult result){
	}

	public void onReceivedReceipt(string result){
	}

	public void onPaymentCanceled(string result){
		objTarget.SendMessage ("purchaseCancelled", result, SendMessageOptions.DontRequireReceiver);
	}

	public void onError(string result){
		objTarget.SendMessage ("purchaseFailed", result, SendMessageOptions.DontRequireReceiver);
	}

	private bool CustomButton(int order, string title) {
		var buttonColWidth = Screen.width - 200;
		var buttonHeight = 150;
		var left_margin = 100;
		var top = (buttonHeight + 50) * order;
		bool selected = GUI.Button (new Rect (left_margin, top, buttonColWidth, buttonHeight), title, GUI.skin.button);		
		return selected;
	}
}
