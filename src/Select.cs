/// <summary>
/// The story choice pressed; the buttons count from 1, so BUTTON1 reads choice 0 and NON is no
/// choice.
/// </summary>
public enum Select
{
    NON = 0,
    BUTTON1 = 1,
    BUTTON2 = 2,
    BUTTON3 = 3,
}
