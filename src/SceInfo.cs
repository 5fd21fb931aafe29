using System;
using UnityEngine;

/// <summary>
/// The player's progress on one main-story stage, as the server lists it; the love data screen
/// reads the stage, the route and work chosen, whether it was saved and whether its voice is open.
/// </summary>
[Serializable]
public class SceInfo
{
    [SerializeField] private byte _stage_no;
    [SerializeField] private byte _route;
    [SerializeField] private byte _work;
    [SerializeField] private bool _is_save;
    [SerializeField] private byte _use_voice;

    public SceInfo(string item_part_no, string item_stage_no, string item_char_no, string item_route, string item_work,
        string item_open_scene, string item_thrill_scene, string item_charm_scene, string item_cur_idx,
        string item_mission, string item_mission_id, string item_up_thrill, string item_up_charm,
        string item_clear, string item_stored, string item_use_miracle, string item_use_scope,
        string item_use_voice, string item_last_fashion_check)
    {
        _stage_no = csAssistFunc.getByteParser(item_stage_no);
        _route = csAssistFunc.getByteParser(item_route);
        _work = csAssistFunc.getByteParser(item_work);
        _is_save = csAssistFunc.getByteParser(item_stored) > 0;
        _use_voice = csAssistFunc.getByteParser(item_use_voice);
    }

    public byte StageNo { get { return _stage_no; } }
    public byte Route { get { return _route; } }
    public byte Work { get { return _work; } }
    public bool IsSave { get { return _is_save; } }
    public byte UseVoice { get { return _use_voice; } }
}
