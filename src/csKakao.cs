/*
 * Bridges Unity calls to methods on the Android activity through JNI. Each public method fetches
 * UnityPlayer.currentActivity and calls a Java method by name, but only when Application.platform
 * is Android. On any other platform the void methods do nothing, the string getters return
 * string.Empty and isRunningProccess returns false. Nothing in this class calls the private
 * one-string methods at the bottom. Each of them logs its argument and stores it in the matching
 * public field, so other code reads the latest outcome from those fields.
 */
using UnityEngine;

public class csKakao : MonoBehaviour
{

	/// <summary>
	/// Each field holds the last string passed to its result method. login comes from LoginResult,
	/// friends from FriendsResult, user from UserResult, logout from LogOutResult, errorCode from
	/// ErrorCode, unrigst from UnRegist, sendmessage from SendMessageResult and storypost from
	/// StoryPostResult. A value stays until the next call to that method overwrites it.
	/// </summary>
	public string login; 
	public string friends;
	public string user;
	public string logout;
	public string errorCode;
	public string unrigst;
	public string sendmessage;
	public string storypost;
	
	/// <summary>
	/// Every method below reassigns this field and disposes it when that call's using block ends,
	/// so between calls it holds no live Java reference.
	/// </summary>
	private AndroidJavaObject obj_Activity;
	
	
	// Use this for initialization
	void Start(){
	}
	// Update is called once per frame
	void Update(){
	}

	public void KakaoLogin()
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			// The using blocks release the JNI references to the UnityPlayer class and to the
			// activity once the call returns; each method below repeats this pattern.
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("KakaoLogIn");
				}
			}	
		}
	}
	
	
	public void KakaoAutoLogin()
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("KakaoAutoLogIn");
				}
			}	
		}
	}
	
	public void KakaoGuestLogIn()
	{
	}
	
	public void KakaoGetUser()
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("KakaoGetUserInfo");
				}
			}	
		}
	}
	
	public void KakaoGetFriends()
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("KakaoGetFriends");
				}
			}	
		}
	}

	public void KakaoLogout()
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("KakaoLogOut");
				}
			}	
		}
	}
	
	public void KakaoUnRegist()
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("KakaoUnRegist");
				}
			}	
		}
	}
	
	public string KakaoGetAuthToken()
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Returning inside the using blocks still disposes both references after
					// Call<string> hands back the Java string as a C# string.
					return obj_Activity.Call<string>("KakaoGetAuthToken");
				}
			}	
		}
		
		// Reached only off Android, so editor and desktop runs get an empty string instead of
		// touching JNI.
		return string.Empty;
	}
	
	public string KakaoGetClientID()
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return obj_Activity.Call<string>("KakaoGetClientID");
				}
			}	
		}
		
		return string.Empty;
	}
	
	public string KakaoGetClientSecret()
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return obj_Activity.Call<string>("KakaoGetClientSecret");
				}
			}	
		}
		
		return string.Empty;
	}
	
	
	public void KakaoSendMessage(string user_id, string message, string param)
	{
		// These logs run before the platform check, so the arguments are echoed on every platform
		// even when nothing is sent.
		Debug.Log("user_id=" + user_id);
		Debug.Log("message=" + message );
		Debug.Log("param=" + param );
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// The three strings are passed in this order, so the Java method must take
					// three String parameters for the call to resolve.
					obj_Activity.Call("KakaoSendMessage" , user_id, message , param);
				}
			}	
		}
	}
	
	public void KakaoStoryPost(string fileName)
	{
		Debug.Log("fileName=" + fileName);
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					obj_Activity.Call("KakaoStoryPost", fileName);
				}
			}	
		}		
	}
	
	
	public bool isRunningProccess(string bundleIDs)
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Call<bool> converts the Java boolean result; off Android the method falls
					// through to false.
					return obj_Activity.Call<bool>("isRunningProccess", bundleIDs );
				}
			}	
		}
		
		return false;
	}
	
	
	public string GetAppVersion()
	{
		if(Application.platform == RuntimePlatform.Android)	
		{
			using (AndroidJavaClass obj_Class = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				using (obj_Activity = obj_Class.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return obj_Activity.Call<string>("GetAppVersion");
				}
			}	
		}
		
		return string.Empty;
	}
	//로그인이 끝남	
	private void LoginResult(string str)
	{
		Debug.Log("LoginResult : " + str);
		login = str;
	}
	//사용자 정보	
	private void UserResult(string str)
	{

		Debug.Log("UserResult : " + str);
		user = str;
	}
	//친구리스트 가져오기
	private void FriendsResult(string str)
	{
		Debug.Log("FriendsResult : " + str);
		friends = str;
	}
	
	private void LogOutResult(string str)
	{
		Debug.Log("LogOutResult : " + str);
		logout = str;
	}
	
	
	private void UnRegist(string str)
	{
		Debug.Log("UnRegist : " + str);
		unrigst= str;
	}
	
	private void SendMessageResult(string str)
	{
		Debug.Log("SendMessageResult : " + str);
		sendmessage = str;		
	}
	
	private void StoryPostResult(string str)
	{
		Debug.Log("StoryPostResult : " + str);
		storypost = str;		
	}
	
	
	private void ErrorCode(string str)
	{		
		if(GameObject.Find("USER_INFO") != null)
		{
		}
		Debug.Log("ErrorCode : " + str);
		errorCode = str;
	}	
	
}
