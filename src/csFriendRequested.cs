using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 요청 중인 친구 항목 목록
/// </summary>
public class csFriendRequested : csFriendListContentBase
{
    #region mono
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }
    #endregion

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

    /// <summary>
    /// The not-found object is created only when the table has no rows.
    /// </summary>
    public override void setNotFound ()
    {
        base.setNotFound ();

        if (_tableManager.getItemCount () <= 0) {
			_notfound = UnityEngine.Object.Instantiate (Resources.Load (C.getPrefabPath () + "Friend/FriendUserNotFound"), new Vector3 (0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
			_notfound.transform.parent = this.gameObject.transform;
			_notfound.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		}
	}
	#endregion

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
		this.sendCencelRequestingFriend(info.UserId);
	}

	/// <summary>
	/// Sends the cencel requesting friend.
	/// </summary>
	/// <returns>The cencel requesting friend.</returns>
	/// <param name="friendId">Friend identifier.</param>
	private void sendCencelRequestingFriend(string friendId)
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
            case csNetManager.Url_Type.Friend2CencelRequestingFriend:
                break;
        }

		return true;
	}
}
