/*
 * Builds a Line message URL from the URL-escaped message and store link, joined by a raw newline,
 * and opens it. appVer and appId are accepted but not placed in the URL.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class csSendLine : MonoBehaviour {
	static public void SendLine(string bodyStr, string storeUrlStr, string appVer, string appId){
		string lineUrl =  createLineUrl(bodyStr, storeUrlStr, appVer, appId);
		Application.OpenURL(lineUrl);
	}
	
	static private string createLineUrl(string message, string url, string appVer,  string appId){
		string f="\n";
		message = UnityEngine.WWW.EscapeURL (message);
		url = UnityEngine.WWW.EscapeURL (url);
		return "http://line.naver.jp/R/msg/text/?" + message + f + url;
	}
}
