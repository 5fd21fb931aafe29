/*
 * Login view with email and password fields, a checkbox, and entry points for sign-up, simple
 * login and account recovery. OnLogin validates the input in order (email present, @ after its
 * first character, password of 4 to 12 characters) and either shows one error popup or sends the
 * login request. Only one popup is tracked in _login.Popup, and each new popup destroys the
 * previous one first. The password field is cleared and reset after every action.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class csLoginMain : csLoginViewBase {

	private const string POPKEY_SIMPLELOGIN = "SIMPLELOGIN";

	[SerializeField] UIInput	inputEmail;
	[SerializeField] UIInput	inputPW;
	[SerializeField] UICheckbox	checkBox;
	[SerializeField] UILabel    labelCheckBox;

	protected override void Start ()
	{
		base.Start();
	}

	public override void InitView ()
	{
		base.InitView();

		inputEmail.text = string.Empty;
		inputEmail.defaultText = csGameManager.GetString("S000034");

		checkBox.isChecked = false;
		labelCheckBox.text = csGameManager.GetString("S000048");

		resetPW();
	}

	void resetPW()
	{
		inputPW.text = string.Empty;
		inputPW.defaultText = csGameManager.GetString("S000042");

		inputPW.isPassword = true;
		
		//#### DISABLE THE INPUT CARET IN THE INPUT FIELD, THIS IS TO AVOID UNITY CRASH UPON CHANGING THE INPUT FIELD TYPE FROM PASSWORD FORMAT TO TEXT FORMAT AND VICE VERSA.
		UICamera.selectedObject = inputPW.gameObject;
		inputPW.gameObject.SendMessage( "OnDisable" );
		UICamera.selectedObject = null;
	}

	void OnLogin()
	{
		//#### IF THE WRONG PW IS TYPED IN THE FIRST TRY, THE FOLLOWING TRYs ARE NOT SUCCESS OTHERWISE. ####
		string pw = inputPW.text;
		// The password is read and cleared before validation, so the field ends up empty whatever
		// the outcome.
		inputPW.text = string.Empty;
		
		if( inputEmail.text.Length == 0 ) {
			if( _login.Popup != null ) {
				Destroy( _login.Popup );
			}
			_login.Popup = csPopup.showPopup( ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000034") );
		}
		else if( inputEmail.text.IndexOf( '@' ) <= 0 ) {
			if( _login.Popup != null ) {
				Destroy( _login.Popup );
			}
			_login.Popup = csPopup.showPopup( ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000035") );
		} 
		else if( pw.Length < 4 || pw.Length > 12 ) {
			if( _login.Popup != null ) {
				Destroy( _login.Popup );
			}
			_login.Popup = csPopup.showPopup( ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000036") );
		}
		else {
			sendLogin(inputEmail.text, pw);
		}

		resetPW();
	}

	void OnSign()
	{
		resetPW();
	}

	void OnSimpleLogin()
	{
		resetPW();

		if( _login.Popup != null ) {
			Destroy( _login.Popup );
		}
		// Yes routes to evPopupYes with this key; No has no handler.
		_login.Popup = csPopup.showPopupYESNO( POPKEY_SIMPLELOGIN, string.Empty,
											   csGameManager.GetString("S000037"),
											   evPopupYes, null );
	}

	void OnForgetIDPW()
	{
		resetPW();
	}

	private void evPopupYes( string key )
	{
		resetPW();
		if( key.Equals(POPKEY_SIMPLELOGIN) ) {
			// Only the simple-login key leads to the top page.
			_login.moveSceneTopPage();
		}
	}

	private void sendLogin( string email, string pwd )
	{
		string[] kValue = new string[]
		{
			"email", email,
			"pwd" , pwd,
		};
		// receivData is called back with the URL type and the raw JSON response.
		_login.GM.NetManager.SendPacket( kValue, csNetManager.Url_Type.UserLogin, gameObject, receivData );
	}

	bool receivData( csNetManager.Url_Type type, string jsonStr )
	{
		if( jsonStr == null || jsonStr.Equals(string.Empty) ) {
			return false;
		}

		JSONObject Json		= new JSONObject(jsonStr);

		if( jsoUtil.jsoResultCheck( Json ) ) {
		} 
		else {
			switch( type ) {
				case csNetManager.Url_Type.UserLogin:
					break;
				default:
					break;
			}
		}

		return true;
	}
}
