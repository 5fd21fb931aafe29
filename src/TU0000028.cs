/*
 * On OnNext, passes this step's key to C.SetTutorialFinishedToIndex and fades the attached
 * csTutorialBox out, without calling nextProc or opening another step.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000028 : MonoBehaviour {

    private csTutorialBox _tutorial;

	// Use this for initialization
	private void Awake () {
        this._tutorial = base.gameObject.GetComponent<csTutorialBox>();
    }
	
    private void Start()
    {
    }

    private void OnNext()
    {
        C.SetTutorialFinishedToIndex("TU0000028");
        this._tutorial.fadeOut();
    }
}
