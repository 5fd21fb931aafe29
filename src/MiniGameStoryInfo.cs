/// <summary>
/// Immutable mini-game result. Every value comes from one of the constructors.
/// </summary>
public class MiniGameStoryInfo
{
    private string _game_kind = string.Empty;
    public string GameKind
    {
        get
        {
            return _game_kind;
        }
    }

    private int _talk_pt;
    public int TalkPt
    {
        get
        { return _talk_pt; }
    }

    private int _gacha_pt;
    public int GachaPt
    {
        get
        { return _gacha_pt; }
    }

    private int _my_rank;
    public int MyRank
    {
        get
        { return _my_rank; }
    }

    private int _score;
    public int Score
    {
        get
        { return _score; }
    }

    private int _coin;
    public int Coin
    {
        get
        { return _coin; }
    }

    private int _hp;
    public int Hp
    {
        get
        { return _hp; }
    }

    private int _need_hp;
    public int NeedHp
    {
        get
        { return _need_hp; }
    }

    /// <summary>
    /// GameKind keeps its string.Empty initializer here, so it is never null from this constructor.
    /// </summary>
    public MiniGameStoryInfo()
    {
        _talk_pt = 0;
        _gacha_pt = 0;
        _my_rank = 0;
        _score = 0;
        _hp = 0;
        _need_hp = 0;
        _coin = 0;
    }

    /// <summary>
    /// 미니게임 결과 정보를 담은 클래스
    /// </summary>
    /// <param name="game_kind">미니게임 종류</param>
    /// <param name="score">점수</param>
    /// <param name="talk_pt">토크 아이템</param>
    /// <param name="gacha_pt">GetPon</param>
    /// <param name="my_rank">내 순위</param>
    /// <param name="hp">하트(HP)</param>
    /// <param name="need_hp">HP를 회복시키기 위하여 필요한 금액[HP회복 단가]</param>
    /// <param name="coin">코인</param>
    public MiniGameStoryInfo(string game_kind, int score, int talk_pt,
        int gacha_pt, int my_rank, int hp, int need_hp, int coin)
    {
        // game_kind is stored as given and may be null.
        _game_kind = game_kind;
        _talk_pt = talk_pt;
        _gacha_pt = gacha_pt;
        _my_rank = my_rank;
        _score = score;
        _hp = hp;
        _need_hp = need_hp;
        _coin = coin;
    }

    /// <summary>
    /// 미니게임 HP(생명) 정보만을 가지고 있는 클래스
    /// </summary>
    /// <param name="hp">하트(HP)</param>
    /// <param name="need_hp">HP를 회복시키기 위하여 필요한 금액[HP회복 단가]</param>
    public MiniGameStoryInfo(int hp, int need_hp)
    {
        // Holds only HP data; all other values are zeroed and GameKind is empty, so callers cannot
        // tell this apart from a zero score by value alone.
        _game_kind = string.Empty;
        _talk_pt = 0;
        _gacha_pt = 0;
        _my_rank = 0;
        _score = 0;
        _coin = 0;

        _hp = hp;
        _need_hp = need_hp;
    }

}
