/// <summary>
/// Base of __SpineInfo; nothing in the game calls a member of it.
/// </summary>
public class foEff
{
}
