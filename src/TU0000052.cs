/*
 * OnNext passes this step's key on, fades the box and picks the next step from the scene's
 * csSnapList. With any snap items it also passes TU0000053 and TU0000054 and opens TU0000055;
 * otherwise it opens TU0000053. TutorialOnBack fades the box and sends OnClose to the csSnapList.
 */
using System;


using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000052 : MonoBehaviour {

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
        C.SetTutorialFinishedToIndex("TU0000052");
        this._tutorial.fadeOut();

        csSnapList SnapList = UnityEngine.Object.FindObjectOfType(typeof(csSnapList)) as csSnapList;

        // Example: SnapItemCnt 3 jumps straight to 55, while SnapItemCnt 0 shows 53, whose OnNext
        // opens 54, which opens 55, so both paths meet at 55.
        if (SnapList.SnapItemCnt != 0) // 스냅 이미지가 1개 이상일때. index:"55" 출력, index:"53","54"는 패스
        {

            C.SetTutorialFinishedToIndex("TU0000053");
            C.SetTutorialFinishedToIndex("TU0000054");
            csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000055");
        }
        else // 스냅 이미지가 0개일때. index:"53" 출력
        {
            csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000053");
        }
    }

    private void TutorialOnBack()
    {
        this._tutorial.fadeOut();

        csSnapList SnapList = UnityEngine.Object.FindObjectOfType(typeof(csSnapList)) as csSnapList;
        SnapList.gameObject.SendMessage("OnClose");
    }
}
