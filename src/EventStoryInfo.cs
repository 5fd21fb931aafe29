using System;
using UnityEngine;

/// <summary>
/// An event story placed on a main-story stage: the stage, the item that opens it, its event id,
/// and whether the player has opened it.
/// </summary>
[Serializable]
public class EventStoryInfo
{
    [SerializeField] private byte _stage_no;
    [SerializeField] private int _item_id;
    [SerializeField] private int _sce_evt_id;
    [SerializeField] private bool _is_open;

    public EventStoryInfo(byte stageNo, int itemId, byte nextStageNo, int sceEvtId, bool isOpen)
    {
        _stage_no = stageNo;
        _item_id = itemId;
        _sce_evt_id = sceEvtId;
        _is_open = isOpen;
    }

    public byte StageNo { get { return _stage_no; } }
    public int ItemId { get { return _item_id; } }
    public int SceEvtId { get { return _sce_evt_id; } }
    public bool IsOpen { get { return _is_open; } set { _is_open = value; } }
}
