/*
 * Drives one cell of the clothes table. InitProc fills the info, name, type, badge and image
 * children from AvatarItemInfo once, guarded by _isFinishedInit, and runs from whichever of Start
 * or setChildOnActive comes first. Afterwards, the _selected and IsRemoveMode flags keep the
 * selection frame and the remove checkbox in step. A selected item never shows a checkbox. In
 * remove mode a click toggles that checkbox, which IsRemoveCheckOn reads, instead of reaching the
 * base click, and the info button opens csAvatarItemDetail for this item.
 */
using UnityEngine;

public class csClothesListItem : csTableItemBase {

	/// <summary>
	/// Style codes compared with AvatarItemInfo.Style in InitProc to pick the localized type text.
	/// </summary>
	private const string kNormal = "NO";
	private const string kCute = "LO";
	private const string kBeauty = "MD";
	private const string kCarrier = "CH";

	/// <summary>
	/// Slot indexes into ObjList, from 0 (checkBox) to 6 (label_type); the children in ObjList must
	/// follow this order or each slot reaches the wrong object.
	/// </summary>
	private enum kObjectType : int
	{
		checkBox = 0,
		label_info, 
		sprite_frameOn, 
		sprite_new,
		texture_item,
		label_name,
		label_type
	}
	
	public csAvatarItemInfo AvatarItemInfo;
	public csItemInfo ItemInfo;

	public bool IsSelected
	{
		get {
			return _selected;
		}
	}

	private bool _selected;

	/// <summary>
	/// Can be set through InitRemoveMode before initialization; InitProc then applies it to the
	/// checkbox through setRemoveMode.
	/// </summary>
	public bool IsRemoveMode;
	
	public bool IsShowStyleMode;

	/// <summary>
	/// Prevents a second fill when both Start and setChildOnActive call InitProc.
	/// </summary>
	private bool _isFinishedInit;


	protected override void Start()
	{
		base.Start();
		this.InitProc();
	}

	private void InitProc() {
		if (_isFinishedInit) {
			return;
		}
		_isFinishedInit = true;

		if (AvatarItemInfo != null)
		{
			// 능력치 표시
			if (IsShowStyleMode)
			{
				if (ObjList[(int)kObjectType.label_info] != null)
				{
					ObjList[(int)kObjectType.label_info].GetComponent<UILabel>().text = AvatarItemInfo.getStyleString();
				}
			}
			else
			{
				if (ObjList[(int)kObjectType.label_info] != null)
				{
					// Replaces the "@d" placeholder in the localized template with the ability
					// value; an Ability of "30" turns "... @d" into "... 30".
					ObjList[(int)kObjectType.label_info].GetComponent<UILabel>().text = csGameManager.GetString("C000011").Replace("@d", AvatarItemInfo.Ability);
				}
			}
			
			// 아이템 선택 테두리.
			if (ObjList[(int)kObjectType.sprite_frameOn] != null)
			{
				ObjList[(int)kObjectType.sprite_frameOn].SetActive(_selected);
			}

			// 새로운 아이템이면?
			if (ObjList[(int)kObjectType.sprite_new] != null)
			{
				ObjList[(int)kObjectType.sprite_new].SetActive(AvatarItemInfo.IsNew);
			}
			
			// 옷이름
			if (ObjList[(int)kObjectType.label_name] != null)
			{
				ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = AvatarItemInfo.Name;
			}
			
			// 옷종류
			if (ObjList[(int)kObjectType.label_type] != null)
			{
				// str stays empty when Style matches none of the four codes, so the label shows
				// the template with "@s" removed.
				string str = string.Empty;
				switch(AvatarItemInfo.Style)
				{
				case kNormal:	str = csGameManager.GetString("CM00014"); break;
				case kCute:	str = csGameManager.GetString("CM00015"); break;
				case kBeauty:	str = csGameManager.GetString("CM00016"); break;
				case kCarrier:	str = csGameManager.GetString("CM00017"); break;
				}
				
				ObjList[(int)kObjectType.label_type].GetComponent<UILabel>().text = csGameManager.GetString("C000012").Replace("@s", str);
			}
			
			if (C.IsLoadResource)
			{
				Texture tex = ResourcesLoadFromLocal.Load("AvatarItem/" + AvatarItemInfo.ItemID);
				if (ObjList[(int)kObjectType.texture_item] != null)
				{
					ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = tex;
				}
			}
			else
			{
				// The added loader later calls evFinishedLoad, which writes the texture into the
				// texture_item slot.
				ResourcesLoadFromLocal rloadl = gameObject.AddComponent<ResourcesLoadFromLocal>();
				rloadl.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/"), AvatarItemInfo.ItemID, evFinishedLoad);
			}

		}
		else if (ItemInfo != null)
		{
		}
		else {
			MyDebug.Log ("avatar info null");
		}
		// Runs even when both info fields are null, so the checkbox and frame always reflect the
		// current flags after init.
		setRemoveMode(this.IsRemoveMode);
		setSelectImage();
	}

