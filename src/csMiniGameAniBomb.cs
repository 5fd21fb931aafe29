/*
 * Shakes the object sideways around the local position recorded in Awake. startAnimation snaps
 * back to that position and starts a chain of five coroutines. Each waits 0.1 s, starts the next,
 * then sets x to the origin plus 3, -3, 6, -6 and finally 12. The motion lasts about half a second
 * and ends 12 units right of the origin.
 */
using UnityEngine;
using System.Collections;


public class csMiniGameAniBomb : MonoBehaviour 
{
	[SerializeField]
	private GameObject					_obj;

	private Vector3						_originPos					= Vector3.zero;
	
	// Use this for initialization
	void Awake () 
	{
		_originPos = gameObject.transform.localPosition;
	}
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Calling this again while a chain runs starts a second chain alongside the first.
	/// </summary>
	public void startAnimation()
	{
		gameObject.transform.localPosition = _originPos;

		StartCoroutine( move01() );
	}


	IEnumerator move01()
	{
		yield return new WaitForSeconds( 0.1f );

		StartCoroutine( move02() );

		csAssistFunc.LocalTransformSetX( gameObject.transform, _originPos.x + 3f );
	}

	IEnumerator move02()
	{
		yield return new WaitForSeconds( 0.1f );

		StartCoroutine( move03() );

		csAssistFunc.LocalTransformSetX( gameObject.transform, _originPos.x + -3f );
	}

	IEnumerator move03()
	{
		yield return new WaitForSeconds( 0.1f );
		
		StartCoroutine( move04() );
		
		csAssistFunc.LocalTransformSetX( gameObject.transform, _originPos.x + 6f );
	}

	IEnumerator move04()
	{
		yield return new WaitForSeconds( 0.1f );
		
		StartCoroutine( move05() );
		
		csAssistFunc.LocalTransformSetX( gameObject.transform, _originPos.x + -6f );
	}

	IEnumerator move05()
	{
		yield return new WaitForSeconds( 0.1f );
		
		csAssistFunc.LocalTransformSetX( gameObject.transform, _originPos.x + 12f );
	}
}
