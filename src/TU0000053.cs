/*
 * OnNext passes this step's key on, fades the box and opens TU0000054 under the MainPanel-tagged
 * object. TutorialOnBack fades the box and sends OnClose to the scene's csSnapList without passing
 * any key.
 */
using System;


using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000053 : MonoBehaviour {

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
        C.SetTutorialFinishedToIndex("TU0000053");
        this._tutorial.fadeOut();

        csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000054");
    }

    private void TutorialOnBack()
    {
        this._tutorial.fadeOut();

        // Needs an active csSnapList; FindObjectOfType gives null otherwise.
        csSnapList SnapList = UnityEngine.Object.FindObjectOfType(typeof(csSnapList)) as csSnapList;
        SnapList.gameObject.SendMessage("OnClose");
    }
}
