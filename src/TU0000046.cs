/*
 * OnNext passes this step's key on, fades the box out and opens TU0000047 under the
 * MainPanel-tagged object. OnSkip fades the box and hands this key to csRemake instead.
 */
using System;


using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000046 : MonoBehaviour {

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
        C.SetTutorialFinishedToIndex("TU0000046");
        this._tutorial.fadeOut();

        csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000047");
    }

    private void OnSkip()
    {
        this._tutorial.fadeOut();

        // Needs an active csRemake in the scene; FindObjectOfType gives null otherwise.
        csRemake r = UnityEngine.Object.FindObjectOfType(typeof(csRemake)) as csRemake;
        r.gameObject.SendMessage("OnTutorialSkip", "TU0000046");
    }
}
