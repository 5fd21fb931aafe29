/// <summary>
/// Swap data for the LoadStory scene: the story type to load and what that type needs (event and
/// scenario ids, stage, scene, route and work, the event story id, the character to call, the
/// mini game result, the fan club).
/// </summary>
public class csLoadStorySwapData : csSceneSwapData
{
    private StoryType _story_type;
    private string _event_id = string.Empty;
    private string _story_id = string.Empty;
    private string[] _gacha_story_ids;
    private int _stage;
    private int _scene;
    private int _route;
    private int _work;
    private int _char_no;
    private int _event_story_id;
    private string _fanclub_story_id = string.Empty;
    private csFanclubInfo _fanclub_info;
    private string _banner_path = string.Empty;
    private csSubStoryReplayInfo _replay_info;
    private string _game_kind = string.Empty;
    private string _g_idx = string.Empty;
    private string _score = string.Empty;
    private MiniGamePlayInfo _play_info;

    public StoryType StoryType { get { return _story_type; } }
    public string EventId { get { return _event_id; } }
    public string StoryId { get { return _story_id; } }
    public string[] GachaStoryIds { get { return _gacha_story_ids; } }
    public int Stage { get { return _stage; } }
    public int Scene { get { return _scene; } }
    public int Route { get { return _route; } }
    public int Work { get { return _work; } }

    /// <summary>
    /// The character of a CHAR_CALL story (the name is spelled so by its callers).
    /// </summary>
    public int CahrNo { get { return _char_no; } }

    public int EventStoryId { get { return _event_story_id; } set { _event_story_id = value; } }
    public string FanclubStoryId { get { return _fanclub_story_id; } set { _fanclub_story_id = value; } }
    /// <summary>
    /// The fan club of a FANCLUB story; its event is the story's event (EventId).
    /// </summary>
    public csFanclubInfo FanclubInfo
    {
        get { return _fanclub_info; }
        set
        {
            _fanclub_info = value;
            if (value != null)
            {
                _event_id = value.EventId;
            }
        }
    }
    public string BannerPath { get { return _banner_path; } set { _banner_path = value; } }
    public csSubStoryReplayInfo ReplayInfo { get { return _replay_info; } set { _replay_info = value; } }
    public string GameKind { get { return _game_kind; } }
    public string GIdx { get { return _g_idx; } }
    public string Score { get { return _score; } }
    public MiniGamePlayInfo PlayInfo { get { return _play_info; } }

    /// <summary>
    /// No story type: the type stays at its default value.
    /// </summary>
    public csLoadStorySwapData(csGameManager.SceneState prev)
        : base(prev, 0, 0)
    {
    }

    public csLoadStorySwapData(csGameManager.SceneState prev, StoryType type)
        : base(prev, 0, 0)
    {
        _story_type = type;
    }

    /// <summary>
    /// CHAR_CALL: the character to call.
    /// </summary>
    public csLoadStorySwapData(csGameManager.SceneState prev, StoryType type, int char_no)
        : base(prev, 0, 0)
    {
        _story_type = type;
        _char_no = char_no;
    }

    /// <summary>
    /// REPLAY and FASHION_CHECK: stage, route and work.
    /// </summary>
    public csLoadStorySwapData(csGameManager.SceneState prev, StoryType type, int stage, int route, int work)
        : base(prev, 0, 0)
    {
        _story_type = type;
        _stage = stage;
        _route = route;
        _work = work;
    }

    /// <summary>
    /// One scenario of an event: the event id, the scenario id and the stage.
    /// </summary>
    public csLoadStorySwapData(csGameManager.SceneState prev, StoryType type, string event_id, string story_id, int stage)
        : base(prev, 0, 0)
    {
        _story_type = type;
        _event_id = event_id;
        _story_id = story_id;
        _stage = stage;
    }

    /// <summary>
    /// GACHA_ALL: the event id, the scenario ids read one after another, and the stage.
    /// </summary>
    public csLoadStorySwapData(csGameManager.SceneState prev, StoryType type, string event_id, string[] gacha_story_ids, int stage)
        : base(prev, 0, 0)
    {
        _story_type = type;
        _event_id = event_id;
        _gacha_story_ids = gacha_story_ids;
        _stage = stage;
    }

    /// <summary>
    /// A side story or new-character story: the event id, the scenario id, the stage and the scene.
    /// </summary>
    public csLoadStorySwapData(csGameManager.SceneState prev, StoryType type, string event_id, string story_id, int stage, int scene)
        : base(prev, 0, 0)
    {
        _story_type = type;
        _event_id = event_id;
        _story_id = story_id;
        _stage = stage;
        _scene = scene;
    }

    /// <summary>
    /// MINI_GAME_RESULT: the game kind, the game index, the score and the play record.
    /// </summary>
    public csLoadStorySwapData(csGameManager.SceneState prev, StoryType type, string game_kind, string g_idx, string score, MiniGamePlayInfo play_info)
        : base(prev, 0, 0)
    {
        _story_type = type;
        _game_kind = game_kind;
        _g_idx = g_idx;
        _score = score;
        _play_info = play_info;
    }
}
