/*
 * Full-screen help menu that opens one of three help screens under the MainPanel object. On Awake
 * it hides the help and coin buttons and subscribes to the top bar's back event. The manual and
 * FAQ handlers close this screen after opening the next one, while the default handler leaves it
 * open underneath. Back either closes this screen or moves to the previous scene, depending on
 * whether setPrevActionClose was called.
 */
using UnityEngine;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csHelpTop : csFullSCComponentBase
{
	private bool _isPrevActionClose;

	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		GameObject item						= Instantiate( Resources.Load( C.getPrefabPath() + "Help/HelpTop" ),
														   new Vector3(0,0,0),
														   Quaternion.identity )
														   as GameObject;
		if( item == null ) {
			Debug.Log( "ERROR !!!! createInstance !!!!!!!!! item is null" );
		}
		item.transform.parent					= parent.transform ;
		item.transform.localScale				= new Vector3(1, 1, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -200);

		return item;
	}

	protected override void Awake()
	{
		base.Awake();
		setEnableHelpBtn( false );
		setRemoveCoinBtn();
		// Back presses from the top bar are routed to evBack below.
		TOPBAR.evBack += evBack;
	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
	}

	/// <summary>
	/// Call after creation so that back closes this screen instead of changing scene; nothing here
	/// resets the flag.
	/// </summary>
	public void setPrevActionClose()
	{
		_isPrevActionClose = true;
	}
	void OnDestroy ()
	{
	}

	void OnDefault()
	{
		csHelpDefault.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
	}

	void OnManual()
	{
		csHelpManual.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
		OnBack();
	}
	
	void OnFAQ()
	{
		csHelpFAQ.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
		OnBack();
	}

	void evBack()
	{
		if( _isPrevActionClose ) {
			OnBack();
		}
		else {
			GM.MovePrevScene();
		}
	}
}
