/*
 * Makes the object bob without end, moving 0.04 on y over 0.5 seconds and back, linearly.
 */
using UnityEngine;

public class csTutorialDia : MonoBehaviour
{
    private void Start()
    {
        iTween.MoveAdd(this.gameObject, iTween.Hash(new object[]
        {
        "y",
        0.04f,
        "time",
        0.5f,
        "easetype",
        "linear",
        "looptype",
        iTween.LoopType.pingPong
        }));
    }
}
