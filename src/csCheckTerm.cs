/*
 * Shows a popup in which the player must tick two checkboxes before continuing. The two checkbox
 * callbacks record each state, and the OK handler proceeds only when both are set: it stores a
 * flag in PlayerPrefs, calls OnBack, then raises evAgreeTerm. Otherwise it shows a reminder popup
 * and stays open. Two more handlers open a web view under the MainPanel object, each with a fixed
 * path and no parameters.
 */
using UnityEngine;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csCheckTerm : csPopupComponentBase {
	public delegate void OnAgree();
	/// <summary>
	/// Raised only after the agreement flag has been saved and OnBack has been called, so listeners
	/// run once the popup has been dismissed.
	/// </summary>
	public event OnAgree evAgreeTerm;
	private const string kSTRING_CHECK = "AG00001";
	private const string kSTRING_TERM = "AG00002";
	private const string kSTRING_PRIVACY = "AG00003";

	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		GameObject item						= Instantiate( Resources.Load( C.getPrefabPath() + "Common/CheckTermPop" ),
														   new Vector3(0,0,0),
														   Quaternion.identity )
														   as GameObject;
		if( item == null ) {
			MyDebug.Log( "ERROR !!!! createInstance !!!!!!!!! item is null" );
		}
		item.transform.parent					= parent.transform ;
		item.transform.localScale				= new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -300);

		return item;
	}

	[SerializeField] UILabel _labelTerm;
	[SerializeField] UILabel _labelPrivacy;
	
	private bool isCheckTerm;
	private bool isCheckPrivacy;


	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		_labelTerm.text = csGameManager.GetLoadingString( kSTRING_TERM );
		_labelPrivacy.text = csGameManager.GetLoadingString( kSTRING_PRIVACY );
	}
	
	void OnOk()
	{
		// Both flags start false and change only through the checkbox callbacks, so a checkbox
		// that was never touched counts as unchecked.
		if (isCheckTerm==true && isCheckPrivacy==true) 
		{
			// Value 1 under this key records the agreement across restarts; Save writes it to disk
			// at once rather than waiting for the application to quit.
			PlayerPrefs.SetInt( "kuserkeycheckterm", 1 );
			PlayerPrefs.Save();
			
			OnBack();
			if( evAgreeTerm != null ) {
				evAgreeTerm();
			}
		}
		else
		{
			// With either box unchecked, the popup stays open and shows the message looked up by
			// kSTRING_CHECK.
			csPopup.showPopupOK( string.Empty, string.Empty, csGameManager.GetLoadingString( kSTRING_CHECK ), null );
		}
	}

	/// <summary>
	/// Receives the checkbox state, true when ticked; OnActivatePrivacy does the same for the
	/// second box.
	/// </summary>
	void OnActivateTerm(bool isActive)
	{
		isCheckTerm = isActive;
	}
	void OnActivatePrivacy(bool isActive)
	{
		isCheckPrivacy = isActive;
	}

	//파리스 이용약관 보여주기
	void OnViewTerm()
	{
		// The array is empty, so the web view receives only the path.
		string[] kValue = new string[]
		{ 
		};
		csUniWebView.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") ).GetComponent<csUniWebView>().
		Init( "/webView/agreementOnly", kValue );
	}
	
	//개인정보취급방침 보여주기
	void OnViewPrivacy()
	{
		string[] kValue = new string[]
		{ 
		};
		csUniWebView.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") ).GetComponent<csUniWebView>().
		Init( "/webView/privacyOnly", kValue );
	}
}
