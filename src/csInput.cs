/// <summary>
/// The game's own text input field: NGUI's UIInput, used for the board's long post text.
/// </summary>
public class csInput : UIInput
{
}
