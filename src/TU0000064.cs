/*
 * OnNext sends a TutorialFinishClub request with no parameters through the NetManager reached from
 * the tutorial box's GM member, with receiveData as the callback. A reply passing
 * jsoUtil.jsoResultCheck passes this step's key on, fades the box out and calls setFinishedClub on
 * the shared csGameManager's user Tutorial info.
 */
using System;


using UnityEngine;

[RequireComponent(typeof(csTutorialBox))]
public class TU0000064 : MonoBehaviour {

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
        this.sendFinishFanclub();        
    }

    private void sendFinishFanclub()
    {
        string[] eNMSG = { };
        _tutorial.GM.NetManager.SendPacket(eNMSG, csNetManager.Url_Type.TutorialFinishClub, this.gameObject, new Func<csNetManager.Url_Type,string, bool>(receiveData));        
    }

    private bool receiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // Null or empty replies return false without parsing; every other reply returns true, even
        // when the result check fails.
        if (jsonStr == null || jsonStr.Equals(String.Empty)) {
            return false;
        }
      
        JSONObject jso = new JSONObject(jsonStr);

        if(jsoUtil.jsoResultCheck(jso)) {
            switch (type) {
                case csNetManager.Url_Type.TutorialFinishClub:
                {
                    C.SetTutorialFinishedToIndex("TU0000064");
                    this._tutorial.fadeOut();
                    //*** Do not Next Proc.

                    csGameManager GM = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
                    GM.GameInfo.UserInfo.Tutorial.setFinishedClub();
                    break;
                }
            }      
        }
        return true;
    }
}
