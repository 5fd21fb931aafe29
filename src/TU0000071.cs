/*
 * Sets local Z to -200 at Start. OnNext passes TU0000071 to C.SetTutorialFinishedToIndex, fades
 * the box out and switches to MYROOM through MoveSceneNoStack, with TOPPAGE as swap data.
 */
using UnityEngine;



[RequireComponent(typeof(csTutorialBox))]
public class TU0000071 : MonoBehaviour
{
	private csTutorialBox _tutorial;

	private void Awake()
	{
		_tutorial = gameObject.GetComponent<csTutorialBox>();
	}

	private void Start()
	{
		csAssistFunc.LocalTransformSetZ(this.gameObject.transform, -200);
    }

    private void OnNext()
	{
		C.SetTutorialFinishedToIndex("TU0000071");
		_tutorial.fadeOut();

		_tutorial.GM.MoveSceneNoStack(csGameManager.SceneState.MYROOM, new csSceneSwapData(csGameManager.SceneState.TOPPAGE));
    }
}
