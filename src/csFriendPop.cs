using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Friend 2차 팝업.
///
/// 해당 스크립트를 사용하기 위해서는 
/// UI에 해당 오브젝트를 속성에 맞게 차일드로 생성해줘야 한다.
/// ex) D팝업 : 팝업
///   +-- friendPop
/// </summary>
public class csFriendPop : MonoBehaviour
{
    public delegate void FriendPopAction(string key, ePOPUPFRIEND_ACTION actionType, csFriendInfo info);

    public enum ePOPUPFRIEND_ACTION
    {
        VisitHome,
        SendPresent,
        Remove,
        Confirm,
        Reject,
        CancelRequest,
        RequestFriend
    }

    public enum ePOPUPFRIEND_TYPE
    {
        MyFriend,
        Request,
        Requested,
        Recommand
    }

    private ePOPUPFRIEND_TYPE _type;
    private csFriendInfo _friendInfo;
    private string _key;

    public UILabel labelNickname;
    public UILabel labelPartnerName;
    public UILabel labelPoint;
    public UILabel labelComment;
    public List<GameObject> btnGroup;

    public event FriendPopAction evAction;

    /// <summary>
    /// 팝업을 보여준다.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="func">Func.</param>
    public static GameObject showPopup(ePOPUPFRIEND_TYPE type, string key, csFriendInfo info, FriendPopAction func)
    {
        GameObject _prefabInstance = getPopup();
        if(_prefabInstance != null)
        {
            csFriendPop comp = _prefabInstance.GetComponent<csFriendPop>();
            comp.Init(type, key, info);
            comp.evAction += func;
        }
        return _prefabInstance;
    }

    /// <summary>
    /// 팝업 오브젝트가 core.scene에 차일드 이하 층에 존재하는지 체크하고,
    /// 이를 이용해 친구관련 팝업 오브젝트를 생성하여 리턴한다.
    /// </summary>
    /// <returns>The popup.</returns>
    private static GameObject getPopup()
    {
        GameObject _instance = null;
        //UI 씬으로 사용하는 두 씬 적용을 위해 MainPanel을 찾는 구문으로 수정
        GameObject pp = GameObject.FindWithTag("MainPanel");
        if(pp == null)
        {
            Debug.Log("$$$$$$$$$$$$ Set Tag!!! MainPanel $$$$$$$$$$$$$$");
            return null;
        }
        _instance = createInstance(pp); 
        return _instance;
    }

    /// <summary>
    /// 팝업 오브젝트를 생성하여 리턴한다.
    /// </summary>
    /// <returns>The instance.</returns>
    /// <param name="target">Target(팝업이 차일드로 관리될 오브젝트).</param>
    private static GameObject createInstance(GameObject target)
    {
        string prefabPath = C.getPrefabPath() + "Friend/PopFriend";
        // The z of -1 keeps the popup in front of the panel it is attached to.
        GameObject item = UnityEngine.Object.Instantiate(Resources.Load(prefabPath), new Vector3(0.0f, 0.0f, -1.0f), Quaternion.identity) as GameObject;
        if(item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        item.transform.parent = target.transform;
        // The starting scale of 0.1 is the start point for the scale-in animation run in Init.
        item.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        return item;
    }
			
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        if(_friendInfo != null)
        {
            labelNickname.text  = _friendInfo.Nickname;
            labelPoint.text     = _friendInfo.Charm;
            labelComment.text   = _friendInfo.Introduce;
        }
    }

    private void InitKey(string key)
    {
        _key = key;
    }

    private void InitType(ePOPUPFRIEND_TYPE type, string key, csFriendInfo info)
    {
        _type = type;
        _friendInfo = info;

        foreach(GameObject obj in btnGroup)
        {
            obj.SetActive(false);
        }
        // btnGroup is indexed by the type enum, so its entries must be in the order MyFriend,
        // Request, Requested, Recommand.
        btnGroup[(int)_type].SetActive(true);
    }

    private void Init(ePOPUPFRIEND_TYPE type, string key, csFriendInfo info)
    {
        InitKey(key);
        InitType(type, key, info);
        csAssistFunc.ScaleAnimationShow(this.gameObject);
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        evAction = null;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {

    }

    #region UIButton
    /// <summary>
    /// 팝업을 닫는 함수.
    /// </summary>
    void OnClose()
    {
        // closePopup is called by name when the close animation ends; renaming it breaks the
        // close.
        csAssistFunc.ScaleAnimationClose(this.gameObject, "closePopup");
    }

    /// <summary>
    /// 친구 방문.
    /// </summary>
    void OnVisitHome()
    {
        // evAction is not checked for null; showPopup always attaches one.
        evAction(_key, ePOPUPFRIEND_ACTION.VisitHome, _friendInfo);
        OnClose();
    }

    /// <summary>
    /// 선물 보내기.
    /// </summary>
    void OnSendPresent()
    {
        evAction(_key, ePOPUPFRIEND_ACTION.SendPresent, _friendInfo);
        OnClose();
    }

    /// <summary>
    /// 친구 제거.
    /// </summary>
    void OnRemove()
    {
        evAction(_key, ePOPUPFRIEND_ACTION.Remove, _friendInfo);
        OnClose();
    }

    /// <summary>
    /// 수락.
    /// </summary>
    void OnConfirm()
    {
        evAction(_key, ePOPUPFRIEND_ACTION.Confirm, _friendInfo);
        OnClose();
    }

    /// <summary>
    /// 거절.
    /// </summary>
    void OnReject()
    {
        evAction(_key, ePOPUPFRIEND_ACTION.Reject, _friendInfo);
        OnClose();
    }

    /// <summary>
    /// 요청 취소
    /// </summary>
    void OnCancelRequest()
    {
        evAction(_key, ePOPUPFRIEND_ACTION.CancelRequest, _friendInfo);
        OnClose();
    }

    /// <summary>
    /// 친구 요청
    /// </summary>
    void OnRequestFriend()
    {
        evAction(_key, ePOPUPFRIEND_ACTION.RequestFriend, _friendInfo);
        OnClose();
    }

    void closePopup()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
    #endregion
}
