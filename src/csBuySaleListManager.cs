/*
 * Drives a buy/sale list made of fixed slots (one single item and two item arrays) plus rows built
 * in a table manager. One of the Init methods is called first. It stores the data, derives
 * _onActiveIndex from the entry count, fills the fixed slots for that case, and then calls
 * setItems. setItems activates the matching layout object, gathers all items into _allItems,
 * builds table rows when needed, attaches touch handlers and picks a default selection. After
 * that, a touch leaves only the touched item selected and raises evChangeSelectedItem, and the
 * getters read the selected item from _allItems.
 */
using System.Collections.Generic;
using UnityEngine;

public class csBuySaleListManager : MonoBehaviour {

	/// <summary>
	/// Fixed slots. The Init methods index num2items and num3items from 0 up to the entry count, so
	/// each array must be at least that long for the case that uses it.
	/// </summary>
	[SerializeField] private csBuySaleListItem num1item;
	[SerializeField] private csBuySaleListItem[] num2items = null;
	[SerializeField] private csBuySaleListItem[] num3items = null;
	/// <summary>
	/// Layout roots indexed by _onActiveIndex; their length also caps that index.
	/// </summary>
	[SerializeField] private GameObject[] itemObjs = null;

	[SerializeField] private csTableItemManager _tableManager = null;
	private List<csSalesInfo> _sale_list;
	private List<csSetItemInfo.iteminfo> _set_list;
	public csBuySaleItems.Type _type;

	public delegate void ChangeSelectedItem();
	public event ChangeSelectedItem evChangeSelectedItem;

	/// <summary>
	/// Free-pass entries kept by InitFreePassItem; entries are appended and this list is not
	/// cleared anywhere here.
	/// </summary>
	private List<Dictionary<string, string> > _dic = new List<Dictionary<string, string>>();
	/// <summary>
	/// Stays -1 until an Init call sets it; setItems activates a layout only when the value is 0 or
	/// more.
	/// </summary>
	private int _onActiveIndex = -1;
	/// <summary>
	/// Every selectable item, rebuilt by setItems; evTouchItem and the selection getters scan it.
	/// </summary>
	private List<csBuySaleListItem> _allItems = new List<csBuySaleListItem>();

	void Start () {
	}
	/// <summary>
	/// The fixed slots are always added first, so any table rows follow them in _allItems.
	/// </summary>
	private void setItems()
	{
		if (_onActiveIndex >= 0) {
			itemObjs [_onActiveIndex].SetActive (true);
		}

		_allItems.Clear ();
		_allItems.Add (num1item);
		for (int i = 0; i < num2items.Length; i++) {
			_allItems.Add (num2items [i]);
		}
		for (int i = 0; i < num3items.Length; i++) {
			_allItems.Add (num3items [i]);
		}

		// Table rows are built only in two cases: for the free-pass type when the free-pass index
		// is active, or for other types when the BigSale index is active. StartUpdate runs before
		// rows are added, and sale infos take precedence over set infos when both exist.
		if (_type == csBuySaleItems.Type.FreePass) {
			if (_onActiveIndex == csSalesInfo.IndexType.FreePass.GetHashCode ()) {
				_tableManager.StartUpdate ();
				foreach (Dictionary<string, string> item in _dic) {
					var obj = _tableManager.addItemFromPrefab (C.getPrefabPath() + "Common/BuySaleListItem", -1f);
					if (obj != null) {
						csBuySaleListItem cs = null;
						cs = obj.GetComponent<csBuySaleListItem>();
						cs.type = _type;
						cs._coinItem = item;

						_allItems.Add (cs);
					}
				}
			}
		} else {
			if (_onActiveIndex == csSalesInfo.IndexType.BigSale.GetHashCode ()) {
				_tableManager.StartUpdate ();
				if (_sale_list != null && _sale_list.Count > 0) {
					foreach (csSalesInfo info in _sale_list) {
						var obj = _tableManager.addItemFromPrefab (C.getPrefabPath () + "Common/BuySaleListItem", -1f);
						if (obj != null) {
							csBuySaleListItem cs = null;
							cs = obj.GetComponent<csBuySaleListItem> ();
							cs.Info = info;

							_allItems.Add (cs);
						}
					}
				} else if (_set_list != null && _set_list.Count > 0) {
					foreach (csSetItemInfo.iteminfo info in _set_list) {
						var obj = _tableManager.addItemFromPrefab (C.getPrefabPath () + "Common/BuySaleListItem", -1f);
						if (obj != null) {
							csBuySaleListItem cs = null;
							cs = obj.GetComponent<csBuySaleListItem> ();
							cs.SetInfo = info;

							_allItems.Add (cs);
						}
					}
				}
			}
		}

		// When set infos are present the method stops here: no touch handler is attached, nothing
		// is selected by default and evChangeSelectedItem is not raised.
		if (_set_list != null && _set_list.Count > 0) {
			return;
		}

		// Handlers are added on each call, including to num1item, which some Init cases also
		// subscribe directly.
		foreach (csBuySaleListItem item in _allItems) {
			item.evTouchItem += evTouchItem;
		}

		// The default selection is the first item of the active layout, or the first table row for
		// BigSale when the table has rows.
		switch (_onActiveIndex) {
		case (int)csSalesInfo.IndexType.JewelStore:
			num1item.setSelect (true);
			break;
		case (int)csSalesInfo.IndexType.Coin:
			num2items [0].setSelect (true);
			break;
		case (int)csSalesInfo.IndexType.SuperSale:
			num3items [0].setSelect (true);
			break;
		case (int)csSalesInfo.IndexType.BigSale:
			if (_tableManager.getItemCount () > 0) {
				_tableManager.itemComponentAtIndex<csBuySaleListItem> (0).setSelect (true);
			}
			break;
		}

		if (evChangeSelectedItem != null) {
			evChangeSelectedItem ();
		}
	}

