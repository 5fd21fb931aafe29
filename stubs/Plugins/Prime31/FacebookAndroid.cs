// Stand-in for Prime31's FacebookAndroid: there is never a Facebook session; log-in and permission requests
// return at once without signing in.
using System.Collections.Generic;

public static class FacebookAndroid
{
    public static void init(bool printDebugLog) { }
    public static bool isSessionValid() { return false; }
    public static string getAccessToken() { return string.Empty; }
    public static List<object> getSessionPermissions() { return new List<object>(); }
    public static void loginWithReadPermissions(string[] permissions) { }
    public static void loginWithPublishPermissions(string[] permissions) { }
    public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience) { }
    public static void logout() { }
}
