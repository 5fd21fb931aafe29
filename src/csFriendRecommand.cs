/*
 * Recommendation list built on csFriendListContentBase. Its lifecycle and list overrides only
 * forward to the base class. It adds handlers for popup actions and a server-reply parser:
 * evFriendAction opens a friend's room for VisitHome, and evPopupOk asks the tab controller to
 * reset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csFriendRecommand : csFriendListContentBase
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    #region override
    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Add this instance.
    /// </summary>
    public override void Add()
    {
        base.Add();
    }

    /// <summary>
    /// Add the specified items.
    /// </summary>
    /// <param name="items">Items.</param>
    public override void Add<T>(List<T> items)
    {
        base.Add(items);
    }

    /// <summary>
    /// Views the clear.
    /// </summary>
    public override void ViewClear()
    {
        base.ViewClear();
    }
    #endregion 

    /// <summary>
    /// Evs the popup ok.
    /// </summary>
    /// <param name="key">Key.</param>
    protected void evPopupOk(string key)
    {
        // If no object carries the TabController tag, nothing happens.
        GameObject target = GameObject.FindGameObjectWithTag("TabController");
        if(target != null)
        {
            csTabController tabController = target.GetComponent<csTabController>();
            // SendMessage calls OnReset on every component of that object that defines it; if none
            // does, Unity logs an error by default.
            tabController.SendMessage("OnReset");
        }
    }

    protected override void evVisit(csFriendInfo info)
    {
        base.evVisit (info);
    }

    /// <summary>
    /// 친구 팝업 통신 실행 함수.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="actionType">Action type.</param>
    /// <param name="info">Info.</param>
    private void evFriendAction(string key, csFriendPop.ePOPUPFRIEND_ACTION actionType, csFriendInfo info)
    {
        switch (actionType)
        {
            case csFriendPop.ePOPUPFRIEND_ACTION.VisitHome:
                // Old swap data is cleared before the chosen friend's data is stored. The scene
                // change to MYROOM then runs with the MainPanel-tagged object passed in.
                _friend.GM.ClearSwapData();
                _friend.GM.SwapData = new csSwapFriendUserData(info);
                _friend.GM.MoveSceneDrawLoading(csGameManager.SceneState.MYROOM, GameObject.FindGameObjectWithTag("MainPanel"));
                break;
            case csFriendPop.ePOPUPFRIEND_ACTION.RequestFriend:
                Debug.Log("REQUEST");
                csNetManager netMan = GameObject.FindGameObjectWithTag("GameManager").GetComponent<csNetManager>();
                string[] sendData = { 
                    "friend_id",    info.UserId
                };
                break;
        }
    }

	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// Null or empty replies return false before any parsing.
		if (jsonStr == null || jsonStr.Equals(string.Empty)) return false;
		
		JSONObject jso = new JSONObject(jsonStr);

        // A reply that fails jsoUtil.jsoResultCheck returns false. Every other reply returns true,
        // whatever its Url_Type.
        if (jsoUtil.jsoResultCheck(jso) == false)
        {
            return false;
        }

        switch (type)
        {
            case csNetManager.Url_Type.Friend2AddFriend:
                break;
        }

		return true;
	}

}
