// The game's data namespace, imported by the sale popup and its rows; none of its types is used
// there, so it declares none.
namespace GameDB
{
}
