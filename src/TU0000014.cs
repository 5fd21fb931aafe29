/*
 * On OnNext, passes TU0000014 to C.SetTutorialFinishedToIndex, then fades its csTutorialBox out
 * and calls nextProc.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000014 : MonoBehaviour {

	csTutorialBox _tutorial;
	
	void Awake()
	{
		_tutorial = gameObject.GetComponent<csTutorialBox>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnNext () {
		C.SetTutorialFinishedToIndex( "TU0000014" );
		_tutorial.fadeOut();
		_tutorial.nextProc();
	}
}
