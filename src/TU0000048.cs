/*
 * OnNext passes this step's key on, fades the box out, sends OnRemake to the scene's csRemake and
 * opens TU0000049 under the MainPanel-tagged object. OnSkip only fades the box and sends
 * OnTutorialSkip with this key to csRemake.
 */
using System;


using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000048 : MonoBehaviour {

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
        C.SetTutorialFinishedToIndex("TU0000048");
        this._tutorial.fadeOut();

        // OnRemake is sent before the next step opens, so csRemake handles it first.
        csRemake r = UnityEngine.Object.FindObjectOfType(typeof(csRemake)) as csRemake;
        r.gameObject.SendMessage("OnRemake");

        csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000049");
    }
    private void OnSkip()
    {
        this._tutorial.fadeOut();

        csRemake r = UnityEngine.Object.FindObjectOfType(typeof(csRemake)) as csRemake;
        r.gameObject.SendMessage("OnTutorialSkip", "TU0000048");
    }
}
