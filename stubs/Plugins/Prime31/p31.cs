// Stand-in for Prime31's p31.widget and p31.api.rest.services namespaces: the game only imports them, so each
// holds one marker type.
namespace p31.widget
{
    internal static class NamespaceMarker
    {
    }
}

namespace p31.api.rest.services
{
    internal static class NamespaceMarker
    {
    }
}
