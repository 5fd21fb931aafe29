/*
 * On OnNext, passes TU0000015 to C.SetTutorialFinishedToIndex and fades its csTutorialBox out
 * without calling nextProc.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000015 : MonoBehaviour {

	csTutorialBox _tutorial;
	
	void Awake()
	{
		_tutorial = gameObject.GetComponent<csTutorialBox>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnNext () {
		C.SetTutorialFinishedToIndex( "TU0000015" );

		_tutorial.fadeOut();
	}
}
