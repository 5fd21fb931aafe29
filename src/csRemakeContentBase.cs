/*
 * Keeps a table of item rows built from two prefabs: clothes rows that carry a csAvatarItemInfo,
 * and remake rows that carry an index, an item id and a tutorial flag. Each row's touch event is
 * routed to a handler. The handler deselects the first other selected row it finds, selects the
 * touched row, then raises evTouchAvatarItem with the item's name and ability. The sendListItem
 * overloads hand a row to another list, remove it from this table and select whichever row is then
 * found at the freed index. Selection state lives on the rows themselves, so every lookup scans
 * _tableManager.List.
 */
using UnityEngine;
using System.Collections.Generic;

public class csRemakeContentBase : MonoBehaviour
{
    [SerializeField]
    protected csRemake _remake         = null;
    [SerializeField]
    protected csTableItemManager _tableManager = null;

    public delegate void TouchAvatarItem(string itemName, string itemBeauty);
    /// <summary>
    /// Raised on every touch, including a touch on a row that was already selected; subscribers
    /// receive the item's Name and its Ability value in the itemBeauty parameter.
    /// </summary>
    public event TouchAvatarItem evTouchAvatarItem;

    private bool _isTutorial            = false;
    /// <summary>
    /// The clothes-row sendListItem passes this value to the receiving list's addTableItem as the
    /// new row's tutorial flag.
    /// </summary>
    public bool IsTutorial
    {
        get { return _isTutorial; }
        set { _isTutorial = value; }
    }

