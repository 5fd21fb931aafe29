/*
 * On OnNext, passes this step's key to C.SetTutorialFinishedToIndex, fades the box out and calls
 * csTutorialBox.getComponentFromPrefab with the MainPanel-tagged object and the key TU0000050.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000049 : MonoBehaviour {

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
        C.SetTutorialFinishedToIndex("TU0000049");
        this._tutorial.fadeOut();

        csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000050");
    }
}
