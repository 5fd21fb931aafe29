/*
 * Fetches reformable avatar items and caches them grouped by kind for csRemakeItemList. Awake
 * finds the object tagged GameManager; if there is none, it asks csGameManager to move to its
 * creation scene and leaves _gm null. Start calls SendAllAvatarItems. In tutorial mode that stores
 * an empty "HM" list and raises evFinished at once. Otherwise it sends a ClosetGetReformableItem
 * request, and ReceiveData parses the reply into _dic before raising evFinished. reset clears the
 * cache and sends again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class csRemakeParsingAvatarItems : MonoBehaviour
{
    public delegate void FinishedLoad();
    public event FinishedLoad evFinished;

    // Avatar_Item add (avatar_item_kind) 변경
    private Dictionary<string,List<csAvatarItemInfo>> _dic = new Dictionary<string, List<csAvatarItemInfo>>();
    [HideInInspector]
    private csGameManager _gm                          = null;
    public csGameManager GM
    {
        get { return _gm; }
    }

    private bool _isTutorial      = false;
    public bool IsTutorial
    {
        get { return _isTutorial; }
        set { _isTutorial = value; }
    }

    void Awake()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("GameManager");
        if(obj == null)
        {
            csGameManager.MoveToGameManagerCreateScene();
            return;
        }
        _gm = obj.GetComponent<csGameManager>();
    }

    // Use this for initialization
    void Start()
    {
        SendAllAvatarItems();
    }

    // Update is called once per frame
    void Update()
    {
    }
//-----------------------------------------------------------------------------
    void removeAll()
    {
        _dic.Clear();
    }

    public void reset()
    {
        removeAll();
        SendAllAvatarItems();
    }

    /// <summary>
    /// Returns the live dictionary, so callers see later reloads and can change the cache.
    /// </summary>
    public Dictionary<string, List<csAvatarItemInfo>> getDic()
    {
        return _dic;
    }

    /// <summary>
    /// An unknown kind yields a new empty list that is not stored, so adding to it leaves the cache
    /// unchanged.
    /// </summary>
    public List<csAvatarItemInfo> getList(string kind)
    {
        if(_dic.ContainsKey(kind))
        {
            return _dic[kind];
        }
        return new List<csAvatarItemInfo>();
    }

//-----------------------------------------------------------------------------
    //--------------------------------------------------------------
    public void SendAllAvatarItems()
    {
        if(IsTutorial)
        {
            List<csAvatarItemInfo> list = new List<csAvatarItemInfo>();

            // Dictionary.Add throws on an existing key. Start reaches this with an empty cache,
            // and reset clears the cache first.
            _dic.Add("HM", list);

            if(evFinished != null)
            {
                evFinished();
            }
            return;
        }

        // The request carries no keys; its reply arrives later through ReceiveData.
        string[] strKey = new string[0];
        GM.NetManager.SendPacket(strKey, csNetManager.Url_Type.ClosetGetReformableItem, this.gameObject,ReceiveData);
    }

    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // A null or empty reply returns false, leaves the cache as it was and does not raise
        // evFinished.
        if(jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }

        JSONObject jsonObj = new JSONObject(jsonStr);
        // When the result check fails, the cache is untouched, evFinished is not raised, and the
        // method still returns true.
        if (jsoUtil.jsoResultCheck(jsonObj))
        {
            switch (type)
            {
                case csNetManager.Url_Type.ClosetGetReformableItem:
                // Cleared for each reply, so a fresh response replaces the previous grouping
                // instead of appending to it.
                _dic.Clear();

                // Avatar_Item 추가
                // 인벤토리당 아이템 개수
                string item_cnt = "item_cnt";
                string items    = "items";

                // item_cnt drives the loop; entry i of res_data.items supplies idx, item_id and
                // kind.
                int count       = jsoUtil.jsoIntRead(jsonObj, "res_data", item_cnt);
                for (int i = 0; i < count; i++)
                {
                    string id       = jsoUtil.jsoStringRead(jsonObj, "res_data", items, i, "idx");
                    string itemId   = jsoUtil.jsoStringRead(jsonObj, "res_data", items, i, "item_id");
                    string kind     = jsoUtil.jsoStringRead(jsonObj, "res_data", items, i, "kind");

                    // Any kind other than the five listed goes into the AC bucket; a reply kind of
                    // XY is stored under AC.
                    string holderKind = kind;
                    
                    // Avatar_Item add(19-3-2)
                    if(!(holderKind.Equals("HM") || holderKind.Equals("FA") || holderKind.Equals("DR") || holderKind.Equals("SH") || holderKind.Equals("MO")))
                        holderKind = "AC";

                    // Every key read below must exist in this dictionary, because its indexer
                    // throws on a missing key. The bucket comes from the reply's kind, while the
                    // info's own Kind comes from this lookup.
                    Dictionary<string, string> infoDic = csGameManager.GetAvatarInfoDic(itemId);

                    if(_dic.ContainsKey(holderKind))
                    {
                        csAvatarItemInfo itemInfo = new csAvatarItemInfo(id, itemId, infoDic["category"], infoDic["kind"], string.Empty, infoDic["status"], 
                                            infoDic["name"], infoDic["style"], infoDic["foot_up"],infoDic["ski"], infoDic["ability"], infoDic["mix_item"], infoDic["bangs"], infoDic["body"], infoDic["eyebrow"], infoDic["content"], 
                                            infoDic["coin"], infoDic["sale_coin"], false,"0");

                        _dic[holderKind].Add(itemInfo);
                    }
                    else
                    {
                        List<csAvatarItemInfo> list = new List<csAvatarItemInfo>();
                        csAvatarItemInfo itemInfo = new csAvatarItemInfo(id, itemId, infoDic["category"], infoDic["kind"], string.Empty, infoDic["status"], 
                        infoDic["name"], infoDic["style"], infoDic["foot_up"],infoDic["ski"], infoDic["ability"], infoDic["mix_item"], infoDic["bangs"], infoDic["body"], infoDic["eyebrow"], infoDic["content"], 
                        infoDic["coin"], infoDic["sale_coin"], false,"0");
                        list.Add(itemInfo);
                        _dic.Add(holderKind, list);
                    }
                }

                // Raised once per successful reply, including when item_cnt is 0 and the cache
                // ends up empty.
                if (evFinished != null)
                {
                    evFinished();
                }
                
                break;

            default:
                break;
            }
        }
        return true;
    }
}
