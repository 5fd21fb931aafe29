/*
 * Loads the store's full avatar item catalogue and keeps it grouped by kind. Start sends one
 * ShopAllAvatarShopItem request. ReceiveData parses seven lists from res_data into _dic through
 * setList, keyed FA, DR, HM, MO, AC, MA and SH, then raises evFinished with the closet counts.
 * getList and getDic read the grouped lists afterwards, and reset clears them and requests the
 * catalogue again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csStoreParsingAvatarItems : MonoBehaviour
{
    public delegate void FinishedLoad(int closet_cnt, int max_closet);
    public event FinishedLoad evFinished;     //이벤트

    [HideInInspector] private csGameManager _gm;
    /// <summary>
    /// Maps each kind code to its item list; it is filled once per reply and emptied only by reset.
    /// </summary>
    private Dictionary<string, List<csListAvatarInfo>> _dic = new Dictionary<string, List<csListAvatarInfo>>();


    public csGameManager GM
    {
        get
        {
            return _gm;
        }
    }

    void Awake()
	{
		GameObject obj = GameObject.FindGameObjectWithTag("GameManager");
		// Without an object tagged GameManager the scene changes and GM stays null.
		if (obj == null)
		{
            csGameManager.MoveToGameManagerCreateScene();
            return;
		}
		_gm = obj.GetComponent<csGameManager>();
	}

    // Use this for initialization
    void Start()
    {
        SendAllShopAvatarItems();
    }

    // Update is called once per frame
    void Update()
    {
    }

    //모든 테이블 리스트를 삭제한다.
    private void removeAll()
    {
        _dic.Clear();
    }

    /// <summary>
    /// Clearing must come before resending, because setList adds each kind with Dictionary.Add,
    /// which throws when that kind is already present.
    /// </summary>
    public void reset()
    {
        removeAll();
        SendAllShopAvatarItems();
    }

    public Dictionary<string, List<csListAvatarInfo>> getDic()
    {
        return _dic;
    }

    /// <summary>
    /// Returns a new empty list for an unknown kind. For kinds other than AC it returns the stored
    /// list itself, so changes made by a caller alter _dic.
    /// </summary>
    public List<csListAvatarInfo> getList(string kind)
    {
        List<csListAvatarInfo> result = new List<csListAvatarInfo>();

        if (_dic.ContainsKey(kind))
        {
            List<csListAvatarInfo> list = _dic[kind];

            // AC drops entries whose own Kind is BO; for example, three AC entries with one BO
            // yield two.
            if (kind.Equals("AC"))
            {
                foreach (csListAvatarInfo info in list)
                {
                    if (!info.Kind.Equals("BO"))
                    {
                        result.Add(info);
                    }
                }
            }
            else
            {
                result = list;
            }

        }

        return result;
    }

    public void SendAllShopAvatarItems() {
        string[] nullBody = new string[] { };

        GM.NetManager.SendPacket(nullBody, csNetManager.Url_Type.ShopAllAvatarShopItem, this.gameObject, ReceiveData);
    }

    bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // A null or empty reply returns false; a reply that fails the result check still returns
        // true and parses nothing.
        if (jsonStr == null || jsonStr.Equals(string.Empty)) {
            return false;
        }            

        JSONObject jso = new JSONObject(jsonStr);
        
        if( jsoUtil.jsoResultCheck(jso) )
        {
            switch (type)
            {
                case csNetManager.Url_Type.ShopAllAvatarShopItem:
                    {
                        setList("FA", "face_cnt", "faces", jso);
                        setList("DR", "dress_cnt", "dresses", jso);
                        setList("HM", "hair_cnt", "hairs", jso);
                        setList("MO", "belonging_cnt", "belongings", jso);
                        setList("AC", "accessory_cnt", "accessories", jso);
                        setList("MA", "man_cnt", "mans", jso);
                        setList("SH", "shoses_cnt", "shoses", jso);

                        // Read after all seven lists are stored, so evFinished subscribers can
                        // already read them.
                        int closet_cnt = jsoUtil.jsoIntRead(jso, "res_data", "closet_cnt");
                        int max_closet = jsoUtil.jsoIntRead( jso, "res_data", "max_closet" );
                        if (evFinished != null)
                        {
                            evFinished(closet_cnt, max_closet);
                        }
                    }
                    break;
            }
        }
        return true;
    }

    private void setList(string kind, string cnt, string item, JSONObject jso)
    {
        List<csListAvatarInfo> list = new List<csListAvatarInfo>();
        string kindtemp = kind;
        string cnttemp = cnt;
        string itemtemp = item;

        // The count field sets how many array entries are read; a count of zero stores an empty
        // list for the kind.
        int iCnt = jsoUtil.jsoIntRead(jso, "res_data", cnttemp);
        for (int i = 0; i < iCnt; i++)
        {
            string idx = jsoUtil.jsoStringRead(jso, "res_data", itemtemp, i, "idx");
            string itemId = jsoUtil.jsoStringRead(jso, "res_data", itemtemp, i, "item_id");
            string ability = jsoUtil.jsoStringRead(jso, "res_data", itemtemp, i, "ability");
            string str_kind = jsoUtil.jsoStringRead(jso, "res_data", itemtemp, i, "kind");
            string style = jsoUtil.jsoStringRead(jso, "res_data", itemtemp, i, "style");
            string skill_token = jsoUtil.jsoStringRead(jso, "res_data", itemtemp, i, "ski");
            string status = jsoUtil.jsoStringRead( jso, "res_data", itemtemp, i, "status" );
            string str_coin = jsoUtil.jsoStringRead(jso, "res_data", itemtemp, i, "coin");
            string strSaleCoin = jsoUtil.jsoStringRead(jso, "res_data", itemtemp, i, "sale_coin");
            string idx_collection = jsoUtil.jsoStringRead(jso, "res_data", itemtemp, i, "collection_cnt");
            // Only the exact string 1 in the new field sets the pick-up flag.
            bool bPickUp = jsoUtil.jsoStringRead(jso, "res_data", itemtemp, i, "new").Equals("1");


            // Ability and coin values are passed on as the strings read, and an empty string fills
            // the eighth argument.
            list.Add(new csListAvatarInfo(idx, itemId, ability, style, skill_token, str_kind, status,
                string.Empty, bPickUp, str_coin, strSaleCoin, idx_collection));
        }
        
        // The kind must be absent from _dic before this call.
        _dic.Add(kindtemp, list);
    }
}
