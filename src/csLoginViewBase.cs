/*
 * Base for login views: on Start each view moves to the local origin and hides itself, and
 * InitView is an overridable setup hook.
 */
using UnityEngine;
using System.Security.Cryptography;

public class csLoginViewBase : MonoBehaviour {

	[SerializeField] protected csLogin	_login;

	// Use this for initialization
	protected virtual void Start ()
	{
		gameObject.transform.localPosition = new Vector3( 0f, 0f, 0f );
		gameObject.SetActive( false );
	}

	public virtual void InitView()
	{

	}
}
