/*
 * List of recommended and searched users. OnSearchFriend hands the typed text to evSearch
 * listeners and clears the input. evAddFriend runs the base handling and then sends a friend_id
 * add request, with ReceiveData registered as its reply callback. A successful reply of type
 * Friend2AddFriend makes _friend.OnRefresh reload the screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csRecommandList : csFriendListContentBase
{
    public delegate void OnSearch(string searchText);

    [SerializeField]
    private UIInput _inputSearch;

    public event OnSearch evSearch;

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

    protected override void evAddFriend(csFriendInfo info, int position)
    {
        // The base handling runs before the request is sent, and the position is only logged.
        base.evAddFriend(info, position);
        Debug.Log("nAddPosition : " + position);
        sendAddFriend(info.UserId);
    }

    protected override void evVisit(csFriendInfo info)
    {
        base.evVisit (info);
    }

    #region UIButton
    void OnSearchFriend()
    {
        // The input is cleared only when a listener exists, so with none the typed text stays.
        if (evSearch != null)
        {
            evSearch(_inputSearch.text);
            _inputSearch.text = string.Empty;
        }
    }
    #endregion

    private void sendAddFriend(string friendId)
    {
        string[] sendData = { 
            "friend_id",    friendId
        };
        // The reply arrives later through ReceiveData, together with this object.
        GM.NetManager.SendPacket(sendData, csNetManager.Url_Type.Friend2AddFriend, this.gameObject, ReceiveData);
    }

	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// Empty or failed replies return false and skip the refresh.
		if (jsonStr == null || jsonStr.Equals(string.Empty)) return false;
		
		JSONObject jso = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jso) == false)
        {
            return false;
        }

        switch (type)
        {
            case csNetManager.Url_Type.Friend2AddFriend:
                // The screen reloads only after a successful add reply.
                _friend.OnRefresh();
                break;
        }

		return true;
	}
}
