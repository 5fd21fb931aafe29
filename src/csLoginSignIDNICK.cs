/*
 * Runs the sign-up screen: the user checks a login ID and a nickname with the server, then OnNext
 * opens a confirmation screen. Confirming calls back evIDSendAction, which sends the registration.
 * All three requests share receivData. After a successful registration, receivData copies the
 * response into GM.GameInfo, saves the credentials, closes this screen and opens the completion
 * screen. setInputStrs must run before Start for the ID and nickname fields to be prefilled.
 */
using UnityEngine;
using System;

public class csLoginSignIDNICK : csFullSCComponentBase
{
	[SerializeField]
	UIInput inputLoginID;
	[SerializeField]
	UIInput inputNickName;
	[SerializeField]
	UIInput inputPW01;
	[SerializeField]
	UIInput inputPW02;

	[SerializeField]
	GameObject btnLoginIDCheck;
	[SerializeField]
	GameObject btnNickNameCheck;
	[SerializeField]
	UICheckbox checkBoxPrivacy;

	/// <summary>
	/// These hold the typed values. They are set by setInputStrs or OnNext, and receivData stores
	/// _loginId and _password after registration.
	/// </summary>
	string _loginId = string.Empty;
	string _nickname = string.Empty;
	string _password = string.Empty;


	#region STATIC FUNC
	/// <summary>
	/// Gets the object from prefab.
	/// </summary>
	/// <returns>The object from prefab.</returns>
	/// <param name="parent">Parent.</param>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Login/LoginSignIDNICK";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		if (item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		item.transform.parent = parent.transform;
		// Assigning transform.parent keeps the world transform, so the local scale is set back to
		// 1 afterward.
		item.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(item.transform, -10f);

