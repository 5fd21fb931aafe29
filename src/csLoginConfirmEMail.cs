/*
 * Shows an e-mail address built from an account and a domain, and on confirmation closes itself
 * and passes the shown address to subscribers. A caller creates it with getObjectFromPrefab, calls
 * SetEmail before the first frame so that Start can fill the label, and subscribes to
 * evEMailSendAction.
 */
using System;
using UnityEngine;

public class csLoginConfirmEMail : csPopupComponentBase
{
	public delegate void EMailSendAction(string adress);

	private const string POPKEY_SETEMAILCOMP = "S";

	[SerializeField]
	private UILabel labelEMail;

	/// <summary>
	/// Null until a handler is added; the event accessors combine handlers into it and remove them
	/// from it.
	/// </summary>
	private csLoginConfirmEMail.EMailSendAction EMailSendEvent;

	private string _account = string.Empty;

	private string _domain = string.Empty;

	public event csLoginConfirmEMail.EMailSendAction evEMailSendAction
	{
		add
		{
			this.EMailSendEvent = (csLoginConfirmEMail.EMailSendAction)Delegate.Combine(this.EMailSendEvent, value);
		}
		remove
		{
			this.EMailSendEvent = (csLoginConfirmEMail.EMailSendAction)Delegate.Remove(this.EMailSendEvent, value);
		}
	}

	/// <summary>
	/// Loads the prefab from the resource path, places it at the origin under parent, scales x and
	/// y to 0.1 and sets local z to -300.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string text = C.getPrefabPath() + "Login/LoginConfirmEMail";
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
		// If SetEmail was never called, both parts stay empty and the label reads just "@".
		this.labelEMail.text = this._account + "@" + this._domain;
	}

	public void SetEmail(string account, string domain)
	{
		this._account = account;
		this._domain = domain;
	}

	private void OnDestroy()
	{
	}

	private void OnGUI()
	{
	}

	private void OnCreate()
	{
		// The popup is closed before subscribers run, and the address they get is read back from
		// the label rather than from the stored fields.
		this.OnBack();
		if (this.EMailSendEvent != null)
		{
			this.EMailSendEvent(this.labelEMail.text);
		}
	}

	private void OnBackToSignEMail()
	{
		this.OnBack();
	}
}
