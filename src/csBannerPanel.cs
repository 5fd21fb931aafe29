/*
 * Slides the banner panel along X with iTweenManager between a closed position and X 0, then
 * toggles objButtonOpen after each slide so it shows only while the panel is closed.
 */
using UnityEngine;

public class csBannerPanel : MonoBehaviour {

    public GameObject objButtonOpen;

    void Start()
    {
        gameObject.transform.localPosition = new Vector3(-115.0f, 0.0f, 0.0f);
        objButtonOpen.SetActive(true);
    }

	// Update is called once per frame
	void Update () {
	
	}

    void OnOpen()
    {
        iTweenManager.MoveToX(0.0f, 0.5f, gameObject, "easeInOutQuad", "SetButtonActivity", gameObject);
    }

    void OnClose()
    {
        iTweenManager.MoveToX(-460f/1280f, 0.5f, gameObject, "easeInOutQuad", "SetButtonActivity", gameObject);
    }

    void SetButtonActivity()
    {
        // This toggles rather than sets, so open and close must alternate; two OnOpen calls in a
        // row would leave the button showing.
        objButtonOpen.SetActive(!objButtonOpen.activeSelf);
    }


}
