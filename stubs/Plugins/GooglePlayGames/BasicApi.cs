// Stand-in for Google Play Games' GooglePlayGames.BasicApi namespace: the game only imports it, so it holds one
// marker type.
namespace GooglePlayGames.BasicApi
{
    internal static class NamespaceMarker
    {
    }
}
