/*
 * Login view whose send button shows one confirmation popup, keyed by the object's name, whose
 * callback calls an empty OnBack.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csLoginForgetID : csLoginViewBase { 

	GameObject _popup;

	protected override void Start ()
	{
		base.Start();
	}

	public override void InitView ()
	{
		base.InitView();
	}

	void OnBack()
	{

	}

	void evBack( string key )
	{
		OnBack();
	}

	void OnGoHome()
	{
	
	}
	
	void OnSend()
	{
		SendComplete();
	}
	
	void SendComplete()
	{
		// _popup stays set after the first call, so later presses show no further popup.
		if( _popup == null ) {
			_popup = csPopup.showPopupOK( gameObject.name, string.Empty, csGameManager.GetString("S000040"), evBack );
		}
	}
}
