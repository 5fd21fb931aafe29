/*
 * The rank tab: every behaviour comes from csFanclubMemListBase, and its setNotFound adds nothing,
 * so an empty rank list shows no placeholder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csFanclubMemListRank : csFanclubMemListBase
{
    #region 
    protected override void Awake()
    {
        base.Awake();
    }
	
	protected override void Start()
	{
        base.Start();
	}

    public override void Init()
    {
        base.Init();
    }

    public override void Add()
    {
        base.Add();
    }

    public override void Add<T>(List<T> items)
    {
        base.Add(items);
    }

    public override void ViewClear()
    {
        base.ViewClear();
    }
	#endregion

    #region NotFound
    public override void setNotFound()
    {
        base.setNotFound();
    }
    #endregion

    #region Popup Event
    protected void evPopupOk(string key)
	{

	}
    #endregion

	#region NetManager
	private void sendDeleteFriend(string friendId)
	{
		string[] param =
		{
			"friend_id",									friendId
		};
	}

	/// <summary>
	/// Handles no reply type; the result depends only on the reply being empty and on the result
	/// check.
	/// </summary>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}

		JSONObject json = new JSONObject(jsonStr);

		if (jsoUtil.jsoResultCheck(json) == false)
		{
			return true;
		}

		switch (type)
		{
		default:

			break;
		}

		return true;
	}
	#endregion
}
