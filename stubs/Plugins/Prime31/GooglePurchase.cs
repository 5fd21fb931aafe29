// Stand-in for Prime31's GooglePurchase: one Google Play purchase record, as the billing events hand it over.
public class GooglePurchase
{
    public enum GooglePurchaseState
    {
        Purchased
    }

    public string orderId;
    public string productId;
    public GooglePurchaseState purchaseState;
    public string originalJson;
    public string signature;
}
