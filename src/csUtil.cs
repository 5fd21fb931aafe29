using UnityEngine;

/// <summary>
/// Small helpers: number text, the event pop-ups the player chose to hide, and the reports to the
/// analytics kits (FiveRocks, Igaworks, Tapjoy, Tnk), which this build does not carry, so they are
/// only logged.
/// </summary>
public class csUtil
{
	// PlayerPrefs key of the hidden event pop-ups: their idx, each followed by ','.
	private const string kEVENT_POP_KEYS = "EventPopkeys";

	/// <summary>
	/// Text that is not a number counts as 0.
	/// </summary>
	public static int StringToInt(string str)
	{
		return csAssistFunc.getIntParser(str);
	}

	/// <summary>
	/// True when the event is not among the saved keys, so its pop-up is shown.
	/// </summary>
	public static bool CheckPop(string keys, EventsInfo info)
	{
		return !keys.Contains(info.Idx + ",");
	}

	/// <summary>
	/// Saves the event so its pop-up is not shown again.
	/// </summary>
	public static void SaveCheck(EventsInfo info)
	{
		string keys = PlayerPrefs.GetString(kEVENT_POP_KEYS);
		if (CheckPop(keys, info))
		{
			PlayerPrefs.SetString(kEVENT_POP_KEYS, keys + info.Idx + ",");
			PlayerPrefs.Save();
		}
	}

	public static void sendStoreWithFiveRocks(string store)
	{
		MyDebug.Log("sendStoreWithFiveRocks : " + store);
	}

	public static void sendUserIdWithFiveRocks(string userId)
	{
		MyDebug.Log("sendUserIdWithFiveRocks : " + userId);
	}

	public static void sendUserIdWithIgaworks(string userId)
	{
		MyDebug.Log("sendUserIdWithIgaworks : " + userId);
	}

	public static void sendUserIdWithTapjoy(string userId)
	{
		MyDebug.Log("sendUserIdWithTapjoy : " + userId);
	}

	public static void sendUserIdWithTnk(string userId)
	{
		MyDebug.Log("sendUserIdWithTnk : " + userId);
	}

	public static void sendTrackPurchaseWithFiveRocks(string productId, string currency, double price)
	{
		MyDebug.Log("sendTrackPurchaseWithFiveRocks : " + productId + ", " + currency + ", " + price);
	}

	public static void sendTrackStoryWithFiveRocks(string category, string name, int value)
	{
		MyDebug.Log("sendTrackStoryWithFiveRocks : " + category + ", " + name + ", " + value);
	}
}