    // Avatar_Item add
    public virtual void addTableItem(csAvatarItemInfo itemInfo)
    {
        // When the factory returns null, the item info is dropped and no handler is wired.
        GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "MyClothes/ClothesListItem", -1);
        if(item != null)
        {
            MyDebug.Log("itemInfo.ItemIdx : " + itemInfo.ItemIdx);
            csClothesListItem comp = null; 
            comp = item.GetComponent<csClothesListItem>();
            comp.AvatarItemInfo = itemInfo;
            // This subscription is what lets a touch reach evTouchItemFromCloset, which casts the
            // sender back to csClothesListItem.
            comp.evTouchItem   += new csTableItemBase.TableTouchItem<csTableItemBase>(evTouchItemFromCloset<csTableItemBase>);
            comp.InitRemoveMode(false);
            comp.IsShowStyleMode = false;
            // The first row added to an empty table starts selected, so the list opens with a
            // selection; later rows start unselected.
            if(_tableManager.getItemCount() == 1)
            {
                comp.setSelect(true);
            }
        }
    }

    public virtual void addTableItem(string idx, string itemid, bool isTutorial)
    {
        // Remake rows use their own prefab and a different second factory argument than clothes
        // rows. InitItem must run before the row's Start, because Start loads the texture by id.
        GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Remake/RemakeListItem", -30);
        if(item != null)
        {
            csRemakeListItem comp = null;
            comp = item.GetComponent<csRemakeListItem>();
            comp.InitItem(idx, itemid,isTutorial);

            comp.evTouchItem   += new csTableItemBase.TableTouchItem<csTableItemBase>(evTouchItem<csTableItemBase>);

            if(_tableManager.getItemCount() == 1)
            {
                comp.setSelect(true);
            }
        }
    }

    private void setSelectItem(csRemakeListItem item)
    {
        item.setSelect(true);
    }

    private void setDeselectItem(int index)
    {
        GameObject obj = _tableManager.itemAtIndex(index);
        if(obj != null)
        {
            csClothesListItem comp = obj.GetComponent<csClothesListItem>();
            comp.setSelect(false);
        }
    }

    // 선택되어있는 놈을 가져온다
    private csRemakeListItem getSelectedItemAtItem(csRemakeListItem myItem)
    {
        csRemakeListItem retItem = null;
        csRemakeListItem item    = null;

        foreach(GameObject obj in _tableManager.List)
        {
            item = obj.GetComponent<csRemakeListItem>();
            // Skips rows without the component and the touched row itself, matched by Index. The
            // loop stops at the first other selected row, so only one selected row is ever
            // returned.
            if(item == null || myItem.Index == item.Index){
                continue;
            }else if(item != null){
                if(item.IsSelected){
                    retItem = item;
                    break;
                }
            }
        }
        return retItem;
    }

    // 선택되어있는 놈을 가져온다
    private csClothesListItem getSelectedItemAtItem(csClothesListItem myItem)
    {
        csClothesListItem retItem = null;
        csClothesListItem item    = null;

        foreach(GameObject obj in _tableManager.List)
        {
            item = obj.GetComponent<csClothesListItem>();
            if(item == null || myItem.Index == item.Index){
                continue;
            }else if(item != null){
                if(item.IsSelected){
                    retItem = item;
                    break;
                }
            }
        }
        return retItem;
    }
    /// <summary>
    /// Touching an unselected row deselects the first other selected row, if there is one, and
    /// selects the touched row. Touching a selected row changes nothing but still raises
    /// evTouchAvatarItem. The cast assumes the sender is a csClothesListItem.
    /// </summary>
    private void evTouchItemFromCloset<T>(T item) where T : class
    {
        csClothesListItem comp = item as csClothesListItem;
        if(!comp.IsSelected)
        {
            csClothesListItem myItem = getSelectedItemAtItem(comp);
            if(myItem == null){
                comp.setSelect(true);
            }else{
                myItem.setSelect(false);
                comp.setSelect(true);
            }
        }

        if(evTouchAvatarItem != null)
        {
            csAvatarItemInfo itemInfo = comp.AvatarItemInfo;
            evTouchAvatarItem(itemInfo.Name, itemInfo.Ability);
        }
    }

    /// <summary>
    /// Same flow for remake rows, except that the item info comes from getItemInfo, which looks the
    /// id up and writes the row's index into it.
    /// </summary>
    private void evTouchItem<T>(T item) where T : class
    {
        csRemakeListItem comp = item as csRemakeListItem;
        if(!comp.IsSelected)
        {
            csRemakeListItem myItem = getSelectedItemAtItem(comp);
            if(myItem == null){
                comp.setSelect(true);
            }else{
                myItem.setSelect(false);
                comp.setSelect(true);
            }
        }

        if(evTouchAvatarItem != null)
        {
            csAvatarItemInfo itemInfo = comp.getItemInfo();
            evTouchAvatarItem(itemInfo.Name, itemInfo.Ability);
        }
    }

    public void sendListItem(csRemakeListItem item , csRemakeItemList list)
    {
        // Adds the row to the target list only when the target's Kind equals the row's ReformKind.
        // The row is removed from this table in either case.
        if(list.Kind.Equals(item.getItemInfo().ReformKind))
        {
            MyDebug.Log("Kind : " + item.getItemInfo().ReformKind);
            list.addTableItem(item.getItemInfo());
        }

        MyDebug.Log("list.Kind : " + list.Kind);
        MyDebug.Log("Kind : " + item.getItemInfo().ReformKind);

        // The index is saved before removal so that the row found at that slot afterwards can be
        // selected. Example: with four rows, moving row 3 leaves three rows, and setItemSelect
        // clamps 3 to 2.
        int index = item.Index;
        _tableManager.removeItemToIndex(item.Index);

        setItemSelect(index);
    }

    public void sendListItem(csClothesListItem item , csRemakeContentBase list)
    {
        MyDebug.Log("item.AvatarItemInfo.ItemIdx : " + item.AvatarItemInfo.ItemIdx);
        list.addTableItem(item.AvatarItemInfo.ItemIdx, item.AvatarItemInfo.ItemID,IsTutorial);
        int index = item.Index;
        _tableManager.removeItemToIndex(item.Index);

        setItemSelectClothes(index);

    }
    // 선택되어있는놈을 가져온다
    public csRemakeListItem getSelectedItem()
    {
        // Returns the first selected remake row, or null. Each unselected row resets item to null,
        // so a scan that finds nothing ends with null.
        csRemakeListItem item = null;
        foreach(GameObject obj in _tableManager.List)
        {
            item = obj.GetComponent<csRemakeListItem>();
            if(item != null)
            {
                if(item.IsSelected){
                    break;
                }else{
                    item = null;
                }
            }
        }
        return item;
    }

    public csClothesListItem getSelectedTableItem()
    {
        csClothesListItem item = null;
        foreach(GameObject obj in _tableManager.List)
        {
            item = obj.GetComponent<csClothesListItem>();
            if(item != null)
            {
                if(item.IsSelected){
                    break;
                }else{
                    item = null;
                }
            }
        }
        return item;
    }

    /// <summary>
    /// Does nothing on an empty table. An index at or past the end is clamped to the last row:
    /// index 5 with 3 rows selects row 2. Rows that are already selected are not deselected here.
    /// </summary>
    public void setItemSelect(int index)
    {
        if(_tableManager.getItemCount() == 0)
        {
            return;
        }
        else{
            if(index >= _tableManager.getItemCount())
            {
                index = _tableManager.getItemCount() - 1;
            }
        }

        GameObject obj = _tableManager.itemAtIndex(index);
        if(obj != null)
        {
            csRemakeListItem comp = obj.GetComponent<csRemakeListItem>();
            if(comp != null)
            {
                comp.setSelect(true);
            }
        }
    }

    /// <summary>
    /// Clothes-row counterpart of setItemSelect, with the same empty check and clamping.
    /// </summary>
    public void setItemSelectClothes(int index)
    {
        if(_tableManager.getItemCount() == 0)
        {
            return;
        }
        else{
            if(index >= _tableManager.getItemCount())
            {
                index = _tableManager.getItemCount() - 1;
            }
        }

        GameObject obj = _tableManager.itemAtIndex(index);
        if(obj != null)
        {
            csClothesListItem comp = obj.GetComponent<csClothesListItem>();
            if(comp != null)
            {
                comp.setSelect(true);
            }
        }
    }

    public string getCountString()
    {
        return _tableManager.getItemCount().ToString();
    }
}
