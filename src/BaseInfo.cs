/*
 * Holds the client-side state of a player session: owned item counts, story progress, mini-game
 * flags and results, account and currency data, and app settings. csGameInfo is the Unity
 * component that owns one UserInfo, MiniGameInfo, StoryInfo and ItemInfo, plus the gacha and bonus
 * holders. It exposes them through getter-only properties, so callers change the shared objects in
 * place rather than replacing them. Its Awake assigns a persistent device ID from PlayerPrefs and
 * resolves the store type from a one-letter market code before reporting the store. ClearGameInfo
 * fans a reset out to most of the owned holders.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts of four consumable items. Unity serializes the private fields through SerializeField, and
/// the properties read and write them with no bounds check, so negative counts are stored as given.
/// </summary>
[Serializable]
public class ItemInfo
{
    public ItemInfo() { }
    [SerializeField] private int _full_candy;
    [SerializeField] private int _miracle_ticket;
    [SerializeField] private int _love_ticket;
    [SerializeField] private int _love_scope;

    public int FullCandy { get { return _full_candy; } set { _full_candy = value; } }
    public int LoveScope { get { return _love_scope; } set { _love_scope = value; } }
    public int LoveTicket { get { return _love_ticket; } set { _love_ticket = value; } }
    public int MiracleTicket { get { return _miracle_ticket; } set { _miracle_ticket = value; } }
    /// <summary>
    /// Zeroes all four counts; csGameInfo.ClearGameInfo calls this as part of a full reset.
    /// </summary>
    public void ClearInfo()
    {
        _full_candy = 0;
        _miracle_ticket = 0;
        _love_ticket = 0;
        _love_scope = 0;
    }
}

/// <summary>
/// Progress of the story being played, stored mostly as bytes, so a larger number cast in by a
/// caller wraps modulo 256. Also records which characters' first story is cleared and which
/// alternate endings are still required.
/// </summary>
[Serializable]
public class StoryInfo
{
    public StoryInfo() { }
    [SerializeField] private byte _currentPartNo;
    [SerializeField] private byte _currentChar;
    [SerializeField] private byte _currentStage;
    [SerializeField] private byte _currentViewScene;
    [SerializeField] private byte _currentScene;
    [SerializeField] private byte _currentRoute;
    [SerializeField] private byte _currentWork;
    [SerializeField] private byte _use_scope;
    [SerializeField] private byte _use_miracle;
    [SerializeField] private byte _use_voice;
    [SerializeField] private StoryType _storyType;
    [SerializeField] private StoryPartType _storyPartType;
    [SerializeField] private byte _mission;
    [SerializeField] private int _mission_id;
    [SerializeField] private byte _last_fashion_check;
    [SerializeField] private byte _sce_evt;
    [SerializeField] private int _sce_evt_id;
    [SerializeField] private byte _need_route;
    [SerializeField] private byte _need_work;
    /// <summary>
    /// One slot per character; the slot index is the CharSelect value minus one, so the values 1 to
    /// 3 fill the three slots.
    /// </summary>
    [SerializeField] private bool[] _isFirstStoryCleared = new bool[3];
    [SerializeField] private string _relation = string.Empty;

    [SerializeField] private bool _isNeedOtherEndPropose;
    [SerializeField] private bool _isNeedOtherEndWeding;
    [SerializeField] private bool _isNeedOtherEndHoney;
    [SerializeField] private bool _isNeedOtherEndSecret;

    public byte CurrentPartNo { get { return _currentPartNo; } set { _currentPartNo = value; } }
    public byte CurrentChar { get { return _currentChar; } set { _currentChar = value; } }
    public byte CurrentStage { get { return _currentStage; } set { _currentStage = value; } }
    /// <summary>
    /// Gives the stage to move to: when the current scene is 1 the stage stays, otherwise it
    /// advances by one. For stage 4, scene 1 yields 4 and scene 2 yields 5; stage 255 outside scene
    /// 1 wraps to 0 because of the byte cast.
    /// </summary>
    public byte NextStage { get { return _currentScene == 1 ? _currentStage : (byte)(_currentStage + 1); } }
    public byte CurrentViewScene { get { return _currentViewScene; } set { _currentViewScene = value; } }
    public byte CurrentScene { get { return _currentScene; } set { _currentScene = value; } }
    public byte CurrentRoute { get { return _currentRoute; } set { _currentRoute = value; } }
    public byte CurrentWork { get { return _currentWork; } set { _currentWork = value; } }
    public byte UseScope { get { return _use_scope; } set { _use_scope = value; } }
    public byte UseMiracle { get { return _use_miracle; } set { _use_miracle = value; } }
    public byte UseVoice { get { return _use_voice; } set { _use_voice = value; } }
    public StoryType eStoryType { get { return _storyType; } set { _storyType = value; } }
    public StoryPartType eStoryPartType { get { return _storyPartType; } set { _storyPartType = value; } }
    public void setFirstStoryCleared(CharSelect chara, bool isClear)
    {
        // None has no slot, so setting it is ignored rather than indexing slot -1.
        if (chara == CharSelect.None)
            return;
        _isFirstStoryCleared[(int)chara - 1] = isClear;
    }
    public bool getFirstStoryCleared(CharSelect chara)
    {
        // Reads the slot written by setFirstStoryCleared with the same minus-one mapping, so the
        // value 2 reads slot 1.
        return _isFirstStoryCleared[(int)chara - 1];
    }
    public byte Mission { get { return _mission; } set { _mission = value; } }
    public int MissionId { get { return _mission_id; } set { _mission_id = value; } }
    public byte LastFashionCheck { get { return _last_fashion_check; } set { _last_fashion_check = value; } }
    public string Relation { get { return _relation; } set { _relation = value; } }
    public byte SceEvt { get { return _sce_evt; } set { _sce_evt = value; } }
    public int SceEvtId { get { return _sce_evt_id; } set { _sce_evt_id = value; } }
    public byte NeedRoute { get { return _need_route; } set { _need_route = value; } }
    public byte NeedWork { get { return _need_work; } set { _need_work = value; } }

    /// <summary>
    /// The four ending flags are read-only from outside; setNeedOtherEnding is their only writer.
    /// </summary>
    public bool IsNeedOtherEndHoney
    {
        get { return _isNeedOtherEndHoney; }
    }

    public bool IsNeedOtherEndPropose
    {
        get { return _isNeedOtherEndPropose; }
    }

    public bool IsNeedOtherEndSecret
    {
        get { return _isNeedOtherEndSecret; }
    }

    public bool IsNeedOtherEndWeding
    {
        get { return _isNeedOtherEndWeding; }
    }

    /// <summary>
    /// Sets all four flags at once. The secret flag takes its argument only when propose, wedding
    /// and honey are all false; otherwise it is forced false. For example (false, false, false,
    /// true) stores secret true, while (false, true, false, true) stores wedding true and secret
    /// false.
    /// </summary>
    public void setNeedOtherEnding(bool pro, bool weding, bool honey, bool secret)
    {
        _isNeedOtherEndPropose = pro;
        _isNeedOtherEndWeding = weding;
        _isNeedOtherEndHoney = honey;
        if (pro == false && weding == false && honey == false)
        {
            _isNeedOtherEndSecret = secret;
        }
        else
        {
            _isNeedOtherEndSecret = false;
        }
    }
}

/// <summary>
/// Serialized mini-game state holding only the bonus flag, which ClearMiniGameInfo resets to false.
/// </summary>
[Serializable]
public class MiniGameInfo
{
    public MiniGameInfo() { }

    [SerializeField]
    private bool _isBonus = false;

    public bool IsBonus
    {
        get { return _isBonus; }
        set { _isBonus = value; }
    }

    public void ClearMiniGameInfo()
    {
        _isBonus = false;
    }
}


/// <summary>
/// Per-round mini-game statistics. Unlike the other holders it is not marked Serializable, and its
/// properties store values with no validation.
/// </summary>
public class MiniGamePlayInfo
{

    public MiniGamePlayInfo() { }

    private float fPlayTime;
    private int nMaxCombo;
    private int nCorrectCnt;
    private int nWrongCnt;
    private int nTouchLeftCnt;
    private int nTouchRightCnt;

    public float PlayTime
    {
        get { return fPlayTime; }
        set { fPlayTime = value; }
    }

    public int MaxCombo
    {
        get { return nMaxCombo; }
        set { nMaxCombo = value; }
    }

    public int CorrectCnt
    {
        get { return nCorrectCnt; }
        set { nCorrectCnt = value; }
    }

    public int WrongCnt
    {
        get { return nWrongCnt; }
        set { nWrongCnt = value; }
    }
    public int TouchLeftCnt
    {
        get { return nTouchLeftCnt; }
        set { nTouchLeftCnt = value; }
    }

    public int TouchRightCnt
    {
        get { return nTouchRightCnt; }
        set { nTouchRightCnt = value; }
    }


}

/// <summary>
/// Pairs a character number with the string passed in as happy_normal; both fields are set only by
/// the constructor.
/// </summary>
public class FreePasslInfo
{
    public FreePasslInfo(byte char_no, string happy_normal)
    {
        _char_no = char_no;
        _happy_normal = happy_normal;
    }

    private byte _char_no;
    private string _happy_normal = string.Empty;
}
    
/// <summary>
/// Account, profile and currency data for the signed-in player. Most values, currencies included,
/// are kept as strings. Some getters substitute defaults for empty strings, and AvatarParts hands
/// out copies instead of the stored dictionary.
/// </summary>
[Serializable]
public class UserInfo
{
    public UserInfo() { }

    // 마지막으로 돌린 LT 시간
    [SerializeField] private double _love_ticket_charge_time;
    // 마지막으로 깎인 HP 시간
    [SerializeField] private double _hp_charge_time;

    /// <summary>
    /// These three toggles lack SerializeField, so Unity does not serialize them, unlike the fields
    /// below.
    /// </summary>
    private bool on_push;
    private bool on_katok_message;
    private bool on_profile;

    [SerializeField] private string _Uuid = string.Empty;
    [SerializeField] private string _userID = string.Empty;
    [SerializeField] private string _loginPW = string.Empty;
    [SerializeField] private string _loginID = string.Empty;
    /// <summary>
    /// The name fields start with placeholder text, so checkRegisted returns true on a fresh
    /// instance until NickName is set to null or empty.
    /// </summary>
    [SerializeField] private string _nickName = "nickname";
    [SerializeField] private string _firstName = "firstname";
    [SerializeField] private string _lastName = "lastname";
    [SerializeField] private string _accessToken = string.Empty;
    [SerializeField] private string _email = string.Empty;
    [SerializeField] private string _profile_img = string.Empty;

    [SerializeField] private string _invite_code = string.Empty;

    [SerializeField] private Dictionary<byte, string> _dic_free_pass = new Dictionary<byte, string>();
    [SerializeField] private string _charm = string.Empty;
    [SerializeField] private string _thrill = string.Empty;
    /// <summary>
    /// Default maximum, stored as the string "140"; ThrillMax restores it whenever the field is
    /// empty.
    /// </summary>
    [SerializeField] private string _thrillMax = 140.ToString();
    [SerializeField] private string _heart = "0";
    [SerializeField] private string _char_item_id = string.Empty;
    [SerializeField] private string _coin = string.Empty;
    [SerializeField] private string _dia = string.Empty;
    [SerializeField] private string _talkPoint = string.Empty;
    [SerializeField] private string _gachaPoint = string.Empty;
    [SerializeField] private string _nice = string.Empty;

    /// <summary>
    /// HP starts at 100, and ClearUserInfo does not change it.
    /// </summary>
    [SerializeField] private int _hp = 100;
    [SerializeField] private TutorialInfo _tutorial = new TutorialInfo();
    [SerializeField] private Dictionary<string, csSetAvatarInfo> _avatarParts = new Dictionary<string, csSetAvatarInfo>();

    public string Uuid { get { return _Uuid; } set { _Uuid = value; } }
    public string UserID { get { return _userID; } set { _userID = value; } }
    public string LoginPW { get { return _loginPW; } set { _loginPW = value; } }
    public string LoginID { get { return _loginID; } set { _loginID = value; } }
    public string NickName { get { return _nickName; } set { _nickName = value; } }
    public string FirstName { get { return _firstName; } set { _firstName = value; } }
    public string LastName { get { return _lastName; } set { _lastName = value; } }
    public string AccessToken { get { return _accessToken; } set { _accessToken = value; } }
    public string EMail { get { return _email; } set { _email = value; } }
    public string ProfileImg { get { return _profile_img; } set { _profile_img = value; } }
    public string InviteCode { get { return _invite_code; } set { _invite_code = value; } }
    public Dictionary<byte, string> DicFreePass { get { return _dic_free_pass; } set { _dic_free_pass = value; } }
    public string Charm { get { return _charm; } set { _charm = value; } }
    /// <summary>
    /// The getter replaces an empty field with "0" and keeps it, and the setter turns an empty
    /// value into "0" before storing. Only an exact empty string is replaced; null passes through
    /// both ways.
    /// </summary>
    public string Thrill { get { if (_thrill == string.Empty) { _thrill = "0"; } return _thrill; } set { if (value == string.Empty) { value = "0"; } _thrill = value; } }
    /// <summary>
    /// Read-only; an empty field is refilled with "140" on read.
    /// </summary>
    public string ThrillMax { get { if (_thrillMax == string.Empty) { _thrillMax = 140.ToString(); } return _thrillMax; } }
    /// <summary>
    /// Unlike Thrill, the getter returns "0" for an empty field without writing it back, so the
    /// field stays empty after ClearUserInfo until a value is set.
    /// </summary>
    public string Heart { get { if (_heart == string.Empty) { return "0"; } return _heart; } set { if (value == string.Empty) { value = "0"; } _heart = value; } }
    public double LoveTicketChargeTime { get { return _love_ticket_charge_time; } set { _love_ticket_charge_time = value; } }
    public string CharItemId { get { return _char_item_id; } set { _char_item_id = value; } }

    /// <summary>
    /// Treats the player as registered when the nickname is neither null nor empty; see the default
    /// on _nickName.
    /// </summary>
    public bool checkRegisted()
    {
        return (!String.IsNullOrEmpty(_nickName));
    }

    public string Coin { get { return _coin; } set { _coin = value; } }
    public string Dia { get { return _dia; } set { _dia = value; } }
    public string TalkPoint { get { return _talkPoint; } set { _talkPoint = value; } }
    public string GachaPoint { get { return _gachaPoint; } set { _gachaPoint = value; } }
    public string Nice { get { return _nice; } set { _nice = value; } }
    public int HP { get { return _hp; } set { _hp = value; } }
    public double HpChargeTime{ get { return _hp_charge_time; } set { _hp_charge_time = value; } }
    public TutorialInfo Tutorial { get { return _tutorial; } }

    /// <summary>
    /// Each read returns a new dictionary copy, so adding or removing entries on the result does
    /// not change the stored set. The setter clears the old dictionary and stores a copy of value;
    /// a null value makes the Dictionary constructor throw after the clear has already run.
    /// </summary>
    public Dictionary<string, csSetAvatarInfo> AvatarParts { get { return new Dictionary<string, csSetAvatarInfo>(_avatarParts); } set { _avatarParts.Clear(); _avatarParts = new Dictionary<string, csSetAvatarInfo>(value); } }

    public bool OnKatokMessage
    {
        get { return on_katok_message; }
        set { on_katok_message = value; }
    }
    public bool OnProfile
    {
        get { return on_profile; }
        set { on_profile = value; }
    }
    public bool OnPush
    {
        get { return on_push; }
        set { on_push = value; }
    }
    /// <summary>
    /// Resets the ID, stat, contact and avatar fields and the tutorial state. Fields such as login
    /// ID, password, nickname, names, currencies, HP and the free-pass dictionary keep their
    /// values. Uuid is emptied here, but PlayerPrefs still holds the device ID, so getGUID restores
    /// the same value on the next Awake.
    /// </summary>
    public void ClearUserInfo()
    {
        _Uuid = string.Empty;

        _charm = string.Empty;
        _thrill = string.Empty;
        _heart = string.Empty;
        _userID = string.Empty;

        _email = string.Empty;
        _accessToken = string.Empty;
        _avatarParts.Clear();
        _tutorial.resetInfo();
    }

    /// <summary>
    /// Parses the stored coin string. int.Parse throws on the empty default or on any non-numeric
    /// text, so Coin or setCoin must have stored a number first; after setCoin(250) this returns
    /// 250.
    /// </summary>
    public int getCoin()
    {
        return int.Parse(_coin);
    }

    /// <summary>
    /// Stores the count as its decimal string, the same form getCoin parses back.
    /// </summary>
    public void setCoin(int coin)
    {
        _coin = coin.ToString();
    }

}

/// <summary>
/// Plain holder for an event entry with an index, text content and link URL; csGameInfo keeps lists
/// of these.
/// </summary>
public class EventsInfo
{
    private int idx;
    private string content = string.Empty;
    private string link_url = string.Empty;

    public EventsInfo() { }

    public int Idx
    {
        get { return idx; }
        set { idx = value; }
    }

    public string Content
    {
        get { return content; }
        set { content = value; }
    }

    public string Link
    {
        get { return link_url; }
        set { link_url = value; }
    }
}

/// <summary>
/// Scene component holding playback and sound settings, UI badge flags, notice, event and banner
/// lists, and the session data holders.
/// </summary>
public class csGameInfo : MonoBehaviour {
    [SerializeField]
    private bool _autoPlay = false;
    [SerializeField]
    private bool _alarm = false;

    [SerializeField]
    private string _appID = "YOUR_APP_ID";
    [SerializeField]
    private string _appVer = "1.0.7";

    [SerializeField] private float _bgm = 0.5f;
    [SerializeField] private float _se = 0.5f;
    [SerializeField] private float _voice = 0.7f;
    [SerializeField] private bool _vibe = true;
    [SerializeField] private float _playSpeed = 0.5f;

    [SerializeField] private bool _b_new_event = false;
    [SerializeField] private bool _b_present_new = false;
    [SerializeField] private bool _b_collection_flag = false;
    [SerializeField] private bool _b_open_mycard = false;
    [SerializeField] private bool _b_open_sale_coin = false;
    [SerializeField] private bool _b_open_mission_coin = false;
    [SerializeField] private bool _b_coupon_open = false;
    [SerializeField] private List<string> _arrayNotice = new List<string>();
    [SerializeField] private List<EventsInfo> _myroom_event_info = new List<EventsInfo>();

    [SerializeField] private List<EventsInfo> _arrayEvent = new List<EventsInfo>();
    [SerializeField] private string _in_banner_img = string.Empty;
    [SerializeField] private string _in_banner_url= string.Empty;
    [SerializeField] private string _link_name = string.Empty;
    [SerializeField] private string _link_url = string.Empty;

    /// <summary>
    /// Market the build reports. Awake overwrites it only when Consts.getMarket returns a known
    /// one-letter code; otherwise the serialized value, IPHONE by default, stays.
    /// </summary>
    [SerializeField]
    public MaketType marketType = MaketType.IPHONE;

    public string InBannerImg
    {
        get { return _in_banner_img; }
        set { _in_banner_img = value; }
    }


    public string InBannerURL
    {
        get { return _in_banner_url; }
        set { _in_banner_url = value; }
    }

    public string LinkName
    {
        get { return _link_name; }
        set { _link_name = value; }
    }

    public string LinkUrl
    {
        get { return _link_url; }
        set { _link_url = value; }
    }

    public bool bNewEvent
    {
        get { return _b_new_event; }
        set { _b_new_event = value; }
    }

    public bool bPresentNew
    {
        get { return _b_present_new; }
        set { _b_present_new = value; }
    }
    public bool bCollectionFlag
    {
        get { return _b_collection_flag; }
        set { _b_collection_flag = value; }
    }
    public bool bOpenMyCard
    {
        get { return _b_open_mycard; }
        set { _b_open_mycard = value; }
    }
    public bool bOpenSaleCoin
    {
        get { return _b_open_sale_coin; }
        set { _b_open_sale_coin = value; }
    }
    public bool bOpenMissionCoin
    {
        get { return _b_open_mission_coin; }
        set { _b_open_mission_coin = value; }
    }
    public bool bCouponOpen
    {
        get { return _b_coupon_open; }
        set { _b_coupon_open = value; }
    }
    public List<string> ArrayNotice
    {
        get { return _arrayNotice; }
    }

    public List<EventsInfo> MyroomArrayEvent
    {
        get { return _myroom_event_info; }
        set { _myroom_event_info = value; }
    }

    public List<EventsInfo> ArrayEvent
    {
        get { return _arrayEvent; }
    }

    /// <summary>
    /// Lookup from market code letter to switch case. It is static, so all instances share it, and
    /// it is built on the first Awake that receives a non-null code.
    /// </summary>
    private static Dictionary<string, int> pi;


    /// <summary>
    /// Setting the volume also asks the sound manager to refresh, if the game manager and its
    /// SoundManager both exist; if either is missing, only the stored value changes.
    /// </summary>
    public float Bgm
    {
        get { return _bgm; }
        set
        {
            _bgm = value;
            csGameManager ssm = csGameManager.ShareInstance<csGameManager>();
            if (ssm != null)
            {
                if (ssm.SoundManager != null)
                {
                    ssm.SoundManager.changedVolume();
                }
            }
        }
    }

    /// <summary>
    /// Sound effect volume, voice volume and the vibration flag are only stored; nothing here
    /// pushes them to the sound manager.
    /// </summary>
    public float Se
    {
        get { return _se; }
        set
        {
            _se = value;
        }
    }
    public float Voice
    {
        get { return _voice; }
        set
        {
            _voice = value;
        }
    }
    public bool Vibe
    {
        get { return _vibe; }
        set
        {
            _vibe = value;
        }
    }
    /// <summary>
    /// The alarm is on only for the exact string "Y"; "y", "N" or any other text turns it off, and
    /// a null argument throws NullReferenceException.
    /// </summary>
    public void SetAlarm(string alarm)
    {
        _alarm = alarm.Equals("Y");
    }
    /// <summary>
    /// Playback slider value that the two derived speeds below read; nothing here clamps it.
    /// </summary>
    public float PlaySpeed
    {
        get { return _playSpeed; }
        set { _playSpeed = value; }
    }
    /// <summary>
    /// Maps PlaySpeed linearly onto text speed: 0 gives 15, the default 0.5 gives 55, and 1 gives
    /// 95.
    /// </summary>
    public float CurrentTextSpeed
    {
        get { return PlaySpeed * 80f + 15f; }
    }
    /// <summary>
    /// Inverse mapping for auto-play: PlaySpeed 0 gives 1.5, 0.5 gives 1.0, and 1 gives 0.5, so a
    /// faster setting yields a smaller value.
    /// </summary>
    public float CurrentAutoPlaySpeed
    {
        get { return ((1 - PlaySpeed) * 1f + 0.5f); }
    }

    public bool AutoPlay {
        get { return _autoPlay; }
        set { _autoPlay = value; }
    }

    public bool Alarm { get { return _alarm; } }
    // AppID을 개발/라이브/Develop 따라서 변경하기 위해서 getter와 setter를 각각 만듬

    public string appID {
        get { return _appID; }
		set { _appID = value; }
	}

    public string appVer {
        get { return _appVer; }
        set { _appVer = value; }
    }

    /// <summary>
    /// The data holders below are created with the component and exposed only through getters, so
    /// every caller shares these same instances.
    /// </summary>
    [SerializeField]
    private UserInfo _userinfo = new UserInfo();
    public UserInfo UserInfo
    {
        get { return _userinfo; }
    }

    [SerializeField]
    private MiniGameInfo _miniGameInfo = new MiniGameInfo();
    public MiniGameInfo MiniGameInfo
    {
        get { return _miniGameInfo; }
    }

    [SerializeField]
    private StoryInfo _currentStoryInfo = new StoryInfo();
    public StoryInfo CurrentStoryInfo
    {
        get { return _currentStoryInfo; }
    }

    [SerializeField]
    private GachaInfo _gachaInfo = new GachaInfo();
    public GachaInfo GachaInfo
    {
        get { return _gachaInfo; }
    }

    [SerializeField]
    private BonusInfo _bonusInfo = new BonusInfo();
    public BonusInfo BonusInfo
    {
        get { return _bonusInfo; }
    }

    [SerializeField]
    private ItemInfo _itemInfo = new ItemInfo();
    public ItemInfo HaveItemInfo
    {
        get { return _itemInfo; }
    }

    [SerializeField]
    private List<SceInfo> _sceInfoList = new List<SceInfo>();
    public List<SceInfo> SceInfoList
    {
        get { return _sceInfoList; }
    }

    [SerializeField]
    private List<EventStoryInfo> _eventstoryinfoList = new List<EventStoryInfo>();
    public List<EventStoryInfo> EventStoryInfoList
    {
        get { return _eventstoryinfoList; }
    }

    [SerializeField]
    private List<string> _banner_img = new List<string>();

    public List<string> BannerImg
    {
        get { return _banner_img; }
    }

    [SerializeField]
    private List<string> _event_banner_img = new List<string>();

    public List<string> EventBannerImg
    {
        get { return _event_banner_img; }
    }

    // Use this for initialization
    void Awake () {

        // Loads or creates the persistent device ID before the rest of Awake runs.
        this.UserInfo.Uuid = getGUID();

        // A null market code skips the lookup entirely and leaves marketType unchanged.
        string mc = Consts.getMarket();

        if (mc != null)
        {
            if (pi == null) pi = new Dictionary<string, int>(6) { { "A", 0}, { "I", 1}, { "N", 2}, { "T", 3}, { "P", 4}, { "R", 5} };
            int result;
            if (pi.TryGetValue(mc, out result))
            {
                switch (result)
                {
                    case 0: { marketType = MaketType.ANDROID; break; }
                    case 1: { marketType = MaketType.IPHONE; break; }
                    case 2: { marketType = MaketType.Naver; break; }
                    case 3: { marketType = MaketType.SK; break; }
                    case 4: { marketType = MaketType.PC; break; }
                    case 5: { marketType = MaketType.Rakuten; break; }
                }
            }
        }

        // A "kakao" store is reported by that name whatever marketType holds; any other store
        // reports the marketType enum name, such as "ANDROID". The Equals call needs
        // Extras.getStore to return a non-null string.
        if (Extras.getStore().Equals("kakao"))
        {
            csUtil.sendStoreWithFiveRocks("kakao");
        }
        else
        {
            MyDebug.Log("marketType : " + marketType);
            csUtil.sendStoreWithFiveRocks(marketType.ToString());
        }
        
    }

    /// <summary>
    /// Reads the device ID from the PlayerPrefs key "ID", or on first run creates a GUID in the
    /// hyphenated "D" format, saves it at once and returns it. The ID therefore survives restarts
    /// and ClearUserInfo, and changes only when the PlayerPrefs entry is removed.
    /// </summary>
    string getGUID() {
        string strUID = "ID";
        if (PlayerPrefs.HasKey(strUID))
        {
            this.UserInfo.Uuid = PlayerPrefs.GetString(strUID);
        }
        else
        {
            this.UserInfo.Uuid = Guid.NewGuid().ToString("D");
            PlayerPrefs.SetString(strUID, this.UserInfo.Uuid);
            PlayerPrefs.Save();
        }
        return this.UserInfo.Uuid; 
    }

    /// <summary>
    /// Resets the user, gacha, bonus, mini-game and item holders; CurrentStoryInfo, the settings
    /// and the notice, event and banner lists keep their contents.
    /// </summary>
    public void ClearGameInfo()
    {
        UserInfo.ClearUserInfo();
        GachaInfo.clearInfo();
        BonusInfo.clearInfo();
        MiniGameInfo.ClearMiniGameInfo();
        HaveItemInfo.ClearInfo();
    }
}
