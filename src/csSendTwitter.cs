/*
 * Shares a message and link: on Android through a tweet-intent URL, on iOS through
 * csiPhoneTwitterAPI, and on other platforms by only logging them.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class csSendTwitter : MonoBehaviour 
{
	private static void SendTweet (string url,string message) {
		if (Application.platform == RuntimePlatform.Android) {
			string body = message+"\n"+url;
			string url2 = "https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(body);
			Application.OpenURL(url2);
			
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			csiPhoneTwitterAPI.ComposeTweet (message, url);
		} else {

			Debug.Log(url + message);
		}
	}
}
