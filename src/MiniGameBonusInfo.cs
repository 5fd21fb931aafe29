/// <summary>
/// Immutable result of a bonus mini-game; values are fixed by the constructor and only readable.
/// </summary>
public class MiniGameBonusInfo
{
    private float _playTime;

    public float PlayTime
    {
        get { return _playTime; }
    }

    private int _scoreRing;

    public int ScoreRing
    {
        get { return _scoreRing; }
    }

    private int _scoreHeart;

    public int ScoreHeart
    {
        get { return _scoreHeart; }
    }

    /// <summary>
    /// important wrong
    /// </summary>
    private int _scoreBomb;

    public int ScoreBomb
    {
        get { return _scoreBomb; }
    }

    /// <summary>
    /// max score;
    /// </summary>
    private int _maxScore;

    public int MaxScore
    {
        get { return _maxScore; }
    }

    /// <summary>
    /// The empty constructor gives all-zero scores and an empty background.
    /// </summary>
    public MiniGameBonusInfo()
    {
        _playTime = 0.0f;
        _scoreRing = 0;
        _scoreHeart = 0;
        _scoreBomb = 0;
        _maxScore = 0;
        _bg = string.Empty;
    }

    /// <summary>
    /// 미니게임(보너스)의 전체 결과 정보를 담고있다.
    /// 성공, 실패 모두 이를 반환한다.
    /// </summary>
    /// <param name="playTime">타이머의 총합</param>
    /// <param name="ring">정답 개수</param>
    /// <param name="heart">회복 개수</param>
    /// <param name="bomb">오답 개수</param>
    /// <param name="max">최고 점수</param>
    public MiniGameBonusInfo(float playTime, int ring, int heart, int bomb, int max
                            , string bg)
    {
        _playTime = playTime;
        _scoreRing = ring;
        _scoreHeart = heart;
        _scoreBomb = bomb;
        _maxScore = max;
        // bg is stored as given and may be null, unlike the empty-string default.
        _bg = bg;
    }

    private string _bg = string.Empty;

    public string Bg
    {
        get { return _bg; }
    }

}
