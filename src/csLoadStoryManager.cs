using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads a scenario from the server for the LoadStory, Story and FashionCheckStory scenes. Each
/// Load call sends one request; the reply's scene rows replace the rows of the object named
/// "StoryDatas", its character image table replaces DicCharImage, and then the named method is
/// sent to the caller's object. A failed request raises evActionError instead. The object is kept
/// across scene loads; the story scenes find it by its name, "LoadStoryManager", and destroy it.
/// </summary>
public class csLoadStoryManager : MonoBehaviour
{
    /// <summary>
    /// What an event, gacha, fan club or side story needs while it is read: its event and scenario
    /// ids (several for GACHA_ALL, read one after another by Readcount), the banner, the replay
    /// record, and the scenario's kind and set-item flag from the server.
    /// </summary>
    public class EventStoryInfo
    {
        private string _event_id = string.Empty;
        private string _story_id = string.Empty;
        private string[] _story_ids;
        private int _readcount;
        private string _banner_path = string.Empty;
        private csSubStoryReplayInfo _replay_info;
        private string _kind = string.Empty;
        private bool _use_setitem;

        public string EventId { get { return _event_id; } set { _event_id = value; } }
        public string StoryId { get { return _story_id; } set { _story_id = value; } }
        public string[] StoryIds { get { return _story_ids; } set { _story_ids = value; } }
        public int Readcount { get { return _readcount; } set { _readcount = value; } }
        public string BannerPath { get { return _banner_path; } set { _banner_path = value; } }
        public csSubStoryReplayInfo ReplayInfo { get { return _replay_info; } set { _replay_info = value; } }
        public string Kind { get { return _kind; } set { _kind = value; } }
        public bool UseSetitem { get { return _use_setitem; } set { _use_setitem = value; } }
    }

    public delegate void ActionError();
    public event ActionError evActionError;

    private EventStoryInfo _eventStoryInfos;
    public EventStoryInfo EventStoryInfos
    {
        get { return _eventStoryInfos; }
        set { _eventStoryInfos = value; }
    }

    private int _collection_cnt;
    /// <summary>
    /// The collection count of the last reply, which the story scenes draw when they open.
    /// </summary>
    public int CollectionCnt { get { return _collection_cnt; } }

    /// <summary>
    /// Character images drawn from parts, by image name: body_id, char_img_id, head_id and acc_id.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> _dicCharImage = new Dictionary<string, Dictionary<string, string>>();
    public Dictionary<string, Dictionary<string, string>> DicCharImage { get { return _dicCharImage; } }

    private GameObject _target;
    private string _callback = string.Empty;
    private int _fashion_check_stage;
    private string _mini_game_kind = string.Empty;

    void Awake()
    {
        GameObject.DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The main story (ScenarioGetScenario).
    /// </summary>
    public void LoadScenario(csGameManager gm, string[] args, GameObject target, string callback)
    {
        LoadScenario(gm, args, csNetManager.Url_Type.ScenarioGetScenario, target, callback);
    }

    /// <summary>
    /// A scenario from the request type given: the prologue, or an event's scenario.
    /// </summary>
    public void LoadScenario(csGameManager gm, string[] args, csNetManager.Url_Type type, GameObject target, string callback)
    {
        Send(gm, args, type, target, callback);
    }

    /// <summary>
    /// A saved stage read again (ScenarioGetSaveScenario).
    /// </summary>
    public void LoadSaveScenario(csGameManager gm, string[] args, GameObject target, string callback)
    {
        Send(gm, args, csNetManager.Url_Type.ScenarioGetSaveScenario, target, callback);
    }

    /// <summary>
    /// An event story by its sce_evt_id (ScenarioGetEventScenario).
    /// </summary>
    public void LoadEventScenario(csGameManager gm, string[] args, GameObject target, string callback)
    {
        Send(gm, args, csNetManager.Url_Type.ScenarioGetEventScenario, target, callback);
    }

    /// <summary>
    /// A character's call (ScenarioGetCharCall).
    /// </summary>
    public void LoadCallScenario(csGameManager gm, string[] args, GameObject target, string callback)
    {
        Send(gm, args, csNetManager.Url_Type.ScenarioGetCharCall, target, callback);
    }

    /// <summary>
    /// The fashion check of a stage (ScenarioCheckFashion); its result goes into the StoryDatas'
    /// FahionCheckInfo with the stage given.
    /// </summary>
    public void LoadFashionCheckScenario(csGameManager gm, int stage, string[] args, GameObject target, string callback)
    {
        _fashion_check_stage = stage;
        Send(gm, args, csNetManager.Url_Type.ScenarioCheckFashion, target, callback);
    }

    /// <summary>
    /// The mini game's opening scene (MiniGame2GetStartScene); the hearts left and the price of a
    /// heart go into the StoryDatas' MiniStoryInfo.
    /// </summary>
    public void LoadMiniGameStartScenario(csGameManager gm, string[] args, GameObject target, string callback)
    {
        Send(gm, args, csNetManager.Url_Type.MiniGame2GetStartScene, target, callback);
    }

    /// <summary>
    /// A finished mini game (MiniGame2EndGame); the result goes into the StoryDatas' MiniStoryInfo
    /// under the game kind given.
    /// </summary>
    public void LoadMiniGameResult(csGameManager gm, string[] args, GameObject target, string gameKind, string callback)
    {
        _mini_game_kind = gameKind;
        Send(gm, args, csNetManager.Url_Type.MiniGame2EndGame, target, callback);
    }

    private void Send(csGameManager gm, string[] args, csNetManager.Url_Type type, GameObject target, string callback)
    {
        _target = target;
        _callback = callback;
        gm.NetManager.SendPacket(args, type, gameObject, ReceiveData);
    }

    private void OnError()
    {
        if (evActionError != null)
        {
            evActionError();
        }
    }

    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (type == csNetManager.Url_Type.Error)
        {
            OnError();
            return false;
        }

        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            OnError();
            return false;
        }

