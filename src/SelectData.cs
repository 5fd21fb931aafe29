/// <summary>
/// Holds one choice entry as eight properties over private fields, with no checks or side effects:
/// each setter stores its value and each getter returns it.
/// </summary>
public class SelectData
{
    /// <summary>
    /// Backs SelectNo; it sits apart from the other fields but works the same way.
    /// </summary>
    private int _select_no;
    #region Property
    public byte CharNo
    {
        get { return _char_no; }
        set { _char_no = value; }
    }

    public string ChoiceText
    {
        get { return _choice_text; }
        set { _choice_text = value; }
    }

    public int Link
    {
        get { return _link; }
        set { _link = value; }
    }

    public int Point
    {
        get { return _point; }
        set { _point = value; }
    }

    public byte Route
    {
        get { return _route; }
        set { _route = value; }
    }

    public byte SceneNo
    {
        get { return _scene_no; }
        set { _scene_no = value; }
    }

    public int SelectNo
    {
        get { return _select_no; }
        set { _select_no = value; }
    }

    public byte StageNo
    {
        get { return _stage_no; }
        set { _stage_no = value; }
    }

    #endregion

    #region Private Parameters

    private byte _char_no;
    private byte _stage_no;
    private byte _scene_no;
    private byte _route;

    /// <summary>
    /// Backs ChoiceText; unlike the numeric fields, which start at zero, it reads null until set.
    /// </summary>
    private string _choice_text;

    private int _point;
    private int _link;
    #endregion
}
