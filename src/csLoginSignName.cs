/*
 * Runs an email-and-password login screen built from the LoginLogin prefab. OnLogin checks the
 * input locally and, if it passes, sends a UserLogin request. On success receivData stores the
 * returned user ID and shows a popup whose OK closes this screen and loads the top page scene. The
 * password field is cleared after every attempt and every popup answer.
 */
using UnityEngine;
using System;

public class csLoginSignName : csFullSCComponentBase
{
	const byte kMAX_NAME_LENGTH				= 5;

	const string POPKEY_SIMPLELOGIN			= "S";
	/// <summary>
	/// evPopOk compares the popup key against this value to tell the login-complete popup from
	/// others.
	/// </summary>
	const string POPKEY_LOGINCOMP			= "L";
	
	[SerializeField]
	UIInput inputEmail;
	[SerializeField]
	UIInput inputPW;

	#region STATIC FUNC
	/// <summary>
	/// Gets the object from prefab.
	/// </summary>
	/// <returns>The object from prefab.</returns>
	/// <param name="parent">Parent.</param>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Login/LoginLogin";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		if (item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1f, 1f, 1f);
		// Local z is set to -300 after parenting, in the same way as the other login screens.
		csAssistFunc.LocalTransformSetZ(item.transform, -300f);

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


		inputEmail.text = string.Empty;
		inputEmail.defaultText = csGameManager.GetString("S000034");

		resetPW();
	}

	void resetPW()
	{
		inputPW.text = string.Empty;
		inputPW.defaultText = csGameManager.GetString("S000042");
		inputPW.isPassword = true;
		UICamera.selectedObject = inputPW.gameObject;
		inputPW.SendMessage("OnDisable");
		UICamera.selectedObject = null;
	}

	void OnDestroy()
	{

	}
	
	void OnGUI()
	{
	}

	
	void OnLogin()
	{
		// The password is copied and the field cleared first, so it is wiped whichever branch
		// runs.
		string userPW = inputPW.text;
		inputPW.text = string.Empty;

		if (inputEmail.text.Length == 0)
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000034"));
		}
		else if (inputEmail.text.IndexOf('@') <= 0)
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000035"));
		}
		else if (userPW.Length < 4 || userPW.Length > 12)
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000036"));
		}
		else
		{
			sendLogin(inputEmail.text, userPW);
		}

		resetPW();
	}
	
	void OnSimpleLogin()
	{
		resetPW();
	}
	
	void evPopOk(string key)
	{
		resetPW();
		// Only the login-complete popup moves on; other keys just reset the password.
		if (key.Equals(POPKEY_LOGINCOMP))
		{
			OnBack();
			GM.MoveSceneDrawLoading(csGameManager.SceneState.TOPPAGE, GameObject.FindGameObjectWithTag("MainPanel"));
		}
	}

	void evPopupYes(string key)
	{
		resetPW();
	}
	
	void sendLogin(string email, string pwd)
	{
		string[] argStrs = { "email", email, "pwd", pwd };
		GM.NetManager.SendPacket(argStrs, csNetManager.Url_Type.UserLogin, this.gameObject, receivData);
	}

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
				case csNetManager.Url_Type.UserLogin:
					string userID = jsoUtil.jsoStringRead(jso, "res_data", "user_id");
					GM.GameInfo.UserInfo.UserID = userID;
					csPopup.showPopupOK(POPKEY_LOGINCOMP, string.Empty, "LOGIN COMPLETE", evPopOk);
					break;
			}
		}
		else
		{
			// A failed login triggers no action here.
			switch (type)
			{
				case csNetManager.Url_Type.UserLogin:

					break;
			}
		}

		return true;
	}
}
