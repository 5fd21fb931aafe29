/*
 * Runs the item store scene around a table manager: Awake swaps a HOME previous state for MYROOM,
 * Start starts the table's update, and OnDestroy removes all its items. SendGetItems asks the
 * server for one page of items of a given kind.
 */
using UnityEngine;
using System;

public class csStoreItems : csSceneBase {

    #region

    private const int MAX_LIST = 20;

    [SerializeField]
    private csTableItemManager _tableManager;
    //홈으로 이동
    private void OnHome()
    {
        GM.MoveSceneDrawLoading(csGameManager.SceneState.MYROOM);
    }

    /// <summary>
    /// Back leads to MYROOM with the loading screen, the same as home.
    /// </summary>
    private void OnPrevView() {
        OnHome();
    }

    private void OnHelp() {
        Debug.Log("HELP");
    }

    //테이블에 아이템 등록 CallBack
    private void addTableItem(csItemInfo itemInfo) {

    }

    void SendGetItems(string kind, int page)
    {
        // Sent as alternating key and value strings, so page 2 asks for items 21 to 40 at 20 per
        // page.
        string[] strKeys = { "kind", kind, "page", page.ToString(), "max_list", MAX_LIST.ToString() };
        GM.NetManager.SendPacket(strKeys, csNetManager.Url_Type.ClosetGetItems, gameObject, ReceiveData);
    }

    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }
        var json = new JSONObject(jsonStr);
        if (jsoUtil.jsoResultCheck(json))
        {
            switch (type)
            {
                case csNetManager.Url_Type.ClosetGetItems:
                    break;
            }
        }

        return true;
    }
    #endregion

    #region Unity Function
    protected override void Awake() {
        base.Awake();

        // Previous states other than HOME are kept as they are.
        if (PrevState == csGameManager.SceneState.HOME) {
            PrevState = csGameManager.SceneState.MYROOM;
        }
    }

    protected override void Start() {
        base.Start();

        _tableManager.StartUpdate();
    }

    private void OnDestroy()
    {
        _tableManager.removeAllItem();
    }
    #endregion
}
