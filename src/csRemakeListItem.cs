/*
 * A selectable row in a remake list that shows one avatar item by id. InitItem stores the index,
 * id and tutorial flag and must run before Start. Start loads the texture by id, either directly
 * or through an asset-bundle loader callback, and then sets the selection frame and the tutorial
 * overlay. These visuals are children in ObjList, reached by kObjectType ordinal, and
 * setChildOnActive refreshes them again.
 */
using UnityEngine;

public class csRemakeListItem : csTableItemBase
{    
    /// <summary>
    /// The ordinals are used as ObjList indexes, so this order must match the order of that list.
    /// </summary>
    private enum kObjectType
    {
        sprite_frameOn,
        texture_item,
        texture_tutorial,
    }

    private bool _selected      = false;
    public bool IsSelected
    {
        get { return _selected; }
    }

    private bool _isTutorial    = false;
    public bool IsTutorial
    {
        get { return _isTutorial; }
    }
    private string _itemIdx     = string.Empty;
    public string ItemIdx
    {
        get { return _itemIdx; }
    }

    private string _itemId      = string.Empty;
    public string ItemId
    {
        get { return _itemId; }
    }
    //--------------------------------------------------------------
    protected override void Start()
    {
        base.Start();
        if(C.IsLoadResource)
        {
            Texture tex = ResourcesLoadFromLocal.Load("AvatarItem/" + _itemId);
            ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = tex;	
        }
        else
        {
            ResourcesLoadFromLocal comp = (ResourcesLoadFromLocal)gameObject.AddComponent<ResourcesLoadFromLocal>();
            comp.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/"), _itemId, evFinishedLoad);
        }

        setSelectImage();
        setTutorialImage();
    }

    /// <summary>
    /// Shorthand for a row whose tutorial flag is false.
    /// </summary>
    public void InitItem(string itemIdx, string itemId)
    {
        InitItem(itemIdx,itemId,false);
    }

    public void InitItem(string itemIdx, string itemId, bool isTutorial)
    {
        MyDebug.Log("itemIdx : " + itemIdx);
        _itemIdx = itemIdx;
        _itemId  = itemId;
        _isTutorial = isTutorial;
    }

    //--------------------------------------------------------------
    protected override void Update()
    {
        base.Update();
    }

    //--------------------------------------------------------------
    protected override void setChildNonActive()
    {

    }

    //--------------------------------------------------------------
    protected override void setChildOnActive()
    {
        setSelectImage();
        setTutorialImage();

    }

    //--------------------------------------------------------------
    protected override void OnClick()
    {
        base.OnClick();
    }

    public csAvatarItemInfo getItemInfo()
    {
        // Looks the avatar info up by id and writes this row's index into the returned object's
        // ItemIdx before returning it.
        csAvatarItemInfo itemInfo = csGameManager.GetAvatarInfo(_itemId);
        itemInfo.ItemIdx = _itemIdx;
        return itemInfo;
    }

    //--------------------------------------------------------------
    public void setSelect(bool flag)
    {
        // Setting the current state again does nothing, so the frame image is only touched on a
        // change.
        if(_selected == flag)
        {
            return;
        }

        _selected = flag;
        setSelectImage();
    }

    //--------------------------------------------------------------
    public void setSelectImage()
    {
        ObjList[(int)kObjectType.sprite_frameOn].SetActive(_selected);
    }

    public void setTutorialImage()
    {
        ObjList[(int)kObjectType.texture_tutorial].SetActive(_isTutorial);
    }

    /// <summary>
    /// Simulates a click when the row is not selected; a selected row is left as it is.
    /// </summary>
    private void evItemSet()
    {
        if(_selected)
        {

        }
        else
        {
            // 선택해준다
            OnClick();
        }
    }
    /// <summary>
    /// Callback for the asset-bundle path in Start; puts the loaded texture on the item texture
    /// child.
    /// </summary>
    private void evFinishedLoad(Texture2D tex)
    {
        ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = tex;	
    }
}
