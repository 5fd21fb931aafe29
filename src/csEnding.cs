/*
 * Scene component that, after the base setup, creates the story ending popup under MAINPANEL.
 */
using UnityEngine;

[RequireComponent(typeof(csSceneBase))]
public class csEnding : csSceneBase {

    protected override void Awake()
    {
        base.Awake();
    }

	// Use this for initialization
	protected override void Start () {
        base.Start();

        GameObject objPopup = csStoryEndingPop.getObjectFromPrefab(MAINPANEL);
        csStoryEndingPop popup = objPopup.GetComponent<csStoryEndingPop>();

    }
}
