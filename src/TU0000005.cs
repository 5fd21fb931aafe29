/*
 * On OnNext, passes TU0000005 to C.SetTutorialFinishedToIndex, then calls nextProc and afterwards
 * fadeOut on its csTutorialBox.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000005 : MonoBehaviour {

	csTutorialBox _tutorial;
	
	void Awake()
	{
		_tutorial = gameObject.GetComponent<csTutorialBox>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnNext () {
		C.SetTutorialFinishedToIndex( "TU0000005" );
		_tutorial.nextProc();
		_tutorial.fadeOut();
	}
}
