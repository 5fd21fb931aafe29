/*
 * On OnNext, passes this step's key to C.SetTutorialFinishedToIndex and fades the attached
 * csTutorialBox out. It then asks the shared csGameManager to change scene without stacking.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000022 : MonoBehaviour {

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
        C.SetTutorialFinishedToIndex("TU0000022");
        this._tutorial.fadeOut();

        //Move Scene 테스트
        csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        // The target is MYROOM, with a csSceneSwapData built from MAILBOX passed as the swap data.
        GM.MoveSceneNoStack(csGameManager.SceneState.MYROOM, new csSceneSwapData(csGameManager.SceneState.MAILBOX));  
    }
}
