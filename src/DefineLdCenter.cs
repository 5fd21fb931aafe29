// The namespace csLoadStory imports; it uses nothing from it, so it declares nothing.
namespace DefineLdCenter
{
}