	/// <summary>
	/// The loop starts at the FooterA1 value, so earlier entries of dic are never copied. Each
	/// footer pair is skipped when its DicFreePass slot (1, 2 or 3) is already non-empty.
	/// </summary>
	public void InitFreePassItem( csGameManager gm, List<Dictionary<string, string> > dic )
	{
		MyDebug.Log ("_coinItemList.Count : " + dic.Count);	
		for (int i = csSalesInfo.IndexFreePass.FooterA1.GetHashCode(); i < dic.Count; i++) {
			if (i == csSalesInfo.IndexFreePass.FooterA1.GetHashCode () || i == csSalesInfo.IndexFreePass.FooterA2.GetHashCode ()) {
				if (!string.IsNullOrEmpty (gm.GameInfo.UserInfo.DicFreePass [1])) {
					continue;
				}
			} else if (i == csSalesInfo.IndexFreePass.FooterB1.GetHashCode () || i == csSalesInfo.IndexFreePass.FooterB2.GetHashCode ()) {
				if (!string.IsNullOrEmpty (gm.GameInfo.UserInfo.DicFreePass [2])) {
					continue;
				}
			} else if (i == csSalesInfo.IndexFreePass.FooterC1.GetHashCode () || i == csSalesInfo.IndexFreePass.FooterC2.GetHashCode ()) {
				if (!string.IsNullOrEmpty (gm.GameInfo.UserInfo.DicFreePass [3])) {
					continue;
				}
			}

			_dic.Add (dic [i]);
		}
			
		_type = csBuySaleItems.Type.FreePass;

		MyDebug.Log ("list count : " + _dic.Count);

		if (_dic != null) {
			// Example: 3 kept entries with 5 layout roots give index 2; 7 entries with 5 roots are
			// capped to 5, giving 4; no entries give -1.
			_onActiveIndex = _dic.Count;
			if (_onActiveIndex > itemObjs.Length) {
				_onActiveIndex = itemObjs.Length;
			}
			_onActiveIndex--;

			switch (_onActiveIndex) {
			case (int)csSalesInfo.IndexType.JewelStore:
				num1item.type = _type;
				num1item._coinItem = _dic [0];
				num1item.evTouchItem += evTouchItem;
				break;
			case (int)csSalesInfo.IndexType.Coin:
				for (int i = 0; i < _dic.Count; i++) {
					num2items [i].type = _type;
					num2items [i]._coinItem = _dic [i];
				}
				break;
			case (int)csSalesInfo.IndexType.SuperSale:
				for (int i = 0; i < _dic.Count; i++) {
					num3items [i].type = _type;
					num3items [i]._coinItem = _dic [i];
				}
				break;
			case (int)csSalesInfo.IndexType.BigSale:
				break;
			}
		}

		setItems ();
	}

	/// <summary>
	/// Follows the same flow as the list-only overload, but in the single-item case it also sets
	/// the given type and item id on num1item. No other count fills a fixed slot here, and _type
	/// itself is left unchanged.
	/// </summary>
	public void InitItemsIds( List<csSalesInfo> list, csBuySaleItems.Type type, string item_id )
	{
		// The list is copied, so later changes to the caller's list do not affect it; a null list
		// throws here.
		_sale_list = new List<csSalesInfo> (list);
		if (_sale_list != null) {
			_onActiveIndex = _sale_list.Count;
			if (_onActiveIndex > itemObjs.Length) {
				_onActiveIndex = itemObjs.Length;
			}
			_onActiveIndex--;

			switch (_onActiveIndex) {
			case (int)csSalesInfo.IndexType.JewelStore:
				num1item.Info = _sale_list [0];
				num1item.type = type;
				num1item.item_id = item_id;
				num1item.evTouchItem += evTouchItem;
				break;
			}
		}

		setItems ();
	}

