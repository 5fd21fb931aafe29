/// <summary>
/// The story characters by their number (CurrentChar); None is 0, so CHAR1 is 1.
/// </summary>
public enum CharSelect
{
	None = 0,
	CHAR1 = 1,
	CHAR2 = 2,
	CHAR3 = 3,
	CHAR4 = 4,
	CHAR5 = 5,
	CHAR6 = 6,
}
