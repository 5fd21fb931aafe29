/// <summary>
/// Swap data for the Mission scene: a story mission by its id, or a side-story mission by its
/// event, character, scenario, scene and stage with the two clear flags.
/// </summary>
public class csMissionSwapData : csSceneSwapData
{
    private csMission.Type _type;
    private int _mission_id;
    private int _event_id;
    private byte _char_no;
    private int _sce_id;
    private int _scene_no;
    private int _stage_no;
    private bool _isCleared1st;
    private bool _isCleared2nd;

    public csMission.Type Type { get { return _type; } }
    public int MissionId { get { return _mission_id; } }
    public int EventId { get { return _event_id; } }
    public byte CharNo { get { return _char_no; } }
    public int SceId { get { return _sce_id; } }
    public int SceneNo { get { return _scene_no; } }
    public int StageNo { get { return _stage_no; } }
    public bool IsCleared1st { get { return _isCleared1st; } }
    public bool IsCleared2nd { get { return _isCleared2nd; } }

    public csMissionSwapData(csMission.Type type, int mission_id)
        : base()
    {
        _type = type;
        _mission_id = mission_id;
    }

    public csMissionSwapData(csMission.Type type, int event_id, byte char_no, int sce_id, int scene_no, int stage_no, bool isCleared1st, bool isCleared2nd)
        : base()
    {
        _type = type;
        _event_id = event_id;
        _char_no = char_no;
        _sce_id = sce_id;
        _scene_no = scene_no;
        _stage_no = stage_no;
        _isCleared1st = isCleared1st;
        _isCleared2nd = isCleared2nd;
    }
}
