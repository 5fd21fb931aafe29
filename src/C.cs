using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Build settings, fixed ids and small helpers shared by every screen. The flags hold the values of
/// a release build that loads its tables from Resources and starts from whichever scene is loaded.
/// </summary>
public class C
{
	#region Build flags

	// Tables and images come from Resources/ instead of downloaded asset bundles; the
	// GAME_LOAD_RESOURCE setting "0" makes the game download them instead.
	public static bool IsLoadResource = Environment.GetEnvironmentVariable("GAME_LOAD_RESOURCE") != "0";

	// Off: the first scene holds the game manager, so a scene started without one goes back to it
	// (on: it creates one from the prefab, to start from any scene).
	public static bool IsStartCurrentScene = false;

	// Korean build: pop-up buttons keep the prefab's labels, and the Korean sprites and replies
	// are used. The GAME_KOR_VER setting "0" makes the other build, which signs up with an ID and
	// a password after the character is chosen.
	public static bool IsKorVer = Environment.GetEnvironmentVariable("GAME_KOR_VER") != "0";

	// Sign-in modes. The messenger mode is off; the social-network and games-service modes are set
	// by the login screen when the player chooses one.
	public static bool IsKatokMode = false;
	public static bool IsFBMode = false;
	public static bool IsGPMode = false;

	// Development shortcuts, off in a release build.
	public static bool IsSampleAutoLogin = false;
	public static string AutoLoginId = string.Empty;
	public static bool IsResetUUID = false;
	public static bool IsSkipResourcesDownload = false;
	public static bool IsTutorialOffMode = false;
	public static bool IsGameShowSample = false;

	// Advertising and tracking kits are not used by this build.
	public static bool IsUseIgaworks = false;
	public static bool IsUseTapjoy = false;
	public static bool IsUseTnk = false;
	public static bool IsUsePartyTrack = false;

	// Debug logs, off in a release build.
	public static bool IsShowMyDebugLog = false;
	public static bool IsShowDebugLogsLog = false;
	public static bool IsShowNetworkDebugLog = false;
	public static bool IsShowSceneStackDebugLog = false;
	public static bool IsShowEventDebugLog = false;
	public static bool IsShowSoundDebugLog = false;
	public static bool IsShowStoryDebugLog = false;
	public static bool IsShowStoryDataManagerDebugLog = false;
	public static bool IsShowTutorialDebugLog = false;
	public static bool IsShowComponentLifeCycleDebugLog = false;

	// Shown after the version number in the settings screen; empty in a release build.
	public const string kTEST_BUILD_VERSION = "";

	#endregion

	#region Fixed values

	// Tint of a button that can not be used.
	public static readonly Color INVALID_COLOR = new Color(0.5f, 0.5f, 0.5f, 1f);

	// Where a pooled list item is parked while it is not shown.
	public static readonly Vector3 OUT_OF_VIEW_POS = new Vector3(10000f, 10000f, 0f);

	// Party Track account and events (the kit is off, see IsUsePartyTrack).
	public static int party_track_id = 0;
	public static string party_track_app_key = string.Empty;
	public static int party_track_new_account = 0;
	public static int party_track_move_gacha = 0;

	#endregion

	#region Server and device

