// Stand-in for the Naver in-app purchase SDK's NIAPPurchase: one purchase record; only the test purchase
// (NIAPNativeExtension.TestPaid) is ever made.
public class NIAPPurchase
{
    string productCode;

    public NIAPPurchase(string productCode)
    {
        this.productCode = productCode;
    }

    public string getProductCode() { return productCode; }
    public string getOriginalPurchaseAsJsonText() { return "test-purchase"; }
    public string getSignature() { return "test-signature"; }
    public string getPaymentSeq() { return "0"; }
    public string getPaymentTime() { return "0"; }
}
