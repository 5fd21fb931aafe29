/*
 * Tutorial step that shows 0 on _labelText when it starts and switches it to 1 after 0.15 seconds.
 * On OnNext it passes TU0000017 to C.SetTutorialFinishedToIndex, fades out and calls nextProc.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000017 : MonoBehaviour {
	
	csTutorialBox _tutorial;
	
	[SerializeField] UILabel _labelText;
	
	void Awake()
	{
		_tutorial = gameObject.GetComponent<csTutorialBox>();
	}
	
	// Use this for initialization
	void Start () {

		_labelText.text = "0";

		StartCoroutine( delayCountUp() );
	}

	IEnumerator delayCountUp() {
		
		yield return new WaitForSeconds(0.15f);

		_labelText.text = "1";
	}
	
	void OnNext () {
		C.SetTutorialFinishedToIndex( "TU0000017" );
		_tutorial.fadeOut();
		_tutorial.nextProc();
	}
}