	/// <summary>
	/// The game server's address: the GAME_SERVER_URL setting, or the local server when it is not
	/// set.
	/// </summary>
	public static string getUrl()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
		{
			url = "http://127.0.0.1:18080";
		}
		return url;
	}

	/// <summary>
	/// One-letter device code sent to the server: "A" Android, "I" iPhone, "P" any other platform.
	/// </summary>
	public static string getDevice()
	{
		if (Application.platform == RuntimePlatform.Android)
			return "A";
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			return "I";
		return "P";
	}

	/// <summary>
	/// One-letter market code, read by csGameInfo to pick its market type: "A" Android, "I" iPhone,
	/// "P" any other platform.
	/// </summary>
	public static string getMarket()
	{
		if (Application.platform == RuntimePlatform.Android)
			return "A";
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			return "I";
		return "P";
	}

	public static string getNation()
	{
		return "KR";
	}

	public static string getLanguage()
	{
		return "ko";
	}

	public static string getPrefabPath()
	{
		return "Prefabs/";
	}

	/// <summary>
	/// Cache folder for downloaded images; the game manager empties it on every start.
	/// </summary>
	public static string GetTempFolderPath()
	{
		return Path.Combine(Application.temporaryCachePath, "Temp");
	}

	#endregion

	#region Tutorial

	/// <summary>
	/// Marks the tutorial step with this index (e.g. "TU0000001") as done on this device.
	/// </summary>
	public static void SetTutorialFinishedToIndex(string index)
	{
		PlayerPrefs.SetInt(index, 1);
		PlayerPrefs.Save();
	}

	public static bool CheckTutorialClearToIndex(string index)
	{
		return PlayerPrefs.GetInt(index) > 0;
	}

	#endregion

	#region Sale ids (rows of the sales table)

	public static string SCENARIO_SAVE_STAGE_SALE_ID() { return "400001"; }
	public static string SCENARIO_SAVE_ENDING_SALE_ID() { return "400002"; }

	public static string MISSION_CLEAR_TALK_SALE_ID() { return "400003"; }
	public static string MISSION_CLEAR_DIA_SALE_ID() { return "400004"; }
	public static string MISSION_CLEAR_ALL_SALE_ID1() { return "400005"; }
	public static string MISSION_CLEAR_ALL_SALE_ID2() { return "400006"; }
	public static string MISSION_CLEAR_ALL_SALE_ID3() { return "400007"; }
	public static string MISSION_CLEAR_ALL_SALE_ID4() { return "400008"; }

	public static string OPEN_HAPPY_ROOT_SALE_ID_CHAR_01() { return "400011"; }
	public static string OPEN_HAPPY_ROOT_SALE_ID_CHAR_02() { return "400012"; }
	public static string OPEN_HAPPY_ROOT_SALE_ID_CHAR_03() { return "400013"; }

	public static string OPEN_PROPOSE_ENDING_SALE_ID_CHAR_01() { return "400021"; }
	public static string OPEN_PROPOSE_ENDING_SALE_ID_CHAR_02() { return "400022"; }
	public static string OPEN_PROPOSE_ENDING_SALE_ID_CHAR_03() { return "400023"; }

	public static string OPEN_WEDDING_ENDING_SALE_ID_CHAR_01() { return "400031"; }
	public static string OPEN_WEDDING_ENDING_SALE_ID_CHAR_02() { return "400032"; }
	public static string OPEN_WEDDING_ENDING_SALE_ID_CHAR_03() { return "400033"; }

	public static string OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_01() { return "400041"; }
	public static string OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_02() { return "400042"; }
	public static string OPEN_HONEYMOON_ENDING_SALE_ID_CHAR_03() { return "400043"; }

	public static string OPEN_SECRET_ENDING_SALE_ID_CHAR_01() { return "400051"; }
	public static string OPEN_SECRET_ENDING_SALE_ID_CHAR_02() { return "400052"; }
	public static string OPEN_SECRET_ENDING_SALE_ID_CHAR_03() { return "400053"; }

	public static string OPEN_PROPOSE_VOICE_SALE_ID_CHAR_01() { return "400061"; }
	public static string OPEN_PROPOSE_VOICE_SALE_ID_CHAR_02() { return "400062"; }
	public static string OPEN_PROPOSE_VOICE_SALE_ID_CHAR_03() { return "400063"; }

	public static string OPEN_WEDDING_VOICE_SALE_ID_CHAR_01() { return "400071"; }
	public static string OPEN_WEDDING_VOICE_SALE_ID_CHAR_02() { return "400072"; }
	public static string OPEN_WEDDING_VOICE_SALE_ID_CHAR_03() { return "400073"; }

	public static string OPEN_HONEY_VOICE_SALE_ID_CHAR_01() { return "400081"; }
	public static string OPEN_HONEY_VOICE_SALE_ID_CHAR_02() { return "400082"; }
	public static string OPEN_HONEY_VOICE_SALE_ID_CHAR_03() { return "400083"; }

	public static string SUBSTORY_MISSION_MAIN_CHAR01() { return "400091"; }
	public static string SUBSTORY_MISSION_MAIN_CHAR02() { return "400092"; }
	public static string SUBSTORY_MISSION_MAIN_CHAR03() { return "400093"; }

	public static string SUBSTORY_MISSION_EPIA_CHAR01() { return "400101"; }
	public static string SUBSTORY_MISSION_EPIA_CHAR02() { return "400102"; }
	public static string SUBSTORY_MISSION_EPIA_CHAR03() { return "400103"; }

	public static string SUBSTORY_MISSION_EPIA2_CHAR01() { return "400104"; }
	public static string SUBSTORY_MISSION_EPIA2_CHAR02() { return "400105"; }
	public static string SUBSTORY_MISSION_EPIA2_CHAR03() { return "400106"; }

	public static string SUBSTORY_MISSION_EPIB_CHAR01() { return "400111"; }
	public static string SUBSTORY_MISSION_EPIB_CHAR02() { return "400112"; }
	public static string SUBSTORY_MISSION_EPIB_CHAR03() { return "400113"; }

	public static string SUBSTORY_MISSION_EPIB2_CHAR01() { return "400114"; }
	public static string SUBSTORY_MISSION_EPIB2_CHAR02() { return "400115"; }
	public static string SUBSTORY_MISSION_EPIB2_CHAR03() { return "400116"; }

	#endregion

	#region Key item names (rows of the key item table that hold a set item's sale id)

	public static string SUBSTORY_SETITEM_MAIN_CHAR01() { return "substory_setitem_main_ch01"; }
	public static string SUBSTORY_SETITEM_MAIN_CHAR02() { return "substory_setitem_main_ch02"; }
	public static string SUBSTORY_SETITEM_MAIN_CHAR03() { return "substory_setitem_main_ch03"; }

	public static string SUBSTORY_SETITEM_EPIA_CHAR01() { return "substory_setitem_epia_ch01"; }
	public static string SUBSTORY_SETITEM_EPIA_CHAR02() { return "substory_setitem_epia_ch02"; }
	public static string SUBSTORY_SETITEM_EPIA_CHAR03() { return "substory_setitem_epia_ch03"; }

	#endregion
}
