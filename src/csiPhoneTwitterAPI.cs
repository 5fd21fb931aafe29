// Stand-in for the game's bridge to the iPhone's native tweet composer: no composer here, so the call returns at once.
/// <summary>
/// Opens the iPhone's tweet composer with a message and a link.
/// </summary>
public class csiPhoneTwitterAPI
{
	public static void ComposeTweet(string message, string url)
	{
	}
}
