/*
 * Shows the reformable items of one kind. The items are fetched by a csRemakeParsingAvatarItems
 * component that Awake attaches, and its evFinished triggers setItems. setItems clears the table,
 * takes the cached list for _kind, skips any item whose index is already in the material table,
 * adds rows for the rest and reports the row count through evFinishedCount. setKind only switches
 * which cached list is shown, while reset makes the parser fetch again. IsTutorial is copied to
 * the parser before each rebuild or refetch, so its current value applies.
 */
using UnityEngine;
using System.Collections.Generic;

// 서버와의 요청은 외부에서 해준다
public class csRemakeItemList : csRemakeContentBase
{
    public delegate void LoadFinishedListCount(string count);
    public event LoadFinishedListCount evFinishedCount;

    private csRemakeParsingAvatarItems _itemManager = null;

    [SerializeField]
    private string _kind                            = "HM";

    public string Kind
    {
        get { return _kind; }
    }

    private void Awake()
    {
        // The parser's own Start sends the request, so rows appear only after its evFinished
        // fires.
        _itemManager = (csRemakeParsingAvatarItems)gameObject.AddComponent<csRemakeParsingAvatarItems>();
        _itemManager.IsTutorial = IsTutorial;
        _itemManager.evFinished += new csRemakeParsingAvatarItems.FinishedLoad(evFinishedParsing);
    }

	// Use this for initialization
	void Start ()
    {
        _tableManager.StartUpdate();
	}

    private void OnDestroy()
    {
        _tableManager.removeAllItem();        
    }
   
    public void StartUpdate()
    {
    }

    private void setItems()
    {
        _tableManager.removeAllItem();
        _itemManager.IsTutorial = IsTutorial;
        List<csAvatarItemInfo> list = _itemManager.getList(_kind);
        foreach(csAvatarItemInfo item in list)
        {
            // Requires _remake.MaterialTable to be assigned; an item already among the materials
            // is left out of this list.
            if(!_remake.MaterialTable.checkHaveMaterialList(item.ItemIdx))
            {
                // Under C.IsKorVer the row is built from the parsed info. Otherwise it is built
                // from index and id through the base remake-row overload, which bypasses the Kind
                // filter in the override below.
                if(C.IsKorVer)
                {
                    addTableItemFromlist(item);
                }
                else
                {
                    addTableItemFromlist(item.ItemIdx,item.ItemID);

                }
            }
        }

        if(evFinishedCount != null)
        {
            evFinishedCount(_tableManager.getItemCount().ToString());
            // 아이템 개수 표시
        }
    }

    public void reset()
    {
        _itemManager.IsTutorial = IsTutorial;
        _itemManager.reset();
    }

    // Avatar_Item add
    public void setKind(string kind)
    {   
        _tableManager.removeAllItemSafe();
        _tableManager.StartUpdate();

        _kind = kind;
        setItems();
    }

    private void addTableItemFromlist(csAvatarItemInfo itemInfo)
    {
        base.addTableItem(itemInfo);
    }

    private void addTableItemFromlist(string idx, string itemid)
    {
        csAvatarItemInfo itemInfo = csGameManager.GetAvatarInfo(itemid);
        base.addTableItem(idx, itemid,IsTutorial);
    }

    /// <summary>
    /// A row sent here from another list is added only when its looked-up Kind equals _kind. The
    /// isTutorial argument is ignored in favour of this list's IsTutorial.
    /// </summary>
    public override void addTableItem(string idx, string itemid, bool isTutorial)
    {
       csAvatarItemInfo itemInfo = csGameManager.GetAvatarInfo(itemid);
       if(itemInfo.Kind.Equals(_kind))
       {
            base.addTableItem(idx, itemid,IsTutorial);
       }
    }

    private void evFinishedParsing()
    {
        setItems();
    }

    private void addTableItemNoMaterial()
    {

    }
}
