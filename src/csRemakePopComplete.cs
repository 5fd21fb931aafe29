/*
 * Popup that shows one item's name, beauty and style labels and its picture. getObjectFromPrefab
 * instantiates the RemakePopComplete prefab from Resources under the given parent, scaled to 0.1
 * by 0.1 and set to local Z -300. InitItem must run before Start, because Start fills the labels
 * and texture from whichever info InitItem set; a general item gets only its name and texture. The
 * closet and mailbox handlers change scene with REMAKE as the origin, and OnRemake just calls
 * OnBack.
 */
using UnityEngine;

public class csRemakePopComplete : csPopupComponentBase
{
	//--------------------------------------------------------------

    //--------------------------------------------------------------
    [SerializeField]
    private UILabel _labelName  = null;
    [SerializeField]
    private UILabel _labelBeauty= null;
    [SerializeField]
    private UILabel _labelStyle = null;
    [SerializeField]
    private UITexture _texture  = null;

    private csAvatarItemInfo _avatarItemInfo    = null;
    private csItemInfo _itemInfo                = null;
    private int itemCnt = 0;

    //--------------------------------------------------------------
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "Remake/RemakePopComplete";

        var obj = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if(obj == null)
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        
        obj.transform.parent     = parent.transform;
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        // The Z offset is applied after parenting, so it is relative to the parent.
        csAssistFunc.LocalTransformSetZ(obj.transform, -300.0f);

        return obj;
    }

    //--------------------------------------------------------------
    protected override void Awake()
    {
        base.Awake();
    }
    //--------------------------------------------------------------
    protected override void Start()
    {
        base.Start();

        // _itemInfo is checked first, so if both infos were set, the general item is shown.
        if(_itemInfo != null)
        {
            if(_labelName != null)
            {
                // Under C.IsKorVer the label shows string-table entry C000009 instead of the
                // item's name.
                if(C.IsKorVer)
                    _labelName.text = csGameManager.GetString("C000009");
                else
                    _labelName.text = _itemInfo.Name;
            }
            if(C.IsLoadResource)
            {
                _texture.mainTexture        = ResourcesLoadFromLocal.Load("Item/" + _itemInfo.ItemId);
            }
            else
            {
                ResourcesLoadFromLocal comp = (ResourcesLoadFromLocal)gameObject.AddComponent<ResourcesLoadFromLocal>();
                // This path hands _texture to the loader, while the avatar path below assigns the
                // result in evFinishedLoad.
                comp.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Item/"), _itemInfo.ItemId,_texture);
            }
        }
        else if(_avatarItemInfo != null)
        {
            // 이름 텍스쳐 등등 세팅

            if(_labelName != null)
            {
                if(C.IsKorVer)
                    _labelName.text = csGameManager.GetString("C000009");
                else
                    _labelName.text = _avatarItemInfo.Name;
            }

            if(_labelBeauty != null)
            {
                // Label text is the C000025 string, a colon, then the Ability value.
                _labelBeauty.text = csGameManager.GetString("C000025") + ":" + _avatarItemInfo.Ability;
            }

            if(_labelStyle != null)
            {
                // Same pattern, using C000024 and the item's style string.
                _labelStyle.text = csGameManager.GetString("C000024") + ":" + _avatarItemInfo.getStyleString();
            }

            if(C.IsLoadResource)
            {
                Texture tex = ResourcesLoadFromLocal.Load("AvatarItem/" + _avatarItemInfo.ItemID);
                _texture.mainTexture = tex;	
            }
            else
            {
                ResourcesLoadFromLocal comp = (ResourcesLoadFromLocal)gameObject.AddComponent<ResourcesLoadFromLocal>();
                comp.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/"), _avatarItemInfo.ItemID,evFinishedLoad);
            }
        }
    }

//---------------------------------------------------------------------------------------------
    //-------------------------------------------------------------

    public void InitItem(string itemId, bool isAvatarItem, int cnt)
    {
        // Sets only one of the two info fields per call; the other keeps its previous value, which
        // is null on a new popup.
        if(isAvatarItem)
        {
            _avatarItemInfo = csGameManager.GetAvatarInfo(itemId);
        }
        else
        {
            _itemInfo = csGameManager.GetItemInfo(itemId);
        }

        itemCnt = cnt;

    }

    //--------------------------------------------------------------
    private void OnDestroy()
    {
    }

    private void OnGUI()
    {
    }

    //--------------------------------------------------------------
    private void OnCloset()
    {
        // Moves to the closet scene with REMAKE recorded as the scene left, and both byte
        // arguments set to 0.
        GM.MoveScene(csGameManager.SceneState.MYCLOTHES,new csSceneSwapData(csGameManager.SceneState.REMAKE, (byte)0, (byte)0));
    }

    //--------------------------------------------------------------
    private void OnMailBox()
    {
        GM.MoveScene(csGameManager.SceneState.MAILBOX,new csSceneSwapData(csGameManager.SceneState.REMAKE, (byte)0, (byte)0));
    }

    //--------------------------------------------------------------
    private void OnRemake()
    {
        // back로 처리해주시면 됩니당
        OnBack();
    }


    //----
    //--------------------------------------------------------------
    private void OnCancel()
    {
    }


    /// <summary>
    /// Callback for the avatar asset-bundle load that Start begins.
    /// </summary>
    private void evFinishedLoad(Texture2D tex)
    {
        _texture.mainTexture = tex;	
    }

}
