/*
 * Free-board tab with no behaviour of its own. Each lifecycle and list override only calls
 * csBoardListBase, so the posts it loads are chosen by the _listType set in the inspector. Paging,
 * row creation and event forwarding all come from the base class.
 */
using System.Collections.Generic;

using UnityEngine;

using SimpleJSON;

public class csBoardListFree : csBoardListBase
{
    #region PROPERTIES

    #endregion PROPERTIES

    #region VARIABLES

    #endregion VARIABLES

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    public override void Init()
    {
        base.Init();
    }

    //Item 추가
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

    protected void evPopupOk(string key)
    {
    }

    #region NET

    private void sendDeleteFriend(string friendId)
    {
        string[] contents = new string[] {"friend_id", friendId,};
    }

    /// <summary>
    /// Returns false for a null or empty reply. Any other reply returns true, because the switch
    /// handles no request type.
    /// </summary>
    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }
        JSONObject jso = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
            }
        }
        return true;
    }

    #endregion NET
}
