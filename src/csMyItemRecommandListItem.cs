/*
 * Table row that shows one package from a string dictionary: its price, a sale price when that
 * differs, an image and a selection frame. ItemDic must be set before Start, which copies the
 * fields and fills the labels. setChildOnActive then switches between the normal and sale price
 * groups and redraws the frame from _selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class csMyItemRecommandListItem : csTableItemBase
{
	Dictionary<string, string> _itemDic;

	/// <summary>
	/// The enum order is the index into ObjList, so the order of objects in ObjList must match it.
	/// </summary>
	enum kObjectType {
		obj_normal,
		label_nowNormalPrice,
		obj_sale,
		label_nowSalePrice,
		label_price,
		sprite_frameOn,
		texture_item
	};

	bool _selected = false;

	string _itemId = string.Empty;
	string _name = string.Empty;
	string _contents = string.Empty;
	string _price = string.Empty;
	string _salePrice = string.Empty;

	protected override void Start()
	{
		base.Start();
		// Each key read below must be present, or the dictionary lookup throws.
		if (_itemDic != null) {
			_itemId = _itemDic["package_id"];
			_name = _itemDic["name"];
			_contents = _itemDic["contents"];
			_price = _itemDic["coin"];
			_salePrice = _itemDic["sale_coin"];
			
			// Prices are compared as strings, so "100" and "0100" count as different.
			if (_salePrice.Equals(_price)) {
				ObjList[(int)kObjectType.label_nowNormalPrice].GetComponent<UILabel>().text = _salePrice;
			} else {
				ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = _price;
				ObjList[(int)kObjectType.label_nowSalePrice].GetComponent<UILabel>().text = _salePrice;
			}

			// This either loads the package image directly, or adds a loader component that
			// fetches it from an asset bundle into the texture.
			if (C.IsLoadResource) {
				ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = ResourcesLoadFromLocal.Load("Package/" + _itemId);
			} else {
				ResourcesLoadFromLocal ra = gameObject.AddComponent<ResourcesLoadFromLocal>();
				ra.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Package/"), _itemId, ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>());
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
		if (_itemDic != null) {
			if (_salePrice.Equals(_price)) {
				ObjList[(int)kObjectType.obj_normal].SetActive(true);
				ObjList[(int)kObjectType.obj_sale].SetActive(false);
			} else {
				ObjList[(int)kObjectType.obj_normal].SetActive(false);
				ObjList[(int)kObjectType.obj_sale].SetActive(true);
			}
		}
		setSelectImage();
	}

	protected override void OnClick()
	{
		base.OnClick();
	}

	public System.Collections.Generic.Dictionary<string, string> ItemDic
	{
		get { return _itemDic; }
		set { _itemDic = value; }
	}

	public void setSelect(bool flag)
	{
		// An unchanged value skips the redraw.
		if (_selected == flag) {
			return;
		}
		_selected = flag;
		setSelectImage();
	}

	public void setSelectImage()
	{
		ObjList[(int)kObjectType.sprite_frameOn].SetActive(_selected);
	}

	void evItemSet()
	{
		if (!_selected) {
			OnClick();
		}
	}

	public bool IsSelected
	{
		get { return _selected; }
	}

	public string SalePrice
	{
		get { return _salePrice; }
	}
}