	public void InitItemsIds( List<csSalesInfo> list )
	{
		MyDebug.Log ("list count : " + list.Count);	
		_sale_list = new List<csSalesInfo> (list);
		if (_sale_list != null) {
			_onActiveIndex = _sale_list.Count;
			if (_onActiveIndex > itemObjs.Length) {
				_onActiveIndex = itemObjs.Length;
			}
			_onActiveIndex--;

			switch (_onActiveIndex) {
			case (int)csSalesInfo.IndexType.JewelStore:
				num1item.Info = _sale_list [0];
				num1item.evTouchItem += evTouchItem;
				break;
			case (int)csSalesInfo.IndexType.Coin:
				for (int i = 0; i < _sale_list.Count; i++) {
					num2items [i].Info = _sale_list [i];
				}
				break;
			case (int)csSalesInfo.IndexType.SuperSale:
				for (int i = 0; i < _sale_list.Count; i++) {
					num3items [i].Info = _sale_list [i];
				}
				break;
			case (int)csSalesInfo.IndexType.BigSale:
				break;
			}
		}

		setItems ();
	}

	/// <summary>
	/// Keeps a reference to the caller's list rather than a copy; a non-empty list makes setItems
	/// skip handler wiring and default selection.
	/// </summary>
	public void InitItemsIds( List<csSetItemInfo.iteminfo> list )
	{
		MyDebug.Log ("list count : " + list.Count);	
		_set_list = list;
		if (_set_list != null) {
			_onActiveIndex = _set_list.Count;
			if (_onActiveIndex > itemObjs.Length) {
				_onActiveIndex = itemObjs.Length;
			}
			_onActiveIndex--;

			switch (_onActiveIndex) {
			case (int)csSalesInfo.IndexType.JewelStore:
				num1item.SetInfo = _set_list [0];
				break;
			case (int)csSalesInfo.IndexType.Coin:
				for (int i = 0; i < _set_list.Count; i++) {
					num2items [i].SetInfo = _set_list [i];
				}
				break;
			case (int)csSalesInfo.IndexType.SuperSale:
				for (int i = 0; i < _set_list.Count; i++) {
					num3items [i].SetInfo = _set_list [i];
				}
				break;
			case (int)csSalesInfo.IndexType.BigSale:
				break;
			}
		}

		setItems ();
	}

	void Update () {
	}

	void OnDestroy()
	{
		// Removes the table rows that this list added when the object is destroyed.
		_tableManager.removeAllItem ();
	}

	/// <summary>
	/// Adds up SaleCoin of every selected item, parsed as an integer; free passes cost 0, and a
	/// non-numeric value throws.
	/// </summary>
	public int getAllNeedsCoin()
	{
		if (_type == csBuySaleItems.Type.FreePass) {
			return 0;
		}

		int cnt = 0;
		foreach (csBuySaleListItem item in _allItems) {
			if (item.IsSelected) {
				cnt += int.Parse (item.Info.SaleCoin);
			}
		}

		return cnt;
	}

	/// <summary>
	/// Joins the Contents of all selected items; for free passes it returns a fixed localized
	/// string instead.
	/// </summary>
	public string getDetailSelectItem()
	{
		if (_type == csBuySaleItems.Type.FreePass) {			
			return csGameManager.GetString ("ETC00017");
		}

		string str = string.Empty;
		
		foreach (csBuySaleListItem item in _allItems) {
			if (item.IsSelected) {
				str += item.Info.Contents;
			}
		}		 

		return str;
	}

	/// <summary>
	/// A touch on an already selected item is ignored. Otherwise every other item is cleared, the
	/// touched one is selected and listeners are notified. The argument must be a
	/// csBuySaleListItem.
	/// </summary>
	void evTouchItem<T>(T item) where T : class
	{
		csBuySaleListItem cs = item as csBuySaleListItem;

		if (cs.IsSelected) {
			return;
		}

		foreach (csBuySaleListItem i in _allItems) {
			if (!i.Equals (cs)) {
				i.setSelect (false);
			}
		}
		cs.setSelect (true);

		if (evChangeSelectedItem != null) {
			evChangeSelectedItem ();
		}
	}

	/// <summary>
	/// Returns the first selected item's Info, or null when nothing is selected.
	/// </summary>
	public csSalesInfo getSelectedSaleInfo()
	{
		csSalesInfo info = null;

		foreach (csBuySaleListItem item in _allItems) {
			if (item.IsSelected) {
				info = item.Info;
				break;
			}
		}

		return info;
	}

	/// <summary>
	/// Same scan, but it returns the selected item's free-pass dictionary.
	/// </summary>
	public Dictionary<string, string> getSelectedPakageItem()
	{
		Dictionary<string, string> info = null;

		foreach (csBuySaleListItem item in _allItems) {
			if (item.IsSelected) {
				info = item._coinItem;
				break;
			}
		}

		return info;
	}
}
