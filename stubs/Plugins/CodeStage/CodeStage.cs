// Stand-in for Code Stage's CodeStage namespace: the game only imports it, so it holds one marker type.
namespace CodeStage
{
    internal static class NamespaceMarker
    {
    }
}
