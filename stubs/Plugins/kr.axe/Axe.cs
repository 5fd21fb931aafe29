// Stand-in for the kr.axe kit's namespace: the game only imports it, so it holds one marker type.
namespace kr.axe
{
    internal static class NamespaceMarker
    {
    }
}
