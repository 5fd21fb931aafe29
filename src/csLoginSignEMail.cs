/*
 * Popup that asks for an account email, either to set one for the first time or to change an
 * existing one. The mode comes from whether InitWithEmail ran before Start, and it selects the
 * prefilled text and help strings. A successful MemberEmail response stores the address in
 * GM.GameInfo.UserInfo and shows a confirmation popup. Closing that popup closes this one and
 * raises evClosePop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csLoginSignEMail : csPopupComponentBase
{
	public delegate void OnClosePop();

	private const string POPKEY_SETEMAILCOMP = "S";

	[SerializeField]
	private UIInput _inputAccount;

	[SerializeField]
	private UILabel _labelHelp01;

	private string _account = string.Empty;

	private bool isChangeMode;

	/// <summary>
	/// Backing delegate for evClosePop. It is invoked only after a successful email update is
	/// acknowledged.
	/// </summary>
	private csLoginSignEMail.OnClosePop wl;

	public event csLoginSignEMail.OnClosePop evClosePop
	{
		add
		{
			this.wl = (csLoginSignEMail.OnClosePop)Delegate.Combine(this.wl, value);
		}
		remove
		{
			this.wl = (csLoginSignEMail.OnClosePop)Delegate.Remove(this.wl, value);
		}
	}

	/// <summary>
	/// Unlike the full-screen pages, this instance starts at 0.1 scale on x and y, with local z at
	/// -300.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string prefabPath = C.getPrefabPath();
		prefabPath += "Login/LoginSignEMail";
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(prefabPath), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (gameObject == null)
		{
			UnityEngine.Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		gameObject.transform.parent = parent.transform;
		gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		csAssistFunc.LocalTransformSetZ(gameObject.transform, -300f);
		return gameObject;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Change mode prefills the field with the existing address; first-time mode clears it and
	/// shows a sample address as placeholder text.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		if (this.isChangeMode)
		{
			this._inputAccount.text = this._account;
			this._labelHelp01.text = csGameManager.GetString("SE00019");
		}
		else
		{
			this._inputAccount.text = string.Empty;
			this._inputAccount.defaultText = "account@naver.com";
			this._labelHelp01.text = csGameManager.GetString("SE00018");
		}
	}

	/// <summary>
	/// Must be called before Start to take effect, since Start reads both fields once.
	/// </summary>
	public void InitWithEmail(string account)
	{
		this.isChangeMode = true;
		this._account = account;
	}

	private void OnDestroy()
	{
	}

	private void evPopOk(string key)
	{
		if (key.Equals("S"))
		{
			this.OnBack();
			if (this.wl != null)
			{
				this.wl();
			}
		}
	}

	private void sendSetEmail(string email)
	{
		string[] body = new string[]
		{
			"email",
			email
		};
		GM.NetManager.SendPacket(body, csNetManager.Url_Type.MemberEmail, base.gameObject, new Func<csNetManager.Url_Type, string, bool>(this.receivData));
	}

	/// <summary>
	/// Returns false only for an empty body. On success the stored email is the input field's
	/// current text, not the argument passed to sendSetEmail. The confirmation text differs for a
	/// changed address versus a first-time one.
	/// </summary>
	private bool receivData(csNetManager.Url_Type type, string jsonStr)
	{
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		JSONObject jSONObject = new JSONObject(jsonStr);
		if (jsoUtil.jsoResultCheck(jSONObject))
		{
			csNetManager.Url_Type url_Type = type;
			if (url_Type == csNetManager.Url_Type.MemberEmail)
			{
				GM.GameInfo.UserInfo.EMail = this._inputAccount.text;
				string message = string.Empty;
				if (this.isChangeMode)
				{
					message = csGameManager.GetString("SE00003");
				}
				else
				{
					message = csGameManager.GetString("SE00020");
				}
				csPopup.showPopupOK("S", string.Empty, message, new csPopup.PopupActionOk(this.evPopOk), new csPopup.PopupActionBack(this.evPopOk));
			}
		}
		return true;
	}
}
