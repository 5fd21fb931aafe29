/*
 * Shows a confirmation popup for spending one Miracle or Scope item on a story stage, then applies
 * the server's answer. A caller creates it with getObjectFromPrefab and must call Init before
 * Unity runs Start, because Start reads the chosen type and text to pick the item info, thumbnail
 * and labels. OnYes sends a one-item use request carrying the part, character and stage numbers
 * stored by Init. ReceiveData then writes the reply's count into the held-item totals, sets the
 * matching use flag on the current story info, calls OnBack and raises evYes. OnNo and OnClose
 * only call OnBack.
 */
using UnityEngine; 
using System;

public class csStoryUseItem : csPopupComponentBase
{
    /// <summary>
    /// Selects which sale-list key item the popup shows and spends. None is the default, and it
    /// makes Start blank both labels and OnYes send nothing.
    /// </summary>
    public enum eUseType
    {
        Miracle = 0,
        Scope   = 1,
        None,
    };

    public delegate void OnClick();
    /// <summary>
    /// Raised only after a successful use reply, once the item count and use flag are updated and
    /// OnBack has run.
    /// </summary>
    public event OnClick        evYes;

    public delegate void OnBuyItem();

    [SerializeField] private UITexture _textureThumbnail;
    [SerializeField] private UILabel _labelItemText;
    [SerializeField] private UILabel _labelText;

    /// <summary>
    /// Set by Init. If Init is never called, the type stays None and Start clears both labels.
    /// </summary>
    private eUseType    _type       = eUseType.None;
    private string      _text       = string.Empty;

    /// <summary>
    /// Kept as strings because they go straight into the request array. They stay null until Init
    /// runs.
    /// </summary>
    private string      _partNum    = null;
    private string      _charNum    = null;
    private string      _stageNum   = null;

    /// <summary>
    /// Loads the popup prefab from Resources and instantiates it. It is parented under the given
    /// object, scaled to 0.1 by 0.1 and set to local Z -300. The caller still has to get the
    /// component and call Init on the result.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string   path   = C.getPrefabPath() + "Story/StoryUseItem";
        // Instantiate the prefab at the world origin
        GameObject   item   = Instantiate(Resources.Load(path)
                                            , new Vector3(0.0f, 0.0f, 0.0f)
                                            , Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null" );
        }

        // Set the new object to be a child of the 'Container' object
        item.transform.parent       = parent.transform;

        // Set the new object to have the same local coordinates as its new parent
        item.transform.localScale   = new Vector3(0.1f, 0.1f, 1.0f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300.0f);

