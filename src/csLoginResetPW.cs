/*
 * Login view whose change button shows one confirmation popup, keyed by the object's name, whose
 * callback calls an empty OnBack.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csLoginResetPW : csLoginViewBase { 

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
	
	void OnChange()
	{
		SendComplete();
	}

	void SendComplete()
	{
		// Guarded by _popup, so a second press shows nothing.
		if( _popup == null ) {
			_popup = csPopup.showPopupOK( gameObject.name, string.Empty, csGameManager.GetString("S000039"), evBack );
		}
	}
}
