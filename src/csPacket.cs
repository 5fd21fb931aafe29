// The game's packet namespace, imported by the board screens; none of its types is used there,
// so it declares none.
namespace csPacket
{
}
