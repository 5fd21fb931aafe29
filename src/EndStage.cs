/// <summary>
/// Holds the settings for one stage's end as eight get/set properties, each backed by its private
/// field with no checks. The byte properties hold 0 to 255 and the two ID properties a full int.
/// </summary>
public class EndStage
{
    #region Property

    public byte FashionCheck
    {
        get { return fashion_check; }
        set { fashion_check = value; }
    }

    public byte MaxRoute
    {
        get { return max_route; }
        set { max_route = value; }
    }

    public byte MaxWork
    {
        get { return max_work; }
        set { max_work = value; }
    }

    public byte Mission
    {
        get { return mission; }
        set { mission = value; }
    }

    public int MissionId
    {
        get { return mission_id; }
        set { mission_id = value; }
    }

    public byte NextStageNo
    {
        get { return next_stage_no; }
        set { next_stage_no = value; }
    }

    public byte SceEvt
    {
        get { return sce_evt; }
        set { sce_evt = value; }
    }

    public int SceEvtId
    {
        get { return sce_evt_id; }
        set { sce_evt_id = value; }
    }
    #endregion
    #region Private Parameter

    /// <summary>
    /// These fields are read and written only through the properties above, so a new instance reads
    /// zero everywhere until set.
    /// </summary>
    private byte mission;
    private int mission_id;
    private byte sce_evt;
    private int sce_evt_id;
    private byte next_stage_no;
    private byte fashion_check;
    private byte max_route;
    private byte max_work;
    #endregion
}