	public void InitRemoveMode(bool flag)
	{
		this.IsRemoveMode = flag;
	}

	protected override void Update()
	{
		base.Update();
	}

	protected override void setChildNonActive()
	{
	}

	/// <summary>
	/// Reapplies the badge, frame and checkbox state each time the cell is activated, after making
	/// sure InitProc has run.
	/// </summary>
	protected override void setChildOnActive()
	{
		this.InitProc();

		if (AvatarItemInfo != null)
		{
			if (ObjList[(int)kObjectType.sprite_new] != null)
			{
				ObjList[(int)kObjectType.sprite_new].SetActive(AvatarItemInfo.IsNew);
			}

			if (ObjList[(int)kObjectType.sprite_frameOn] != null)
			{
				ObjList[(int)kObjectType.sprite_frameOn].SetActive(_selected);
			}

			if (_selected){
				if (ObjList[(int)kObjectType.checkBox] != null)
				{
					ObjList[(int)kObjectType.checkBox].SetActive(false);
				}
			}
			else {
				if (ObjList[(int)kObjectType.checkBox] != null)
				{
					ObjList[(int)kObjectType.checkBox].SetActive(IsRemoveMode);
				}
			}
		}
		else if (ItemInfo != null)
		{
			if (ObjList[(int)kObjectType.sprite_frameOn] != null)
			{
				ObjList[(int)kObjectType.sprite_frameOn].SetActive(_selected);
			}
	
			if (_selected){
				if (ObjList[(int)kObjectType.checkBox] != null)
				{
					ObjList[(int)kObjectType.checkBox].SetActive(false);
				}
			}
			else {
				if (ObjList[(int)kObjectType.checkBox] != null)
				{
					ObjList[(int)kObjectType.checkBox].SetActive(IsRemoveMode);
				}
			}
			
		}
	}
	
	/// <summary>
	/// In remove mode the click only flips the checkbox, so the base selection handling is
	/// bypassed.
	/// </summary>
	protected override void OnClick()
	{
		if (!IsRemoveMode)
		{
			base.OnClick();
		}
		else if (IsRemoveMode)
		{
			UICheckbox cb = ObjList[(int)kObjectType.checkBox].GetComponent<UICheckbox>();
			cb.isChecked = !cb.isChecked;
		}
	}

	private void OnInfo()
	{
		// The detail popup is parented to the object tagged MainPanel and gets whichever info this
		// cell holds, avatar info first.
		GameObject obj = csAvatarItemDetail.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csAvatarItemDetail newObject = obj.GetComponent<csAvatarItemDetail>();
		if (AvatarItemInfo != null)
		{
			newObject.AvatarItemInfo = AvatarItemInfo;
		}
		else if (ItemInfo != null)
		{
			newObject.ItemInfo = ItemInfo;
		}

		newObject.evItemSet += new csAvatarItemDetail.AvatarItemDetailSet(this.evItemSet);
	}

	/// <summary>
	/// Ignores repeated values so the frame is only refreshed on a real change.
	/// </summary>
	public void setSelect(bool flag)
	{
		if (_selected == flag)
		{
			return;
		}

		_selected = flag;
		setSelectImage();
	}

	public void setSelectImage()
	{
		if (ObjList[(int)kObjectType.sprite_frameOn] != null)
		{
			ObjList[(int)kObjectType.sprite_frameOn].SetActive(_selected);
		}
	}

	/// <summary>
	/// Entering remove mode unchecks the box of every unselected item, so earlier checks do not
	/// carry over into a new session.
	/// </summary>
	public void setRemoveMode(bool flag)
	{
		this.IsRemoveMode = flag;

		if (this.IsSelected)
		{
			if (ObjList[(int)kObjectType.checkBox] != null)
			{
				ObjList[(int)kObjectType.checkBox].SetActive(false);
			}
		}
		else
		{
			if (ObjList[(int)kObjectType.checkBox] != null)
			{
				ObjList[(int)kObjectType.checkBox].SetActive(IsRemoveMode);
			}

			if (IsRemoveMode && ObjList[(int)kObjectType.checkBox] != null)
			{
				ObjList[(int)kObjectType.checkBox].GetComponent<UICheckbox>().isChecked = false;
			}
		}
	}

	/// <summary>
	/// For an unselected avatar item this simulates a click; in remove mode that toggles the
	/// checkbox rather than selecting the item.
	/// </summary>
	private void evItemSet()
	{
		if (AvatarItemInfo != null)
		{
			if (!_selected)
			{
				OnClick();
			}
		}
		else if (ItemInfo != null)
		{
		}
	}

	private void evFinishedLoad (Texture2D tex)
	{
		ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = tex;
	}

	public bool IsRemoveCheckOn()
	{
		// Counts an item only when remove mode is on, the item is not selected and its box is
		// checked.
		return IsRemoveMode && !IsSelected && ObjList[(int)kObjectType.checkBox].GetComponent<UICheckbox>().isChecked;
	}
}
