/// <summary>
/// Build constants read by csGameInfo; the market code is the one C gives the server.
/// </summary>
public class Consts
{
	public static string getMarket()
	{
		return C.getMarket();
	}
}
