/// <summary>
/// 스타일 체크 데이터 입니다.
/// </summary>
public class FashionCheckInfo
{
    /// <summary>
    /// Plain holder for one style check result; setters store values unchanged.
    /// </summary>
    private int _stage;

    public int Stage
    {
        get { return _stage; }
        set { _stage = value; }
    }

    private byte _fashion_level;

    /// <summary>
    /// 패션 레벨
    /// </summary>
    public byte FashionLevel
    {
        get { return _fashion_level; }
        set { _fashion_level = value; }
    }

    private byte _judgment;

    /// <summary>
    /// 패션 체크 판정 [0 : 성공, 1 : 실패]
    /// </summary>
    public byte Judgment
    {
        get { return _judgment; }
        set { _judgment = value; }
    }
		
	/// <summary>
	/// 추가된 스릴값
	/// </summary>
    private int _add_thrill;
    public int AddThrill
    {
        get { return _add_thrill; }
        set { _add_thrill = value; }
    }
		
	/// <summary>
	/// 스릴값
	/// </summary>
    private int _thrill;
    public int Thrill
    {
        get { return _thrill; }
        set { _thrill = value;}
    }

    private string _result_message = string.Empty;

    /// <summary>
    /// 패션 이전 단계 스릴값
    /// </summary>
    public int PrevThrill
    {
        // Derived, not stored: with Thrill 120 and AddThrill 20 this returns 100. It is only
        // meaningful after both are set.
        get { return _thrill - _add_thrill; }
    }

    public string ResultMessage
    {
        get { return _result_message; }
        set { _result_message = value; }
    }
}
