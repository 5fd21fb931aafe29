// Stand-in for Photon's ExitGames.Client.Photon.LoadBalancing namespace: the game only imports it, so it holds
// one marker type.
namespace ExitGames.Client.Photon.LoadBalancing
{
    internal static class NamespaceMarker
    {
    }
}
