// Stand-in for Prime31's P31RestKit namespace: the game only imports it, so it holds one marker type.
namespace P31RestKit
{
    internal static class NamespaceMarker
    {
    }
}
