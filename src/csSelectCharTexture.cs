/*
 * Clickable character image that raises evTouchChar with the character number set in the
 * inspector, when there is a subscriber.
 */
using UnityEngine;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csSelectCharTexture : MonoBehaviour
{
	public delegate void TouchChar( string charNo );
	public event TouchChar evTouchChar;

	[SerializeField] string _charNo;

	// Use this for initialization
	void Start ()
	{

	}

	void Update ()
	{

	}

	void OnClick()
	{
		if( evTouchChar != null ) {
			evTouchChar( _charNo );
		}
	}
}
