// Stand-in for the Naver in-app purchase SDK's NIAPConstant: the field names of a purchase in its JSON.
public static class NIAPConstant
{
    public static class Param
    {
        public const string originalPurchaseAsJsonText = "originalPurchaseAsJsonText";
        public const string signature = "signature";
    }
}
