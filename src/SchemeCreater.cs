using UnityEngine;
using System;
using System.Text;

public class SchemeCreater : MonoBehaviour
{
	// 메일로 보내기
	// param -> |으로 줄바꿈
	static public string createMailUrl(string title, string body){
		string[] temp = body.Split('|');
		body = string.Empty;
		foreach(string t in temp)
		{
			body += Uri.EscapeDataString(t);
			body += WWW.EscapeURL("\r\n");
		}
		return "mailto:?subject="+Uri.EscapeDataString(title)+"&body="+body;
	}
	
	// 카카오톡
	static public string createKakaoUrl(string message, string url, string appVer,  string appId){
#if UNITY_IPHONE 
		message = stringEncodeUTF8(message);
#else
		message = stringEncodeUTF8(message);
#endif
		
		return "kakaolink://sendurl?msg=" + Uri.EscapeDataString(message) + "&url=" + Uri.EscapeDataString(url) + "&appid="+appId+"&appver="+appVer;
	}
	
	static public string stringEncodeUTF8(string str)
	{
		UTF8Encoding utf8 = new UTF8Encoding();
		byte[] unicode = utf8.GetBytes(str);
		return utf8.GetString(unicode);
		
	}
	
	// 라인
	// http://line.naver.jp/R/msg/text/?LINE%0Ahttp%3A%2F%2Fline.naver.jp%2Fja%2F
	static public string createLineUrl(string message, string url, string appVer,  string appId){
		string f="\n";
		message = UnityEngine.WWW.EscapeURL (message);
		url = UnityEngine.WWW.EscapeURL (url);
		f = UnityEngine.WWW.EscapeURL (f);
		return "http://line.naver.jp/R/msg/text/?" + message + f + url;
		
		
	}
	
	// 외부 웹글 연결
	static public string createJumpWebpage(string url)
	{
		url = stringEncodeUTF8(url);
		return url;
	}
}
