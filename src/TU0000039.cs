/*
 * OnNext passes this step's key to C.SetTutorialFinishedToIndex, fades the attached csTutorialBox
 * out and then calls nextProc on that same box.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000039 : MonoBehaviour {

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
        C.SetTutorialFinishedToIndex("TU0000039");
        this._tutorial.fadeOut();
        this._tutorial.nextProc();
    }
}
