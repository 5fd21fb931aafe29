using UnityEngine;
using System;
using System.Collections.Generic;

public class csInviteList : csFriendListContentBase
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

    public override void setNotFound ()
    {
        base.setNotFound ();
    }
    #endregion

    /// <param name="today">Today.</param>
    /// <param name="total">Total.</param>
    public void setInviteInfo(int today, int total)
    {
    }

    /// <summary>
    /// Evs the popup ok.
    /// </summary>
    /// <param name="key">Key.</param>
    protected void evPopupOk(string key)
    {
        _friend.OnRefresh();
    }

    protected override void evVisit(csFriendInfo info)
    {
        base.evVisit (info);
    }

    /// <summary>
    /// Evs the friend yes.
    /// </summary>
    /// <param name="info">Info.</param>
    private void evFriendYes(csFriendInfo info)
    {
        sendDeleteFriend(info.UserId);
    }

    /// <summary>
    /// Sends the delete friend.
    /// </summary>
    /// <returns>The delete friend.</returns>
    /// <param name="friendId">Friend identifier.</param>
    private void sendDeleteFriend(string friendId)
    {
        string[] sendData = { 
            "friend_id",    friendId
        };
    }

	/// <summary>
	/// Returns false on an empty reply or a failed result check, and true otherwise.
	/// </summary>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if (jsonStr == null || jsonStr.Equals(string.Empty)) return false;
		
		JSONObject jso = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jso) == false)
        {
            return false;
        }

        switch (type)
        {
            case csNetManager.Url_Type.Friend2DelFriend:
                break;
        }

        return true;
    }
}