        return  item;
    }


    // Awake is called when the script instance is being loaded.
    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start() 
    {
        base.Start();

        csItemInfo info = null;

        // The item is looked up through a sale-list key, so the thumbnail and description follow
        // whatever item that key maps to: sale_item_list_02 for Miracle and sale_item_list_05 for
        // Scope.
        if (_type == eUseType.Miracle)
        {
            info = csGameManager.GetItemInfo(csGameManager.GetKeyItem("sale_item_list_02"));
        }
        else if (_type == eUseType.Scope)
        {
            info = csGameManager.GetItemInfo(csGameManager.GetKeyItem("sale_item_list_05"));
        }

        // 아이템
        if (info != null)
        {
            string path = "Item/" + info.ItemId;
            UnityEngine.Debug.Log("info.ItemId : " + info.ItemId);
            // Either loads the thumbnail directly from resources, or attaches a loader component
            // to this object. That loader reads the image from an asset bundle file under the
            // documents path and is handed the texture to fill.
            if(C.IsLoadResource)
            {
                _textureThumbnail.mainTexture = ResourcesLoadFromLocal.Load(path);
            }
            else
            {
                string fullFilename = csAssistFunc.ConvertAssetBundleImageToFilename(path);
                string   fullPath = csAssistFunc.ConvertAssetBundleImageToPath(path);
                ResourcesLoadFromLocal assetBundleManager   = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
                assetBundleManager.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(fullPath), fullFilename, _textureThumbnail);
            }
            // The item description stores line breaks as the two characters @n, which are turned
            // into real newlines here. For example, "Use@nnow" shows on two lines.
            _labelItemText.text     = info.SContents.Replace("@n", "\n");
            // The caller's text is shown only when item info exists. Otherwise both labels go
            // blank.
            _labelText.text         = _text;
        }
        else
        {
            _labelItemText.text     = string.Empty;
            _labelText.text         = string.Empty;
        }
    }

    /// <summary>
    /// Must run before Start. The numbers are turned into decimal strings for the request in OnYes;
    /// for example, stage 3 becomes "3".
    /// </summary>
    public void Init(eUseType type, string text, int partNum, int charNum, int stageNum)
    {
        _type       = type;
        _text       = text;
        _partNum    = partNum.ToString();
        _charNum    = charNum.ToString();
        _stageNum   = stageNum.ToString();
    }

	//==========================
	// Response to event UGUI
	//==========================
    private void OnYes()
    {
        // 사용 요청 
		if (_type == eUseType.Miracle)
        {

            // The request is a flat key/value array. It holds item_id from the same sale-list key
            // Start used, a count of 1, and the part, character and stage numbers from Init.
            string[]	sArray	=	null;
            sArray	= new	string[]{
                "item_id",csGameManager.GetKeyItem("sale_item_list_02"),
                "cnt",	"1",
                "part_no",	_partNum,
                "char_no",	_charNum,
                "stage_no",	_stageNum
            };
            // The Url_Type passed here comes back to ReceiveData and selects its ShopUseMiracle
            // branch.
            GM.NetManager.SendPacket(sArray, csNetManager.Url_Type.ShopUseMiracle, gameObject, ReceiveData);
        }
        else if (_type == eUseType.Scope)
        {
            string[]	sArray	=	null;
            sArray	= new	string[]{
                "item_id",  csGameManager.GetKeyItem("sale_item_list_05"),
                "cnt",	"1",

                "part_no",	_partNum,
                "char_no",	_charNum,
                "stage_no",	_stageNum
            };
            // Sends the Scope use under ShopUseScope, which selects the second branch of
            // ReceiveData.
            GM.NetManager.SendPacket(sArray, csNetManager.Url_Type.ShopUseScope, gameObject, ReceiveData);
        }
    }

    /// <summary>
    /// Declining only calls OnBack; evYes is not raised.
    /// </summary>
    private void OnNo()
    {
        OnBack();
    }
    
    private void OnClose()
    {
        OnBack();
    }

    /// <summary>
    /// Returns false only for a null or empty reply. Any other reply returns true, including one
    /// that jsoResultCheck rejects; in that case no state changes and OnBack is not called.
    /// </summary>
    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if(jsonStr == null || jsonStr.Equals(string.Empty)) return false;
        
        JSONObject jsonObject       = new JSONObject(jsonStr);

        if(jsoUtil.jsoResultCheck(jsonObject))
        {
            switch (type)
            {
                case csNetManager.Url_Type.ShopUseMiracle:
                {
                    int     item_id = jsoUtil.jsoIntRead(jsonObject, "res_data", "item_id");
                    int     use_cnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "use_cnt");
                    int     n_cnt   = jsoUtil.jsoIntRead(jsonObject, "res_data", "n_cnt");
                    // A negative remaining count from the reply is stored as 0.
                    if (n_cnt < 0)
                    {
                        n_cnt       = 0;
                    }
                    if (GM.GameInfo.HaveItemInfo.MiracleTicket - use_cnt != n_cnt)
                    {
                        GM.GameInfo.HaveItemInfo.MiracleTicket = n_cnt;
                    }
                    else
                    {
                        GM.GameInfo.HaveItemInfo.MiracleTicket = n_cnt;
                    }
                    // 미라클 사용으로 콘티뉴가 있으니 저장 
                    GM.GameInfo.CurrentStoryInfo.UseMiracle = 1;
                    // OnBack runs before evYes, so listeners run after the popup's own handling is
                    // finished.
                    OnBack();
                    if (evYes != null)
                        evYes();
                }
                    break;
                case csNetManager.Url_Type.ShopUseScope:
                {
                    int     item_id = jsoUtil.jsoIntRead(jsonObject, "res_data", "item_id");
                    int     use_cnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "use_cnt");
                    int     n_cnt   = jsoUtil.jsoIntRead(jsonObject, "res_data", "n_cnt");

                    // Takes the reply's n_cnt as the new LoveScope count.
                    if (GM.GameInfo.HaveItemInfo.LoveScope - use_cnt != n_cnt)
                    {
                        GM.GameInfo.HaveItemInfo.LoveScope = n_cnt;
                    }
                    else
                    {
                        GM.GameInfo.HaveItemInfo.LoveScope = n_cnt;
                    }

                    // Sets UseScope to 1 on the current story info before OnBack and evYes.
                    GM.GameInfo.CurrentStoryInfo.UseScope = 1;
                    OnBack();
                    if (evYes != null)
                        evYes();
                }
                    break;
            }
        }

        return  true;
    }
}
