/*
 * Confirmation popup for a login ID, nickname and password. The caller sets the values with
 * setInputStrs before Start fills the labels, then subscribes to evIDSendAction. OnNext closes the
 * popup and raises the event with the stored values. OnNeedFix reopens the sign-up popup with
 * those same values so the user can edit them.
 */
using System;
using UnityEngine;

public class csLoginConfirmIDNICK : csPopupComponentBase
{
	public delegate void IDSendAction(string loginId, string nickname, string password);

	[SerializeField]
	private UILabel labelLoginID;

	[SerializeField]
	private UILabel labelNickName;

	[SerializeField]
	private UILabel labelPassword;

	[SerializeField]
	private UILabel labelTitleLoginID;

	[SerializeField]
	private UILabel labelTitleNickName;

	[SerializeField]
	private UILabel labelHelp;

	/// <summary>
	/// Null until a handler is added; handlers are combined and removed through evIDSendAction.
	/// </summary>
	private csLoginConfirmIDNICK.IDSendAction IDSendEvent;

	private string _loginId = string.Empty;

	private string _nickname = string.Empty;

	private string _password = string.Empty;

	public event csLoginConfirmIDNICK.IDSendAction evIDSendAction
	{
		add
		{
			this.IDSendEvent = (csLoginConfirmIDNICK.IDSendAction)Delegate.Combine(this.IDSendEvent, value);
		}
		remove
		{
			this.IDSendEvent = (csLoginConfirmIDNICK.IDSendAction)Delegate.Remove(this.IDSendEvent, value);
		}
	}

	/// <summary>
	/// Creates the popup at the origin under parent, with x and y scaled to 0.1 and local z set to
	/// -300.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string text = C.getPrefabPath() + "Login/LoginConfirmIDNICK";
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(text), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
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

	protected override void Start()
	{
		base.Start();
		this.labelTitleLoginID.text = csGameManager.GetString("@userid");
		this.labelTitleNickName.text = csGameManager.GetString("@nickname");
		this.labelHelp.text = csGameManager.GetString("@help message \n ahahahaha");
		this.labelNickName.text = this._nickname;
		this.labelLoginID.text = this._loginId;
		// The password is shown masked with one asterisk per character, so "abc" becomes "***" and
		// an empty password leaves the label empty.
		string text = string.Empty;
		for (int i = 0; i < this._password.Length; i++)
		{
			text += "*";
		}
		this.labelPassword.text = text;
	}

	/// <summary>
	/// Must run before Start, because Start copies these fields into the labels only once.
	/// </summary>
	public void setInputStrs(string loginId, string nickname, string pwd)
	{
		this._loginId = loginId;
		this._nickname = nickname;
		this._password = pwd;
	}

	private void OnGUI()
	{
	}

	private void OnNeedFix()
	{
		// The sign-up popup is parented to the object tagged MainPanel and seeded with the stored
		// values before this popup closes.
		GameObject gameObject = csLoginSignIDNICK.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csLoginSignIDNICK component = gameObject.GetComponent<csLoginSignIDNICK>();
		component.setInputStrs(this._loginId, this._nickname, this._password);
		this.OnBack();
	}

	private void OnNext()
	{
		// Subscribers get the stored fields, not the label text, so they receive the real password
		// rather than its mask.
		this.OnBack();
		if (this.IDSendEvent != null)
		{
			this.IDSendEvent(this._loginId, this._nickname, this._password);
		}
	}

	private void OnPresentInfo()
	{
		UnityEngine.Debug.Log("SHOW PRESENT INFO ");
	}

	private void evPopupOK(string key)
	{
	}
}
