/*
 * Runs the store scene around a csStorePanel. Awake gives the panel the user's avatar parts if it
 * has none, and builds any missing female and male avatars from prefabs under its avatar panel,
 * scaled and placed by region; Start then has the panel set up its view. Static getType maps an
 * item ID to a type by searching colon-separated key lists in a fixed order, and CantUseItem moves
 * the player to a scene by item type. checkChanged compares the panel's changed parts with the
 * user's saved parts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csStore : csSceneBase
{
    #region 상수
    /// <summary>
    /// Multiplies both avatars' local scale and their width when placing them; at 1.0 the prefab
    /// scale stays as is.
    /// </summary>
    private float kAVATAR_SCALE = 1.0f;
    #endregion

    #region 인스펙터 변수
    [SerializeField]
    private csStorePanel _women;
    [SerializeField]
	private GameObject _objDontTouch;

    #endregion

    #region delegate
    private enum ButtonType
    {
        Gacha,
        Shop,
        Interior,
        Item,
        Snap,
        Remake,
        Delete,
    }

    private enum Type
    {
        None,
        FashionChange,   
    }
    #endregion

    #region Unity Function
    protected override void Awake() 
    {
        base.Awake();

        _objDontTouch.SetActive(false);

        // Filled only when empty, so parts the panel already holds are kept.
        if (_women.AvatarParts == null)
        {
	        _women.AvatarParts = GM.GameInfo.UserInfo.AvatarParts;
        }

        //1
        if (_women.Avatar == null)
        {
            csAvatarW avatar =
                csAvatarW.getObjectFromPrefab(_women.AvatarPanel.gameObject).GetComponent<csAvatarW>();

                csAssistFunc.ScaleformSetXAndY(avatar.gameObject.transform,
                                                avatar.gameObject.transform.localScale.x * kAVATAR_SCALE,
                                                avatar.gameObject.transform.localScale.y * kAVATAR_SCALE);

            // Images come from the user's saved parts, not from _women.AvatarParts, so the two can
            // differ if the panel already had its own set.
            avatar.GetComponent<csAvatarW>().setAvatarImagesFromDic(GM.GameInfo.UserInfo.AvatarParts);
            // X is shifted left by half the scaled avatar width, plus 90 in the Korean layout.
            // With width 400 and scale 1.0 that gives x -110 and y -56 there, else x -200 and y
            // -20; z is -10 both ways.
            if (C.IsKorVer)
            {
                avatar.gameObject.transform.localPosition = new Vector3(avatar.vecAvatarSize.x * kAVATAR_SCALE * -0.5f + 90.0f, -56.0f, -10.0f);
            }
            else
            {
                avatar.gameObject.transform.localPosition = new Vector3(avatar.vecAvatarSize.x * kAVATAR_SCALE * -0.5f, -20.0f, -10.0f);
            }

            _women.Avatar = avatar;
        }

        //2
        if (_women.AvatarM == null)
        {
            // Mirrors the female block with csAvatarM, using the same scale, parts and placement.
            csAvatarM avatar =
                csAvatarM.getObjectFromPrefab(_women.AvatarPanel.gameObject).GetComponent<csAvatarM>();

            csAssistFunc.ScaleformSetXAndY(avatar.gameObject.transform,
                                            avatar.gameObject.transform.localScale.x * kAVATAR_SCALE,
                                            avatar.gameObject.transform.localScale.y * kAVATAR_SCALE);

            avatar.GetComponent<csAvatarM>().setAvatarImagesFromDic(GM.GameInfo.UserInfo.AvatarParts);
            if (C.IsKorVer)
            {
                avatar.gameObject.transform.localPosition = new Vector3(avatar.vecAvatarSize.x * kAVATAR_SCALE * -0.5f + 90.0f, -56.0f, -10.0f);
            }
            else
            {
                avatar.gameObject.transform.localPosition = new Vector3(avatar.vecAvatarSize.x * kAVATAR_SCALE * -0.5f, -20.0f, -10.0f);
            }

            _women.AvatarM = avatar;
        }
    }

    protected override void Start()
    {
        base.Start();
        
        // Runs after base.Start, so InitView sees the avatars Awake attached.
        setViews();
    }
    #endregion

    #region Function Set
    private void setViews() {
        _women.InitView();
    }

    private void OnDestroy()
    {
    }

    #endregion

    /// <summary>
    /// Returns None without a game manager. Lists are checked in the order heal, love ticket, love
    /// scope, miracle love ticket, premium gacha, story gacha, and the first holding the ID wins,
    /// so an ID in two lists gets the earlier type. An ID found in none yields Recommand.
    /// </summary>
    public static csMyItems.ItemType getType(csItemInfo itemInfo)
    {
        csGameManager mgr = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();

        if (mgr == null)
        {
            return csMyItems.ItemType.None;
        }

        string allKey = string.Empty;
        string[] keys = new string[] {};

        allKey = mgr.StringManager.GetKeyItemFromXML("use_thisview_heal");
        // Each list is one colon-joined string, so "a:b:c" gives three keys; matching is exact and
        // case-sensitive.
        keys = allKey.Split(':');
        foreach (string key in keys)
        {
            if (itemInfo.ItemId.Equals(key)) return csMyItems.ItemType.FullHeal; // 체력 회복제
        }
 
        //love ticket
        allKey = mgr.StringManager.GetKeyItemFromXML("sale_item_list_01");
        keys = allKey.Split(':');
        foreach (string key in keys)
        {
			if (itemInfo.ItemId.Equals(key)) return csMyItems.ItemType.LoveTicket; // 러브 티켓
        }

        allKey = mgr.StringManager.GetKeyItemFromXML("sale_item_list_05");
        keys = allKey.Split(':');
        foreach (string key in keys)
        {
            if (itemInfo.ItemId.Equals(key)) return csMyItems.ItemType.LoveScope; // 러브 스코프
        }

        allKey = mgr.StringManager.GetKeyItemFromXML("sale_item_list_02");
        keys = allKey.Split(':');
        foreach (string key in keys)
        {
            if (itemInfo.ItemId.Equals(key)) return csMyItems.ItemType.MiracleLoveTicket; // 미라클 러브 티켓
        }

        //re gacha
        allKey = mgr.StringManager.GetKeyItemFromXML("use_move_gacha");
        keys = allKey.Split(':');
        foreach (string key in keys)
        {
            if (itemInfo.ItemId.Equals(key)) return csMyItems.ItemType.PremiumGacha; // 프리미엄 가챠권
        }     

        //remake
        allKey = mgr.StringManager.GetKeyItemFromXML("use_move_collection");
        keys = allKey.Split(':');
        foreach (string key in keys)
        {
            if (itemInfo.ItemId.Equals(key))
            {
            }
        }

        //scenario gacha
        allKey = mgr.StringManager.GetKeyItemFromXML("use_move_story");
        keys = allKey.Split(':');
        foreach (string key in keys)
        {
            if (itemInfo.ItemId.Equals(key)) return csMyItems.ItemType.StoryGacha; //스토리 가챠권
        }

        return csMyItems.ItemType.Recommand;
    }

    /// <summary>
    /// Types come from csMyItems.getType, not from the method above.
    /// </summary>
    public static void CantUseItem(csItemInfo itemInfo)
    {
        csGameManager mgr = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();

        if (mgr == null)
        {
            return;
        }

        switch (csMyItems.getType(itemInfo))
        {
            // Love tickets and the love scope clear the scene stack and go to MYROOM without
            // pushing it, with swap data naming MYITEMS and 1, 0.
            case csMyItems.ItemType.LoveTicket:
            case csMyItems.ItemType.MiracleLoveTicket:
            case csMyItems.ItemType.LoveScope:
                mgr.ClearSceneStack();
                mgr.MoveSceneNoStack(csGameManager.SceneState.MYROOM, new csSceneSwapData(csGameManager.SceneState.MYITEMS, 1, 0));
                break;


            // Gacha tickets also clear the stack but go to GACHA through MoveScene, with MYITEMS
            // and 0, 0.
            case csMyItems.ItemType.PremiumGacha:
            case csMyItems.ItemType.PremiumGacha5:
            case csMyItems.ItemType.StoryGacha:
                mgr.ClearSceneStack();
                mgr.MoveScene(csGameManager.SceneState.GACHA, new csSceneSwapData(csGameManager.SceneState.MYITEMS, 0, 0));
                break;

            // These types need no move; only a type outside every listed case reaches the error
            // log.
            case csMyItems.ItemType.None:
            case csMyItems.ItemType.FullHeal:
            case csMyItems.ItemType.Recommand:
            case csMyItems.ItemType.Heal:
                break;

            default:
                Debug.LogError("@@@@@ AAAAAAAAA OH MY GOD!!!");
                break;
        }
    }
    #region UI Delegate

    private void OnHome()
    {
        GM.MoveSceneHome();
    }

    private void OnPrevView()
    {
        OnBack();
    }

    private void OnReset()
    { 
		_women.OnReset();	
    }

    /// <summary>
    /// Re-runs setViews, so the panel's InitView is called again.
    /// </summary>
    private void OnSwitch()
    {
        setViews();
    }

    #endregion

    #region Public Function
    public string getAvatarPartAtKey(string key)
    {
        // Throws KeyNotFoundException if the panel holds no part under key.
        return _women.AvatarParts[key].ItemId;
    }

    public void copyAvatarParts(out Dictionary<string, csSetAvatarInfo> dic)
    {
        // The out dictionary is a new instance, so adding or removing its keys leaves the panel's
        // parts unchanged.
        dic = new Dictionary<string, csSetAvatarInfo>(_women.AvatarParts);
    }
    #endregion

    #region Private Function
    /// <summary>
    /// True when the key counts differ, a saved key is missing from the changed set, or a key's
    /// ItemIdx differs. Three saved parts against three changed ones where one has a new ItemIdx
    /// gives true.
    /// </summary>
    private bool checkChanged()
    {
        bool isChanged = false;

        if (_women.getChangedAvatarItems().Keys.Count!=GM.GameInfo.UserInfo.AvatarParts.Keys.Count)
        {
            isChanged = true;
        }

        else
        {
            foreach (string key in GM.GameInfo.UserInfo.AvatarParts.Keys)
            {
                if (_women.getChangedAvatarItems().ContainsKey(key)==false)
                {
                    isChanged = true;
                    break;
                }
                if (GM.GameInfo.UserInfo.AvatarParts[key].ItemIdx.Equals(_women.getChangedAvatarItems()[key].ItemIdx) == false)
                {
                    isChanged = true;
                    break;
                }
            }
        }

        return isChanged;
    }

    //재가챠 뷰로 이동
    private void moveGachaView()
    {
        // Each move names MYCLOTHES as the scene being left, with 0, 0 as the other swap values.
        GM.MoveScene(csGameManager.SceneState.GACHA, new csSceneSwapData(csGameManager.SceneState.MYCLOTHES, 0, 0));
    }

    //리메이크 뷰로 이동
    private void moveRemakeView()
    {
        GM.MoveScene(csGameManager.SceneState.REMAKE, new csSceneSwapData(csGameManager.SceneState.MYCLOTHES, 0, 0));
    }

    private void moveInteriaView()
    {
        Debug.Log("NONO INTERIA");
    }

    //아이템 뷰로 이동
    private void moveItemView()
    {
        GM.MoveScene(csGameManager.SceneState.MYITEMS, new csSceneSwapData(csGameManager.SceneState.MYCLOTHES, 0, 0));
    }

    //상점 뷰로 이동
    private void moveShopView()
    {
        GM.MoveScene(csGameManager.SceneState.STORE, new csSceneSwapData(csGameManager.SceneState.MYCLOTHES, 0, 0));
    }
    #endregion

    #region Network Function
    /// <summary>
    /// Returns false only for a null or empty reply; any other reply returns true whether or not
    /// the result check passes.
    /// </summary>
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
                case csNetManager.Url_Type.ClosetUseAvatarItem:
                    break;
            }
        }

        return true;
    }
    #endregion
}
