/*
 * Full-screen setting for changing the e-mail address. SetEmail stores the current account and
 * domain, and Start copies them into the inputs, so SetEmail must be called before Start. OnCreate
 * requires both inputs to be non-empty and opens a csLoginConfirmEMail screen. That screen's
 * evEMailSendAction hands back an address, which is kept in _adress and sent as MemberEmail. On a
 * passing reply the address goes into UserInfo, and an OK popup keyed S leads back out while
 * notifying evClose subscribers.
 */
using UnityEngine;
using kr.axe;
using KakaoForPlatform;
using CodeStage;
using p31.widget;
using p31.api.rest.services;

public class csSettingChangeEMail : csFullSCComponentBase
{
	#region CONSTANT
	/// <summary>
	/// Popup key matched in evPopOk, so that only the completion popup triggers the exit.
	/// </summary>
	private const string POPKEY_SETEMAILCOMP	= "S";
	#endregion

	#region Custom Event
	public delegate void CloseComponent<T>(T obj) where T : class;
	/// <summary>
	/// Passes this component to its listeners. It is raised from close and from evPopOk.
	/// </summary>
	public event CloseComponent<csSettingChangeEMail> evClose = null;
	#endregion

	#region Extend Variable
	[SerializeField]
	private UIInput		_inputAccount		= null; 	//!< UIInput 프리팹 계정 부분 입력창.
	
	[SerializeField]
	private UIInput		_inputDomain		= null; 	//!< UIInput 프리팹 도메인 부분 입력창.

	[SerializeField]
	private UILabel		_labelHelp01		= null;		//!< UILabel 프리팹 도움말1

	private string		_account			= string.Empty;		//!< 이메일 계정.
	private string		_domain				= string.Empty; 	//!< 이메일 도메인.
	/// <summary>
	/// Address from the confirm screen. It is held until the server reply so it can be written to
	/// UserInfo.
	/// </summary>
	private string		_adress				= string.Empty;		//!< 이메일 주소.
	#endregion



	#region Static Function

	static public GameObject getObjectFromPrefab(GameObject parent)
	{
		string strName = C.getPrefabPath() + "Setting/SettingChangeEMail";
		
		GameObject obj = Instantiate(Resources.Load(strName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		obj.transform.parent			= parent.transform;
		obj.transform.localScale	= new Vector3(1, 1, 1) ;
		csAssistFunc.LocalTransformSetZ(obj.transform, -375);
		
		return obj;
	}
	
	#endregion



	#region Override MonoBehaviour
	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		_labelHelp01.text  = csGameManager.GetString("S000027");
		_inputAccount.text = _account;
		_inputDomain.text  = _domain;
	}
	
	void OnDestroy () 
	{
	
	}
	#endregion


	#region Function public
	public void SetEmail(string account, string domain)
	{
		_account = account;
		_domain = domain;
	}
	#endregion

	#region Function protected
	protected override void close()
	{
		if(evClose != null)
			evClose(this);

		base.close();
	}
	#endregion
	void OnGUI()
	{
	}
	


	void OnCreate()
	{
		if(_inputDomain.text.Length == 0 || _inputAccount.text.Length == 0)
		{
			// !~!+@ 이메일을 확인해주세요!
			csPopup.showPopup(ePOPUP_TYPE.OK, "", csGameManager.GetString("S000034"));
			return;
		}
		GameObject obj	 = csLoginConfirmEMail.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csLoginConfirmEMail compTemp = obj.GetComponent<csLoginConfirmEMail>();
		compTemp.SetEmail(_inputAccount.text, _inputDomain.text);
		compTemp.evEMailSendAction	 += evSendEmail;
	}

	void OnBackToSignComplete()
	{
		OnBack();
	}

	void evSendEmail(string adress)
	{
		// The address is stored before sending because receivData gets only the raw reply, not the
		// address.
		_adress = adress;
		sendSetEmail(adress);
	}
	
	void evPopOk(string key)
	{
		if(key.Equals(POPKEY_SETEMAILCOMP))
		{
			OnBack();

			// 컴포넌트가 죽을때 이메일과 텍스트 갱신하도록 변경. 
			if(evClose != null)
				evClose(this);
		}
	}

	private void sendSetEmail(string email)
	{
		string[] paramType = { "email", email };
		
		GM.NetManager.SendPacket(paramType, csNetManager.Url_Type.MemberEmail, this.gameObject, receivData);
	}
	
	private bool receivData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty reply returns false and leaves UserInfo.EMail unchanged.
		if(jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}

		JSONObject jso = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jso))
		{
			switch (type)
			{
				case csNetManager.Url_Type.MemberEmail:
				{
					GM.GameInfo.UserInfo.EMail = _adress;
					// 메일을 이메일 인증 메일을 발송했으니 받아보라고한다.
					csPopup.showPopupOK(POPKEY_SETEMAILCOMP, "", csGameManager.GetString("S000028"), evPopOk);
					break;
				}
			}
		}

		return true;
	}
}