		return item;
	}
	#endregion STATIC FUNC
	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		// Fields are filled from values given to setInputStrs. resetPW then clears _password, so
		// any password passed in is dropped.
		inputLoginID.text = _loginId;
		inputNickName.text = _nickname;
		btnLoginIDCheck.SetActive(true);
		btnNickNameCheck.SetActive(true);
		resetPW();
	}

	public void setInputStrs(string loginId, string nickname, string pwd)
	{
		_loginId = loginId;
		_nickname = nickname;
		_password = pwd;
	}

	void resetPW()
	{
		_password = string.Empty;

		inputPW01.text = string.Empty;
		inputPW02.text = string.Empty;

		inputPW01.isPassword = true;
		inputPW02.isPassword = true;

		// Each password input is made the selected object while it receives OnDisable, and
		// selection is then cleared so neither field stays selected.
		UICamera.selectedObject = inputPW01.gameObject;
		inputPW01.SendMessage("OnDisable");
		UICamera.selectedObject = inputPW02.gameObject;
		inputPW02.SendMessage("OnDisable");
		UICamera.selectedObject = null;
	}
	
	void OnGUI()
	{
	}

	#region BUTTON EVENTS
	void OnCheckNickName()
	{
		string nickName = inputNickName.text;
		sendNicnNameCheck(nickName);
	}

	void OnCheckLoginID()
	{
		sendLoginIDCheck(inputLoginID.text);
	}

	/// <summary>
	/// Keeps the typed values, which the registration reply saves, and asks for them to be confirmed;
	/// the confirmation hands them back through evIDSendAction.
	/// </summary>
	void OnNext()
	{
		_loginId = inputLoginID.text;
		_nickname = inputNickName.text;
		_password = inputPW01.text;
		GameObject obj = csLoginConfirmIDNICK.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csLoginConfirmIDNICK confirm = obj.GetComponent<csLoginConfirmIDNICK>();
		confirm.setInputStrs(_loginId, _nickname, _password);
		confirm.evIDSendAction += evIDSendAction;
	}

	void OnPresentInfo()
	{
		Debug.Log("SHOW PRESENT INFO ");

	}

	void OnSubmitLoginId()
	{
		// A successful check hides this button, and submitting the field shows it again so the ID
		// can be rechecked.
		btnLoginIDCheck.SetActive(true);
	}
	void OnSubmitNickName()
	{
		btnNickNameCheck.SetActive(true);
	}
	#endregion BUTTON EVENTS
	void evPopupOK(string key)
	{}

	void evIDSendAction(string loginid, string nickname, string password)
	{
		// sendRegist takes the password before the nickname, so the order differs from this
		// callback's parameters.
		sendRegist(loginid, password, nickname);
	}

	#region NETWORK ACTION
	void sendLoginIDCheck(string loginID)
	{
		string[] argStrs = { "login_id", loginID };
		GM.NetManager.SendPacket(argStrs, csNetManager.Url_Type.MemberCheckLoginID, this.gameObject, receivData);
	}

	void sendNicnNameCheck(string nickName)
	{
		string[] argStrs = { "nickname", nickName };
		GM.NetManager.SendPacket(argStrs, csNetManager.Url_Type.MemberCheckNickname, this.gameObject, receivData);
	}

	void sendRegist(string loginId, string pwd, string nickName)
	{
		string[] argStrs = { "login_id", loginId, "login_pwd", pwd, "nickname", nickName };
		GM.NetManager.SendPacket(argStrs, csNetManager.Url_Type.MemberRegist, this.gameObject, receivData);
	}

	/// <summary>
	/// Returns false only for a null or empty reply. Any parsed reply returns true, whether its
	/// result check passes or fails.
	/// </summary>
	bool receivData(csNetManager.Url_Type type, string jsonStr)
	{
		if (jsonStr == null || jsonStr.Equals(string.Empty) == true)
		{
			return false;
		}

		JSONObject jso = new JSONObject(jsonStr);
		if (jsoUtil.jsoResultCheck(jso) == true)
		{
			switch (type)
			{
				case csNetManager.Url_Type.MemberCheckLoginID:
					// Hiding the button marks the login ID as checked until the field is submitted
					// again.
					btnLoginIDCheck.SetActive(false);
					csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000057"));
					break;
				case csNetManager.Url_Type.MemberCheckNickname:
					btnNickNameCheck.SetActive(false);
					csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000058"));
					break;
				case csNetManager.Url_Type.MemberRegist:
					string userID = jsoUtil.jsoStringRead(jso, "res_data", "user_id");
					string nickName = jsoUtil.jsoStringRead(jso, "res_data", "nickname");
					int nHp = jsoUtil.jsoIntRead(jso, "res_data", "hp");
					string hpTime = jsoUtil.jsoStringRead(jso, "res_data", "hp_charge_time");
					string talkPoint = jsoUtil.jsoStringRead(jso, "res_data", "talk_pt");
					string gachaPoint = jsoUtil.jsoStringRead(jso, "res_data", "gacha_pt");
					string dia = jsoUtil.jsoStringRead(jso, "res_data", "dia");
					string heart = jsoUtil.jsoStringRead(jso, "res_data", "love_ticket");
					// As named here, heart holds love_ticket and loveTicket holds
					// love_ticket_charge_time.
					string loveTicket = jsoUtil.jsoStringRead(jso, "res_data", "love_ticket_charge_time");
					string nice = jsoUtil.jsoStringRead(jso, "res_data", "nice");
					string charm = jsoUtil.jsoStringRead(jso, "res_data", "charm");
					string charNo = jsoUtil.jsoStringRead(jso, "res_data", "char_no");
					string charItemId = jsoUtil.jsoStringRead(jso, "res_data", "char_item_id");
					string coin = jsoUtil.jsoStringRead(jso, "res_data", "coin");

					Debug.Log("fffffffffffff");

					int nScoreEvtCount = jsoUtil.jsoIntRead(jso, "res_data", "sce_event_cnt");
					// The list is cleared before refilling so that no earlier entries remain. With
					// sce_event_cnt 3, indexes 0 to 2 are read, and is_open 1 becomes true while
					// any other value becomes false.
					GM.GameInfo.EventStoryInfoList.Clear();
					for (int i = 0; i < nScoreEvtCount; i++)
					{
						byte stageNo = jsoUtil.jsoByteRead(jso, "res_data", "sce_event", i, "stage_no");
						int itemID = jsoUtil.jsoIntRead(jso, "res_data", "sce_event", i, "item_id");
						byte nextStageNo = jsoUtil.jsoByteRead(jso, "res_data", "sce_event", i, "next_stage_no");
						int eventID = jsoUtil.jsoIntRead(jso, "res_data", "sce_event", i, "sce_evt_id");
						byte nOpen = jsoUtil.jsoByteRead(jso, "res_data", "sce_event", i, "is_open");

						GM.GameInfo.EventStoryInfoList.Add(new EventStoryInfo(stageNo, itemID, nextStageNo, eventID, (nOpen == 1) ? true : false));
					}

					GM.GameInfo.UserInfo.CharItemId = charItemId;
					GM.GameInfo.UserInfo.NickName = nickName;
					GM.GameInfo.UserInfo.UserID = userID;
					// The login ID and password come from this component's fields, set in OnNext,
					// not from the response or the confirmation callback's arguments.
					GM.GameInfo.UserInfo.LoginID = _loginId;
					GM.GameInfo.UserInfo.LoginPW = this._password;
					GM.GameInfo.UserInfo.HP = nHp;
					// An empty charge time is turned into "0", because double.Parse rejects an
					// empty string.
					if (string.IsNullOrEmpty(hpTime) == true)
					{
						hpTime = "0";
					}
					GM.GameInfo.UserInfo.HpChargeTime = double.Parse(hpTime);
					// SetHPChargeTime runs after HpChargeTime is assigned so that it sees the new
					// value; the same order holds for the love ticket below.
					GM.SetHPChargeTime();
					GM.GameInfo.UserInfo.TalkPoint = talkPoint;
					GM.GameInfo.UserInfo.GachaPoint = gachaPoint;
					GM.GameInfo.UserInfo.Dia = dia;
					GM.GameInfo.UserInfo.Heart = heart;
					if (string.IsNullOrEmpty(loveTicket) == true)
					{
						loveTicket = "0";
					}
					GM.GameInfo.UserInfo.LoveTicketChargeTime = double.Parse(loveTicket);
					GM.SetLoveTicketChargeTime();
					GM.GameInfo.UserInfo.Nice = nice;
					GM.GameInfo.UserInfo.Charm = charm;
					GM.GameInfo.UserInfo.Coin = coin;


					// char_no must parse as a byte, in the range 0 to 255.
					GM.GameInfo.CurrentStoryInfo.CurrentChar = byte.Parse(charNo);

					// save
					GM.SaveUserData(userID, _loginId, _password);
					// Saving happens before this screen is closed and the completion screen is
					// created.
					OnBack();
					csLoginSignComplete.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
					break;
			}
		}
		else
		{
			// Both check failures show the same message. A failed registration shows nothing here.
			switch (type)
			{
				case csNetManager.Url_Type.MemberCheckLoginID:
					csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000027"));
					break;
				case csNetManager.Url_Type.MemberCheckNickname:
					csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000027"));
					break;
			}
		}

		return true;
	}
	#endregion NETWORK ACTION
}
