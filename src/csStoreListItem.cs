/*
 * Displays one store entry for either an avatar item or a set item, filling labels, the new badge,
 * the discount block and the thumbnail from whichever info object is assigned. InitProc does that
 * fill on Start and again from setChildOnActive. Selection state drives the frame sprite. Remove
 * mode makes clicks toggle a checkbox instead of running the base click handling. Buying raises
 * evBuyAvatarItem or evBuySetItem, and the detail popup calls back into this row's click through
 * evItemSet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the inherited ObjList by kObjectType index; almost every access checks the slot for null
/// first and skips it when empty.
/// </summary>
public class csStoreListItem : csTableItemBase
{
    // Button List
    private enum kObjectType : int
    {
        /// <summary>
        /// Each value is an index into ObjList, from 0 for checkBox through 10 for label_SaleCoin,
        /// so the order must match the order of objects in ObjList; inserting a value shifts every
        /// later index.
        /// </summary>
        checkBox = 0,

        label_info,
        sprite_frameOn,
        sprite_new,
        texture_item,
        label_name,
        label_type,
        label_price,
        obj_Discount,
        label_Discount,
        label_SaleCoin

    };

    /// <summary>
    /// Codes compared against AvatarItemInfo.Style in InitProc to pick the style caption; any other
    /// code yields an empty caption.
    /// </summary>
    private const string kNormal = "NO";
    private const string kCute = "LO";
    private const string kBeauty = "MD";
    private const string kCarrier = "CH";

    /// <summary>
    /// Raised by OnBuy when AvatarItemInfo is set and this event has a subscriber; if it has none,
    /// OnBuy goes on to the set-item check.
    /// </summary>
    public delegate void OnBuyAvatarItem(csAvatarItemInfo item_info);
    public event OnBuyAvatarItem evBuyAvatarItem;

    public delegate void OnBuySetItem(csSetItemInfo item_info);
    public event OnBuySetItem evBuySetItem;

    /// <summary>
    /// If both are set, the avatar item wins in InitProc and setChildOnActive; if neither is set,
    /// InitProc only logs and then sets the checkbox and frame.
    /// </summary>
    public csAvatarItemInfo AvatarItemInfo;
    public csSetItemInfo SetItemInfo;

    /// <summary>
    /// Changed only through setSelect; selected rows show the frame sprite and never show the
    /// remove checkbox.
    /// </summary>
    private bool _selected = false;
    public bool IsSelected
    {
        get
        {
            return _selected;
        }
    }
    /// <summary>
    /// Plain fields read by InitProc and OnClick; assigning them directly does not refresh the UI
    /// until InitProc or setRemoveMode runs.
    /// </summary>
    public bool IsRemoveMode;
    public bool IsShowStyleMode;

    #region MonoBehaviour Functions

    protected override void Start()
    {
        base.Start();

        this.InitProc();
    }

    /// <summary>
    /// Runs from Start and again from setChildOnActive, and each run overwrites the labels and
    /// visibility it set before.
    /// </summary>
    private void InitProc()
    {
        if (this.AvatarItemInfo != null)
        {
            // Style mode puts the style string in the info label; otherwise the C000011 template
            // has its @d replaced by the Ability value.
            if (this.IsShowStyleMode)
            {
                if (this.ObjList[(int)kObjectType.label_info] != null)
                    this.ObjList[(int)kObjectType.label_info].GetComponent<UILabel>().text = this.AvatarItemInfo.getStyleString();
            }
            else
            {
                if (this.ObjList[(int)kObjectType.label_info] != null)
                    this.ObjList[(int)kObjectType.label_info].GetComponent<UILabel>().text = csGameManager.GetString("C000011").Replace("@d", this.AvatarItemInfo.Ability);
            }

            if (this.ObjList[(int)kObjectType.sprite_frameOn] != null)
                this.ObjList[(int)kObjectType.sprite_frameOn].SetActive(this._selected);

            if (this.ObjList[(int)kObjectType.sprite_new] != null)
                this.ObjList[(int)kObjectType.sprite_new].SetActive(this.AvatarItemInfo.IsNew);

            // int.Parse throws when SaleCoin is not an integer string. SaleCoin and Coin are
            // compared as strings, so the discount view appears only when the sale price is
            // positive and its text differs from the list price.
            if (this.AvatarItemInfo != null && int.Parse(this.AvatarItemInfo.SaleCoin) > 0 && this.AvatarItemInfo.SaleCoin != this.AvatarItemInfo.Coin)
            {
                if (this.ObjList[(int)kObjectType.obj_Discount] != null)
                    this.ObjList[(int)kObjectType.obj_Discount].SetActive(true);
                if (this.ObjList[(int)kObjectType.label_Discount] != null)
                {
                    int discount = 0;
                    // Worked example: Coin 300 and SaleCoin 200 give 200/300*100 = 66.67, which
                    // the int cast truncates to 66, so the label shows 34. Truncation can make the
                    // shown discount one point higher than the exact value.
                    discount = (int)((float.Parse(this.AvatarItemInfo.SaleCoin) / float.Parse(this.AvatarItemInfo.Coin)) * 100);
                    discount = 100 - discount;

                    this.ObjList[(int)kObjectType.label_Discount].GetComponent<UILabel>().text = csGameManager.GetString("F000004").Replace("@d", discount.ToString());
                }
                // The price label shows Coin, then the bracketed tag text and an arrow, then
                // SaleCoin.
                if (this.ObjList[(int)kObjectType.label_price] != null)
                    this.ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = this.AvatarItemInfo.Coin + "[A8154D] > " + this.AvatarItemInfo.SaleCoin;

            }
            else if (this.AvatarItemInfo != null && int.Parse(this.AvatarItemInfo.CollectionCnt) > 0)
            {
                // This branch runs only when there is no sale price. A positive CollectionCnt
                // reuses the discount block to show the G000015 text with the count, and the price
                // label shows SaleCoin alone.
                if (this.ObjList[(int)kObjectType.obj_Discount] != null)
                    this.ObjList[(int)kObjectType.obj_Discount].SetActive(true);
                if (this.ObjList[(int)kObjectType.label_Discount] != null)
                {
                    this.ObjList[(int)kObjectType.label_Discount].GetComponent<UILabel>().text = csGameManager.GetString("G000015").Replace("@d", this.AvatarItemInfo.CollectionCnt);
                }
                if (this.ObjList[(int)kObjectType.label_price] != null)
                    this.ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = this.AvatarItemInfo.SaleCoin;
            }
            else
            {
                // With no sale and no collection count, the discount block is hidden and SaleCoin
                // is shown as the price.
                if (this.ObjList[(int)kObjectType.obj_Discount] != null)
                    this.ObjList[(int)kObjectType.obj_Discount].SetActive(false);
                if (this.ObjList[(int)kObjectType.label_price] != null)
                    this.ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = this.AvatarItemInfo.SaleCoin;

            }

            if (this.ObjList[(int)kObjectType.label_name] != null)
                this.ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = this.AvatarItemInfo.Name;

            if (this.ObjList[(int)kObjectType.label_type] != null)
            {
                string style = string.Empty;

                // An unknown style code leaves style empty, so @s in the C000012 template is
                // replaced with nothing.
                switch (this.AvatarItemInfo.Style)
                {
                    case kNormal:
                        style = csGameManager.GetString("CM00014");
                        break;
                    case kCute:
                        style = csGameManager.GetString("CM00015");
                        break;
                    case kBeauty:
                        style = csGameManager.GetString("CM00016");
                        break;
                    case kCarrier:
                        style = csGameManager.GetString("CM00017");
                        break;

                }
                this.ObjList[(int)kObjectType.label_type].GetComponent<UILabel>().text = csGameManager.GetString("C000012").Replace("@s", style);
            }

            // When C.IsLoadResource is true, the thumbnail loads synchronously from AvatarItem/
            // plus ItemID. Otherwise each InitProc call adds a new ResourcesLoadFromLocal
            // component to this object, and evFinishedLoad assigns the texture once the asset
            // bundle image arrives.
            if (C.IsLoadResource)
            {
                Texture texture = ResourcesLoadFromLocal.Load("AvatarItem/" + this.AvatarItemInfo.ItemID);
                if (this.ObjList[(int)kObjectType.texture_item] != null)
                    this.ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = texture;
            }
            else
            {
                ResourcesLoadFromLocal rscLoader = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
                rscLoader.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("AvatarItem/"), this.AvatarItemInfo.ItemID, evFinishedLoad);
            }
        }
        else if (this.SetItemInfo != null)
        {
            // Set items carry integer prices, so nothing is parsed; they have no collection-count
            // case, no info label and no style label.
            if (this.SetItemInfo != null && this.SetItemInfo.SaleCoin > 0 && this.SetItemInfo.SaleCoin != this.SetItemInfo.Coin)
            {
                if (this.ObjList[(int)kObjectType.obj_Discount] != null)
                    this.ObjList[(int)kObjectType.obj_Discount].SetActive(true);
                if (this.ObjList[(int)kObjectType.label_Discount] != null)
                {
                    int discount = 0;
                    // Same formula as for avatar items: Coin 1000 and SaleCoin 800 give 80, shown
                    // as a discount of 20.
                    discount = (int)(((float)this.SetItemInfo.SaleCoin / (float)this.SetItemInfo.Coin) * 100);
                    discount = 100 - discount;

                    this.ObjList[(int)kObjectType.label_Discount].GetComponent<UILabel>().text = csGameManager.GetString("F000004").Replace("@d", discount.ToString());
                }
                if (this.ObjList[(int)kObjectType.label_price] != null)
                    this.ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = this.SetItemInfo.Coin + "[A8154D] > " + this.SetItemInfo.SaleCoin;
            }
            else
            {
                if (this.ObjList[(int)kObjectType.obj_Discount] != null)
                    this.ObjList[(int)kObjectType.obj_Discount].SetActive(false);
                if (this.ObjList[(int)kObjectType.label_price] != null)
                    this.ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = this.SetItemInfo.SaleCoin.ToString();
            }

            if (this.ObjList[(int)kObjectType.label_name] != null)
                this.ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = this.SetItemInfo.Name;

            if (this.ObjList[(int)kObjectType.sprite_new] != null)
                this.ObjList[(int)kObjectType.sprite_new].SetActive(this.SetItemInfo.IsNew);

            if (C.IsLoadResource)
            {
                Texture texture = ResourcesLoadFromLocal.Load("Package/" + SetItemInfo.PackageId);
                if (this.ObjList[(int)kObjectType.texture_item] != null)
                    this.ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = texture;
            }
            else
            {
                ResourcesLoadFromLocal rscLoader = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
                rscLoader.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Package/"), SetItemInfo.PackageId, evFinishedLoad);
            }
        }
        else
        {
            MyDebug.Log("avatar info null");
        }

        // The checkbox appears only in remove mode and only on unselected rows, the same rule
        // setRemoveMode and IsRemoveCheckOn use.
        if (this.ObjList[(int)kObjectType.checkBox] != null)
            this.ObjList[(int)kObjectType.checkBox].SetActive(this.IsRemoveMode && !this.IsSelected);
        this.setSelectImage();
    }

    /// <summary>
    /// revove mode 초기화
    /// </summary>
    /// <param name="flag"></param>
    public void InitRemoveMode(bool flag)
    {
        // Only stores the flag; unlike setRemoveMode it touches no UI, so the checkbox follows it
        // at the next InitProc.
        this.IsRemoveMode = flag;
    }

    protected override void Update()
    {
        base.Update();
    }

    #endregion

    /// <summary>
    /// Leaves the child objects as they are.
    /// </summary>
    protected override void setChildNonActive()
    {

    }

    protected override void setChildOnActive()
    {
        // Reruns the full fill. For avatar items it then sets the checkbox from selection and
        // remove mode again; for set items it repeats the price, name and new-badge fill that
        // InitProc already did.
        this.InitProc();

        if (this.AvatarItemInfo != null)
        {
            if (this._selected)
            {
                if (this.ObjList[(int)kObjectType.checkBox] != null)
                    this.ObjList[(int)kObjectType.checkBox].SetActive(false);
            }
            else
            {
                if (this.ObjList[(int)kObjectType.checkBox] != null)
                    this.ObjList[(int)kObjectType.checkBox].SetActive(this.IsRemoveMode);
            }
        }
        else if (this.SetItemInfo != null)
        {
            if (this.SetItemInfo != null && this.SetItemInfo.SaleCoin > 0 && this.SetItemInfo.SaleCoin != this.SetItemInfo.Coin)
            {
                if (this.ObjList[(int)kObjectType.obj_Discount] != null)
                    this.ObjList[(int)kObjectType.obj_Discount].SetActive(true);
                if (this.ObjList[(int)kObjectType.label_Discount] != null)
                {
                    int discount = 0;
                    discount = (int)(((float)this.SetItemInfo.SaleCoin / (float)this.SetItemInfo.Coin) * 100);
                    discount = 100 - discount;
                    this.ObjList[(int)kObjectType.label_Discount].GetComponent<UILabel>().text = csGameManager.GetString("F000004").Replace("@d", discount.ToString());
                }
                if (this.ObjList[(int)kObjectType.label_price] != null)
                    this.ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = this.SetItemInfo.Coin + "[A8154D] > " + this.SetItemInfo.SaleCoin;
            }
            else
            {
                if (this.ObjList[(int)kObjectType.obj_Discount] != null)
                    this.ObjList[(int)kObjectType.obj_Discount].SetActive(false);
                if (this.ObjList[(int)kObjectType.label_price] != null)
                    this.ObjList[(int)kObjectType.label_price].GetComponent<UILabel>().text = this.SetItemInfo.SaleCoin.ToString();
            }

            if (this.ObjList[(int)kObjectType.label_name] != null)
                this.ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = this.SetItemInfo.Name;

            if (this.ObjList[(int)kObjectType.sprite_new] != null)
                this.ObjList[(int)kObjectType.sprite_new].SetActive(this.SetItemInfo.IsNew);
        }
    }



    protected override void OnClick()
    {
        // Outside remove mode the base click runs. In remove mode the click only flips the
        // checkbox, reading the checkBox slot with no null check, so that slot must be filled.
        if (!this.IsRemoveMode)
        {
            base.OnClick();
        }
        else
        {
            // remove mode ( : checkbox만 동작 )
            if (this.IsRemoveMode)
            {
                UICheckbox checker = this.ObjList[(int)kObjectType.checkBox].GetComponent<UICheckbox>();
                checker.isChecked = !checker.isChecked;
            }
        }

    }


    private void OnBuy()
    {

        // The avatar item is tried first. The set-item event fires only when that branch did not,
        // which includes an avatar item whose event has no subscriber.
        if (this.AvatarItemInfo != null && this.evBuyAvatarItem != null)
        {
            this.evBuyAvatarItem(this.AvatarItemInfo);
        }
        else if (this.SetItemInfo != null && this.evBuySetItem != null)
        {
            this.evBuySetItem(this.SetItemInfo);
        }
    }

    // 상세보기
    private void OnInfo()
    {
        // Creates the detail view under the object tagged MainPanel. A set item opens it without
        // assigning any item info. Subscribing evItemSet lets the detail view trigger this row's
        // click.
        GameObject detail_obj = csAvatarItemDetail.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));

        csAvatarItemDetail detailCtrl = detail_obj.GetComponent<csAvatarItemDetail>();
        if (this.AvatarItemInfo != null)
        {
            detailCtrl.AvatarItemInfo = this.AvatarItemInfo;
        }
        detailCtrl.evItemSet += this.evItemSet;

    }



    #region Public Functions

    public void setSelect(bool flag)
    {
        // Returns early when the state is unchanged. Only the frame sprite is refreshed; the
        // checkbox is left as is until setRemoveMode or InitProc runs.
        if (this._selected == flag)
            return;

        this._selected = flag;
        this.setSelectImage();
    }

    public void setSelectImage()
    {
        if (this.ObjList[(int)kObjectType.sprite_frameOn] != null)
            this.ObjList[(int)kObjectType.sprite_frameOn].SetActive(this._selected);
    }

    public void setRemoveMode(bool flag)
    {
        this.IsRemoveMode = flag;

        // Selected rows always hide the checkbox. Unselected rows show it in remove mode, and
        // entering remove mode unchecks it, so an earlier tick does not carry over.
        if (this.IsSelected)
        {
            if (this.ObjList[(int)kObjectType.checkBox] != null)
                this.ObjList[(int)kObjectType.checkBox].SetActive(false);
        }
        else
        {
            if (this.ObjList[(int)kObjectType.checkBox] != null)
                this.ObjList[(int)kObjectType.checkBox].SetActive(this.IsRemoveMode);

            if (this.IsRemoveMode)
            {
                if (this.ObjList[(int)kObjectType.checkBox] != null)
                    this.ObjList[(int)kObjectType.checkBox].GetComponent<UICheckbox>().isChecked = false;
            }
        }

    }

    private void evItemSet()
    {
        // Callback from the detail view. It clicks the row only for an unselected avatar item, so
        // an already selected row gets no click.
        if (this.AvatarItemInfo != null && !this._selected)
            this.OnClick();
    }

    private void evFinishedLoad(Texture2D tex)
    {
        // Callback for the asset bundle load started in InitProc; it receives the loaded image and
        // shows it in the item texture.
        this.ObjList[(int)kObjectType.texture_item].GetComponent<UITexture>().mainTexture = (Texture)tex;
    }

    public bool IsRemoveCheckOn()
    {
        // True only for an unselected row in remove mode whose checkbox is ticked; this is the
        // per-row test for removal.
        return this.IsRemoveMode && !this.IsSelected && this.ObjList[(int)kObjectType.checkBox].GetComponent<UICheckbox>().isChecked;
    }

    #endregion
}
