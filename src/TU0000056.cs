/*
 * OnNext passes this step's key on, fades the box and sends sendFinishSnap to the scene's
 * csSnapList rather than opening another step. TutorialOnBack fades the box and sends OnClose to
 * the same csSnapList, passing no key.
 */
using System;


using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000056 : MonoBehaviour {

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
        C.SetTutorialFinishedToIndex("TU0000056");
        this._tutorial.fadeOut();

        // Needs an active csSnapList; FindObjectOfType gives null otherwise.
        csSnapList SnapList = UnityEngine.Object.FindObjectOfType(typeof(csSnapList)) as csSnapList;
        SnapList.gameObject.SendMessage("sendFinishSnap");      
    }

    private void TutorialOnBack()
    {
        this._tutorial.fadeOut();

        csSnapList SnapList = UnityEngine.Object.FindObjectOfType(typeof(csSnapList)) as csSnapList;
        SnapList.gameObject.SendMessage("OnClose");
    }
}
