/*
 * Static wrappers that forward device queries, settings and purchase events from Unity to Java
 * methods, plus a locally generated test identifier. Ten of the twelve methods get currentActivity
 * from the UnityPlayer class inside nested using blocks, so both JNI references are released on
 * return, and then call a method by its Java name. On any platform other than Android those
 * methods skip Java and return a default (empty string, 0 or "0") or do nothing, and callers must
 * read those values as "not available". getFreeStorageSize reaches a singleton on another Java
 * class instead, and GetTestUUID uses only PlayerPrefs.
 */
using UnityEngine;

public class Extras {

	public static string getBundleId() {
		// This check also covers the Editor and iOS, where the Java classes cannot be reached, so
		// callers there get an empty string.
		if (Application.platform != RuntimePlatform.Android) { return string.Empty; }
		// currentActivity is looked up again on every call rather than cached, and the Java method
		// name passed to Call must match the activity's method exactly, including case.
		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		using( AndroidJavaObject jo_CA = jc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity") )
		{
			return jo_CA.Call<string>("getBundleId");
		}
	}
	
	public static string getStore() {
		if (Application.platform != RuntimePlatform.Android) { return string.Empty; }
		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		using( AndroidJavaObject jo_CA = jc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity") )
		{
			return jo_CA.Call<string>("getStore");
		}
	}
	
	public static long GetFreeHeapMemorySize() {
		if (Application.platform != RuntimePlatform.Android) { return 0; }
		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		using( AndroidJavaObject jo_CA = jc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity") )
		{
			return jo_CA.Call<long>("GetFreeHeapMemorySize");
		}
	}
	
	public static int GetBuildVersion() {
		if (Application.platform != RuntimePlatform.Android) { return 0; }
		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		using( AndroidJavaObject jo_CA = jc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity") )
		{
			return jo_CA.Call<int>("GetBuildVersion");
		}
	}
	
	public static string GetAppVersion() {
		if (Application.platform != RuntimePlatform.Android) { return string.Empty; }
		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		using( AndroidJavaObject jo_CA = jc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity") )
		{
			return jo_CA.Call<string>("GetAppVersion");
		}
	}
	
	public static void SetTouchMode(bool enable) {
		if (Application.platform != RuntimePlatform.Android) { return; }
		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		using( AndroidJavaObject jo_CA = jc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity") )
		{
			jo_CA.Call("SetTouchMode", enable);
		}
	}
	
	public static void SetPushAppId(string userId) {
		if (Application.platform != RuntimePlatform.Android) { return; }
		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		using( AndroidJavaObject jo_CA = jc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity") )
		{
			// The parameter is named userId but is handed unchanged to the Java method
			// setPushAppId.
			jo_CA.Call("setPushAppId", userId);
		}
	}
	
	public static string GetUniqueID() 
	{
		// Off Android this getter returns the string "0" rather than an empty string, unlike the
		// other string getters.
		string retStr = "0";

		if (Application.platform != RuntimePlatform.Android) 
		{ return retStr; }
		
		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		using( AndroidJavaObject jo_CA = jc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity") )
		{
			retStr = jo_CA.Call<string>("getUniqueID");
		}
		return retStr;
	}
	
	public static long getFreeStorageSize()
	{
		// -1 is what non-Android platforms get, so callers can tell "unknown" apart from a real
		// zero size.
		long freeStorageSize = -1;
		
		
		if (Application.platform == RuntimePlatform.Android) 
		{ 
			using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.miretra.extras.Extras") )
			{
				// Unlike the other methods, this one gets a singleton from the class's static
				// instance method and reads its GetSdCardStorageSize value.
				AndroidJavaObject extras = jc_UnityPlayer.CallStatic<AndroidJavaObject>("instance");

				freeStorageSize = extras.Call<long>("GetSdCardStorageSize");
			}
		}
		
		return freeStorageSize;
	}


	public static void SetEventMycard(string txid, int amount)
	{
		if (Application.platform != RuntimePlatform.Android) 
		{ return; }

		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		using( AndroidJavaObject jo_CA = jc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity") )
		{
			// The transaction id and amount are forwarded unchanged, and this method differs from
			// SetEventIAB only in the Java method it calls.
			jo_CA.Call("setEventMycard", txid, amount);
		}
	}
	
	
	public static void SetEventIAB(string txid, int amount)
	{
		if (Application.platform != RuntimePlatform.Android) 
		{ return; }
		
		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		using( AndroidJavaObject jo_CA = jc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity") )
		{
			jo_CA.Call("setEventIAB", txid, amount);
		}
	}
	
	public static string GetTestUUID()
	{
		///@ APK 별로 돌리고 유니티로 돌리는 경우가 있으므로, 처음 피시 식별자 보관 한다.
		if(!C.IsResetUUID && PlayerPrefs.HasKey("TESTUUID"))
		{
			return PlayerPrefs.GetString("TESTUUID");
		}
		else
		{
			// ToString uses the default hyphenated 36-character form, and the same string is both
			// stored and returned.
			System.Guid guid = System.Guid.NewGuid();		
			
			PlayerPrefs.SetString("TESTUUID", guid.ToString());
			
			return guid.ToString();
		}
	}
}
