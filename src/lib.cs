// The namespace the resource download files (ResourceFile, ResourceDLFileInfo,
// ResourceTimeWatcher) import; they use nothing from it, so it declares nothing.
namespace lib
{
}
