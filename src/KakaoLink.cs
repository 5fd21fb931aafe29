/*
 * Forwards text, image and app button to sendKakaoTalkLink on a Java singleton and returns its
 * bool; off Android it returns false without touching Java.
 */
using UnityEngine;

public class KakaoLink {
	
	public static bool sendKakaoTalkLink(string text, string image, string app_button) {
		if (Application.platform != RuntimePlatform.Android) { return false; }
		using( AndroidJavaClass jc_UnityPlayer = new AndroidJavaClass("kr.co.torrovia.main.KakaoLinkManager") )
		{
			AndroidJavaObject jo_CA = jc_UnityPlayer.CallStatic<AndroidJavaObject>("instance");
			return jo_CA.Call<bool>( "sendKakaoTalkLink", text, image, app_button);
		}
	}
}
