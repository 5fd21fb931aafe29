/*
 * Shows the store items of one kind in a table and tracks which item is chosen for each kind.
 * Awake attaches a parser; when it reports finished, the addAvatarItems coroutine rebuilds the
 * rows, one per frame, and the closet count label is set. Selection lives in _changedAvatarItems,
 * keyed by kind. It is seeded as a copy from evGetParts, updated when rows are touched, and
 * reported through evChangePart. Buying goes from a row's buy event through a confirm popup and
 * SendBuyAvatarItem to ReceiveData, which updates counts and coins and opens the gained-items
 * view. StartUpdate and StopUpdate bracket each period of use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DefineNamespaceCommon;

public class csStoreTable : csStoreContentBase {
	
	/// <summary>
	/// Current kind code. It decides which parsed list addAvatarItems loads and which selection
	/// flags setListFlagType sets.
	/// </summary>
	[SerializeField]
	private string _kind = "HM";

	private const string kSpriteNameSortNew = "closet_btn_new";
	private const string kSpriteNameSortCharm = "closet_btn_charm";

	[SerializeField]
	private UISprite _spriteSort;

	[SerializeField]
	private UILabel	_labelClothCnt;

	[SerializeField]
	protected csTableItemManager _tableManager;

	private csStoreParsingAvatarItems _itemManager;
	/// <summary>
	/// isRequired is true when a selection must stay. Touching the chosen row of such a kind does
	/// not deselect it.
	/// </summary>
	private bool isSingleKindType = false;
	private bool isRequired = false;
	/// <summary>
	/// In remove mode, getRemoveAvatarItem gathers the checked rows. New rows receive this flag
	/// through InitRemoveMode.
	/// </summary>
	private bool isRemoveMode = false;

	/// <summary>
	/// Holds at most one chosen item per kind. The same instance is handed to evChangePart
	/// listeners and exposed by ChangedAvater.
	/// </summary>
	private Dictionary<string,csSetAvatarInfo> _changedAvatarItems = new Dictionary<string, csSetAvatarInfo>();

	/// <summary>
	/// itemid is null when the kind has just been deselected.
	/// </summary>
	public delegate void ChangeAvatarPart(string kind, string itemid, Dictionary<string, csSetAvatarInfo> _dic);

	public event ChangeAvatarPart evChangePart;

	public delegate Dictionary<string,csSetAvatarInfo> GetAvatarParts();
	public event GetAvatarParts evGetParts;

	public Dictionary<string,csSetAvatarInfo> ChangedAvater { get { return _changedAvatarItems; } }

	/// <summary>
	/// Shown as "count/max" in _labelClothCnt. The parser sets both values, buying avatars raises
	/// the count, and buying slots raises the max.
	/// </summary>
	private int nClosetCount;
	private int nMaxClosetCount;

	#region Unity_Callbck
	void Awake()
	{
		// The parser is added at runtime to this same GameObject, and its finished event starts
		// the loading of rows.
		_itemManager = gameObject.AddComponent<csStoreParsingAvatarItems>();

		_itemManager.evFinished += new csStoreParsingAvatarItems.FinishedLoad(evFinishedParsing);
	}

	protected override void Start () {

		base.Start();

		if(C.IsKorVer)
		{
			_spriteSort.spriteName = kSpriteNameSortNew;
		}

		if(evGetParts != null)
		{
			// The provider's dictionary is copied, so local selection changes do not alter it.
			// Seeding happens only if a listener was attached before Start.
			_changedAvatarItems = new Dictionary<string, csSetAvatarInfo>(evGetParts());
		}
	}

	void OnDestroy() {
		_tableManager.removeAllItem();
	}

#endregion

	/// <summary>
	/// Refreshes the selection copy and flags. Rows load later, when parsing finishes or setKind
	/// runs.
	/// </summary>
	public void StartUpdate()
	{
		if(evGetParts != null)
		{
			_changedAvatarItems = new Dictionary<string, csSetAvatarInfo>(evGetParts());
		}

		_tableManager.StartUpdate();

		setListFlagType();
	}

	public void StopUpdate()
	{
		// Clears the rows and resets the parser, undoing StartUpdate.
		_tableManager.removeAllItemSafe();
		_itemManager.reset();
	}

	public void resetSelectedItem()
	{
		// Clearing first leaves the selection empty when no provider is attached. setKind then
		// rebuilds the rows so that their highlights match.
		_changedAvatarItems.Clear();

		if (evGetParts != null) {
			_changedAvatarItems = new Dictionary<string, csSetAvatarInfo>(evGetParts());
		}
		setKind (_kind);
	}

	public void setKind(string kind) {
		_tableManager.removeAllItemSafe();
		_tableManager.StartUpdate();

		_kind = kind;
		// A load that is still running is stopped before restarting. Stopping by name only affects
		// coroutines that were started by name.
		if(isloading)
		{
			isloading = false;
			StopCoroutine("addAvatarItems");
		}
		StartCoroutine("addAvatarItems");

		setListFlagType();
	}

	public string getCurrentKint() {
		return _kind;
	}

	/// <summary>
	/// True only for the exact code "MA".
	/// </summary>
	public bool checkKindMan() {
		if(_kind.Equals("MA"))
			return true;

		return false;
	}

	/// <summary>
	/// Joins ItemIdx of checked rows, each followed by a colon. For example, checked rows 12 and 40
	/// give "12:40:". The result is empty outside remove mode or when nothing is checked.
	/// </summary>
	public string getRemoveAvatarItem() {
		if(isRemoveMode == false)
			return string.Empty;

		string removeItems = string.Empty;

		csStoreListItem listItem = null;
		foreach (GameObject go in _tableManager.List) {
			listItem = go.GetComponent<csStoreListItem>();
			if (listItem.AvatarItemInfo != null && listItem.IsRemoveCheckOn()) {
				removeItems = removeItems + listItem.AvatarItemInfo.ItemIdx + ":";
			}
		}

		return removeItems;
	}

	/// <summary>
	/// Joins ItemIdx of every chosen kind except "HU", with trailing colons, in dictionary
	/// enumeration order.
	/// </summary>
	public string getSelectedAvatarItem() {
		string selectedItems = string.Empty;

		foreach (var key in _changedAvatarItems.Keys) {
			if (key.Equals("HU") == false) {
				selectedItems = selectedItems + _changedAvatarItems[key].ItemIdx + ":";
			}
		}

		return selectedItems;
	}

	/// <summary>
	/// Matches checkRequiredSelect except for "MO", which is single-kind but not required.
	/// </summary>
	private bool checkSingleKindType(string kind) {
		if(kind.Equals("BO") || kind.Equals("HM") 
			|| kind.Equals("HU") || kind.Equals("FA")
			|| kind.Equals("DR") || kind.Equals("SH")
			|| kind.Equals("MA") || kind.Equals("MO")) {
			return true; 
		}
		return false;
	}

	private bool checkRequiredSelect(string kind) {
		if(kind.Equals("BO") || kind.Equals("HM") 
			|| kind.Equals("HU") || kind.Equals("FA")
			|| kind.Equals("SH") || kind.Equals("DR")
			|| kind.Equals("MA")) {
				return true; 
		}
		return false;
	}

	private bool checkIsShowStyleMode() {
		bool bRet = false;
		return bRet;
	}

	private void setListFlagType() {
		isSingleKindType = checkSingleKindType(this._kind);
		isRequired = checkRequiredSelect(this._kind);
	}

	private string getStringNowSortType() {
		return string.Empty;
	}

	/// <summary>
	/// Restarts row loading so the table reflects the fresh parse. It then stores and shows the
	/// counts; 35 and 60 give "35/60".
	/// </summary>
	private void evFinishedParsing(int closet_cnt, int max_closet)
	{
		if(isloading)
		{
			isloading = false;
			StopCoroutine("addAvatarItems");
		}
		StartCoroutine("addAvatarItems");

		nClosetCount	= closet_cnt;
		nMaxClosetCount = max_closet;

		if(_labelClothCnt != null)
		{
			_labelClothCnt.text = nClosetCount + "/" + nMaxClosetCount;
		}
		
	}

	/// <summary>
	/// True while addAvatarItems runs. Callers check it to stop a run before starting another.
	/// </summary>
	[HideInInspector]
	public  bool isloading=false;

	private IEnumerator addAvatarItems()
	{
		isloading = true;
		// Clears the rows again because both setKind and a finished parse start this coroutine.
		_tableManager.removeAllItem();
		_tableManager.StartUpdate();

		List<csListAvatarInfo> list = _itemManager.getList(_kind);
		foreach(csListAvatarInfo info in list)
		{
			try
			{
				// A missing key in infoDic throws. The catch logs the item id and skips only that
				// item, and the loop continues.
				Dictionary<string, string> infoDic = csGameManager.GetAvatarInfoDic(info.ItemId);
				addTableItem(new csAvatarItemInfo(info.ItemIdx, 
				                                  info.ItemId, 
				                                  infoDic["category"], 
				                                  infoDic["kind"], 
				                                  string.Empty, 
				                                  infoDic["status"], 
				                                  infoDic["name"],
				                                  info.Style,
				                                  infoDic["foot_up"],
				                                  infoDic["ski"], 
				                                  info.Ability.ToString(), 
				                                  infoDic["mix_item"],
				                                  infoDic["bangs"],
				                                  infoDic["body"],
				                                  infoDic["eyebrow"],
				                                  infoDic["content"]
						, info.Coin
						, info.SaleCoin
						, info.IsNew
						, info.CollectionCnt
						));
			}
			catch 
			{
                MyDebug.Log("exception item id : " + info.ItemId);
            }
			// Yields once per item, so a list of 50 items is added over 50 frames.
			yield return 0;
		}
		
		// Reached only when the run finishes; when a run is stopped, its callers reset the flag.
		isloading = false;		
	}

	private void showPopOverFlow()
	{
		// The yes button leads to evAddItemSlot; there is no no-action.
		csPopup.showPopupYESNO(
			string.Empty,
			string.Empty,
			csGameManager.GetString("P000016"),
			new csPopup.PopupActionYes(evAddItemSlot),
			null );
	}
	
	private void evAddItemSlot(string key)
	{
		// Opens the sale list under MainPanel. After a purchase, the bought count is added to the
		// max; a Cnt that is not numeric parses to 0, leaving the max unchanged.
		GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		
		csBuySaleItems saleItems = obj.GetComponent<csBuySaleItems>();
		saleItems.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_10"));
		saleItems.IsUseThisView = true;
		saleItems.evFinishedBuy += delegate(csSalesInfo salesInfo) {
			Debug.Log("csBuySaleItems : evFinishedBuy");
			
			int cnt = 0;
			int.TryParse(salesInfo.Cnt, out cnt);
			
			nMaxClosetCount += cnt;
			
			_labelClothCnt.text = nClosetCount + "/" + nMaxClosetCount;
		};
	}

	#region custom_callback

	/// <summary>
	/// Pushes the flag to every existing row. Rows added later get it in addTableItem.
	/// </summary>
	public void setRemoveMode() {
		isRemoveMode = true;

		csStoreListItem listItem = null;
		foreach (GameObject go in _tableManager.List) {
			listItem = go.GetComponent<csStoreListItem>();
			listItem.setRemoveMode(isRemoveMode);
        }
	}

	public void setNormalMode() {
		isRemoveMode = false;
		csStoreListItem listItem = null;
		foreach (GameObject go in _tableManager.List) {
			listItem = go.GetComponent<csStoreListItem>();
			listItem.setRemoveMode(isRemoveMode);
        }
	}

	/// <summary>
	/// True if any row, myItem included, is selected and has the same kind. addTableItem uses it so
	/// that only one row per kind is highlighted on load.
	/// </summary>
	bool checkHaveSelectedItem(csStoreListItem myItem) {
		bool bRet = false;
		if(myItem.AvatarItemInfo != null)
		{
			csStoreListItem listItem = null;
			foreach (GameObject go in _tableManager.List) {
				listItem = go.GetComponent<csStoreListItem>();
				if(listItem != null &&  listItem.AvatarItemInfo != null) {
					if( listItem.IsSelected == true && listItem.AvatarItemInfo.Kind.Equals(myItem.AvatarItemInfo.Kind) == true ) {
						bRet = true;
						break;
					}
				}
			}
		}
		return bRet;
	}

	/// <summary>
	/// Like checkHaveSelectedItem but skips the row whose Index equals myItem's. Returns the first
	/// other selected row of that kind, or null.
	/// </summary>
	csStoreListItem getSelectedItemAtItem (csStoreListItem myItem) {
		csStoreListItem listItem = null;
		if(myItem.AvatarItemInfo != null)
		{
			csStoreListItem tempItem = null;
			foreach (GameObject go in _tableManager.List) {
				tempItem = go.GetComponent<csStoreListItem>();
				if( myItem.Index == tempItem.Index ) {
					continue;
				}

				if(tempItem != null &&  tempItem.AvatarItemInfo != null) {
					if( tempItem.IsSelected == true && tempItem.AvatarItemInfo.Kind.Equals(myItem.AvatarItemInfo.Kind) == true ) {
						listItem = tempItem;
						break;
					}
				}
			}
		}
		return listItem;
	}
	#endregion;	

	#region private

	private void addTableItem(csAvatarItemInfo itemInfo) {
		GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Store/StoreListItem", -1f);
		if(item != null)
		{
			csStoreListItem listItem = null;
			listItem = item.GetComponent<csStoreListItem>();
			listItem.AvatarItemInfo = itemInfo;
			// Each row reports touches and buy requests back to this table.
			listItem.evTouchItem += new csTableItemBase.TableTouchItem<csTableItemBase>(evTouchItem<csTableItemBase>);
			listItem.evBuyAvatarItem += evBuyAvatarItem;
		
			listItem.InitRemoveMode(isRemoveMode);
			listItem.IsShowStyleMode = checkIsShowStyleMode();
			// Restores the highlight when the row's ItemIdx matches the stored one for its kind.
			// If two rows share that idx, only the first is selected.
			if( _changedAvatarItems.ContainsKey(itemInfo.Kind) )
			{
				string idx = _changedAvatarItems[itemInfo.Kind].ItemIdx;
				if(idx.Equals(itemInfo.ItemIdx))
				{
					if(checkHaveSelectedItem(listItem) == false)
						listItem.setSelect(true);
				}
			}
		}

	}

	private void setSelectItem(csStoreListItem item) {
		item.setSelect(true);

		if(item.AvatarItemInfo != null)
		{
			// Replaces any earlier choice for this kind, then notifies listeners with the new item
			// id.
			_changedAvatarItems[item.AvatarItemInfo.Kind] = new csSetAvatarInfo(item.AvatarItemInfo.ItemIdx, item.AvatarItemInfo.ItemID);
			
			if(evChangePart != null)
				evChangePart(item.AvatarItemInfo.Kind, item.AvatarItemInfo.ItemID, _changedAvatarItems);			
		}
	}

	/// <summary>
	/// Finds the row by table index. If the row has no info or its kind is not stored, only its
	/// look changes and no event is raised.
	/// </summary>
	private void setDeselectItem(int index) {
		GameObject go = _tableManager.itemAtIndex(index);
		if(go != null) {
			csStoreListItem listItem = go.GetComponent<csStoreListItem>();
			listItem.setSelect(false);
			if(listItem.AvatarItemInfo != null && _changedAvatarItems.ContainsKey(listItem.AvatarItemInfo.Kind))
			{
				_changedAvatarItems.Remove(listItem.AvatarItemInfo.Kind);
				
				if(evChangePart != null)
					evChangePart(listItem.AvatarItemInfo.Kind, null, _changedAvatarItems);
			}
		}
	}

	/// <summary>
	/// Touching a selected row deselects it unless the kind is required. Touching an unselected row
	/// deselects any other row of the same kind first, keeping one choice per kind.
	/// </summary>
	private void evTouchItem<T>(T item) where T : class {
		
		csStoreListItem listItem = item as csStoreListItem;

        if (C.IsShowDebugLogsLog)
        {
            string dbg = "TOUCH ITEM KIND = " + listItem.AvatarItemInfo.Kind + ", index = " + listItem.AvatarItemInfo.ItemID + ", idx = " + listItem.AvatarItemInfo.ItemIdx;
            MyDebug.Log(dbg);
            _store.GM.DebugLogs["CLOTHES SELECTED"] = dbg;
        }

		if(listItem.IsSelected == true) {
			// 이미 선택된 아이템이다,... 
			if(isRequired == false) {
				// 무조건 하나는 선택해야 하는게 아니라면~ 취소하자~
				setDeselectItem(listItem.Index);
			}
		} else {
			if( listItem.AvatarItemInfo != null)
			{
				csStoreListItem selectedListItem  = getSelectedItemAtItem(listItem);

				if(selectedListItem == null) {
					// 선택한 같은 종류의 아이템이 없으니 그냥 바로 선택 처리하면 된다~
					setSelectItem(listItem);
				} else {
					// 선택한 같은 종류의 아이템이 있으니 기존껀 취소하자~
					setDeselectItem(selectedListItem.Index);

					// 지금껏 선택한 아이템 처리!
					setSelectItem(listItem);
				}
			}
		}	
	}
	
	private void evBuyAvatarItem(csAvatarItemInfo item_info) {

		// With 80 coins and a SaleCoin of "100", the coin purchase flow opens instead of the
		// confirm popup.
		if(GM.GameInfo.UserInfo.getCoin()<System.Int32.Parse(item_info.SaleCoin))
		{
			GM.BuyCoin();
			return;
		}
		else
		{
			csPopup.showPopupYESNO(item_info.ItemID, string.Empty,
			                       csGameManager.GetString("F000005"),
			                       new csPopup.PopupActionYes(SendBuyAvatarItem), null);
		}
	}

	public void SendBuyAvatarItem(string items)
	{
		// Request parameters as a key followed by its value.
		string[] strData = { "item_ids" , items};

		GM.NetManager.SendPacket(strData, csNetManager.Url_Type.ShopBuyAvatarItem, this.gameObject, (type, jsonStr) => ReceiveData(type, jsonStr));
	}
	
	/// <summary>
	/// Returns false only for a null or empty response; any parsed response returns true. On result
	/// "B" for this purchase, showPopOverFlow offers the slot sale list.
	/// </summary>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if(jsonStr == null || jsonStr.Equals(string.Empty))
			return false;

		JSONObject jsoRes = new JSONObject(jsonStr);

		if (jsoUtil.jsoResultCheck(jsoRes))
		{
			switch (type)
			{
				case csNetManager.Url_Type.ShopBuyAvatarItem:
				{
					int useCoin	= jsoUtil.jsoIntRead(jsoRes, "res_data", "use_coin");
					int myCoin = jsoUtil.jsoIntRead(jsoRes,"res_data","my_coin");
					int cnt		= jsoUtil.jsoIntRead(jsoRes, "res_data", "avatar_cnt");

					// The closet count grows by the number of avatars bought.
					nClosetCount += cnt;				
					if(_labelClothCnt != null)
						_labelClothCnt.text = nClosetCount + "/" + nMaxClosetCount;

					GM.useCoin(useCoin,myCoin);

					List<PremiumItemInfo> itemInfos = new List<PremiumItemInfo>();
					// Builds one entry per bought avatar from res_data.avatars[i].
					for( int i = 0; i < cnt; ++i)
					{
						PremiumItemInfo itemInfo = new PremiumItemInfo();
						int itemId	= jsoUtil.jsoIntRead(jsoRes, "res_data", "avatars", i, "item_id");
						int collection_cnt = jsoUtil.jsoIntRead(jsoRes, "res_data", "avatars", i, "collection_cnt");

						itemInfo.ItemId = itemId;
						itemInfo.CollectionCnt = collection_cnt;
						itemInfo.SetEventScenrioOpen(false);
						itemInfos.Add(itemInfo);
					}

					int total_collection_cnt = jsoUtil.jsoIntRead(jsoRes, "res_data", "user_collection_cnt");

					GameObject obj = csGachaGetItem.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
					csGachaGetItem gachaItem = obj.GetComponent<csGachaGetItem>();
					gachaItem.ItemList = itemInfos;
					gachaItem.TotalCollectCnt  = total_collection_cnt;
					// GetCollectCnt takes the first bought item's collection count.
					gachaItem.GetCollectCnt = itemInfos[0].CollectionCnt;
					// Moving to the closet from the gained-items view switches to MYCLOTHES with
					// MYITEMS swap data.
					gachaItem.evMoveToCloset += () => {
						csSceneSwapData swapData = new csSceneSwapData(csGameManager.SceneState.MYITEMS, (byte)0, (byte)0);
						GM.MoveScene(csGameManager.SceneState.MYCLOTHES, swapData);
					};

					csGameManager.SendEvent ("EC_refresh");

					int collectionCnt = jsoUtil.jsoIntRead(jsoRes, "res_data", "collection_cnt");
					GM.DrawGetColletionItem(collectionCnt, GameObject.FindGameObjectWithTag("MainPanel"));

					break;
				}
			}
		}
		else
		{
			if (jsoUtil.jsoStringRead(jsoRes, "res_data", "result").Equals("B"))
			{
				switch (type)
				{
					case csNetManager.Url_Type.ShopBuyAvatarItem:
					{
						showPopOverFlow();
						break;
					}
				}
			}
		}

		return true;
	}
	#endregion
}
