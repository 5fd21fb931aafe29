/*
 * Shows a popup offering to spend one Miracle ticket, keyed by sale_item_list_02, or to go buy
 * more when none are held. Start fills the thumbnail and description from that item's info. Init
 * may supply the part, character and stage numbers; if it was not called, OnYes takes them from
 * the current story info. With a ticket held, OnYes sends a use request, and ReceiveData applies
 * the reply to the held count and the UseMiracle flag before calling OnBack and raising evYes.
 * With none held, OnYes calls OnBack and raises evBuyItem, while declining or closing calls OnBack
 * and raises evNo.
 */
using UnityEngine; 
using System;

public class csStoryUseMiraclePop : csPopupComponentBase
{
    public delegate void OnClick();
    /// <summary>
    /// evYes fires only after a successful use reply. evNo fires on decline or close, and evBuyItem
    /// fires when OnYes finds no tickets.
    /// </summary>
    public event OnClick        evYes;
    public event OnClick        evNo;

    public delegate void OnBuyItem();
    public event OnClick        evBuyItem;

    [SerializeField] private UITexture textureThumbnail;
    [SerializeField] private UILabel labelItemText;

    /// <summary>
    /// These stay null until Init runs. OnYes treats a null or empty _partNum as not set and then
    /// falls back to the current story position.
    /// </summary>
    private string      _partNum    = null;
    private string      _charNum    = null;
    private string      _stageNum   = null;

    /// <summary>
    /// Uses the same instantiation steps as the other story popups, but with the StoryUseMiraclePop
    /// prefab: parented under the given object, scaled to 0.1 by 0.1 and set to local Z -300.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string   path   = C.getPrefabPath() + "Story/StoryUseMiraclePop";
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

        csItemInfo info = csGameManager.GetItemInfo(csGameManager.GetKeyItem("sale_item_list_02"));   // 미라클 이미지 찾기

        if (info != null)
        {
            string path = "Item/" + info.ItemId;

            // Uses the same two image paths as csStoryUseItem: a direct resource load, or an added
            // loader component that reads an asset bundle under the documents path.
            if(C.IsLoadResource)
            {
                textureThumbnail.mainTexture = ResourcesLoadFromLocal.Load(path);
            }
            else
            {
                string fullFilename = csAssistFunc.ConvertAssetBundleImageToFilename(path);
                string   fullPath = csAssistFunc.ConvertAssetBundleImageToPath(path);
                ResourcesLoadFromLocal assetBundleManager   = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
                assetBundleManager.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(fullPath), fullFilename, textureThumbnail);
            }
            // The description is shown as stored in Contents, without the @n newline replacement.
            labelItemText.text  = info.Contents;
        }
        else
        {
            labelItemText.text  = string.Empty;
        }
    }

    /// <summary>
    /// Optional. When it is skipped, OnYes uses the current story position instead.
    /// </summary>
    public void Init(int partNum, int charNum, int stageNum)
    {
        _partNum    = partNum.ToString();
        _charNum    = charNum.ToString();
        _stageNum   = stageNum.ToString();
    }

	//==========================
	// Response to event UGUI
	//==========================
    private void OnYes()
    {
        // The locally held count is checked first, so a count of 0 never reaches the server.
        if (GM.GameInfo.HaveItemInfo.MiracleTicket > 0)
        {
            string[]	sArray	=	null;
            // Only _partNum is tested. So either all three values from Init are used together, or
            // all three current-story values are used together.
            if (string.IsNullOrEmpty(_partNum))
            {
                sArray	= new	string[]{
                    "item_id",csGameManager.GetKeyItem("sale_item_list_02"),
                    "cnt",	"1",
                    "part_no",	(GM.GameInfo.CurrentStoryInfo.CurrentPartNo).ToString(),
                    "char_no",	(GM.GameInfo.CurrentStoryInfo.CurrentChar).ToString(),
                    "stage_no",	(GM.GameInfo.CurrentStoryInfo.CurrentStage).ToString()
                };
            }
            else
            {
                sArray	= new	string[]{
                    "item_id",csGameManager.GetKeyItem("sale_item_list_02"),
                    "cnt",	"1",
                    "part_no",	_partNum,
                    "char_no",	_charNum,
                    "stage_no",	_stageNum
                };
            }
            GM.NetManager.SendPacket(sArray, csNetManager.Url_Type.ShopUseMiracle, gameObject, ReceiveData);
        }
        else
        {
            // With no tickets, OnBack runs first and then control is handed to evBuyItem.
            OnBack();
            
            evBuyItem();
        }
    }

    /// <summary>
    /// OnNo and OnClose behave identically: OnBack, then evNo if any listener is attached.
    /// </summary>
    private void OnNo()
    {
        OnBack();

        if (evNo != null)
            evNo();
    }
    
    private void OnClose()
    {
        OnBack();
        
        if (evNo != null)
            evNo();
    }

    /// <summary>
    /// Returns false only for null or empty text and true otherwise. Only a passing reply of type
    /// ShopUseMiracle changes state.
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
                    // A negative n_cnt from the reply is stored as 0; for example, -1 becomes 0.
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
                    // OnBack runs before evYes, after the ticket count and the UseMiracle flag are
                    // written.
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
