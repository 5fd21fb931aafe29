// Stand-in for Dark Tonic's DarkTonic.MasterAudio namespace: the game only imports it, so it holds one marker type.
namespace DarkTonic.MasterAudio
{
    internal static class NamespaceMarker
    {
    }
}
