/*
 * Coupon entry popup that is created from a prefab under a given parent, sends the typed code to
 * the server and reports the result. An empty code only shows a warning popup and clears the
 * field. A successful reply shows a confirmation whose OK closes the popup, while a failed reply
 * closes it at once.
 */
using UnityEngine;
using System;

public class csCouponPopup : csPopupComponentBase
{
    [SerializeField]
    private UIInput	_inputCode;

    /// <summary>
    /// Loads the prefab, attaches it under parent at 0.1 local scale and a local z of -300, and
    /// returns it.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        //쿠폰 팝업 추가
        string path = C.getPrefabPath() + "Setting/CouponPopup";
        GameObject item = UnityEngine.Object.Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log ("ERROR !!!! createInstance !!!!!!!!! item is null");
        }            
        item.transform.parent = parent.transform; 
        item.transform.localScale = new Vector3 (0.1f, 0.1f, 1.0f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300.0f);
        return item;
    }
		
    protected override void Awake()
    {
        base.Awake();
    }
    // Use this for initialization
    protected override void Start()
    {
        base.Start ();
    }

    void OnDestroy()
    {
    }

    void OnOk()
    {
        if (string.IsNullOrEmpty(_inputCode.text))
        {
            csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("US000006"), delegate(string key)
            {
                // Clears the field once the warning is dismissed.
                _inputCode.text = string.Empty;
            });
        }
        else
        {
            SendCode(_inputCode.text);
        }


    }

    void InviteComplete()
    {
        csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("US000007"),delegate(string key)
        {
            OnBack();
        });
    }


    private void SendCode(String code)
    {

        string[] parameter = new string[] {
            "coupon_number", code
        };
        GM.NetManager.SendPacket(parameter, csNetManager.Url_Type.CouponUseCoupon, gameObject, receivData);
    }

    private bool receivData(csNetManager.Url_Type type, string jsonStr)
    {
        // Null or empty replies return false without closing the popup; any other reply returns
        // true after being handled.
        if (jsonStr == null || jsonStr.Equals(string.Empty))
            return false;

        JSONObject jso = new JSONObject(jsonStr);
        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
                    
                case csNetManager.Url_Type.CouponUseCoupon:
                    InviteComplete();
                    break;
            }
        }
        else
        {
            switch (type)
            {
                
                case csNetManager.Url_Type.CouponUseCoupon:
                    OnBack();
                    break;
            }
        }
        return true;
    }
}
