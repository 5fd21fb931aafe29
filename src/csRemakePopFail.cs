/*
 * Popup that shows only one item's picture; unlike csRemakePopComplete, it sets no labels.
 * getObjectFromPrefab instantiates the RemakePopFail prefab under the given parent with the same
 * 0.1 scale and local Z -300. InitItem must run before Start, which loads the texture for the
 * general item if one is set, and otherwise for the avatar item. Both asset-bundle paths hand
 * _texture to the loader instead of using a callback. The closet, mailbox and remake handlers
 * match those of csRemakePopComplete.
 */
using UnityEngine;

public class csRemakePopFail : csPopupComponentBase
{
	//--------------------------------------------------------------

    //--------------------------------------------------------------
    [SerializeField]
    private UITexture _texture  = null;

    private csAvatarItemInfo _avatarItemInfo    = null;
    private csItemInfo _itemInfo                = null;
    private int itemCnt = 0;

    //--------------------------------------------------------------
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "Remake/RemakePopFail";

        var obj = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if(obj == null)
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        
        obj.transform.parent     = parent.transform;
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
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

        // _itemInfo takes precedence when both infos are set.
        if(_itemInfo != null)
        {
            if(C.IsLoadResource)
            {
                _texture.mainTexture        = ResourcesLoadFromLocal.Load("Item/" + _itemInfo.ItemId);
            }
            else
            {
                ResourcesLoadFromLocal comp = (ResourcesLoadFromLocal)gameObject.AddComponent<ResourcesLoadFromLocal>();
                comp.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Item/"), _itemInfo.ItemId,_texture);
            }
        }
        else if(_avatarItemInfo != null)
        {
            // Under C.IsLoadResource the texture is loaded directly from AvatarItem/ plus the item
            // id.
            if(C.IsLoadResource)
            {
                Texture tex = ResourcesLoadFromLocal.Load("AvatarItem/" + _avatarItemInfo.ItemID);
                _texture.mainTexture = tex;	
            }
            else
            {
                ResourcesLoadFromLocal comp = (ResourcesLoadFromLocal)gameObject.AddComponent<ResourcesLoadFromLocal>();
                comp.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/"), _avatarItemInfo.ItemID,_texture);
            }
        }
    }

//---------------------------------------------------------------------------------------------
    //-------------------------------------------------------------

    public void InitItem(string itemId, bool isAvatarItem, int cnt)
    {
        // Sets one info field per call and stores cnt; the other info field keeps its previous
        // value.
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

    private void OnCloset()
    {
        // Changes to the closet scene with REMAKE as origin and both byte arguments set to 0.
        GM.MoveScene(csGameManager.SceneState.MYCLOTHES,new csSceneSwapData(csGameManager.SceneState.REMAKE, (byte)0, (byte)0));
    }

    //--------------------------------------------------------------
    private void OnMailBox()
    {
        // Changes to the mailbox scene with the same origin data as the closet handler.
        GM.MoveScene(csGameManager.SceneState.MAILBOX,new csSceneSwapData(csGameManager.SceneState.REMAKE, (byte)0, (byte)0));
    }

    //--------------------------------------------------------------
    private void OnRemake()
    {
        // back로 처리해주시면 됩니당
        OnBack();
    }


}
