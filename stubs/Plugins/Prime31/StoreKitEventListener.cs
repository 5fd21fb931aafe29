// Stand-in for Prime31's StoreKitEventListener (App Store billing): the game only holds it in a field and reads
// its purchase record; no App Store purchase is ever started, so it reports nothing.
using UnityEngine;

public class StoreKitEventListener : MonoBehaviour
{
    public class iPhonePurchase
    {
        public string Receip;
        public string PaymentID;
        public string TransactionIdentifier;
    }
}
