// Stand-in for the WebMediator plug-in (a native web view): no view is opened; every call returns at once.
public static class WebMediator
{
    public static void Install(string gameObjectName, string methodName) { }
    public static void LoadUrl(string url) { }
    public static void SetMargin(int left, int top, int right, int bottom) { }
    public static void Show() { }
    public static void Hide() { }
}
