/*
 * Builds mail, tweet and LINE share URLs whose text encoding depends on the device code from
 * GAME_CONST.getDevice: I, A or P.
 */
using System;
using UnityEngine;

/// <summary>
/// URL SchemeのURL作成を行うクラス
/// </summary>
public class csSchemeCreater : MonoBehaviour
{
	private const string KEY_IOS 	 = "I";
	private const string KEY_ANDROID = "A";
	private const string KEY_PC 	 = "P";

	/// <summary>
	/// UTF-8のデータを作る
	/// </summary>
	/// <returns>The encode U F8.</returns>
	/// <param name="str">String.</param>
	private static string stringEncodeUTF8(string str)
	{
		// Encodes to UTF-8 bytes and decodes them back, so the message is not percent-escaped on
		// this path.
		System.Text.UTF8Encoding p_utf8 = new System.Text.UTF8Encoding();
		byte[]                 p_bytes =  p_utf8.GetBytes(str);
		return p_utf8.GetString(p_bytes);
	}

	/// <summary>
	/// メールアプリに送る引数をURLエンコードして、URLデータを作る。
	/// </summary>
	/// <returns>The encode M.</returns>
	/// <param name="title">Title.</param>
	/// <param name="body">Body.</param>
	public static string createMailUrl(string title, string body)
	{
		// On P or any other code the mail URL is an empty string.
		string url = GAME_CONST.getDevice();
		string str = string.Empty;
		
		if (url.Equals(KEY_IOS)) {
			// EscapeURL writes spaces as '+', so words are escaped one by one and joined with %20,
			// which also follows the last word: "a b" becomes "a%20b%20".
			string[] p_Array = body.Split(' ');
			body = string.Empty;
			foreach(string p_String in p_Array)
			{

				body += WWW.EscapeURL(p_String);
				body += "%20";
			}
						p_Array = title.Split(' ');
			title = string.Empty;
			foreach(string p_String in p_Array)
			{
				title += WWW.EscapeURL(p_String);
				title += "%20";
			}
			
			str += "mailto:?subject=" + title + "&body=" + body;
			
			
		} else if (url.Equals(KEY_ANDROID)) {
			// Here '|' in the body marks a line break: each segment is escaped and followed by an
			// escaped CR LF, while the title is escaped whole.
			string[] p_Array = body.Split('|');
			body = string.Empty;
			foreach(string p_String in p_Array)
			{
				body += WWW.EscapeURL(p_String);
				body += WWW.EscapeURL("\r\n");
			}
			
			str += "mailto:?subject=" + WWW.EscapeURL(title) + "&body=" + body;
			
			
		} else if (url.Equals(KEY_PC)) {
		}
		return str;
	}
	
	/// <summary>
	/// ツイートアプリに文字を渡すURLを作る
	/// </summary>
	/// <returns>The twitter URL.</returns>
	/// <param name="message">Message.</param>
	public static string createTwitterUrl(string message) {
		
		string one_url2 = GAME_CONST.getDevice();
		
		if (one_url2.Equals(KEY_IOS)) {
			message = WWW.EscapeURL(message);
		} else if (one_url2.Equals(KEY_ANDROID)) {
			message = stringEncodeUTF8(message);
		} else if (one_url2.Equals(KEY_PC)) {
		}
		
		// On P or any other code the message is appended unchanged.
		return ("https://twitter.com/intent/tweet?text=" + message);
	}
	
	/// <summary>
	/// LINEアプリに送る文字を作る
	/// </summary>
	/// <returns>The line URL.</returns>
	/// <param name="message">Message.</param>
	public static string createLineUrl(string message) {
		
		string one_url2 = GAME_CONST.getDevice();
		
		if (one_url2.Equals(KEY_IOS)) {
			message = WWW.EscapeURL(message);
		} else if (one_url2.Equals(KEY_ANDROID)) {
			message = stringEncodeUTF8(message);
		} else if (one_url2.Equals(KEY_PC)) {
		}
		
		// Same device handling as the tweet URL, applied to the LINE message.
		return ("http://line.naver.jp/R/msg/text/?" + message);
	}
}
