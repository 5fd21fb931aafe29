/*
 * Each OnClick call flips this object's own active state between on and off.
 */
using UnityEngine;

public class csTextBox2 : MonoBehaviour {
    private void OnClick()
    {
        MyDebug.Log("OnSelectObject");
        if(this.gameObject.activeSelf == false)
            this.gameObject.SetActive(true);
        else
            this.gameObject.SetActive(false);
    }
}
