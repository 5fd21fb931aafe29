// Stand-in for Prime31's GoogleIAB (Google Play billing): there is no store here. Every call returns at once and
// answers nothing: the real plug-in reports through GoogleIABManager's events, which the game does not
// subscribe to, so csGoogleIABMGR never hears billing is supported and its purchases fail before reaching here.
public static class GoogleIAB
{
    public static void init(string publicKey) { }
    public static void enableLogging(bool shouldEnable) { }
    public static void setAutoVerifySignatures(bool shouldVerify) { }
    public static void unbindService() { }
    public static void queryInventory(string[] skus) { }
    public static void purchaseProduct(string sku, string developerPayload) { }
    public static void consumeProduct(string sku) { }
    public static void consumeProducts(string[] skus) { }
}
