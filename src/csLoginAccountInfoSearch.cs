/*
 * Screen where the player enters an email split into account and domain parts and asks for the
 * password or the nickname to be sent to it. Both requests go through openConfirmEMail, which
 * opens a confirm popup and subscribes the matching handler; that handler then posts the address
 * the popup returns. Both requests use the MemberEmail URL type and share receivData, which on a
 * successful result shows a popup whose OK returns to the login screen. SetEmail must be called
 * before Start to prefill the fields.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csLoginAccountInfoSearch : csFullSCComponentBase { 
	private const string POPKEY_SETEMAILCOMP	   = "S";		// 이메일 설정 완료 
	private const string POPKEY_SETEMAILINCOM	   = "I";		// 이메일 설정 미완료 
	
	[SerializeField] UIInput _inputAccount;
	[SerializeField] UIInput _inputDomain;

	string _account = string.Empty;
	string _domain = string.Empty;
	string _adress = string.Empty;
	
	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		GameObject item						= Instantiate( Resources.Load( C.getPrefabPath() + "Login/LoginAccountInfoSearch" ),
														   new Vector3(0,0,0),
														   Quaternion.identity )
														   as GameObject;
		if( item == null ) {
			Debug.Log( "ERROR !!!! createInstance !!!!!!!!! item is null" );
		}
		item.transform.parent					= parent.transform ;
		item.transform.localScale				= new Vector3(1, 1, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -10);

		return item;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start ()
	{
		base.Start();

		// The fields are filled from the values given to SetEmail; without that call they start
		// empty.
		_inputAccount.text = _account;
		_inputDomain.text = _domain;
	}

	public void SetEmail( string account, string domain )
	{
		_account = account;
		_domain = domain;
	}

	void OnBackLogin()
	{
		// This screen is closed before the login screen is created under MainPanel.
		OnBack();
		csLoginLogin.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
	}

	void OnSendPassword()
	{
		openConfirmEMail( evSendPasswordToEmail );
	}

	void OnSendNickname()
	{
		openConfirmEMail( evSendNicknameToEmail );
	}

	/// <summary>
	/// Both parts must be non-empty; then the confirm popup builds the address and hands it to the sender.
	/// </summary>
	void openConfirmEMail( csLoginConfirmEMail.EMailSendAction sender )
	{
		// Checks the live field text rather than _account and _domain, so edits made after
		// prefilling count.
		if( _inputDomain.text.Length == 0 || _inputAccount.text.Length == 0 ) {
			csPopup.showPopup( ePOPUP_TYPE.OK, "", csGameManager.GetString("S000034") );
			return;
		}
		GameObject obj = csLoginConfirmEMail.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
		csLoginConfirmEMail compTemp = obj.GetComponent<csLoginConfirmEMail>();
		compTemp.SetEmail( _inputAccount.text, _inputDomain.text );
		// The popup calls sender with the address it builds; a new popup is created on every
		// press, so each popup has exactly one subscriber.
		compTemp.evEMailSendAction += sender;
	}

	void evSendPasswordToEmail( string adress )
	{
		_adress = adress;
		sendPasswordToEmail( adress );
	}

	void evSendNicknameToEmail( string adress )
	{
		_adress = adress;
		sendNicknameToEmail( adress );
	}

	void evPopOk( string key )
	{
		// Only the success popup carries this key; its OK closes this screen and reopens the login
		// screen.
		if( key.Equals(POPKEY_SETEMAILCOMP) ) {
			OnBack();
			csLoginLogin.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
		}
	}
	void evPopNG( string key )
	{
		if( key.Equals(POPKEY_SETEMAILINCOM) ) {
		}
	}

	// ########   NETWORK :: REQUEST/RESPONSE ########
	private void sendPasswordToEmail( string email )
	{
		// The request body is a flat array of alternating key and value entries.
		string[] kValue = new string[]
		{
			"email" , email,
		};
		// receivData is called back with the URL type and the raw JSON response.
		GM.NetManager.SendPacket( kValue, csNetManager.Url_Type.MemberEmail, gameObject, receivData );
	}
	
	// ########   NETWORK :: REQUEST/RESPONSE ########
	private void sendNicknameToEmail( string email )
	{
		string[] kValue = new string[]
		{
			"email" , email,
		};
		// Same URL type and body as sendPasswordToEmail, so receivData cannot tell the two
		// requests apart.
		GM.NetManager.SendPacket( kValue, csNetManager.Url_Type.MemberEmail, gameObject, receivData );
	}

	bool receivData( csNetManager.Url_Type type, string jsonStr )
	{
		// A null or empty response returns false; any other response returns true, even when the
		// result check fails, in which case no popup is shown.
		if( jsonStr == null || jsonStr.Equals(string.Empty) ) {
			return false;
		}
		JSONObject Json		= new JSONObject(jsonStr);
		if( jsoUtil.jsoResultCheck( Json ) ) {
			switch( type ) {
			case csNetManager.Url_Type.MemberEmail:
				// The key POPKEY_SETEMAILCOMP routes the OK press to evPopOk.
				csPopup.showPopupOK( POPKEY_SETEMAILCOMP, string.Empty, csGameManager.GetString("S000039"), evPopOk );
				break;
			default:
				break;
			}
		}
		
		return true;
	}
}
