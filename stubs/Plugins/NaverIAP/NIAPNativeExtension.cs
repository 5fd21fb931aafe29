// Stand-in for the Naver in-app purchase SDK's NIAPNativeExtension: there is no store, so a payment request
// answers at once through its cancel callback, nothing can be consumed and there are no past purchases.
// Only a test may set TestPaid; then a payment completes with a test purchase and consuming it succeeds.
using System;

public class NIAPNativeExtension
{
    public static bool TestPaid = false;

    static NIAPNativeExtension instance;

    public static NIAPNativeExtension Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NIAPNativeExtension();
            }
            return instance;
        }
    }

    public void initialize(string publicKey)
    {
    }

    public void requestPayment(string productCode, int paymentPrice, string extra,
        Action<NIAPPurchase> onPaymentCompleted, Action<NIAPResult> onPaymentCanceled, Action<NIAPResultError> onError)
    {
        if (TestPaid)
        {
            onPaymentCompleted(new NIAPPurchase(productCode));
        }
        else
        {
            onPaymentCanceled(new NIAPResult(string.Empty));
        }
    }

    public void requestConsume(string originalPurchaseAsJsonText, string signature,
        Action<NIAPResult> onConsumed, Action<NIAPResultError> onError)
    {
        if (TestPaid)
        {
            onConsumed(new NIAPResult(originalPurchaseAsJsonText));
        }
        else
        {
            onError(new NIAPResultError("-1", "Nothing was bought."));
        }
    }

    public void getPurchases(Action<NIAPResult> onReceived, Action<NIAPResultError> onError)
    {
        onReceived(new NIAPResult("[]"));
    }
}
