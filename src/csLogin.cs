/*
 * Runs the login screen. It picks a day or night background and, if terms have not been agreed,
 * waits for agreement. Then it branches on the swap data's SceneInitType: it either retries a
 * stored login, posts the game-server login, or opens character or avatar setup. The Kakao,
 * Facebook session, Google Play Games and guest-id paths move to RESOURCE_DOWNLOAD with swap data
 * (LOGIN, 0, 1), whose third value equals InitType.LoginServer. When the scene starts in that
 * state, StartLogin sends the server login chosen by the C.IsKatokMode, C.IsFBMode and C.IsGPMode
 * flags. Server replies reach receiveData or receiveError, and a successful login is unpacked by
 * ParseLogin into the shared csGameManager before routing onward.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

using Kakao;

public class csLogin : csSceneBase
{
	/// <summary>
	/// Scene entry modes, compared with GM.SwapData.SceneInitType as ints: None 0, LoginServer 1,
	/// InitAvatar 2, SelectChar 3. Reordering or inserting members changes these numbers, and with
	/// them the branch StartLogin takes for a given swap value.
	/// </summary>
	public enum InitType
	{
		None,
		LoginServer,
		InitAvatar,
		SelectChar
	}

	/// <summary>
	/// Key passed to csGameManager.GetLoadingString to get the text of the guest-login confirmation
	/// popup.
	/// </summary>
	const string		kSTRING_GUEST_LOGIN = "G000001";

	/// <summary>
	/// Key for the popup text that onLoginError shows in every mode, not only in Kakao mode.
	/// </summary>
	const string		kSTRING_KAKAO_LOGIN_ERROR = "L000001";

	/// <summary>
	/// Character-count limits used only by the two-argument checkName: a first name of 1 to 6
	/// characters and a second name of 1 to 5.
	/// </summary>
	private const byte kMAXFIRSTNAME = 6;
	private const byte kMAXLASTNAME = 5;
	/// <summary>
	/// Byte limits measured in EUC-KR bytes for checkName and checkNickName. At 12 bytes they allow
	/// 6 Hangul syllables of 2 bytes each, 12 ASCII characters, or a mix such as 4 syllables plus 4
	/// letters.
	/// </summary>
	private const byte kMAX_NAME_KOR = 12;
	private const byte kMAX_NICK_KOR = 12;
	/// <summary>
	/// Set once in Start from the store name. When true, the guest button stays hidden wherever the
	/// Facebook and Google buttons are shown.
	/// </summary>
	private bool is_rakuten;
	/// <summary>
	/// Login buttons switched by the callbacks below. They are used without null checks, unlike
	/// _textureBG and _objKakao, so each must be assigned in the inspector.
	/// </summary>
	[SerializeField] GameObject _objKakaoLogin;
	[SerializeField] GameObject _objFaceBookLogin;
	[SerializeField] GameObject _objGooglePlusLogin;
	[SerializeField] GameObject _objGuestLogin;
	/// <summary>
	/// Optional background. Start skips the day/night texture choice when it is not assigned.
	/// </summary>
	[SerializeField] UITexture _textureBG;
	
	/// <summary>
	/// Optional object that Start shows only in Kakao mode and hides otherwise.
	/// </summary>
	[SerializeField] GameObject _objKakao;

	/// <summary>
	/// Sets up the screen, then either runs StartLogin directly or defers it until the terms prefab
	/// reports agreement.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		// Ordinal, case-sensitive comparison against a single store name. Any other value,
		// including a differently cased one, leaves is_rakuten false.
		is_rakuten = Extras.getStore().Equals("rakuten");
				
		// Local device time picks the background. Hours 8 through 21 load bg_01 and every other
		// hour loads bg_02, so 7:59 gives bg_02 and 21:59 gives bg_01.
		DateTime time = DateTime.Now;
		int hour = time.Hour;
		if(_textureBG != null)
		{
			string path = string.Empty;
			if(hour > 7 && hour < 22)
			{
				path = "Common/bg_01";
			}
			else
			{
				path = "Common/bg_02";
			}
			// Resources.Load returns null for a missing path, and the as cast then leaves
			// mainTexture null instead of throwing.
			_textureBG.mainTexture = Resources.Load(path) as Texture2D;
		}

		// The Facebook plugin is initialised only outside Kakao mode and only when no session is
		// valid. checkLogin later tests isSessionValid to decide on the automatic Facebook login.
		if(C.IsKatokMode == false && FacebookAndroid.isSessionValid() == false)
			FacebookAndroid.init(true);
		// Every button starts hidden. StartLogin, checkLogin or their callbacks then decide which
		// ones appear.
		_objKakaoLogin.SetActive(false);
		_objFaceBookLogin.SetActive(false);
		_objGooglePlusLogin.SetActive(false);
		_objGuestLogin.SetActive(false);

		if(_objKakao != null)
			_objKakao.SetActive(C.IsKatokMode);

		// Without the stored terms key, login is deferred. StartLogin is subscribed to evAgreeTerm
		// and runs only when the terms prefab raises that event.
		if(!PlayerPrefs.HasKey("kuserkeycheckterm"))
		{
			csCheckTerm _csCheckTerm = csCheckTerm.getObjectFromPrefab(MAINPANEL).GetComponent<csCheckTerm>();
			_csCheckTerm.evAgreeTerm += StartLogin;
		}
		else
		{
			StartLogin();
		}
	}



	private bool isFBLoginMode = false;

	protected override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// On resume (flag false) the buttons are re-synced. In LoginServer mode all stay hidden.
	/// Otherwise, if nobody is logged in, Kakao mode shows only the Kakao button, and other modes
	/// show Google and Facebook, plus guest unless is_rakuten.
	/// </summary>
	void OnApplicationPause(bool flag)
	{
		if(flag == false)
		{
			// GM and SwapData are null-checked here, while StartLogin dereferences them directly.
			if(GM != null && GM.SwapData != null && GM.SwapData.SceneInitType == (int)InitType.LoginServer)
			{
				_objKakaoLogin.SetActive(false);
				_objFaceBookLogin.SetActive(false);
				_objGooglePlusLogin.SetActive(false);
				_objGuestLogin.SetActive(false);
			}
			else if(csGameManager.isLogIn == false)
			{
				if(C.IsKatokMode)
				{
					_objKakaoLogin.SetActive(true);
					_objFaceBookLogin.SetActive(false);
					_objGooglePlusLogin.SetActive(false);
					_objGuestLogin.SetActive(false);
				}
				else
				{
					_objKakaoLogin.SetActive(false);
					_objGooglePlusLogin.SetActive(true);
					_objFaceBookLogin.SetActive(true);

					
					if(is_rakuten == false)
						_objGuestLogin.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Dispatches on the scene's entry mode. None and any unknown value run checkLogin to try a
	/// saved session. LoginServer posts the game-server login. SelectChar and InitAvatar open their
	/// setup prefabs under the object tagged MainPanel.
	/// </summary>
	void StartLogin()
	{
		if(GM.SwapData.SceneInitType == (int)InitType.None)
		{
			checkLogin();
		}
		else if(GM.SwapData.SceneInitType == (int)InitType.LoginServer)
		{
			// The loading indicator and hidden buttons cover the server round trip. The buttons
			// stay hidden until a failure handler shows them again or the scene changes.
			GM.DrawLoading(MAINPANEL);
			_objKakaoLogin.SetActive(false);
			_objFaceBookLogin.SetActive(false);
			_objGooglePlusLogin.SetActive(false);
			_objGuestLogin.SetActive(false);

			// Modes are tested in the order Kakao, Facebook, Google. The final else is the branch
			// reached after OnGuestLogin cleared both the Facebook and Google flags. It reuses the
			// NickName and AccessToken that receiveData stored from the guest-id reply.
			if(C.IsKatokMode)
			{
				sendKakaoLogin();
			}
			else if(C.IsFBMode)
			{
				Debug.Log("IsFBMode@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
				GetFBUserInfo();
			}
			else if(C.IsGPMode)
			{
				Debug.Log("IsGPMode@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
				// The Google user id is kept in UserInfo before the request, but the server
				// request itself carries only the display name.
				GM.GameInfo.UserInfo.UserID = Social.localUser.id;
				sendGPLogin(Social.localUser.userName);
			}
			else
			{
				Debug.Log("StartLogin@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
				
				sendFBLogin(GM.GameInfo.UserInfo.NickName, string.Empty, string.Empty);
			}
		}
		else if(GM.SwapData.SceneInitType == (int)InitType.SelectChar)
		{
			// Restores character selection for the character number carried in the story swap
			// data, under the MainPanel-tagged object.
			csLoadStorySwapData swap  = GM.CheckSwapData<csLoadStorySwapData>();
			GameObject objLoad = csLoginSelectChar.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csLoginSelectChar loadStory = objLoad.GetComponent<csLoginSelectChar>();
			loadStory.SetChar(swap.CahrNo);
		}
		else if(GM.SwapData.SceneInitType == (int)InitType.InitAvatar)
		{
			GameObject objLoad = csLoginInitialAvatar.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		}
		else
		{
			checkLogin();
		}
	}

	/// <summary>
	/// Tries an automatic login in a fixed priority: sample auto-login, then Kakao, then a saved
	/// Google flag, then an existing Facebook session. The Facebook, Google and guest buttons are
	/// shown only when none of these applies.
	/// </summary>
	void checkLogin()
	{
		if(C.IsSampleAutoLogin)
		{
			// Skips the provider handshake and sends the server Kakao login straight away, using
			// whatever the Kakao singletons currently hold.
			sendKakaoLogin();
		}
		else if(C.IsKatokMode)
		{
			checkKakaoLogin();
		}
		else if(PlayerPrefs.GetInt("kuserkeygplogin") > 0)
		{
			OnGooglePlusLogin();
		}
		else if(FacebookAndroid.isSessionValid())
		{
			// Permissions are only logged. The existing session is accepted as it is and handed to
			// onFBLoginComplete.
			List<object > permissions = FacebookAndroid.getSessionPermissions();
			foreach(string permission in permissions)
			{
				MyDebug.Log("permissions : " + permission);
			}

			MyDebug.Log("FacebookAndroid.isSessionValid() : true");
			// Only whether a token exists is logged, never the token itself.
			MyDebug.Log("token : " + (string.IsNullOrEmpty(FacebookAndroid.getAccessToken()) ? "none" : "present"));
			onFBLoginComplete();
		}
		else
		{
			_objFaceBookLogin.SetActive(true);
			_objGooglePlusLogin.SetActive(true);
			
			if(is_rakuten)
				_objGuestLogin.SetActive(false);
			else
				_objGuestLogin.SetActive(true);
		}
	}

	/// <summary>
	/// Asks for confirmation, and only the yes callback acts. It clears the Facebook and Google
	/// flags so StartLogin later takes its guest branch, then requests a guest account for the
	/// current mode.
	/// </summary>
	void OnGuestLogin()
	{
		csPopup.showPopupYESNO(string.Empty,
		                       string.Empty,
		                       csGameManager.GetLoadingString(kSTRING_GUEST_LOGIN),
		                       (key) =>
		                       {
									C.IsFBMode = false;
									C.IsGPMode = false;
									if(C.IsKatokMode)
									{
										sendKakaoTmpLogin();
									}
									else
									{
										sendFacebookGetGuestId();
									}
		                       },
		                       null
		                       );
	}

	/// <summary>
	/// After an explicit logout, the flag is consumed and only the Kakao button is shown, so the
	/// next automatic check does not log straight back in. Otherwise the buttons are hidden and the
	/// Kakao SDK is initialised with two continuation callbacks.
	/// </summary>
	void checkKakaoLogin()
	{
		if(csGameManager.isLogOut)
		{
			csGameManager.isLogOut = false;
			_objKakaoLogin.SetActive(true);
			_objFaceBookLogin.SetActive(false);
			_objGooglePlusLogin.SetActive(false);
			_objGuestLogin.SetActive(false);
		}
		else
		{
			_objKakaoLogin.SetActive(false);
			_objFaceBookLogin.SetActive(false);
			_objGooglePlusLogin.SetActive(false);
			_objGuestLogin.SetActive(false);


			string accessToken = PlayerPrefs.GetString(KakaoStringKeys.Params.access_token);
			string refreshToken = PlayerPrefs.GetString(KakaoStringKeys.Params.refresh_token);

			MyDebug.Log("accessToken : " + (string.IsNullOrEmpty(accessToken) ? "none" : "present") + " refreshToken : " + (string.IsNullOrEmpty(refreshToken) ? "none" : "present"));

			// Init continues either in onInitComplete, through the authorization check, or in
			// onTokens, through the cached token. Both paths put a token in UserInfo.AccessToken
			// before calling onLogin.
			KakaoNativeExtension.Instance.Init(onInitComplete, onTokens);
		}
	}

	/// <summary>
	/// Second step of the Kakao chain: Init, Authorized, LocalUser, Friends, then the scene move in
	/// onFriendsComplete.
	/// </summary>
	void onInitComplete()
	{
		MyDebug.Log("onInitComplete");

		KakaoNativeExtension.Instance.Authorized(onAuthorized);
	}

	/// <summary>
	/// When authorized, the token read from PlayerPrefs under the Kakao access_token key is copied
	/// into UserInfo before the chain continues. When not authorized, only the Kakao button is
	/// offered.
	/// </summary>
	void onAuthorized(bool _authorized)
	{
		MyDebug.Log("onAuthorized : " + _authorized);

		if(_authorized == true)
		{
			MyDebug.Log("accessToken : " + (string.IsNullOrEmpty(PlayerPrefs.GetString(KakaoStringKeys.Params.access_token)) ? "none" : "present"));
			GM.GameInfo.UserInfo.AccessToken = PlayerPrefs.GetString(KakaoStringKeys.Params.access_token);
			onLogin();
		}
		else
		{
			_objKakaoLogin.SetActive(true);
			_objFaceBookLogin.SetActive(false);
			_objGooglePlusLogin.SetActive(false);
			_objGuestLogin.SetActive(false);
		}
	}


	/// <summary>
	/// Interactive Kakao login from the button. All buttons are hidden first so they cannot be
	/// pressed again while the login runs, and onLoginError brings them back on failure.
	/// </summary>
	void OnKatokLogin()
	{
		_objKakaoLogin.SetActive(false);
		_objFaceBookLogin.SetActive(false);
		_objGooglePlusLogin.SetActive(false);
		_objGuestLogin.SetActive(false);

		KakaoNativeExtension.Instance.Login(onLoginComplete, onLoginError);
	}

	/// <summary>
	/// Starts the Facebook login asking for the email and public_profile read permissions. Nothing
	/// in this method waits for the result.
	/// </summary>
	void OnFBLogin()
	{
		FacebookAndroid.loginWithReadPermissions(new string[]{"email", "public_profile"});
	}

	/// <summary>
	/// Activates Play Games as the Social platform before authenticating. On success the Google
	/// flag is set and the Facebook flag cleared before onLoginComplete, which moves to resource
	/// download outside Kakao mode. The saved key then lets checkLogin retry Google automatically
	/// on later launches.
	/// </summary>
	void OnGooglePlusLogin()
	{
		PlayGamesPlatform.Activate();

		Social.localUser.Authenticate((bool success) => { 
			if(success == true)
			{
				C.IsGPMode = true;
				C.IsFBMode = false;
				onLoginComplete();
				PlayerPrefs.SetInt("kuserkeygplogin", 1);
			}
			else
			{
				onLoginError();
			}
		});
	}

	/// <summary>
	/// Logs the signed-in Social.localUser and each of its friends. The loop reads friends.Length,
	/// so the friends array must be non-null when this is called.
	/// </summary>
	void ShowDebug()
	{
		Debug.Log("success");
		Debug.Log("id : " + Social.localUser.id);
		Debug.Log("userName : " + Social.localUser.userName);
		Debug.Log("friends : " + Social.localUser.friends);
		Debug.Log("state : " + Social.localUser.state);
		Debug.Log("authenticated : " + Social.localUser.authenticated);
		Debug.Log("isFriend : " + Social.localUser.isFriend);
		if(Social.localUser.image != null)
		{
			Debug.Log("image name : " + Social.localUser.image.name);
			Debug.Log("image texelSize : " + Social.localUser.image.texelSize);
		}
		else
		{
			Debug.Log("image is null");
		}

		for(int i = 0 ; i < Social.localUser.friends.Length ; i++)
		{
			Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			Debug.Log("friend id : " + Social.localUser.friends[i].id);
			Debug.Log("friend userName : " + Social.localUser.friends[i].userName);
			Debug.Log("friend isFriend : " + Social.localUser.friends[i].isFriend);
			Debug.Log("friend state : " + Social.localUser.friends[i].state);
			if(Social.localUser.friends[i].image != null)
			{
				Debug.Log("image name : " + Social.localUser.friends[i].image.name);
				Debug.Log("image texelSize : " + Social.localUser.friends[i].image.texelSize);
			}
			else
			{
				Debug.Log("image is null");
			}
		}
	}

	/// <summary>
	/// With a valid cached token, the SDK's token goes into UserInfo and the chain continues at
	/// onLogin. Without one, the user must press the Kakao button.
	/// </summary>
	void onTokens()
	{
		MyDebug.Log("onTokens");

		if(KakaoNativeExtension.hasValidTokenCache())
		{
			GM.GameInfo.UserInfo.AccessToken = KakaoNativeExtension.getAccessToken();
			onLogin();
		}
		else
		{
			_objKakaoLogin.SetActive(true);
			_objFaceBookLogin.SetActive(false);
			_objGooglePlusLogin.SetActive(false);
			_objGuestLogin.SetActive(false);
		}
	}

	/// <summary>
	/// Fetches the Kakao local user. Success continues in onLocalUserComplete and failure in
	/// onLoginError.
	/// </summary>
	void onLogin()
	{
		KakaoNativeExtension.Instance.LocalUser(onLocalUserComplete, onLoginError);
	}

	/// <summary>
	/// Hides the non-Kakao buttons. Outside Kakao mode it completes the login through
	/// onFriendsComplete. In Kakao mode it stops after hiding the buttons.
	/// </summary>
	void onLoginComplete()
	{
		_objFaceBookLogin.SetActive(false);
		_objGooglePlusLogin.SetActive(false);
		_objGuestLogin.SetActive(false);

		if(C.IsKatokMode == false)
		{
			onFriendsComplete();
		}
	}

	/// <summary>
	/// Requests the Facebook profile, which getFacebookMyInfo receives.
	/// </summary>
	void GetFBUserInfo()
	{
		Facebook.instance.getMe(getFacebookMyInfo);
	}

	/// <summary>
	/// A non-null error goes to onLoginError. Otherwise obj is cast to FacebookMeResult, which
	/// throws InvalidCastException for any other type. Its name and id become NickName and UserID,
	/// and the server login is sent with empty image and friend fields.
	/// </summary>
	void getFacebookMyInfo(string error, object obj)
	{
		if(error != null)
		{
			MyDebug.Log("getPicture result.Error : " + error);
			onLoginError();
		}
		else
		{
			FacebookMeResult result = (FacebookMeResult)obj;

			MyDebug.Log("getFacebookMyInfo@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			MyDebug.Log("id : " + result.id);
			MyDebug.Log("email : " + result.email);
			MyDebug.Log("name : " + result.name);
			MyDebug.Log("username : " + result.username);
			MyDebug.Log("link : " + result.link);

			GM.GameInfo.UserInfo.NickName = result.name;
			GM.GameInfo.UserInfo.UserID = result.id;

			sendFBLogin(GM.GameInfo.UserInfo.NickName, string.Empty, string.Empty);
		}
	}

	/// <summary>
	/// Parameterless overload for callbacks that pass no status. It forwards two empty strings,
	/// which the other overload does not read.
	/// </summary>
	void onLoginError()
	{
		onLoginError(string.Empty, string.Empty);
	}

	/// <summary>
	/// Restores the buttons for the current mode and shows one error popup. The status and message
	/// arguments are not used.
	/// </summary>
	void onLoginError(string status, string message)
	{
		if(C.IsKatokMode)
		{
			_objKakaoLogin.SetActive(true);
			_objFaceBookLogin.SetActive(false);
			_objGooglePlusLogin.SetActive(false);
			_objGuestLogin.SetActive(false);
		}
		else
		{
			_objGooglePlusLogin.SetActive(true);
			_objFaceBookLogin.SetActive(true);
			
			if(is_rakuten)
				_objGuestLogin.SetActive(false);
			else
				_objGuestLogin.SetActive(true);
		}

		csPopup.showPopupOK(string.Empty,
		                    string.Empty,
		                    csGameManager.GetLoadingString(kSTRING_KAKAO_LOGIN_ERROR),
		                    null);
	}


	/// <summary>
	/// Stores the Kakao user id, then loads the friend list, the last step before
	/// onFriendsComplete.
	/// </summary>
	void onLocalUserComplete()
	{
		MyDebug.Log("userid : " + KakaoLocalUser.Instance.userId);
		
		GM.GameInfo.UserInfo.UserID = KakaoLocalUser.Instance.userId;
		getKatokFriend();
	}

	void getKatokFriend()
	{
		KakaoNativeExtension.Instance.Friends(onFriendsComplete, onLoginError);
	}

	/// <summary>
	/// Marks Facebook mode, takes the session token and moves to resource download. The server
	/// login is sent later, when StartLogin sees LoginServer and calls GetFBUserInfo.
	/// </summary>
	void onFBLoginComplete()
	{
		MyDebug.Log("onFBLoginComplete");

		C.IsFBMode = true;
		C.IsGPMode = false;

		GM.GameInfo.UserInfo.AccessToken = Facebook.instance.accessToken;

		GM.MoveSceneNoStack(csGameManager.SceneState.RESOURCE_DOWNLOAD,
		                    new csSceneSwapData(csGameManager.SceneState.LOGIN, 0, 1));
	}

	/// <summary>
	/// Common end point for the Kakao and Google logins and for non-Kakao onLoginComplete. The
	/// third swap value, 1, equals InitType.LoginServer.
	/// </summary>
	void onFriendsComplete()
	{
		GM.MoveSceneNoStack(csGameManager.SceneState.RESOURCE_DOWNLOAD,
		                    new csSceneSwapData(csGameManager.SceneState.LOGIN, 0, 1));
	}

	void onLoadGameFriendsComplete()
	{
	}

	/// <summary>
	/// Public way to the top page with swap data (LOGIN, 0, 0). receiveData uses the same target
	/// when a character is already chosen.
	/// </summary>
	public void moveSceneTopPage()
	{
		GM.MoveSceneNoStack(csGameManager.SceneState.TOPPAGE,
		                    new csSceneSwapData(csGameManager.SceneState.LOGIN, 0, 0));
	}

	/// <summary>
	/// On iPhone any input passes, including an empty string. Elsewhere the nickname is measured in
	/// EUC-KR bytes and must be non-empty and at most 12 bytes, so 6 Hangul syllables pass and 7
	/// fail. GetEncoding throws if the runtime has no EUC-KR code page.
	/// </summary>
	public static bool checkNickName(string nick)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer) return true;

		Encoding coding = Encoding.GetEncoding("euc-kr");
		byte[] bytes = coding.GetBytes(nick);
		int length = 0;

		length = bytes.Length;
		MyDebug.Log("length : " + length);
		if(nick.Length > 0 && length <= kMAX_NICK_KOR)
			return true;
		return false;
	}

	/// <summary>
	/// Same rule as checkNickName but with kMAX_NAME_KOR. Both limits are 12, so the two checks
	/// accept the same strings.
	/// </summary>
	public static bool checkName(string name)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer) return true;

		Encoding coding = Encoding.GetEncoding("euc-kr");
		byte[] bytes = coding.GetBytes(name);
		int length = 0;

		length = bytes.Length;
		MyDebug.Log("length : " + length);
		if(name.Length > 0 && length <= kMAX_NAME_KOR)
			return true;
		return false;
	}

	/// <summary>
	/// Counts UTF-16 characters, not bytes, and has no iPhone bypass. ("Anna", "Lee") passes, while
	/// ("Alexandra", "Lee") fails because the first name has 9 characters. A null argument throws
	/// on .Length.
	/// </summary>
	public static bool checkName(string name, string name2)
	{
		if(name.Length <= 0 || name.Length > kMAXFIRSTNAME)
			return false;

		if(name2.Length <= 0 || name2.Length > kMAXLASTNAME)
			return false;

		return true;
	}

	/// <summary>
	/// Requests a temporary Kakao guest account for the device uuid. Only receiveData is passed to
	/// SendPacket, with no error callback.
	/// </summary>
	void sendKakaoTmpLogin()
	{
		string[] aszField = new string[] {
			"uuid", GM.GameInfo.UserInfo.Uuid
			};

		GM.NetManager.SendPacket(aszField,
		                         csNetManager.Url_Type.UserTmpKatokLogin,
		                         gameObject,
		                         receiveData);
	}

	/// <summary>
	/// Guest-account request for non-Kakao modes. receiveData handles its reply in the same case as
	/// sendKakaoTmpLogin.
	/// </summary>
	void sendFacebookGetGuestId()
	{
		string[] aszField = new string[] {
			"uuid", GM.GameInfo.UserInfo.Uuid
		};
		
		GM.NetManager.SendPacket(aszField,
		                         csNetManager.Url_Type.FacebookGetGuestId,
		                         gameObject,
		                         receiveData);
	}

	/// <summary>
	/// Fields are flat name/value pairs, so the array needs an even length in name, value order.
	/// This request serves both the Facebook and the guest server logins, and push is always sent
	/// as 0.
	/// </summary>
	void sendFBLogin(string name, string url, string friends)
	{
		string[] aszField = new string[] {
			"k_nickname", name, 
			"k_profile_img", url,
			"k_friends", friends,
			"on_katok_push", "0",
			"access_token", GM.GameInfo.UserInfo.AccessToken
		};
		
		GM.NetManager.SendPacket(aszField,
		                         csNetManager.Url_Type.FacebookLogin,
		                         gameObject,
		                         receiveData,
		                         receiveError);
	}

	/// <summary>
	/// The Google login reuses the FacebookLogin endpoint with only the nickname filled, so
	/// receiveData parses its reply through the same case.
	/// </summary>
	void sendGPLogin(string name)
	{
		string[] aszField = new string[] {
			"k_nickname", name, 
			"k_profile_img", string.Empty,
			"k_friends", string.Empty,
			"on_katok_push", "0",
			"access_token", string.Empty
		};
		
		GM.NetManager.SendPacket(aszField,
		                         csNetManager.Url_Type.FacebookLogin,
		                         gameObject,
		                         receiveData,
		                         receiveError);
	}

	/// <summary>
	/// Reads the profile and the app-friends JSON from the Kakao singletons. on_katok_push is 1
	/// unless the user blocked messages, and no access_token pair is sent.
	/// </summary>
	void sendKakaoLogin()
	{
		string[] aszField = new string[] {
			"k_nickname", KakaoLocalUser.Instance.nickName, 
			"k_profile_img", KakaoLocalUser.Instance.profileImageUrl,
			"k_friends", KakaoFriends.Instance.appFriendsJSON,
			"on_katok_push", KakaoLocalUser.Instance.messageBlocked ? "0" : "1",
		};

		GM.NetManager.SendPacket(aszField,
		                         csNetManager.Url_Type.UserKatokLogin,
		                         gameObject,
		                         receiveData,
		                         receiveError);
	}

	/// <summary>
	/// Login by id and password. A success is parsed like the provider logins, while a failed
	/// UserLogin result is ignored by receiveData.
	/// </summary>
	public void sendLogin(string email, string pwd)
	{
		string[] aszField = new string[] {
			"loginid", email, 
			"pwd", pwd
		};
		
		GM.NetManager.SendPacket(aszField,
		                         csNetManager.Url_Type.UserLogin,
		                         gameObject,
		                         receiveData,
		                         receiveError);
	}

	/// <summary>
	/// A failed server Kakao login shows a popup whose OK retries the login for the current mode,
	/// so each further failure shows the popup again. Every other request type opens the
	/// name-creation prefab under MainPanel. The method returns true in every case.
	/// </summary>
	bool receiveError(csNetManager.Url_Type type, string errorMessage)
	{
		switch(type)
		{
		case csNetManager.Url_Type.UserKatokLogin:
			csPopup.showPopupOK(string.Empty,
			                    string.Empty,
			                    csGameManager.GetLoadingString("ER00002"),
			                    (key) =>
			                    {
									if(C.IsKatokMode)
									{
										sendKakaoLogin();
									}
									else
									{
										sendFBLogin(GM.GameInfo.UserInfo.NickName, string.Empty, string.Empty);
									}
								});
			break;
		default:
			GameObject obj = GameObject.FindGameObjectWithTag("MainPanel");
			csLoginCreateName loginName = csLoginCreateName.getObjectFromPrefab(obj).GetComponent<csLoginCreateName>();
			break;
		}
		return true;
	}

	bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// Null or empty replies return false. Every other path returns true, whatever the result
		// check says.
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}

		JSONObject jso = new JSONObject(jsonStr);

		// A passing result is treated as a finished server login. After ParseLogin, an empty
		// avatar part list sends the player to the prologue story with InitAvatar as the return
		// type. A CurrentChar of 0 opens character selection in non-change mode, and anything else
		// goes to the top page.
		if (jsoUtil.jsoResultCheck(jso))
		{
			switch(type)
			{
			case csNetManager.Url_Type.UserLogin:
			case csNetManager.Url_Type.UserKatokLogin:
			case csNetManager.Url_Type.FacebookLogin:
				ParseLogin(jso);

				if(GM.GameInfo.UserInfo.AvatarParts.Count == 0)
				{
					csLoadStorySwapData swapData = new csLoadStorySwapData(csGameManager.SceneState.LOGIN, StoryType.PROLOG);
					swapData.ScenePrevInitType = (int)csLogin.InitType.InitAvatar;
					GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
				}
				else if(GM.GameInfo.CurrentStoryInfo.CurrentChar == 0)
				{
					GameObject objLoad = csLoginSelectChar.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
					csLoginSelectChar loadStory = objLoad.GetComponent<csLoginSelectChar>();
					loadStory.IsChangeMode = false;
				}
				else
				{
					GM.MoveSceneNoStack(csGameManager.SceneState.TOPPAGE,
					                    new csSceneSwapData(csGameManager.SceneState.LOGIN, 0, 0));
				}

				break;
			}
		}
		else
		{
			// The guest-id replies are handled on the branch where jsoResultCheck is false. Their
			// credentials are stored and the scene moves to resource download, returning in
			// LoginServer mode to send the server login with them.
			switch(type)
			{
			case csNetManager.Url_Type.UserTmpKatokLogin:
			case csNetManager.Url_Type.FacebookGetGuestId:
				MyDebug.Log("UserTmpKatokLogin");

				string accesstoken = jsoUtil.jsoStringRead(jso, "res_data", "access_token");
				string userid = jsoUtil.jsoStringRead(jso, "res_data", "user_id");
				string nickname = jsoUtil.jsoStringRead(jso, "res_data", "nickname");
				string profileimageurl = jsoUtil.jsoStringRead(jso, "res_data", "profile_image_url");

				GM.GameInfo.UserInfo.AccessToken = accesstoken;
				GM.GameInfo.UserInfo.UserID = userid;
				GM.GameInfo.UserInfo.NickName = nickname;
				GM.GameInfo.UserInfo.ProfileImg = profileimageurl;

				MyDebug.Log("sendKakaoLogin");
				
				GM.MoveSceneNoStack(csGameManager.SceneState.RESOURCE_DOWNLOAD,
				                    new csSceneSwapData(csGameManager.SceneState.LOGIN, 0, 1));
				break;
			case csNetManager.Url_Type.UserLogin:
				break;
			}
		}

		return true;
	}

	/// <summary>
	/// Copies the login reply's res_data into the shared csGameManager: currencies, story progress,
	/// avatar parts, scenarios, items, event stories, notices and flags. isLogIn is set before any
	/// parsing, so it stays true even if a later Parse throws. The method ends by passing the user
	/// id to four csUtil helpers.
	/// </summary>
	public static void ParseLogin(JSONObject jso)
	{
		csGameManager.isLogIn = true;

		csGameManager InGameManager = csGameManager.ShareInstance<csGameManager>();
		string userid = jsoUtil.jsoStringRead(jso,
		                                      "res_data", 
		                                      "user_id");

		string nickname = jsoUtil.jsoStringRead(jso,
		                                        "res_data", 
		                                        "nickname");
		
		string firstname = jsoUtil.jsoStringRead(jso,
		                                         "res_data", 
		                                         "firstname");
		
		string lastname = jsoUtil.jsoStringRead(jso,
		                                        "res_data", 
		                                        "lastname");

		// Saves the server user id together with the login id and password already held in
		// UserInfo.
		InGameManager.SaveUserData (userid, InGameManager.GameInfo.UserInfo.LoginID, InGameManager.GameInfo.UserInfo.LoginPW);

		int hp = jsoUtil.jsoIntRead(jso, 
		                                  "res_data",
		                                  "hp");

		string hp_charge_time = jsoUtil.jsoStringRead(jso,
		                                              "res_data", 
		                                              "hp_charge_time");

		string talkpt = jsoUtil.jsoStringRead(jso, 
		                                      "res_data", 
		                                      "talk_pt");


		string gachapt = jsoUtil.jsoStringRead(jso, 
		                                       "res_data", 
		                                       "gacha_pt");

		string dia = jsoUtil.jsoStringRead(jso, 
		                                   "res_data", 
		                                   "dia");

		string lovetiket = jsoUtil.jsoStringRead(jso,
		                                         "res_data",
		                                         "love_ticket");
		
		string lovetiket_chage_time = jsoUtil.jsoStringRead(jso,
		                                                    "res_data", 
		                                                    "love_ticket_charge_time");
		
		string nice = jsoUtil.jsoStringRead(jso,
		                                    "res_data", 
		                                    "nice");

		string charm = jsoUtil.jsoStringRead(jso, 
		                                     "res_data", 
		                                     "charm");

		string curchar = jsoUtil.jsoStringRead(jso,
		                                       "res_data", 
		                                       "char_no");

		string thrill = jsoUtil.jsoStringRead(jso, 
		                                      "res_data", 
		                                      "thrill");

		string charitemid = jsoUtil.jsoStringRead(jso, 
		                                          "res_data", 
		                                          "char_item_id");


		string coin = jsoUtil.jsoStringRead(jso, 
		                                    "res_data", 
		                                    "coin");

		string curpart = jsoUtil.jsoStringRead(jso, 
		                                       "res_data", 
		                                       "last_part_no");

		string curstage = jsoUtil.jsoStringRead(jso, 
		                                        "res_data", 
		                                        "last_stage_no");
		
		string curviewscene = jsoUtil.jsoStringRead(jso, 
		                                            "res_data", 
		                                            "last_v_scene");

		string curscene = jsoUtil.jsoStringRead(jso,
		                                        "res_data", 
		                                        "last_scene_no");
		
		string currout = jsoUtil.jsoStringRead(jso,
		                                       "res_data", 
		                                       "last_route");
		
		string curwork = jsoUtil.jsoStringRead(jso,
		                                       "res_data", 
		                                       "last_work");
		
		string curmiracle = jsoUtil.jsoStringRead(jso,
		                                          "res_data", 
		                                          "last_use_miracle");
		
		string curscope = jsoUtil.jsoStringRead(jso, 
		                                        "res_data", 
		                                        "last_use_scope");
		
		string curvoice = jsoUtil.jsoStringRead(jso, 
		                                        "res_data", 
		                                        "last_voice");

		// parts_cnt drives the loop. For a repeated kind, only the first entry is kept, because
		// later ones fail the ContainsKey check.
		Dictionary<string, csSetAvatarInfo> lstavatarinfo = new Dictionary<string, csSetAvatarInfo>();
		int count = jsoUtil.jsoIntRead(jso, "res_data", "parts_cnt");
		for(int i = 0 ; i < count ; i++)
		{
			string kind = jsoUtil.jsoStringRead(jso, "res_data", "parts", i, "kind");
			string itemid = jsoUtil.jsoStringRead(jso, "res_data", "parts", i, "item_id");
			string slot = jsoUtil.jsoStringRead(jso, "res_data", "parts", i, "idx");
			if(!lstavatarinfo.ContainsKey(kind))
				lstavatarinfo.Add(kind, new csSetAvatarInfo(slot, itemid));
		}

		string mission = jsoUtil.jsoStringRead(jso, "res_data", "mission");
		string mission_id = jsoUtil.jsoStringRead(jso, "res_data", "mission_id");
		string last_fashion = jsoUtil.jsoStringRead(jso, "res_data", "last_fashion_check");

		string part_end = jsoUtil.jsoStringRead(jso, "res_data", "part_end");

		string s_evt = jsoUtil.jsoStringRead(jso, "res_data", "sce_evt");
		string s_evt_id = jsoUtil.jsoStringRead(jso, "res_data", "sce_evt_id");
		
		string relation = jsoUtil.jsoStringRead(jso, "res_data", "relation");

		string need_route = jsoUtil.jsoStringRead(jso, "res_data", "need_route");
		string need_work = jsoUtil.jsoStringRead(jso, "res_data", "need_work");

		// Becomes true when any scenario entry has a stage number above 1. For example, entries at
		// stages 1 and 3 set it, while entries all at stage 1 do not. int.Parse throws on an empty
		// or non-numeric stage_no.
		bool isFirstStoryCleared = false;
		// Cleared first so that a repeated login replaces the scenario list rather than appending
		// to it.
		InGameManager.GameInfo.SceInfoList.Clear();
		count = jsoUtil.jsoIntRead(jso, "res_data", "sce_cnt");
		for(int i = 0 ; i < count ; i++)
		{
			string part_no = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "part_no");
			string stage_no = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "stage_no");
			string char_no = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "char_no");
			string route = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "route");
			string work = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "work");
			string opened = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "open_scene");
			string closed = string.Empty;
			string reserved = string.Empty;
			string curscene_id = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "cur_idx");
			string lastmission = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "mission");
			string lastmission_id = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "mission_id");
			// closed, reserved and the mission coin and miracle values are not read from the
			// reply. They are passed as fixed defaults.
			string lastmission_coin = "0";
			string lastmission_miracle = "0";
			string clear = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "clear");
			string stored = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "stored");
			string use_miracle = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "use_miracle");
			string use_scope = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "use_scope");
			string voice = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "voice");
			string fashion = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "fashion_check");
			InGameManager.GameInfo.SceInfoList.Add(new SceInfo(part_no , stage_no, char_no, route, work, opened, closed, reserved, curscene_id, lastmission, lastmission_id, lastmission_coin, lastmission_miracle, clear, stored, use_miracle, use_scope, voice, fashion));

			if(!isFirstStoryCleared && int.Parse(stage_no) > 1)
				isFirstStoryCleared = true;
		}

		string str_tutorial = jsoUtil.jsoStringRead(jso, "res_data", "tutorial");
		string str_tutorial_fashion = jsoUtil.jsoStringRead(jso, "res_data", "tutorial_fashion");
		string str_tutorial_game = jsoUtil.jsoStringRead(jso, "res_data", "tutorial_game");
		string str_tutorial_reform = jsoUtil.jsoStringRead(jso, "res_data", "tutorial_reform");
		string str_tutorial_snap = jsoUtil.jsoStringRead(jso, "res_data", "tutorial_snap");
		string str_tutorial_club = jsoUtil.jsoStringRead(jso, "res_data", "tutorial_club");
		string str_tutorial_batch = jsoUtil.jsoStringRead(jso, "res_data", "tutorial_batch");

		byte onPush = jsoUtil.jsoByteRead(jso, "res_data", "onpush");
		byte onKatokPush = jsoUtil.jsoByteRead(jso, "res_data", "onkatokpush");
		byte onProfile = jsoUtil.jsoByteRead(jso, "res_data", "onprofile");
		// Each byte flag becomes true only when it equals 1. 0, 2 or any other value gives false.
		InGameManager.GameInfo.UserInfo.OnPush = onPush == 1 ? true : false;
		InGameManager.GameInfo.UserInfo.OnKatokMessage = onKatokPush == 1 ? true : false;
		InGameManager.GameInfo.UserInfo.OnProfile = onProfile == 1 ? true : false;

		// The gacha-ticket tutorial step is requested only for a player who has passed stage 1 but
		// whose tutorial string is still "0".
		if(isFirstStoryCleared && str_tutorial.Equals("0"))
			InGameManager.GameInfo.UserInfo.Tutorial.IsNeedGetGachaTicket = true;

		// Item counts are keyed by item id. Ids must be unique in the reply because Dictionary.Add
		// throws on a repeated key, unlike the ContainsKey-guarded parts loop.
		count = jsoUtil.jsoIntRead(jso, "res_data", "item_cnt");
		Dictionary<string, int> lstItems = new Dictionary<string, int>();
		for(int i = 0 ; i < count ; i++)
		{
			string item_id = jsoUtil.jsoStringRead(jso, "res_data", "items", i, "item_id");
			int item_cnt = jsoUtil.jsoIntRead(jso, "res_data", "items", i, "cnt");
			lstItems.Add(item_id, item_cnt);
		}

		count = jsoUtil.jsoIntRead(jso, "res_data", "sce_event_cnt");
		// Event-story entries replace the previous list. is_open becomes true only for the value
		// 1.
		InGameManager.GameInfo.EventStoryInfoList.Clear();
		for(int i = 0 ; i < count ; i++)
		{
			byte stage_no = jsoUtil.jsoByteRead(jso, "res_data", "sce_event", i,"stage_no");
			int event_step_item_id = jsoUtil.jsoIntRead(jso, "res_data", "sce_event", i,"item_id");
			byte next_stage_no = jsoUtil.jsoByteRead(jso, "res_data", "sce_event", i,"next_stage_no");
			int sce_evt_id = jsoUtil.jsoIntRead(jso, "res_data", "sce_event", i,"sce_evt_id");
			byte is_open = jsoUtil.jsoByteRead(jso, "res_data", "sce_event", i,"is_open");
			InGameManager.GameInfo.EventStoryInfoList.Add(new EventStoryInfo(stage_no, event_step_item_id, next_stage_no, sce_evt_id, is_open == 1 ? true : false));
		}

		InGameManager.GameInfo.UserInfo.FirstName = firstname;
		InGameManager.GameInfo.UserInfo.LastName = lastname;
		InGameManager.GameInfo.UserInfo.AvatarParts = lstavatarinfo;
		InGameManager.GameInfo.UserInfo.CharItemId = charitemid;
		InGameManager.GameInfo.UserInfo.NickName = nickname;
		InGameManager.GameInfo.UserInfo.UserID = userid;
		InGameManager.GameInfo.UserInfo.HP = hp;

		// An empty charge time becomes "0" so double.Parse does not throw. SetHPChargeTime is
		// called only after the value is stored.
		if(string.IsNullOrEmpty(hp_charge_time))
			hp_charge_time = "0";
		
		InGameManager.GameInfo.UserInfo.HpChargeTime = double.Parse(hp_charge_time);
		InGameManager.SetHPChargeTime();
		InGameManager.GameInfo.UserInfo.TalkPoint = talkpt;
		InGameManager.GameInfo.UserInfo.GachaPoint = gachapt;
		InGameManager.GameInfo.UserInfo.Dia = dia;
		InGameManager.GameInfo.UserInfo.Thrill = thrill;
		InGameManager.GameInfo.UserInfo.Heart = lovetiket;

		if(string.IsNullOrEmpty(lovetiket_chage_time))
			lovetiket_chage_time = "0";
		
		InGameManager.GameInfo.UserInfo.LoveTicketChargeTime = double.Parse(lovetiket_chage_time);
		InGameManager.SetLoveTicketChargeTime();
		
		InGameManager.GameInfo.UserInfo.Nice = nice;
		InGameManager.GameInfo.UserInfo.Charm = charm;
		InGameManager.GameInfo.UserInfo.Coin = coin;
		
		// The last-story fields go through csAssistFunc.getByteParser. The mission, fashion, event
		// and need fields below get an explicit "0" default before byte.Parse, which throws for
		// values above 255.
		InGameManager.GameInfo.CurrentStoryInfo.CurrentChar = csAssistFunc.getByteParser(curchar);
		InGameManager.GameInfo.CurrentStoryInfo.CurrentPartNo = csAssistFunc.getByteParser(curpart);
		InGameManager.GameInfo.CurrentStoryInfo.CurrentStage = csAssistFunc.getByteParser(curstage);
		InGameManager.GameInfo.CurrentStoryInfo.CurrentViewScene = csAssistFunc.getByteParser(curviewscene);
		InGameManager.GameInfo.CurrentStoryInfo.CurrentScene = csAssistFunc.getByteParser(curscene);
		InGameManager.GameInfo.CurrentStoryInfo.CurrentRoute = csAssistFunc.getByteParser(currout);
		InGameManager.GameInfo.CurrentStoryInfo.CurrentWork = csAssistFunc.getByteParser(curwork);
		InGameManager.GameInfo.CurrentStoryInfo.UseMiracle = csAssistFunc.getByteParser(curmiracle);
		InGameManager.GameInfo.CurrentStoryInfo.UseScope = csAssistFunc.getByteParser(curscope);
		InGameManager.GameInfo.CurrentStoryInfo.UseVoice = csAssistFunc.getByteParser(curvoice);

		if(string.IsNullOrEmpty(mission))
			mission = "0";
		InGameManager.GameInfo.CurrentStoryInfo.Mission = byte.Parse(mission);

		if(string.IsNullOrEmpty(mission_id))
			mission_id = "0";
		InGameManager.GameInfo.CurrentStoryInfo.MissionId = int.Parse(mission_id);


		if(string.IsNullOrEmpty(last_fashion))
		{
			Debug.LogError("last_fashion_check is null @@@@@@@@@@@@@@@@@@@");
			last_fashion = "0";
		}
		InGameManager.GameInfo.CurrentStoryInfo.LastFashionCheck = byte.Parse(last_fashion);

		// curchar is parsed again here with int.Parse, without an empty default, and cast to
		// CharSelect. part_end equal to "1" marks the first story as finished.
		InGameManager.GameInfo.CurrentStoryInfo.setFirstStoryCleared((CharSelect)int.Parse(curchar), part_end == "1");

		if(string.IsNullOrEmpty(s_evt))
			s_evt = "0";
		InGameManager.GameInfo.CurrentStoryInfo.SceEvt = byte.Parse(s_evt);

		if(string.IsNullOrEmpty(s_evt_id))
			s_evt_id = "0";
		InGameManager.GameInfo.CurrentStoryInfo.SceEvtId = int.Parse(s_evt_id);

		InGameManager.GameInfo.CurrentStoryInfo.Relation = relation;

		if(string.IsNullOrEmpty(need_route))
			need_route = "0";
		InGameManager.GameInfo.CurrentStoryInfo.NeedRoute = byte.Parse(need_route);

		if(string.IsNullOrEmpty(need_work))
			need_work = "0";
		InGameManager.GameInfo.CurrentStoryInfo.NeedWork = byte.Parse(need_work);

		// Each count is copied only if the reply listed that item, so counts for unlisted items
		// keep their earlier values.
		if(lstItems.ContainsKey(csGameManager.GetKeyItem("sale_item_list_03")))
			InGameManager.GameInfo.HaveItemInfo.FullCandy = lstItems[csGameManager.GetKeyItem("sale_item_list_03")];

		if(lstItems.ContainsKey(csGameManager.GetKeyItem("sale_item_list_05")))
			InGameManager.GameInfo.HaveItemInfo.LoveScope = lstItems[csGameManager.GetKeyItem("sale_item_list_05")];

		if(lstItems.ContainsKey(csGameManager.GetKeyItem("sale_item_list_01")))
			InGameManager.GameInfo.HaveItemInfo.LoveTicket = lstItems[csGameManager.GetKeyItem("sale_item_list_01")];

		if(lstItems.ContainsKey(csGameManager.GetKeyItem("sale_item_list_02")))
			InGameManager.GameInfo.HaveItemInfo.MiracleTicket = lstItems[csGameManager.GetKeyItem("sale_item_list_02")];

		if(lstItems.ContainsKey(csGameManager.GetKeyItem("premium")))
			InGameManager.GameInfo.GachaInfo.PremiumGacha = lstItems[csGameManager.GetKeyItem("premium")];
		if(lstItems.ContainsKey(csGameManager.GetKeyItem("premium5")))
			InGameManager.GameInfo.GachaInfo.PremiumGacha5 = lstItems[csGameManager.GetKeyItem("premium5")];
		if(lstItems.ContainsKey(csGameManager.GetKeyItem("premium2nd")))
			InGameManager.GameInfo.GachaInfo.Premium2ndGacha = lstItems[csGameManager.GetKeyItem("premium2nd")];
		if(lstItems.ContainsKey(csGameManager.GetKeyItem("premium2nd5")))
			InGameManager.GameInfo.GachaInfo.Premium2ndGacha5 = lstItems[csGameManager.GetKeyItem("premium2nd5")];
		if(lstItems.ContainsKey(csGameManager.GetKeyItem("gachaCollection")))
			InGameManager.GameInfo.GachaInfo.CollectionGacha = lstItems[csGameManager.GetKeyItem("gachaCollection")];
		if(lstItems.ContainsKey(csGameManager.GetKeyItem("gachaCollection12")))
			InGameManager.GameInfo.GachaInfo.CollectionGacha12 = lstItems[csGameManager.GetKeyItem("gachaCollection12")];
		if(lstItems.ContainsKey(csGameManager.GetKeyItem("gachaStory")))
			InGameManager.GameInfo.GachaInfo.StoryGacha = lstItems[csGameManager.GetKeyItem("gachaStory")];
		// FreeGacha is true only for a count of exactly 1.
		if(lstItems.ContainsKey(csGameManager.GetKeyItem("gachaFree")))
			InGameManager.GameInfo.GachaInfo.FreeGacha = lstItems[csGameManager.GetKeyItem("gachaFree")] == 1 ? true : false;

		InGameManager.GameInfo.UserInfo.EMail = jsoUtil.jsoStringRead(jso, "res_data", "email");

		// The main tutorial string is passed through unchanged. Each other tutorial becomes a bool
		// that is true only for the value "99".
		InGameManager.GameInfo.UserInfo.Tutorial.setInfos(str_tutorial,
		                                                 str_tutorial_fashion.Equals("99"),
		                                                 str_tutorial_game.Equals("99"),
		                                                 (str_tutorial_reform.Equals("99")),
		                                                 (str_tutorial_snap.Equals("99")),
		                                                 (str_tutorial_club.Equals("99")),
		                                                 (str_tutorial_batch.Equals("99")));

		int notice_cnt = jsoUtil.jsoIntRead(jso, "res_data", "notice_cnt");
		// The notice list is cleared and refilled in reply order, using notice_cnt as the count.
		InGameManager.GameInfo.ArrayNotice.Clear();
		for(int i = 0 ; i < notice_cnt ; i++)
		{
			string contents = jsoUtil.jsoStringRead(jso, "res_data", "notices", i, "contents");
			InGameManager.GameInfo.ArrayNotice.Add(contents);
		}
		
		int event_cnt = jsoUtil.jsoIntRead(jso, "res_data", "event_cnt");
		InGameManager.GameInfo.ArrayEvent.Clear();
		for(int i = 0 ; i < event_cnt ; i++)
		{
			EventsInfo item = new EventsInfo();
			item.Idx = jsoUtil.jsoIntRead(jso, "res_data", "events", i, "idx");
			item.Content = jsoUtil.jsoStringRead(jso, "res_data", "events", i, "contents");
			item.Link = jsoUtil.jsoStringRead(jso, "res_data", "events", i, "link_url");
			string islobby = jsoUtil.jsoStringRead(jso, "res_data", "events", i, "is_myroom");
			// Events flagged is_myroom "Y" go to MyroomArrayEvent, and all others go to
			// ArrayEvent.
			if(islobby.Equals("Y"))
				InGameManager.GameInfo.MyroomArrayEvent.Add(item);
			else
				InGameManager.GameInfo.ArrayEvent.Add(item);
		}


		string in_banner_img = jsoUtil.jsoStringRead(jso, "res_data", "in_banner_img");
		string in_banner_url = jsoUtil.jsoStringRead(jso, "res_data", "in_banner_url");
		InGameManager.GameInfo.InBannerImg = in_banner_img;
		InGameManager.GameInfo.InBannerURL = in_banner_url;
		
		string link_url = jsoUtil.jsoStringRead(jso, "res_data", "link_url");
		string link_name = jsoUtil.jsoStringRead(jso, "res_data", "link_name");
		InGameManager.GameInfo.LinkUrl = link_url;
		InGameManager.GameInfo.LinkName = link_name;

		byte new_event = jsoUtil.jsoByteRead(jso, "res_data", "new_event");
		InGameManager.GameInfo.bNewEvent = new_event == 1 ? true : false;


		byte open_mycard = jsoUtil.jsoByteRead(jso, "res_data", "mycard_check");
		InGameManager.GameInfo.bOpenMyCard = open_mycard == 1 ? true : false;

		string profileimg = jsoUtil.jsoStringRead(jso, "res_data", "profile_image_url");
		InGameManager.GameInfo.UserInfo.ProfileImg = profileimg;

		// Partytrack starts only on Android, with C.IsUsePartyTrack set, and only in Kakao mode.
		if(Application.platform == RuntimePlatform.Android && C.IsUsePartyTrack)
		{
			string apptoken = string.Empty;
			if(C.IsKatokMode)
			{
				int app_id = C.party_track_id;
				apptoken = C.party_track_app_key;
				Partytrack.start(app_id, apptoken);
			}
		}

		string invite_code = jsoUtil.jsoStringRead(jso, "res_data", "invite_code");
		InGameManager.GameInfo.UserInfo.InviteCode = invite_code;

		InGameManager.GameInfo.UserInfo.DicFreePass.Clear();
		int freepass_cnt = jsoUtil.jsoIntRead(jso, "res_data", "happy_nomal_cnt");
		for(int i = 0 ; i < 3 ; i++)
		{
			byte char_no = jsoUtil.jsoByteRead(jso, "res_data", "happy_nomal", i, "char_no");
			string item_type = jsoUtil.jsoStringRead(jso, "res_data", "happy_nomal", i, "item_type");
			InGameManager.GameInfo.UserInfo.DicFreePass.Add (char_no, item_type);
		}

		string coupon_open = jsoUtil.jsoStringRead(jso, "res_data", "coupon_open");
		// coupon_open, present_new and collection_flag become true only for exactly "Y".
		InGameManager.GameInfo.bCouponOpen = coupon_open.Equals("Y") ? true : false;

		string present_new = jsoUtil.jsoStringRead(jso, "res_data", "present_new");
		InGameManager.GameInfo.bPresentNew = present_new.Equals("Y") ? true : false;

		// Passes UserID, which by now holds the reply's user_id, to each of the four csUtil
		// helpers in turn.
		csUtil.sendUserIdWithFiveRocks(InGameManager.GameInfo.UserInfo.UserID);
		csUtil.sendUserIdWithIgaworks(InGameManager.GameInfo.UserInfo.UserID);
		csUtil.sendUserIdWithTapjoy(InGameManager.GameInfo.UserInfo.UserID);
		csUtil.sendUserIdWithTnk(InGameManager.GameInfo.UserInfo.UserID);

		string collectionflag = jsoUtil.jsoStringRead(jso, "res_data", "collection_flag");
		InGameManager.GameInfo.bCollectionFlag = collectionflag.Equals("Y") ? true : false;
	} 
}
