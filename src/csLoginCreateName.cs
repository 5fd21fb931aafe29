/*
 * Name entry popup that checks a typed first name and sends it to the server, either as a new
 * registration or as a change. InitWithName switches it to change mode, which shows a back button
 * and a different title. OnCreate validates the input and then calls sendChangeName or
 * sendRegistName. Each send method posts key/value pairs through NetManager.SendPacket with
 * receivData as the callback. receivData branches on the request type, and the popups it opens are
 * keyed "L" or "N", which evPopOk uses to move to the prologue story or to close the popup.
 */
using System;
using UnityEngine;

public class csLoginCreateName : csPopupComponentBase
{
	public delegate void OnClosePop();

	private const string POPKEY_LOGINCOMP = "L";

	private const string POPKEY_CHANGE_NAME = "N";

	[SerializeField]
	private UIInput _inputFirstName;

	[SerializeField]
	private UILabel _labelTitle;

	[SerializeField]
	private GameObject _objBtnBack;

	/// <summary>
	/// Both names stay null until InitWithName or Start gives them a value.
	/// </summary>
	private string _firstName;

	private string _lastName;

	/// <summary>
	/// Set only by InitWithName, so that call must come before Start for the change-mode title and
	/// back button to appear.
	/// </summary>
	private bool isChangeMode;

	/// <summary>
	/// Raised only after a successful name change has been acknowledged in the "N" popup.
	/// </summary>
	private csLoginCreateName.OnClosePop OnClosePopEvent;

	public event csLoginCreateName.OnClosePop evClosePop
	{
		add
		{
			this.OnClosePopEvent = (csLoginCreateName.OnClosePop)Delegate.Combine(this.OnClosePopEvent, value);
		}
		remove
		{
			this.OnClosePopEvent = (csLoginCreateName.OnClosePop)Delegate.Remove(this.OnClosePopEvent, value);
		}
	}

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string text = C.getPrefabPath() + "Login/LoginCreateName";
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(text), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (gameObject == null)
		{
			UnityEngine.Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		gameObject.transform.parent = parent.transform;
		// This popup scales all three axes to 0.1, including z.
		gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		csAssistFunc.LocalTransformSetZ(gameObject.transform, -300f);
		return gameObject;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		if (this.isChangeMode)
		{
			this._objBtnBack.SetActive(true);
			this._labelTitle.text = csGameManager.GetString("SE00017");
		}
		else
		{
			this._objBtnBack.SetActive(false);
			this._labelTitle.text = csGameManager.GetString("S000001");
		}
		// Names still unset here are filled from the string table, so the input box starts with
		// either the passed name or a default.
		if (this._firstName == null)
		{
			this._firstName = csGameManager.GetString("S000011");
		}
		if (this._lastName == null)
		{
			this._lastName = csGameManager.GetString("S000048");
		}
		if (this._inputFirstName != null)
		{
			this._inputFirstName.text = this._firstName;
		}
	}

	public void InitWithName(string firstName)
	{
		this.isChangeMode = true;
		this._firstName = firstName;
	}

	private void OnDestroy()
	{
	}

	private void OnGUI()
	{
	}

	private void OnSubmit()
	{
		MyDebug.Log("OnSubmit");
		// Strips plain spaces only, so "a b" becomes "ab"; tabs and other whitespace stay.
		this._inputFirstName.text = this._inputFirstName.text.Replace(" ", string.Empty);
	}

