/*
 * OnNext, OnSkipYes and OnSkipNo have empty bodies, so invoking them changes nothing; only Awake
 * does work, caching the csTutorialBox.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000057 : MonoBehaviour {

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
    }

    private void OnSkipYes()
    {
    }
    private void OnSkipNo()
    {
    }
}
