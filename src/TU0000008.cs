/*
 * On OnNext, passes TU0000008 to C.SetTutorialFinishedToIndex, fades out, calls nextProc, then
 * requests the TU0000009 box from csTutorialBox.getComponentFromPrefab with the MainPanel-tagged
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000008 : MonoBehaviour {

	csTutorialBox _tutorial;
	
	void Awake()
	{
		_tutorial = gameObject.GetComponent<csTutorialBox>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnNext () {
		C.SetTutorialFinishedToIndex( "TU0000008" );

		_tutorial.fadeOut();
		_tutorial.nextProc();

		csTutorialBox tutorial = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000009");
	}
}
