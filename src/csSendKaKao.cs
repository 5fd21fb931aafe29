using UnityEngine;
using System.Text;
using DarkTonic.MasterAudio;

public class csSendKaKao : MonoBehaviour 
{
	static public void SendKakao(string bodyStr, string storeUrlStr, string appVer, string appId){
		string kakaoUrl =  createKakaoUrl(bodyStr, storeUrlStr, appVer, appId);
		Application.OpenURL(kakaoUrl);
	}

	static private string createKakaoUrl(string message, string url, string appVer,  string appId){
		#if UNITY_IPHONE 
		message = stringEncodeUTF8(message);
		#else
		message = stringEncodeUTF8(message);
		#endif
		
		return "kakaolink://sendurl?msg=" + message + "&url=" + url + "&appid="+appId+"&appver="+appVer;
	}
	
	static private string stringEncodeUTF8(string str)
	{
		UTF8Encoding utf8 = new UTF8Encoding();
		byte[] unicode = utf8.GetBytes(str);
		return System.Uri.EscapeDataString(utf8.GetString(unicode));
	}
}
