// The namespace csEffectButton, csStoreItemsListItem and csStoreTable import; they use nothing
// from it, so it declares nothing.
namespace DefineNamespaceCommon
{
}