	private void OnCreate()
	{
		// Each failed check shows an OK popup and returns, so nothing is sent to the server.
		if (string.IsNullOrEmpty(this._inputFirstName.text))
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000015"));
			return;
		}
		if (!csLogin.checkName(this._inputFirstName.text))
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000016"));
			return;
		}
		if (this.isChangeMode)
		{
			this.sendChangeName(this._inputFirstName.text);
		}
		else
		{
			this.sendRegistName(this._inputFirstName.text);
		}
	}

	private void OnMoveLogin()
	{
		this.OnBack();
		// Closes this popup and opens the login popup under the object tagged MainPanel.
		csLoginLogin.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
	}

	private void evPopOk(string key)
	{
		if (key.Equals("L"))
		{
			// Uses MoveScene with LOGIN as the previous state, so this story load goes on the
			// scene stack, unlike the no-stack load in the name confirmation popup.
			this.GM.MoveScene(csGameManager.SceneState.STORY_LOAD, new csLoadStorySwapData(csGameManager.SceneState.LOGIN, StoryType.PROLOG));
		}
		else if (key.Equals("N"))
		{
			// Subscribers are told before OnBack closes the popup.
			if (this.OnClosePopEvent != null)
			{
				this.OnClosePopEvent();
			}
			this.OnBack();
		}
	}

	/// <summary>
	/// Has the same signature as csLoginConfirmName's send delegate. It stores both names in the
	/// user info, then posts them as a temporary registration.
	/// </summary>
	private void evNameSendAction(string firstname, string lastname)
	{
		this.GM.GameInfo.UserInfo.FirstName = firstname;
		this.GM.GameInfo.UserInfo.LastName = lastname;
		this.sendCreateName(firstname, lastname);
	}

	private void sendCreateName(string firstName, string lastName)
	{
		// The server expects the array as alternating keys and values.
		string[] data_post = new string[]
		{
			"first_name",
			firstName,
			"last_name",
			lastName
		};
		this.GM.NetManager.SendPacket(data_post, csNetManager.Url_Type.UserTempRegist, base.gameObject, new Func<csNetManager.Url_Type, string, bool>(this.receivData));
	}

	private void sendRegistName(string firstName)
	{
		string[] data_post = new string[]
		{
			"first_name",
			firstName
		};
		this.GM.NetManager.SendPacket(data_post, csNetManager.Url_Type.UserRegist, base.gameObject, new Func<csNetManager.Url_Type, string, bool>(this.receivData));
	}

	private void sendChangeName(string firstName)
	{
		string[] data_post = new string[]
		{
			"first_name",
			firstName
		};
		this.GM.NetManager.SendPacket(data_post, csNetManager.Url_Type.MemberUpdateTalkName, base.gameObject, new Func<csNetManager.Url_Type, string, bool>(this.receivData));
	}

	private bool receivData(csNetManager.Url_Type type, string jsonStr)
	{
		// Returns false only for a null or empty reply. Any parsed reply returns true, but when
		// the result check fails, nothing else happens.
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		JSONObject jSONObject = new JSONObject(jsonStr);
		if (jsoUtil.jsoResultCheck(jSONObject))
		{
			csNetManager.Url_Type url_Type = type;
			if (url_Type != csNetManager.Url_Type.UserTempRegist)
			{
				if (url_Type != csNetManager.Url_Type.UserRegist)
				{
					if (url_Type == csNetManager.Url_Type.MemberUpdateTalkName)
					{
						// Copies the input box text as it is when the reply arrives into the user
						// info, then shows a popup keyed "N" for both OK and back.
						this.GM.GameInfo.UserInfo.FirstName = this._inputFirstName.text;
						csPopup.showPopupOK("N", string.Empty, csGameManager.GetString("SE00002"), new csPopup.PopupActionOk(this.evPopOk), new csPopup.PopupActionBack(this.evPopOk));
					}
				}
				else
				{
					// A full registration goes straight to the story load with ScenePrevInitType
					// set to 2, without showing a popup first.
					this.GM.MoveScene(csGameManager.SceneState.STORY_LOAD, new csLoadStorySwapData(csGameManager.SceneState.LOGIN, StoryType.PROLOG)
					{
						ScenePrevInitType = 2
					});
				}
			}
			else
			{
				// A temporary registration stores the user_id from res_data, then shows a popup
				// keyed "L" whose OK starts the story load.
				string userID = jsoUtil.jsoStringRead(jSONObject, "res_data", "user_id");
				this.GM.GameInfo.UserInfo.UserID = userID;
				csPopup.showPopupOK("L", string.Empty, csGameManager.GetString("S000051"), new csPopup.PopupActionOk(this.evPopOk), new csPopup.PopupActionBack(this.evPopOk));
			}
		}
		return true;
	}
}