        JSONObject jso = new JSONObject(jsonStr);
        if (!jsoUtil.jsoResultCheck(jso))
        {
            OnError();
            return true;
        }

        GameObject objStoryDatas = GameObject.Find("StoryDatas");
        csStoryDatas storyDatas = objStoryDatas.GetComponent<csStoryDatas>();

        switch (type)
        {
            case csNetManager.Url_Type.EventGetScenario:
                if (_eventStoryInfos != null)
                {
                    _eventStoryInfos.Kind = jsoUtil.jsoStringRead(jso, "res_data", "kind");
                    _eventStoryInfos.UseSetitem = jsoUtil.jsoStringRead(jso, "res_data", "use_setitem").Equals("1");
                }
                break;

            case csNetManager.Url_Type.ScenarioCheckFashion:
                {
                    FashionCheckInfo info = storyDatas.FahionCheckInfo;
                    info.Stage = _fashion_check_stage;
                    info.FashionLevel = jsoUtil.jsoByteRead(jso, "res_data", "fashion_level");
                    info.Judgment = jsoUtil.jsoByteRead(jso, "res_data", "judgment");
                    info.AddThrill = jsoUtil.jsoIntRead(jso, "res_data", "add_thrill");
                    info.Thrill = jsoUtil.jsoIntRead(jso, "res_data", "thrill");
                    info.ResultMessage = jsoUtil.jsoStringRead(jso, "res_data", "result_message");
                }
                break;

            case csNetManager.Url_Type.MiniGame2GetStartScene:
                storyDatas.MiniStoryInfo = new MiniGameStoryInfo(
                    jsoUtil.jsoIntRead(jso, "res_data", "hp"),
                    jsoUtil.jsoIntRead(jso, "res_data", "need_hp"));
                break;

            case csNetManager.Url_Type.MiniGame2EndGame:
                storyDatas.MiniStoryInfo = new MiniGameStoryInfo(
                    _mini_game_kind,
                    jsoUtil.jsoIntRead(jso, "res_data", "score"),
                    jsoUtil.jsoIntRead(jso, "res_data", "talk_pt"),
                    jsoUtil.jsoIntRead(jso, "res_data", "gacha_pt"),
                    jsoUtil.jsoIntRead(jso, "res_data", "my_rank"),
                    jsoUtil.jsoIntRead(jso, "res_data", "hp"),
                    jsoUtil.jsoIntRead(jso, "res_data", "need_hp"),
                    jsoUtil.jsoIntRead(jso, "res_data", "coin"));
                break;
        }

        _collection_cnt = jsoUtil.jsoIntRead(jso, "res_data", "collection_cnt");

        SetCharImages(jso);
        SetSceneDatas(jso, storyDatas.GetDicSceneDatas());

        // From asset bundles the images are read into the StoryDatas' cache before the story
        // draws; with C.IsLoadResource the cache is bypassed and nothing is read here.
        if (!C.IsLoadResource)
        {
            SaveImages(objStoryDatas.GetComponent<csStoryDataManager>(), storyDatas.GetDicSceneDatas());
        }

