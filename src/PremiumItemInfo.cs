/*
 * Holds one premium item result: its numeric item id, a collection count, and scenario-event
 * fields whose open flag changes only through SetEventScenrioOpen. GetAvatarInfo looks up avatar
 * data by passing the id as a decimal string.
 */
using UnityEngine;

public class PremiumItemInfo
{
	int _item_id;

	bool _is_sce_evt;	// 시나리오가 오픈되었는가?
	int _sce_evt_id;

    int _collection_cnt;

    public PremiumItemInfo()
    {
    }

	public int ItemId
	{
		get { return _item_id; }
        set { _item_id = value; }
	}

    public int CollectionCnt
    {
        get { return _collection_cnt; }
        set { _collection_cnt = value; }
    }

    public bool IsSceEvt
    {
        get { return _is_sce_evt; }
    }

    public void SetEventScenrioOpen(bool isOpen)
    {
        _is_sce_evt = isOpen;
    }

    public int SceEvtId
    {
        get { return _sce_evt_id; }
        set { _sce_evt_id = value; }
    }

    //결과물 반환
    public csAvatarItemInfo GetAvatarInfo()
    {
        return csGameManager.GetAvatarInfo(ItemId.ToString());
    }
}
