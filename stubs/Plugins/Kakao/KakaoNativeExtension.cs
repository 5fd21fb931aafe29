// Stand-in for the Kakao SDK's KakaoNativeExtension: nobody is signed in, so sign-in, user, friends, send
// and post calls answer at once through their error callback; logging out of no session is done at once.
using System.Collections.Generic;

public class KakaoNativeExtension
{
    const string NotSignedInStatus = "-1";
    const string NotSignedInMessage = "Not signed in to Kakao.";

    static KakaoNativeExtension instance;

    public static KakaoNativeExtension Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new KakaoNativeExtension();
            }
            return instance;
        }
    }

    public static bool hasValidTokenCache() { return false; }
    public static string getAccessToken() { return string.Empty; }

    public void Init(KakaoResponseHandler.CompleteDelegate onComplete, KakaoResponseHandler.CompleteDelegate onTokens)
    {
        onComplete();
    }

    public void Authorized(KakaoResponseHandler.AuthorizedDelegate onAuthorized)
    {
        onAuthorized(false);
    }

    public void Login(KakaoResponseHandler.CompleteDelegate onComplete, KakaoResponseHandler.ErrorDelegate onError)
    {
        onError(NotSignedInStatus, NotSignedInMessage);
    }

    public void LocalUser(KakaoResponseHandler.CompleteDelegate onComplete, KakaoResponseHandler.ErrorDelegate onError)
    {
        onError(NotSignedInStatus, NotSignedInMessage);
    }

    public void Friends(KakaoResponseHandler.CompleteDelegate onComplete, KakaoResponseHandler.ErrorDelegate onError)
    {
        onError(NotSignedInStatus, NotSignedInMessage);
    }

    public void SendLinkMessage(string templateId, string receiverId, string imagePath, string executeUrl,
        Dictionary<string, string> metaInfo, KakaoResponseHandler.CompleteDelegate onComplete, KakaoResponseHandler.ErrorDelegate onError)
    {
        onError(NotSignedInStatus, NotSignedInMessage);
    }

    public void PostToKakaoStory(string message, string imagePath, string executeUrl,
        KakaoResponseHandler.CompleteDelegate onComplete, KakaoResponseHandler.ErrorDelegate onError)
    {
        onError(NotSignedInStatus, NotSignedInMessage);
    }

    public void Logout(KakaoResponseHandler.CompleteDelegate onComplete, KakaoResponseHandler.ErrorDelegate onError)
    {
        onComplete();
    }

    public void Unregister(KakaoResponseHandler.CompleteDelegate onComplete, KakaoResponseHandler.ErrorDelegate onError)
    {
        onError(NotSignedInStatus, NotSignedInMessage);
    }
}