        if (_target != null && !string.IsNullOrEmpty(_callback))
        {
            _target.SendMessage(_callback, SendMessageOptions.DontRequireReceiver);
        }
        return true;
    }

    /// <summary>
    /// res_data.char_imgs: one entry per image name ("img") with the ids of its parts.
    /// </summary>
    private void SetCharImages(JSONObject jso)
    {
        _dicCharImage.Clear();

        string[] keys = new string[] { "body_id", "char_img_id", "head_id", "acc_id" };
        int count = jsoUtil.jsoLength(jso, "res_data", "char_imgs");
        for (int i = 0; i < count; i++)
        {
            string img = jsoUtil.jsoStringRead(jso, "res_data", "char_imgs", i, "img");
            Dictionary<string, string> parts = new Dictionary<string, string>();
            foreach (string key in keys)
            {
                parts[key] = jsoUtil.jsoStringRead(jso, "res_data", "char_imgs", i, key);
            }
            _dicCharImage[img] = parts;
        }
    }

    /// <summary>
    /// res_data.scenes: one entry per script row, with the SceneData field names as columns; the
    /// background, image and image-view slots are numbered from 1 (bg1, bg2, img1 to img5,
    /// img_view1 to img_view5). The rows replace the list's previous rows.
    /// </summary>
    private void SetSceneDatas(JSONObject jso, List<SceneData> list)
    {
        list.Clear();

        int count = jsoUtil.jsoLength(jso, "res_data", "scenes");
        for (int i = 0; i < count; i++)
        {
            SceneData data = new SceneData();
            data.idx = jsoUtil.jsoIntRead(jso, "res_data", "scenes", i, "idx");
            data.stage_no = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "stage_no");
            data.v_scene_no = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "v_scene_no");
            data.scene_no = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "scene_no");
            data.char_no = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "char_no");
            data.route = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "route");
            data.work = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "work");
            data.left = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "left");
            data.right = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "right");
            data.link = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "link");
            data.sel = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "sel");
            data.page = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "page");
            data.mission = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "mission");
            data.name = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "name");
            data.content = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "content");
            data.length = jsoUtil.jsoIntRead(jso, "res_data", "scenes", i, "length");
            data.bg_view = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "bg_view");
            data.answer = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "answer");
            data.animation = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "animation");
            data.sound = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "sound");
            data.bgm = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "bgm");
            data.vib = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "vib");
            data.zoom_in = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "zoom_in");
            data.u_char_no = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "u_char_no");
            data.vc_sound = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "vc_sound");

            for (int j = 0; j < data.bg.Length; j++)
            {
                data.bg[j] = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "bg" + (j + 1));
            }
            for (int j = 0; j < data.img.Length; j++)
            {
                data.img[j] = jsoUtil.jsoStringRead(jso, "res_data", "scenes", i, "img" + (j + 1));
                data.img_view[j] = jsoUtil.jsoByteRead(jso, "res_data", "scenes", i, "img_view" + (j + 1));
            }

            list.Add(data);
        }
    }

    /// <summary>
    /// Reads every background and character image the rows name into the cache, once per key.
    /// A name in DicCharImage is read as its parts (a trailing "N" is dropped first, as the story
    /// scene does); rows that zoom also read the parts' "_ZO" images.
    /// </summary>
    private void SaveImages(csStoryDataManager dataManager, List<SceneData> list)
    {
        csGameUtil util = new csGameUtil(dataManager);

        foreach (SceneData data in list)
        {
            foreach (string bg in data.bg)
            {
                util.SaveBgData(bg);
            }

            bool zoom = data.zoom_in > 0;
            foreach (byte view in data.img_view)
            {
                if (view == 4)
                {
                    zoom = true;
                }
            }

            foreach (string img in data.img)
            {
                SaveCharImage(util, img, zoom);
            }
            SaveCharImage(util, data.left, false);
            SaveCharImage(util, data.right, false);
        }
    }

    private void SaveCharImage(csGameUtil util, string img, bool zoom)
    {
        if (string.IsNullOrEmpty(img))
        {
            return;
        }

        string name = img.EndsWith("N") ? img.Substring(0, img.Length - 1) : img;
        if (_dicCharImage.ContainsKey(name))
        {
            foreach (string id in _dicCharImage[name].Values)
            {
                util.SaveCharData(id);
                if (zoom && !string.IsNullOrEmpty(id))
                {
                    util.SaveCharData(id + "_ZO");
                }
            }
        }
        else
        {
            util.SaveCharData(img);
        }
    }
}
