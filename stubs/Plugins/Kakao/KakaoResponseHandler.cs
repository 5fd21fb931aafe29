// Stand-in for the Kakao SDK's KakaoResponseHandler: the callback shapes the Kakao calls answer through.
public class KakaoResponseHandler
{
    public delegate void CompleteDelegate();
    public delegate void ErrorDelegate(string status, string message);
    public delegate void AuthorizedDelegate(bool authorized);
}
