// Stand-in for the SK T store billing plug-in: there is no store, so a purchase answers at once by sending
// purchaseFailed to the named object, as the plug-in sends its result. Only a test may set TestPaid; then it
// sends purchaseSuccessful_SK with a test receipt ("org|enc|transaction|product|receipt").
using UnityEngine;

public static class SKIAB
{
    public static bool TestPaid = false;

    public static void purchaseProduct(string productId, string gameObjectName)
    {
        GameObject target = GameObject.Find(gameObjectName);
        if (target == null)
        {
            return;
        }

        if (TestPaid)
        {
            target.SendMessage("purchaseSuccessful_SK", "test-payment|test-signature|test-transaction|" + productId + "|test-receipt",
                SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            target.SendMessage("purchaseFailed", string.Empty, SendMessageOptions.DontRequireReceiver);
        }
    }
}
