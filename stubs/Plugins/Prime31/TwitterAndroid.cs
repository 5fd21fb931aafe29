// Stand-in for Prime31's TwitterAndroid: nobody is ever logged in; the log-in dialog and posting do nothing.
public static class TwitterAndroid
{
    public static void init(string consumerKey, string consumerSecret) { }
    public static bool isLoggedIn() { return false; }
    public static void showLoginDialog() { }
    public static void logout() { }
    public static void postStatusUpdate(string status, byte[] image) { }
}
