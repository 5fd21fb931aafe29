/*
 * List cell for an avatar store item. Start fills the price labels and item texture from Info,
 * then setChildOnActive shows the normal or sale price block, the selection frame and the new
 * badge. An item whose sale price string equals its normal price uses the normal block.
 */
using UnityEngine;

public class csStoreAvatarListItem : csTableItemBase
{
    /// <summary>
    /// Values are indices into ObjList, so their order must match the objects assigned to the cell.
    /// </summary>
    private enum kObjectType
    {
        obj_normal = 0,
        label_nowNormalPrice,
        obj_sale,
        label_nowSalePrice,
        label_price,
        sprite_frameOn,
        sprite_new,
        texture_item,
    };
	
	public csListAvatarInfo		_info;
    public delegate void ListItemTouch(int index);

	public csListAvatarInfo Info {
		get { return _info; }
		set { _info = value; }
	}
	
	public bool IsSelected {
		get { return _selected; }	
	}
	
	private bool _selected;
	
	private bool isShowSale = true;
    // Use this for initialization
    protected override void Start()
    {
		base.Start();
		
		if(Info != null)
		{
			if(Info.SaleCoin.Equals(Info.Coin)) {
				ObjList[(int)kObjectType.label_nowNormalPrice].GetComponent<UILabel>().text = Info.SaleCoin;
			} else {
				ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = Info.Coin;
				ObjList[(int)kObjectType.label_nowSalePrice].GetComponent<UILabel>().text = Info.SaleCoin;
			}
            // With C.IsLoadResource set the texture loads directly; otherwise an added
            // ResourcesLoadFromLocal component loads it from an asset bundle in the documents
            // "AvatarItem/" folder.
            if (C.IsLoadResource)
            {
                Texture frame = ResourcesLoadFromLocal.Load("AvatarItem/" + Info.ItemId);
                ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = frame;
            }
            else
            {
                var res = gameObject.AddComponent<ResourcesLoadFromLocal>();
                res.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/"), Info.ItemId,
                                               ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>());
            }
			
		}
		setChildOnActive();
    }
	
	protected override void Update() 
	{
		base.Update();
	}

    protected override void setChildNonActive()
    {
    }

    protected override void setChildOnActive()
    {
		// setDisableSale hides both price blocks only if it was called before this runs.
		if(isShowSale)
		{
			if(Info != null) {
				if(Info.SaleCoin.Equals(Info.Coin)) {
					ObjList[(int)kObjectType.obj_normal].SetActive(true);
                    ObjList[(int)kObjectType.obj_sale].SetActive(false);
				} else {
					ObjList[(int)kObjectType.obj_normal].SetActive(false);
					ObjList[(int)kObjectType.obj_sale].SetActive(true);
				}
			}
		} else {
			ObjList[(int)kObjectType.obj_sale].SetActive(false);
			ObjList[(int)kObjectType.obj_normal].SetActive(false);
		}
		
		setSelectImage();
		
		if(Info != null)
			ObjList[(int)kObjectType.sprite_new].SetActive(Info.IsNew);
    }

    protected override void OnClick()
    {
		base.OnClick();
    }

    public void setDisableSale()
    {
        isShowSale = false;
    }

    public void setSelect(bool flag)
    {
        // Repeated calls with the same value do nothing.
        if (_selected == flag)
            return;

        _selected = flag;
        setSelectImage();
    }
	
	public void setSelectImage() {
		ObjList[(int)kObjectType.sprite_frameOn].SetActive(_selected);
	}
	
	private void evItemSet()
	{
		// Clicks only while the item is not selected.
		if(!_selected)
		{
			OnClick();
		}
	}
	
}
