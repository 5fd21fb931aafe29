/*
 * On OnNext, sends a TutorialFinishFashion request with no parameters through the shared
 * csGameManager's NetManager, with ReceiveData as the reply callback. A reply that passes
 * jsoUtil.jsoResultCheck calls setFinishedFashion on the user's Tutorial info, passes this step's
 * key on, fades the box out and raises evFinish; nextProc is not called.
 */
using System;


using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000034 : MonoBehaviour {

    private csTutorialBox _tutorial;

    public delegate void Tuto35FinishDelegate();

	// Use this for initialization
	private void Awake () {
        this._tutorial = base.gameObject.GetComponent<csTutorialBox>();
    }
	
    private void Start()
    {
    }

    /// <summary>
    /// Raised once per successful TutorialFinishFashion reply; subscribers receive no arguments.
    /// </summary>
    public event Tuto35FinishDelegate evFinish;

    private void OnNext()
    {
        this.sendTutorialFinishFashion();
    }

    private void sendTutorialFinishFashion()
    {
        csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();

        string[] eNMSG = {};
        GM.NetManager.SendPacket(eNMSG, csNetManager.Url_Type.TutorialFinishFashion, this.gameObject, new Func<csNetManager.Url_Type, string, bool>(ReceiveData));
    }

    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // Null or empty replies return false; all others, including ones that fail the result
        // check, return true.
        if (jsonStr == null || jsonStr.Equals(String.Empty)) {
            return false;
        }

        JSONObject jso = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jso)) {
            switch (type) {
                case csNetManager.Url_Type.TutorialFinishFashion:
                {
                    csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
                    GM.GameInfo.UserInfo.Tutorial.setFinishedFashion();

                    C.SetTutorialFinishedToIndex("TU0000034");
                    this._tutorial.fadeOut();

                    // With no subscribers the event field is null, so it is invoked only after
                    // this check.
                    if (null != this.evFinish)
                    {
                        this.evFinish();
                    }

                    break;
                }
            }
        }
        return true;
    }

}
