/*
 * Popup that shows a title and body text handed to it after creation. Init stores the strings and
 * turns escape markers into real newlines, and Start copies them into the labels. Init must
 * therefore run before Start, as csWebViewPop does right after creating this popup.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csHelpManualDetail : csPopupComponentBase 
{
	[SerializeField] UILabel _labelTitle;
	[SerializeField] UILabel _labelContent;

	string	_strTitle;
	string	_strContent;

	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		GameObject item						= Instantiate( Resources.Load( C.getPrefabPath() + "Help/HelpManualDetail" ),
														   new Vector3(0,0,0),
														   Quaternion.identity )
														   as GameObject;
		if( item == null ) {
			Debug.Log( "ERROR !!!! createInstance !!!!!!!!! item is null" );
		}
		item.transform.parent					= parent.transform ;
		item.transform.localScale				= new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(item.transform, -300);

		return item;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		// If Init was never called, both strings are null and the labels keep the text they have
		// in the prefab.
		if( _strTitle != null && _strContent != null ) {
			_labelTitle.text = _strTitle;
			_labelContent.text = _strContent;
		}
	}

	public void Init( string title, string content )
	{
		_strTitle = title;
		// Both the two characters @n and a backslash followed by n become newlines, so "a@nb" and
		// "a\nb" written literally each display as two lines.
		content = content.Replace( "@n", "\n" );
		content = content.Replace( "\\n", "\n" );

		_strContent = content;

		Debug.Log(_strTitle);
		Debug.Log(_strContent);
	}

	void OnDestroy ()
	{

	}
}
