/// <summary>
/// Which part of the main story is played; the number is sent to the server as the part.
/// </summary>
public enum StoryPartType
{
	None = 0,
	SECOND = 2,
}
