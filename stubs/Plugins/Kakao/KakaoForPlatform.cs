// Stand-in for the Kakao SDK's KakaoForPlatform namespace: the game only imports it, so it holds one marker type.
namespace KakaoForPlatform
{
    internal static class NamespaceMarker
    {
    }
}
