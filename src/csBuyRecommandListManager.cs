/*
 * Shows a list of sale offers and keeps one of them selected for purchase. InitItemsIds must run
 * before Start: it copies the offers and picks a layout from their count, filling the one-, two-
 * or three-slot fixed items, or leaving a scrolling table for larger lists. Start then activates
 * the matching layout object and gathers every fixed item plus any table rows into _allItems. It
 * hooks each item's touch event to evTouchItem, preselects the first item of the layout and raises
 * evChangeSelectedItem. The query methods read whichever items in _allItems are selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class csBuyRecommandListManager : MonoBehaviour
{
	public delegate void ChangeSelectedItem();
	public  event ChangeSelectedItem evChangeSelectedItem;
	[SerializeField] private csBuySaleListItem num1item;
	[SerializeField] private csBuySaleListItem[] num2items;
	[SerializeField] private csBuySaleListItem[] num3items;
	[SerializeField] private GameObject[] itemObjs;
	[SerializeField] csTableItemManager _tableManager;

	private List<csSalesInfo> _list = new List<csSalesInfo>();
	/// <summary>
	/// Layout index: -1 when there are no offers, 0 to 2 for the fixed layouts with one to three
	/// slots, and 3 for the table layout.
	/// </summary>
	private int _onActiveIndex = -1;
	private List<csBuySaleListItem> _allItems = new List<csBuySaleListItem>();

	void Start ()
	{
		if (_onActiveIndex >= 0) {
			itemObjs[_onActiveIndex].SetActive(true);
		}

		_allItems.Clear();
		_allItems.Add(num1item);
		for (int i = 0; i < num2items.Length; i++) {
			_allItems.Add(num2items[i]);
		}
		for (int i = 0; i < num3items.Length; i++) {
			_allItems.Add(num3items[i]);
		}
		if (_onActiveIndex == 3) {
			_tableManager.StartUpdate();
			foreach (csSalesInfo info in _list) {
				// Rows are created only in the table layout, one per stored offer, and are added
				// to _allItems after the fixed items.
				GameObject obj = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Common/BuySaleListItem", -1f);
				if (obj != null) {
					csBuySaleListItem item = null;
					item = obj.GetComponent<csBuySaleListItem>();
					item.Info = info;
					_allItems.Add(item);
				}
			}
		}

		foreach (csBuySaleListItem item in _allItems) {
			item.evTouchItem += new csTableItemBase.TableTouchItem<csTableItemBase>(evTouchItem);
		}

		switch (_onActiveIndex) {
		case 0:
			num1item.setSelect(true);
			break;
		case 1:
			num2items[0].setSelect(true);
			break;
		case 2:
			num3items[0].setSelect(true);
			break;
		case 3:
			if (_tableManager.getItemCount() > 0) {
				_tableManager.itemComponentAtIndex<csBuySaleListItem>(0).setSelect(true);
			}
			break;
		}

		if (evChangeSelectedItem != null) {
			evChangeSelectedItem();
		}
	}

	public void InitItemsIds( List<csSalesInfo> list)
	{
		_list = new List<csSalesInfo>(list);
		if (_list != null) {
			// The count is capped at itemObjs.Length, then reduced by one. With 4 layout objects,
			// 2 offers give index 1 and 7 offers give 3; an empty list gives -1 and no layout.
			_onActiveIndex = _list.Count;
			if (_onActiveIndex > itemObjs.Length) {
				_onActiveIndex = itemObjs.Length;
			}
			_onActiveIndex--;
			switch (_onActiveIndex) {
			case 0:
				num1item.Info = _list[0];
				num1item.evTouchItem += new csTableItemBase.TableTouchItem<csTableItemBase>(evTouchItem);
				break;
			case 1:
				for (int i = 0; i < _list.Count; i++) {
					num2items[i].Info = _list[i];
				}
				break;
			case 2:
				for (int i = 0; i < _list.Count; i++) {
					num3items[i].Info = _list[i];
				}
				break;
			case 3:
			default:
				break;
			}
		}
	}

	void Update ()
	{
	}

	void OnDestroy()
	{
		_tableManager.removeAllItem();
	}

	public int getAllNeedsCoin()
	{
		int coin = 0;
		foreach(csBuySaleListItem item in _allItems) {
			if (item.IsSelected) {
				// int.Parse throws if SaleCoin is not a whole number.
				coin += int.Parse(item.Info.SaleCoin);
			}
		}
		return coin;
	}

	public string getDetailSelectItem()
	{
		string content = string.Empty;
		foreach(csBuySaleListItem item in _allItems) {
			if (item.IsSelected) {
				content += item.Info.Contents;
			}
		}
		return content;
	}

	void evTouchItem<T>(T item) where T : class
	{
		csBuySaleListItem select_item = item as csBuySaleListItem;
		// Touching the item that is already selected changes nothing. Otherwise every other item
		// is cleared, so only the touched one stays selected.
		if (select_item.IsSelected) {
			return;
		}
		foreach (csBuySaleListItem cur_item in _allItems) {
			if (!cur_item.Equals(select_item)) {
				cur_item.setSelect(false);
			}
		}
		select_item.setSelect(true);

		if (evChangeSelectedItem != null) {
			evChangeSelectedItem();
		}
	}

	public csSalesInfo getSelectedSaleInfo()
	{
		csSalesInfo _info = null;
		foreach(csBuySaleListItem item in _allItems) {
			if (item.IsSelected) {
				_info = item.Info;
				break;
			}
		}

		return _info;
	}
}
