/*
 * Pulses the object's scale forever between 0.95 and 1, each 0.8-second tween naming the other
 * method as its finish function.
 */
using UnityEngine;

public class csPumping : MonoBehaviour
{
    void Start()
    {
        ScaleDown();
    }

    void ScaleUp()
    {
        iTweenManager.ScaleTo(1, 1, 0.8f, gameObject, "ScaleDown", gameObject);
    }

    void ScaleDown()
    {
        iTweenManager.ScaleTo(0.95f, 0.95f, 0.8f, gameObject, "ScaleUp", gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
