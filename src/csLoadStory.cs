/*
 * Loading scene that reads the story type and its parameters from swap data, shows a loading
 * background, and asks LSM for the matching scenario before moving on to the story scene. Awake
 * copies fields out of csLoadStorySwapData, Start fills LSM.EventStoryInfos for the event-style
 * types and calls Init, and Init sends a flat key/value argument array plus this GameObject and
 * the name of one completion method. Those completion methods choose the next scene; OnError,
 * reached through LSM's error event or an empty scenario, destroys LSM and SD and leaves for the
 * home or previous scene.
 */
using DefineLdCenter;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class csLoadStory : csSceneBase
{
    [SerializeField]
    private csLoadStoryManager LSM;
    [SerializeField]
    private csStoryDatas SD;
    [SerializeField]
    private UITexture _textureBG;
    [SerializeField]
    private GameObject objEyes;
    [SerializeField]
    private UILabel _labelHelp;
    /// <summary>
    /// Set only for GACHA_ALL; Init reads element 0, so that type needs a non-empty array.
    /// </summary>
    private string[] _gachaStoryIds;
    private int _event_story_Id;
    /// <summary>
    /// Left at the enum's default when Awake finds no swap data.
    /// </summary>
    private StoryType _story_type;
    private int _char;
    /// <summary>
    /// String fields start empty rather than null; a type whose Awake case skips one passes that
    /// empty string on, as EVENT_STORY does with _eventId and _storyId in Start.
    /// </summary>
    private string _eventId = string.Empty;
    private string _gachaStoryId = string.Empty;
    private string _fanclubStoryId = string.Empty;
    private string _storyId = string.Empty;
    private string _banner_path = string.Empty;
    private int _stage;
    private int _scene;
    private int _route;
    private int _work;
    private string _mini_game_kind = string.Empty;
    private string _mini_g_idx = string.Empty;
    private string _mini_score = string.Empty;
    private MiniGamePlayInfo _play_info;
    private csSubStoryReplayInfo _replay_info;

    protected override void Awake()
    {
        base.Awake();
        // With no swap data every field keeps its default, and Start still calls Init with that
        // default type.
        if (GM.CheckSwapData<csLoadStorySwapData>() != null)
        {
            csLoadStorySwapData data = GM.CheckSwapData<csLoadStorySwapData>();
            // Each case copies only the values that type's request or EventStoryInfo uses later;
            // MINI_GAME_STORY copies nothing because its request carries no arguments.
            this._story_type = data.StoryType;
            switch (this._story_type)
            {
                case StoryType.EVENT_STORY:
                    this._event_story_Id = data.EventStoryId;
                    break;

                case StoryType.FANCLUB:
                    this._eventId = data.EventId;
                    this._fanclubStoryId = data.FanclubStoryId;
                    break;

                case StoryType.GACHA_SINGLE:
                    this._eventId = data.EventId;
                    this._gachaStoryId = data.StoryId;
                    this._stage = data.Stage;
                    break;

                case StoryType.GACHA_ALL:
                    this._eventId = data.EventId;
                    this._gachaStoryIds = data.GachaStoryIds;
                    this._stage = data.Stage;
                    break;

                case StoryType.SUBSTORY_PROLOG:
                    this._eventId = data.EventId;
                    this._storyId = data.StoryId;
                    this._scene = data.Scene;
                    this._banner_path = data.BannerPath;
                    break;

                case StoryType.SUBSTORY_MAIN:
                    this._eventId = data.EventId;
                    this._storyId = data.StoryId;
                    this._scene = data.Scene;
                    this._banner_path = data.BannerPath;
                    break;

                case StoryType.FASHION_CHECK:
                    this._stage = data.Stage;
                    break;

                case StoryType.SUBSTORY_REPLAY:
                    this._replay_info = data.ReplayInfo;
                    this._eventId = data.EventId;
                    this._storyId = data.StoryId;
                    this._scene = data.Scene;
                    this._banner_path = data.BannerPath;
                    break;

                case StoryType.MINI_GAME_STORY:
                    break;

                case StoryType.MINI_GAME_RESULT:
                    this._mini_game_kind = data.GameKind;
                    this._mini_g_idx = data.GIdx;
                    this._mini_score = data.Score;
                    this._play_info = data.PlayInfo;
                    break;

                case StoryType.EVENT_NEW_STORY:
                    this._eventId = data.EventId;
                    this._storyId = data.StoryId;
                    this._scene = data.Scene;
                    this._banner_path = data.BannerPath;
                    break;

                case StoryType.CHAR_CALL:
                    this._char = data.CahrNo;
                    break;
            }
            // These three are copied for every type after the switch; REPLAY has no case of its
            // own and gets its stage, route and work only from here, and the Stage reads in the
            // GACHA and FASHION_CHECK cases are repeated with the same value.
            this._stage = data.Stage;
            this._route = data.Route;
            this._work = data.Work;
        }
    }

    /// <summary>
    /// Completion callback for the asset-bundle load in Start. Random.Range with int bounds
    /// excludes the maximum, so the help key is one of H000001 through H000008, e.g. a roll of 3
    /// gives H000003.
    /// </summary>
    private void evFinishedLoad(Texture2D tex)
    {
        this.objEyes.SetActive(true);
        this._textureBG.mainTexture = tex;
        this._labelHelp.text = csGameManager.GetLoadingString("H00000" + UnityEngine.Random.Range(1, 9));
    }

    protected override void Start()
    {
        base.Start();
        // With C.IsLoadResource the background loads synchronously and only the texture is set;
        // otherwise a ResourcesLoadFromLocal component is added and evFinishedLoad later sets the
        // texture, shows objEyes and fills the help label.
        if (C.IsLoadResource)
        {
            Texture texture = null;
            texture = ResourcesLoadFromLocal.Load("Common/loading_bg");
            if (this._textureBG != null)
            {
                this._textureBG.mainTexture = texture;
            }
        }
        else
        {
            ResourcesLoadFromLocal local = base.gameObject.AddComponent<ResourcesLoadFromLocal>();
            local.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile("Common/"), "loading_bg",
                new ResourcesLoadFromLocal.FinishImageLoad(this.evFinishedLoad));
        }
        // Subscribed before Init sends any request, so a failure that LSM reports while loading
        // reaches OnError.
        this.LSM.evActionError += new csLoadStoryManager.ActionError(this.OnError);
        // Event-style types get a new EventStoryInfo built from the Awake fields; for the
        // remaining types LSM.EventStoryInfos is left untouched.
        if ((this._story_type == StoryType.GACHA_ALL) || (this._story_type == StoryType.GACHA_SINGLE))
        {
            this.LSM.EventStoryInfos = new csLoadStoryManager.EventStoryInfo();
            this.LSM.EventStoryInfos.EventId = this._eventId;
            this.LSM.EventStoryInfos.StoryId = this._gachaStoryId;
            // Only GACHA_ALL sets the id array, so GACHA_SINGLE leaves StoryIds unset and carries
            // its single id in StoryId, which for GACHA_ALL stays empty.
            if (this._gachaStoryIds != null)
            {
                this.LSM.EventStoryInfos.StoryIds = this._gachaStoryIds;
            }
        }
        else if (this._story_type == StoryType.FANCLUB)
        {
            this.LSM.EventStoryInfos = new csLoadStoryManager.EventStoryInfo();
            this.LSM.EventStoryInfos.EventId = this._eventId;
            this.LSM.EventStoryInfos.StoryId = this._fanclubStoryId;
        }
        else if ((this._story_type == StoryType.SUBSTORY_MAIN) || (this._story_type == StoryType.SUBSTORY_PROLOG))
        {
            this.LSM.EventStoryInfos = new csLoadStoryManager.EventStoryInfo();
            this.LSM.EventStoryInfos.EventId = this._eventId;
            this.LSM.EventStoryInfos.StoryId = this._storyId;
            this.LSM.EventStoryInfos.BannerPath = this._banner_path;
        }
        else if (this._story_type == StoryType.SUBSTORY_REPLAY)
        {
            this.LSM.EventStoryInfos = new csLoadStoryManager.EventStoryInfo();
            this.LSM.EventStoryInfos.EventId = this._eventId;
            this.LSM.EventStoryInfos.StoryId = this._storyId;
            this.LSM.EventStoryInfos.ReplayInfo = this._replay_info;
        }
        else if (this._story_type == StoryType.EVENT_NEW_STORY)
        {
            this.LSM.EventStoryInfos = new csLoadStoryManager.EventStoryInfo();
            this.LSM.EventStoryInfos.EventId = this._eventId;
            this.LSM.EventStoryInfos.StoryId = this._storyId;
            this.LSM.EventStoryInfos.BannerPath = this._banner_path;
        }
        else if (this._story_type == StoryType.EVENT_STORY)
        {
            // Awake sets only _event_story_Id for EVENT_STORY, so this info holds empty ids and
            // the default replay info; the request in Init uses _event_story_Id instead.
            this.LSM.EventStoryInfos = new csLoadStoryManager.EventStoryInfo();
            this.LSM.EventStoryInfos.EventId = this._eventId;
            this.LSM.EventStoryInfos.StoryId = this._storyId;
            this.LSM.EventStoryInfos.ReplayInfo = this._replay_info;
        }
        // Runs after EventStoryInfos is prepared because the GACHA_ALL branch of Init writes
        // Readcount on it.
        this.Init(this._story_type);
    }

    /// <summary>
    /// Variant that takes stage, scene, route and work as ready strings and always sends the plain
    /// LoadScenario request with an empty idx and no next_scene pair.
    /// </summary>
    public void Init(StoryType type, string stage, string scene, string route, string work)
    {
        StoryInfo info = base.GM.GameInfo.CurrentStoryInfo;
        info.eStoryType = type;
        info.eStoryPartType = StoryPartType.None;
        // Arguments are flat key/value pairs: even indices are parameter names, odd ones their
        // values.
        string[] completeString = new string[] {
            "char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), "stage_no", stage, "scene_no", scene,
            "route", route, "work", work, "idx", string.Empty
        };
        this.LSM.LoadScenario(base.GM, completeString, base.gameObject, "CompleteLoad");
    }

    public void Init(StoryType type)
    {
        // Records the type on the current story info, resets the part type, then sends one
        // request; a type with no case sends nothing and no completion method runs.
        StoryInfo info = GM.GameInfo.CurrentStoryInfo;
        info.eStoryType = type;
        info.eStoryPartType = StoryPartType.None;
        switch (type)
        {
            case StoryType.PROLOG:
                {
                    // The prologue uses its own URL type and always asks for stage 0.
                    string[] args_Prolog = new string[] { "stage_no", "0" };
                    LSM.LoadScenario(GM, args_Prolog, csNetManager.Url_Type.ScenarioGetPrologue, base.gameObject,
                        "CompleteLoad");
                }
                break;

            case StoryType.MAIN:
                {
                    // MAIN sends zero for every position value, so only the current character
                    // varies between requests.
                    string[] args_main = new string[] {
                        "char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(),
                        "stage_no", "0", "scene_no", "0", "route", "0", "work", "0", "idx", "0", "next_scene", "0"
                    };
                    LSM.LoadScenario(GM, args_main, base.gameObject, "CompleteLoad");
                }
                break;

            case StoryType.REPLAY:
                {
                    // REPLAY goes through LoadSaveScenario, uses stage, route and work from swap
                    // data, and always starts at scene 1.
                    string[] args_replay = new string[] {
                        "char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(),
                        "stage_no", this._stage.ToString(), "scene_no", "1", "route",
                        this._route.ToString(), "work", this._work.ToString(), "idx", "0", "next_scene", "0"
                    };
                    LSM.LoadSaveScenario(GM, args_replay, base.gameObject, "CompleteLoad");
                }
                break;

            case StoryType.SUBSTORY_PROLOG:
                {
                    // The prologue of a substory always asks for stage 0 and scene 0, ignoring
                    // _scene and _stage.
                    string[] args_substory_prolog = new string[] { "evt_id", this._eventId, "sce_id", this._storyId, "stage_no", "0", "scene_no", "0" };
                    LSM.LoadScenario(GM, args_substory_prolog, csNetManager.Url_Type.EventGetScenario, base.gameObject,
                        "CompleteLoad");
                }
                break;

            case StoryType.SUBSTORY_MAIN:
                {
                    // Uses the swap-data stage and scene, e.g. _stage 2 and _scene 3 send stage_no
                    // "2" and scene_no "3" along with this event and story id.
                    string[] args_substory_main = new string[] {
                        "evt_id", this._eventId, "sce_id", this._storyId, "stage_no", this._stage.ToString(),
                        "scene_no", this._scene.ToString()
                    };
                    LSM.LoadScenario(GM, args_substory_main, csNetManager.Url_Type.EventGetScenario, base.gameObject,
                        "CompleteLoad");
                }
                break;

            case StoryType.SUBSTORY_REPLAY:
                {
                    // Sends the same request shape as SUBSTORY_MAIN; the replay info only travels
                    // through the EventStoryInfos set in Start.
                    string[] args_subscenario = new string[] {
                        "evt_id", this._eventId, "sce_id", this._storyId, "stage_no", this._stage.ToString(),
                        "scene_no", this._scene.ToString()
                    };
                    LSM.LoadScenario(GM, args_subscenario, csNetManager.Url_Type.EventGetScenario, base.gameObject,
                        "CompleteLoad");
                }
                break;

            case StoryType.GACHA_ALL:
                {
                    // Readcount starts at 0 for the batch and CompleteLoad adds one per finished
                    // load; this needs the EventStoryInfo created in Start.
                    this.LSM.EventStoryInfos.Readcount = 0;
                    // Only the first id of the array is requested here.
                    string[] args_gachaall = new string[] {
                        "evt_id", this._eventId, "sce_id", this._gachaStoryIds[0], "stage_no",
                        this._stage.ToString(), "scene_no", "0"
                    };
                    this.LSM.LoadScenario(GM, args_gachaall, csNetManager.Url_Type.EventGetScenario, base.gameObject,
                        "CompleteLoad");
                }
                break;

            case StoryType.GACHA_SINGLE:
                {
                    string[] args_gachasingle = new string[] {
                        "evt_id", this._eventId, "sce_id", this._gachaStoryId, "stage_no",
                        this._stage.ToString(), "scene_no", "0"
                    };
                    this.LSM.LoadScenario(GM, args_gachasingle, csNetManager.Url_Type.EventGetScenario, base.gameObject,
                        "CompleteLoad");
                }
                break;

            case StoryType.FANCLUB:
                {
                    // Fanclub stories always ask for stage 0 and scene 0.
                    string[] args_fanclub = new string[] { "evt_id", this._eventId, "sce_id", this._fanclubStoryId, "stage_no", "0", "scene_no", "0" };
                    LSM.LoadScenario(GM, args_fanclub, csNetManager.Url_Type.EventGetScenario, base.gameObject,
                        "CompleteLoad");
                }
                break;

            case StoryType.FASHION_CHECK:
                {
                    // Fashion check also sends the current part number, passes the stage
                    // separately and completes through CompleteLoadFashionCheck.
                    string[] args_fashion_check = new string[] {
                        "part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(), "char_no",
                        GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), "stage_no", this._stage.ToString()
                    };
                    LSM.LoadFashionCheckScenario(GM, this._stage, args_fashion_check, base.gameObject,
                        "CompleteLoadFashionCheck");
                }
                break;

            case StoryType.MINI_GAME_STORY:
                {
                    // An empty argument array: this request carries no parameters.
                    string[] args_mini_game_story = new string[0];
                    this.LSM.LoadMiniGameStartScenario(GM, args_mini_game_story, base.gameObject,
                        "CompleteLoadMinigameStory");
                }
                break;

            case StoryType.MINI_GAME_RESULT:
                {
                    // Every play statistic is converted to text; _play_info comes only from
                    // MINI_GAME_RESULT swap data, and the game kind is passed again as its own
                    // argument.
                    string[] args_mini_game_result = new string[] {
                        "game_kind", this._mini_game_kind, "g_idx", this._mini_g_idx, "score", this._mini_score,
                        "play_time", this._play_info.PlayTime.ToString(), "max_combo", this._play_info.MaxCombo.ToString(), "correct_cnt",
                        this._play_info.CorrectCnt.ToString(), "wrong_cnt", this._play_info.WrongCnt.ToString(), "touch_left_cnt", this._play_info.TouchLeftCnt.ToString(),
                        "touch_right_cnt", this._play_info.TouchRightCnt.ToString()
                    };
                    this.LSM.LoadMiniGameResult(GM, args_mini_game_result, base.gameObject, this._mini_game_kind,
                        "CompleteLoadMinigameResult");
                }
                break;

            case StoryType.EVENT_NEW_STORY:
                {
                    string[] args_new_sub = new string[] {
                        "evt_id", this._eventId, "sce_id", this._storyId, "stage_no", this._stage.ToString(),
                        "scene_no", this._scene.ToString()
                    };
                    LSM.LoadScenario(GM, args_new_sub, csNetManager.Url_Type.EventGetScenario, base.gameObject,
                        "CompleteLoad");
                }
                break;

            case StoryType.EVENT_STORY:
                {
                    // Event stories are requested by their numeric id alone through
                    // LoadEventScenario.
                    string[] args_event_story = new string[] { "sce_evt_id", this._event_story_Id.ToString() };
                    this.LSM.LoadEventScenario(GM, args_event_story, base.gameObject, "CompleteLoad");
                }
                break;

            case StoryType.CHAR_CALL:
                {
                    // Uses the character number from swap data rather than the current story
                    // character.
                    string[] args_char_call = new string[] { "char_no", this._char.ToString() };
                    this.LSM.LoadCallScenario(GM, args_char_call, base.gameObject, "CompleteLoad");
                }
                break;
        }
    }

    private void CompleteLoad()
    {
        // An empty scene list is treated as a failed load: a popup is shown, its OK button calls
        // OnError, and no scene change happens here.
        System.Collections.Generic.List<SceneData> list = this.SD.GetDicSceneDatas();
        if(list.Count == 0)
        {
            csPopup.showPopupOK(string.Empty, string.Empty, "Scenario Error", delegate(string key)
            {
                this.OnError();
            });
            return;
        }
        // GACHA_ALL counts one more story read before switching scenes.
        if (this._story_type == StoryType.GACHA_ALL)
        {
            this.LSM.EventStoryInfos.Readcount++;
            GM.MoveSceneNoStack(csGameManager.SceneState.STORY, new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 1));
        }
        else if (((_story_type == StoryType.FANCLUB) || (_story_type == StoryType.SUBSTORY_PROLOG)) ||
                 ((_story_type == StoryType.SUBSTORY_MAIN) || (_story_type == StoryType.SUBSTORY_REPLAY)) ||
                 (_story_type == StoryType.EVENT_NEW_STORY))
        {
            // FANCLUB, the substory types and EVENT_NEW_STORY switch to the story scene the same
            // way as GACHA_ALL and PROLOG.
            GM.MoveSceneNoStack(csGameManager.SceneState.STORY, new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 1));
        }
        else if (this._story_type == StoryType.PROLOG)
        {
            GM.MoveSceneNoStack(csGameManager.SceneState.STORY, new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 1));
        }
        else if ((this._story_type == StoryType.GACHA_ALL) || (this._story_type == StoryType.GACHA_SINGLE))
        {
            // GACHA_ALL is taken by the first branch, so only GACHA_SINGLE reaches this one, which
            // passes 0 instead of 1 as the last swap-data argument.
            GM.MoveSceneNoStack(csGameManager.SceneState.STORY, new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 0));
        }
        else if (this._story_type == StoryType.CHAR_CALL)
        {
            GM.MoveSceneNoStack(csGameManager.SceneState.STORY, new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 0));
        }
        else
        {
            // MAIN, REPLAY and EVENT_STORY end here; this is the only branch that calls MoveScene
            // rather than MoveSceneNoStack.
            GM.MoveScene(csGameManager.SceneState.STORY, new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 1));
        }
    }

    private void CompleteLoadFashionCheck()
    {
        GM.MoveScene(csGameManager.SceneState.FASHIONCHECKSTORY, new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 1));
    }

    private void CompleteLoadMinigameStory()
    {
        // Mini-game loads go to MINI_GAME_STORY with a last swap-data argument of 0.
        csSceneSwapData sSD = new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 0);
        GM.MoveSceneNoStack(csGameManager.SceneState.MINI_GAME_STORY, sSD);
    }

    private void CompleteLoadMinigameResult()
    {
        csSceneSwapData sSD = new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 0);
        // The result callback makes the same scene change as CompleteLoadMinigameStory.
        GM.MoveSceneNoStack(csGameManager.SceneState.MINI_GAME_STORY, sSD);
    }

    private void OnError()
    {
        // The null checks also skip objects Unity has already destroyed, since Unity's equality
        // treats those as null.
        if (this.LSM != null)
        {
            UnityEngine.Object.Destroy(this.LSM.gameObject);
        }
        if (this.SD != null)
        {
            UnityEngine.Object.Destroy(this.SD.gameObject);
        }
        // Gacha and substory types return to the home scene; every other type, including FANCLUB
        // and EVENT_NEW_STORY, goes back to the previous scene.
        if ((((this._story_type == StoryType.GACHA_ALL) || (this._story_type == StoryType.GACHA_SINGLE)) ||
             ((this._story_type == StoryType.SUBSTORY_MAIN) || (this._story_type == StoryType.SUBSTORY_PROLOG))) ||
            (this._story_type == StoryType.SUBSTORY_REPLAY))
        {
            base.GM.MoveSceneHome();
        }
        else
        {
            base.GM.MovePrevScene();
        }
    }

    /// <summary>
    /// Empty override, so the base class Update does not run for this scene.
    /// </summary>
    protected override void Update()
    {
    }
}
