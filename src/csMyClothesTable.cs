/*
 * Shows the player's owned avatar items of one kind as a sorted list and tracks which item of each
 * kind is currently chosen. Awake attaches a parsing component, and its finished callback starts
 * the addAvatarItems coroutine, which clears the table and adds one row per frame. The working
 * selection _changedAvatarItems is copied from whatever evGetParts returns and is then edited by
 * row touches. Each edit is pushed out through evChangePart. setKind, setSort and the finished
 * callback stop a running fill before starting a new one, so two fills never add rows side by
 * side. Remove mode switches rows to check marking, and getRemoveAvatarItem collects the marked
 * indices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csMyClothesTable : csMyClothesContentBase
{
	[SerializeField] private UISprite _spriteSort;
	[SerializeField] private UILabel _labelClothCnt;
	[SerializeField] protected csTableItemManager _tableManager;

	/// <summary>
	/// Sprite names for the sort button, one per sort type; setSort picks between them.
	/// </summary>
	private const string kSpriteNameSortNew = "closet_btn_new";
	private const string kSpriteNameSortCharm = "closet_btn_charm";

	private csClothesParsingAvatarItems _itemManager;
	/// <summary>
	/// Both flags are recomputed from _kind by setListFlagType; isRequired stops evTouchItem from
	/// deselecting a row of a required kind.
	/// </summary>
	private bool isSingleKindType;
	private bool isRequired;
	private bool isRemoveMode;
	/// <summary>
	/// Working selection keyed by kind code. It is always a new dictionary built from evGetParts,
	/// so adding or removing keys here leaves the provider's dictionary unchanged.
	/// </summary>
	private Dictionary<string, csSetAvatarInfo> _changedAvatarItems;

	public enum eSortType
	{
		None = 0,
		Get,	// 최근등록
		Ability,// 매력
		Max
	}
	
	/// <summary>
	/// True while addAvatarItems is running; callers check it to decide whether the running fill
	/// must be stopped first.
	/// </summary>
	[HideInInspector] public bool isloading = false;
	[SerializeField] private string _kind = "HM";
	private eSortType _sort = eSortType.Get;

	#region delegate
	public delegate void ChangeAvatarPart(string kind, string itemid, Dictionary<string, csSetAvatarInfo> _dic);
	public event ChangeAvatarPart evChangePart;
	/// <summary>
	/// Supplies the baseline selection that StartUpdate, Start and resetSelectedItem copy into
	/// _changedAvatarItems.
	/// </summary>
	public delegate Dictionary<string, csSetAvatarInfo> GetAvatarParts();
	public event GetAvatarParts evGetParts;
	#endregion

	public Dictionary<string, csSetAvatarInfo> ChangedAvater
	{
		get { return _changedAvatarItems; }
	}

	void Awake()
	{
		_itemManager = gameObject.AddComponent<csClothesParsingAvatarItems>();
		// Subscribing in Awake wires the finished callback before any parse can report back.
		_itemManager.evFinished += new csClothesParsingAvatarItems.FinishedLoad(evFinishedParsing);
	}
	
	protected override void Start()
	{
		base.Start();
		if (C.IsKorVer)
		{
			_spriteSort.spriteName = kSpriteNameSortNew;
		}

		// The copy is taken only when a provider has subscribed.
		if (evGetParts != null)
		{
			_changedAvatarItems = new Dictionary<string, csSetAvatarInfo>(evGetParts());
		}
	}

	void OnDestroy()
	{
		_tableManager.removeAllItem();
	}

	/// <summary>
	/// Refreshes the selection copy and the table manager and recomputes the kind flags; it does
	/// not fill rows itself, because that happens when parsing finishes or the kind or sort
	/// changes.
	/// </summary>
	public void StartUpdate()
	{
		if (evGetParts != null)
		{
			_changedAvatarItems = new Dictionary<string, csSetAvatarInfo>(evGetParts());
		}
		_tableManager.StartUpdate();
		setListFlagType();
	}

	public void StopUpdate()
	{
		_tableManager.removeAllItemSafe();
		_itemManager.reset();
	}

	private void OnSort()
	{
		// The sort popup is created under the object tagged MainPanel, and its choice comes back
		// through evSortSelected into setSort.
		GameObject obj = csClosetSort.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csClosetSort sort = obj.GetComponent<csClosetSort>();
		sort.evSelected += evSortSelected;
	}

	/// <summary>
	/// Drops every unsaved edit by rebuilding the copy from the provider, then reloads the current
	/// kind so row highlights match the baseline again.
	/// </summary>
	public void resetSelectedItem()
	{
		_changedAvatarItems.Clear();

		if (evGetParts != null)
		{
			_changedAvatarItems = new Dictionary<string, csSetAvatarInfo>(evGetParts());
		}

		setKind(_kind);
	}

	public void setSort(eSortType type)
	{
		// Only Get and Ability change the button sprite; None and Max keep the current sprite but
		// are still stored and used for loading.
		switch (type)
		{
		case eSortType.Get:
			_spriteSort.spriteName = kSpriteNameSortNew;
			break;
		case eSortType.Ability:
			_spriteSort.spriteName = kSpriteNameSortCharm;
			break;
		}

		_tableManager.removeAllItemSafe();
		_tableManager.StartUpdate();
		_sort = type;

		// The coroutine is stopped by its string name, which matches the name used to start it;
		// isloading is cleared here because the stopped coroutine never reaches its own reset.
		if (isloading)
		{
			isloading = false;	// 정렬변경시 강제 로딩중지
			StopCoroutine("addAvatarItems");
		}
		
		StartCoroutine("addAvatarItems");
	}
	
	public void setKind(string kind)
	{
		_tableManager.removeAllItemSafe();
		_tableManager.StartUpdate();
		_kind = kind;

		if (isloading)
		{
			isloading = false;	// 강제 로딩 중지
			StopCoroutine("addAvatarItems");
		}

		StartCoroutine("addAvatarItems");
		// Flags follow the new kind, so touch handling for later rows uses the kind just set.
		setListFlagType();
	}
	
	public string getCurrentKint()
	{
		return _kind;
	}

	public bool checkKindMan()
	{
		// Only the kind code "MA" counts as true; csMyClothesWomen uses this to choose the man
		// avatar view.
		if (_kind.Equals("MA"))
		{
			return true;
		}

		return false;
	}

	public string getRemoveAvatarItem()
	{
		// Outside remove mode the result is empty even if rows still carry check marks.
		if (!isRemoveMode)
		{
			return string.Empty;
		}

		string str = string.Empty;
		csClothesListItem item = null;
		foreach(GameObject obj in _tableManager.List)
		{
			item = obj.GetComponent<csClothesListItem>();
			if (item.AvatarItemInfo != null && item.IsRemoveCheckOn())
			{
				// Each index is followed by a colon, so checked rows with indices 12 and 40 give
				// "12:40:".
				str = str + item.AvatarItemInfo.ItemIdx + ":";
			}
		}

		return str;
	}

	public string getSelectedAvatarItem()
	{
		string str = string.Empty;
		// Order follows dictionary enumeration; with HM→5, HU→9 and DR→7 the result is "5:7:",
		// because "HU" is always left out.
		foreach (string key in _changedAvatarItems.Keys)
		{
			if (key.Equals("HU"))
			{
				continue;
			}
			str += _changedAvatarItems[key].ItemIdx + ":";
		}
		return str;
	}

	//////////////////////////////////////////////////////////////////////////////////////////////
	// private
	//////////////////////////////////////////////////////////////////////////////////////////////
	private bool checkSingleKindType(string kind)
	{
		// Eight kind codes count as single kind: BO, HM, HU, FA, DR, SH, MA and MO.
		if (kind.Equals("BO") ||
			kind.Equals("HM") ||
			kind.Equals("HU") ||
			kind.Equals("FA") ||
			kind.Equals("DR") ||
			kind.Equals("SH") ||
			kind.Equals("MA") ||
			kind.Equals("MO"))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// The same codes as checkSingleKindType except "MO"; for these kinds a selected row cannot be
	/// deselected by touching it again.
	/// </summary>
	private bool checkRequiredSelect(string kind)
	{
		// 요기조기에 있는건 변경을 해도 선택을 되도록 해주어야 한다.
		if (kind.Equals("BO") ||
			kind.Equals("HM") ||
			kind.Equals("HU") ||
			kind.Equals("FA") ||
			kind.Equals("SH") ||
			kind.Equals("DR") ||
			kind.Equals("MA"))
		{
			return true;
		}

		return false;
	}

	private bool checkIsShowStyleMode()
	{
		// Always false, so every row is created with style mode off.
		return false;
	}

	private void setListFlagType()
	{
		isSingleKindType = checkSingleKindType(_kind);
		isRequired = checkRequiredSelect(_kind);
	}

	private string getStringNowSortType()
	{
		return string.Empty;
	}
	
	private void evSortSelected(eSortType type)
	{
		setSort(type);
	}
	
	#region Load AvatarItems
	/// <summary>
	/// Runs when parsing finishes. In tutorial mode it selects the first owned item whose numeric
	/// ItemId lies in any of three inclusive ranges from the string table. It always restarts the
	/// fill and then updates the snap and cloth counters.
	/// </summary>
	private void evFinishedParsing(int snapCnt, int snapCntMax, int clothCnt, int clothMax)
	{
        if (_clothes.IsTutorial)
        {
            int ch01_st = int.Parse(_clothes.GM.StringManager.GetKeyItemFromXML("tutorial_gacha_item_ch01_start"));
            int ch01_end = int.Parse(_clothes.GM.StringManager.GetKeyItemFromXML("tutorial_gacha_item_ch01_end"));
            int ch02_st = int.Parse(_clothes.GM.StringManager.GetKeyItemFromXML("tutorial_gacha_item_ch02_start"));
            int ch02_end = int.Parse(_clothes.GM.StringManager.GetKeyItemFromXML("tutorial_gacha_item_ch02_end"));
            int ch03_st = int.Parse(_clothes.GM.StringManager.GetKeyItemFromXML("tutorial_gacha_item_ch03_start"));
            int ch03_end = int.Parse(_clothes.GM.StringManager.GetKeyItemFromXML("tutorial_gacha_item_ch03_end"));

            csListAvatarInfo mydata = null;

            Dictionary<string, List<csListAvatarInfo>> dic = _itemManager.getDic();
            foreach (string kind in dic.Keys)
            {
                List<csListAvatarInfo> list = dic[kind];
                
                foreach (csListAvatarInfo info in list)
                {
                    // This parse is outside any try, so a non-numeric ItemId throws here.
                    int cur = int.Parse(info.ItemId);
                    if ((ch01_st <= cur && cur <= ch01_end) ||
                        (ch02_st <= cur && cur <= ch02_end) ||
                        (ch03_st <= cur && cur <= ch03_end))
                    {
                        mydata = info;
                        break;
                    }
                }
                // Leaves the outer loop too, so kinds are scanned in dictionary order and the
                // first match wins.
                if (mydata != null)
                {
                    break;
                }
            }

            if (mydata != null)
            {
                csSetAvatarInfo setAvatarInfo = new csSetAvatarInfo(mydata.ItemIdx, mydata.ItemId);
                _changedAvatarItems[mydata.Kind] = setAvatarInfo;

                // setKind already starts a fill; the check below stops that fill and starts a
                // fresh one.
                setKind(mydata.Kind);
                if (evChangePart != null)
                {
                    evChangePart(mydata.Kind, mydata.ItemId, _changedAvatarItems);
                }
            }
        }

		if (isloading)
		{
			isloading = false;	// 강제 로딩중지
			StopCoroutine("addAvatarItems");
		}
		StartCoroutine("addAvatarItems");
		if (_clothes != null)
		{
			_clothes.setSnapCnt(snapCnt, snapCntMax);
		}
		if (_labelClothCnt != null)
		{
			// Shown as owned over maximum, for example 35 and 120 give "35/120".
			_labelClothCnt.text = clothCnt + "/" + clothMax;
		}
	}
	
	/// <summary>
	/// Rebuilds the table from the parsed list for the current kind and sort. It yields after each
	/// item, so one row appears per frame and the UI keeps running.
	/// </summary>
	private IEnumerator addAvatarItems()
	{
		isloading = true;
		_tableManager.removeAllItem();
		_tableManager.StartUpdate();
		List<csListAvatarInfo> list = _itemManager.getList(_kind, _sort);
		MyDebug.Log("list count : " + list.Count);
		foreach (csListAvatarInfo info in list)
		{
            // A missing key in the info dictionary throws inside this block; the item is logged
            // and skipped, and the loop goes on.
            try
            {
                Dictionary<string, string> infoDic = csGameManager.GetAvatarInfoDic(info.ItemId);

                addTableItem(new csAvatarItemInfo(info.ItemIdx, info.ItemId, infoDic["category"], infoDic["kind"],
                                                string.Empty, infoDic["status"], infoDic["name"], info.Style,
                                                infoDic["foot_up"], infoDic["ski"], info.Ability.ToString(), infoDic["mix_item"], infoDic["bangs"],
                                                infoDic["body"], infoDic["eyebrow"], infoDic["content"],
                                                infoDic["coin"], infoDic["sale_coin"], info.IsNew, info.CollectionCnt));
            }
            catch(Exception)
            {
                MyDebug.Log("info.ItemId : " + info.ItemId);
            }
			// The yield sits outside the try because C# does not allow yield return inside a try
			// block that has a catch.
			yield return 0;
		}
		// Reached only when the loop finishes; when the coroutine is stopped, the caller has
		// already cleared the flag.
		isloading = false;
	}
	#endregion

	#region ITEM_SELECT/DESELECT
	public void setRemoveMode()
	{
		// Rows added later read this flag through InitRemoveMode in addTableItem.
		isRemoveMode = true;
		
        csClothesListItem myClothesItem = null;
		foreach (GameObject obj in _tableManager.List)
		{
            myClothesItem = obj.GetComponent<csClothesListItem>();
            myClothesItem.setRemoveMode(isRemoveMode);
		}
	}
	
	public void setNormalMode()
	{
        isRemoveMode = false;

        csClothesListItem myClothesItem = null;
        foreach (GameObject obj in _tableManager.List)
        {
            myClothesItem = obj.GetComponent<csClothesListItem>();
            myClothesItem.setRemoveMode(isRemoveMode);
        }
	}
	
	/// <summary>
	/// True when any row of the same kind is selected, including myItem itself.
	/// </summary>
	private bool checkHaveSelectedItem(csClothesListItem myItem)
	{
		bool flag = false;
		if (myItem.AvatarItemInfo != null)
		{
			csClothesListItem item = null;
            foreach (GameObject obj in _tableManager.List)
			{
                item = obj.GetComponent<csClothesListItem>();
				if (item != null && item.AvatarItemInfo != null)
				{
					if (item.IsSelected &&
						item.AvatarItemInfo.Kind.Equals(myItem.AvatarItemInfo.Kind))
					{
						flag = true;
						break;
					}
				}
			}
		}
		return flag;
	}
	
	/// <summary>
	/// Like checkHaveSelectedItem, but it skips the row with myItem's Index and returns the other
	/// selected row of that kind, or null.
	/// </summary>
	private csClothesListItem getSelectedItemAtItem(csClothesListItem myItem)
	{
		csClothesListItem itm = null;
		if (myItem.AvatarItemInfo != null)
		{
			csClothesListItem item = null;
            foreach (GameObject obj in _tableManager.List)
			{
                item = obj.GetComponent<csClothesListItem>();
				if (item == null || myItem.Index == item.Index)
				{
					continue;
				}
				else if (item.AvatarItemInfo != null)
				{
					if (item.IsSelected &&
						item.AvatarItemInfo.Kind.Equals(myItem.AvatarItemInfo.Kind))
					{
						itm = item;
						break;
					}
				}
			}
		}
		return itm;
	}

	private void addTableItem(csAvatarItemInfo itemInfo)
	{
		GameObject obj = _tableManager.addItemFromPrefab(C.getPrefabPath() + "MyClothes/ClothesListItem", -1f);
		if (obj != null)
		{
            csClothesListItem item = null;
            item = obj.GetComponent<csClothesListItem>();
			item.AvatarItemInfo = itemInfo;
			item.evTouchItem += evTouchItem;
			item.InitRemoveMode(isRemoveMode);
			item.IsShowStyleMode = checkIsShowStyleMode();
			
			// A row starts selected when its ItemIdx matches the stored selection for its kind and
			// no row of that kind is selected yet, so at most one row per kind starts highlighted.
			if (_changedAvatarItems.ContainsKey(itemInfo.Kind))
			{
				string idx = _changedAvatarItems[itemInfo.Kind].ItemIdx;
				
				if (idx.Equals(itemInfo.ItemIdx))
				{
					if (!checkHaveSelectedItem(item))
					{
						item.setSelect(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// This overload only binds the item data and the touch handler; it sets no remove mode and no
	/// preselection.
	/// </summary>
	private void addTableItem(csItemInfo itemInfo)
	{
		GameObject obj = _tableManager.addItemFromPrefab(C.getPrefabPath() + "MyClothes/ClothesListItem", -1f);
		if (obj != null)
		{
            csClothesListItem item = null;
            item = obj.GetComponent<csClothesListItem>();
			item.ItemInfo = itemInfo;
            item.evTouchItem += evTouchItem;
		}
	}
	
	private void setSelectItem(csClothesListItem item)
	{
		item.setSelect(true);

		if (item.AvatarItemInfo != null)
		{
            // Replaces any earlier entry for this kind, then sends the whole map so listeners can
            // redraw every part.
            _changedAvatarItems[item.AvatarItemInfo.Kind] = new csSetAvatarInfo(item.AvatarItemInfo.ItemIdx, item.AvatarItemInfo.ItemID);
            
			if (evChangePart != null)
			{
				evChangePart(item.AvatarItemInfo.Kind, item.AvatarItemInfo.ItemID, _changedAvatarItems);
			}
		}
	}
	
	private void setDeselectItem(int index)
	{
        // 삭제를 하면 리스트에서 사라져버려서 리스트에서 인덱스가 변경된다. index가 0인게 남아있을거 같은데.. 변경했음.
        GameObject obj = _tableManager.itemAtIndex(index);

		if (obj != null)
		{
            csClothesListItem item = obj.GetComponent<csClothesListItem>();
			item.setSelect(false);
			if (item.AvatarItemInfo != null &&
				_changedAvatarItems.ContainsKey(item.AvatarItemInfo.Kind))
			{
				_changedAvatarItems.Remove(item.AvatarItemInfo.Kind);

				if (evChangePart != null)
				{
					// A null item id tells the listener that this kind now has no item.
					evChangePart(item.AvatarItemInfo.Kind, null, _changedAvatarItems);
				}
			}
		}
	}

	/// <summary>
	/// Touching a selected row deselects it unless its kind is required. Touching an unselected row
	/// first deselects the other selected row of its kind. For example, with required kind "HM" and
	/// row A selected, touching A does nothing, while touching B removes A's entry, notifies, then
	/// selects B and notifies again.
	/// </summary>
	private void evTouchItem<T>(T item) where T : class
	{
        csClothesListItem clothesItem = item as csClothesListItem;

        // The debug text reads AvatarItemInfo directly, so this branch needs a row bound to avatar
        // data.
        if (C.IsShowDebugLogsLog)
        {
            string debug = "TOUCH ITEM KIND = " + clothesItem.AvatarItemInfo.Kind + ", index = " + clothesItem.AvatarItemInfo.ItemID + ", idx = " + clothesItem.AvatarItemInfo.ItemIdx;
            MyDebug.Log(debug);
            _clothes.GM.DebugLogs["CLOTHES SELECTED"] = debug;
        }
		
		if (clothesItem.IsSelected)
		{
			if (!isRequired)
			{
				setDeselectItem(clothesItem.Index);
			}
		}
		else
		{
            if (clothesItem.AvatarItemInfo != null)
			{
                csClothesListItem itm = getSelectedItemAtItem(clothesItem);
				if (itm == null)
				{
                    setSelectItem(clothesItem);
				}
				else
				{
					setDeselectItem(itm.Index);
                    setSelectItem(clothesItem);
				}
			}
		}
	}
    #endregion

    private void SendGetAvatarItems(string kind, int order)
    {
    }
}
