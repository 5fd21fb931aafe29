/*
 * On OnNext, passes TU0000068 to C.SetTutorialFinishedToIndex, fades this box out and opens the
 * TU0000069 box under the object tagged MainPanel.
 */
using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000068 : MonoBehaviour
{
    private csTutorialBox _tutorial;

    private void Awake()
    {
        _tutorial = gameObject.GetComponent<csTutorialBox>();
    }

    private void Start()
    {
    }
    private void OnNext()
    {
        // 저장했다 가정하고
        C.SetTutorialFinishedToIndex("TU0000068");
        _tutorial.fadeOut();

        csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000069");
    }
}
