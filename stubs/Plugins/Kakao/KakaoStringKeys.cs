// Stand-in for the Kakao SDK's KakaoStringKeys (namespace Kakao): the PlayerPrefs keys its tokens are kept under.
namespace Kakao
{
    public static class KakaoStringKeys
    {
        public static class Params
        {
            public const string access_token = "access_token";
            public const string refresh_token = "refresh_token";
        }
    }
}
