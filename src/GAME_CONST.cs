using UnityEngine;

/// <summary>
/// Game-wide constants for building scheme URLs.
/// </summary>
public class GAME_CONST
{
	/// <summary>
	/// Device key the URL scheme builders branch on: "I" on iOS, "A" on Android, "P" on any other
	/// platform.
	/// </summary>
	public static string getDevice()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return "I";
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			return "A";
		}
		return "P";
	}
}
