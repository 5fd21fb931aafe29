/*
 * The join-request tab: requests and rows come from csFanclubMemListBase. Like the member tab, it
 * shows a "no data" placeholder when a reply leaves the table empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csFanclubMemListRequest : csFanclubMemListBase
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
        // Checked after rows are added, so an empty request list loads the NoData prefab, parents
        // it here at unit scale and leaves it to ViewClear to destroy.
        if (_tableManager.getItemCount() <= 0)
        {
            UnityEngine.Object obj = Resources.Load(C.getPrefabPath() + "FanClub/FanclubMemListNoData");
            _notfound = UnityEngine.Object.Instantiate(obj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            _notfound.transform.parent = gameObject.transform;
            _notfound.transform.localScale = new Vector3(1, 1, 1);
        }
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
    /// Rejects only a null or empty reply; no reply type is acted on.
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
