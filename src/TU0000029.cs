/*
 * On OnNext, sends a TutorialMovePresent request with no parameters through the shared
 * csGameManager's NetManager and handles the reply in receiveData. Only a reply that passes
 * jsoUtil.jsoResultCheck for that URL type calls setFinishedSetEndTutorial on the user's Tutorial
 * info, passes this step's key on, fades the box and calls nextProc.
 */
using System;


using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000029 : MonoBehaviour {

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
        this.tutorialMovePresent();
    }

    private void tutorialMovePresent()
    {
        csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>() as csGameManager;
        
        string[] eNMSG = { };
        GM.NetManager.SendPacket(eNMSG, csNetManager.Url_Type.TutorialMovePresent, this.gameObject, new Func<csNetManager.Url_Type, string, bool>(receiveData));
    }

    private bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // A null or empty reply returns false before any parsing; every other reply returns true,
        // including one that fails the result check.
        if (jsonStr == null || jsonStr.Equals(String.Empty)) {
            return false;
        } 
      
        JSONObject jso = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jso)) {
            switch (type) {
                case csNetManager.Url_Type.TutorialMovePresent:
                {
                    csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
                    GM.GameInfo.UserInfo.Tutorial.setFinishedSetEndTutorial();

                    C.SetTutorialFinishedToIndex("TU0000029");
                    this._tutorial.fadeOut();
                    this._tutorial.nextProc();
                    break;
                }
                // A UserLogin reply is accepted here with no action taken.
                case csNetManager.Url_Type.UserLogin:
                    break;
            }         
        }
        return true;
    }
}
