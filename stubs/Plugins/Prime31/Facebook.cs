// Stand-in for Prime31's Facebook (Graph requests): nobody is signed in, so requests answer at once with an error.
using System;

public class Facebook
{
    const string NotSignedIn = "Not signed in to Facebook.";

    static Facebook _instance;

    public static Facebook instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Facebook();
            }
            return _instance;
        }
    }

    public string accessToken = string.Empty;

    public void getMe(Action<string, FacebookMeResult> completionHandler)
    {
        completionHandler(NotSignedIn, null);
    }

    public void postImage(byte[] image, string message, Action<string, object> completionHandler)
    {
        completionHandler(NotSignedIn, null);
    }
}
