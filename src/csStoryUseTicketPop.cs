/*
 * Shows a popup asking whether to spend a heart or a ticket to open the next story scene, for
 * either the main story or an event sub-story. Init records the type and scene, plus the event,
 * scenario, stage and character ids for sub-stories. Start then picks the message text by type.
 * OnStory sends one of three request kinds depending on the type. ReceiveData saves story progress
 * through csFileManager, updates the heart value or held ticket count from the reply, calls OnBack
 * and raises evNextStory, while OnClose raises evHome and then calls OnBack.
 */
using UnityEngine; 
using System;

public class csStoryUseTicketPop : csPopupComponentBase
{
    /// <summary>
    /// Heart and Ticket and their InReady forms share the main-story requests and differ only in
    /// their message. The two SubStory values share the event request and one message.
    /// </summary>
    public enum Type
    {
        Heart           = 0,
        Ticket          = 1,
        SubStoryHeart   = 2,
        SubStoryTicket  = 3,
        HeartInReady    = 4,
        TicketInReady   = 5,
        None,
    }

    public delegate void OnClick();
    /// <summary>
    /// Raised by OnClose, before OnBack.
    /// </summary>
    public event OnClick        evHome;

    public delegate void OnClickStory();
    /// <summary>
    /// Raised after a successful reply, once progress is saved and the counts are updated.
    /// </summary>
    public event OnClickStory   evNextStory;

    [SerializeField] private UILabel _labelText;

    /// <summary>
    /// These ids are set only by the six-argument Init and used only by the SubStory types. _scene,
    /// by contrast, is used by every type.
    /// </summary>
    private int     _event_id;
    private int     _sce_id;
    private byte    _stage;
    private byte    _scene;
    private byte    _char_no;

    /// <summary>
    /// Without Init, this field holds the enum default of 0, which is Heart, not None.
    /// </summary>
    private Type    _type;

    /// <summary>
    /// Uses the same instantiation steps as the other story popups, with the StoryUseTicketPop
    /// prefab.
    /// </summary>
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string   path   = C.getPrefabPath() + "Story/StoryUseTicketPop";
        // Instantiate the prefab at the world origin
        GameObject   item   = Instantiate(Resources.Load(path)
                                            , new Vector3(0.0f, 0.0f, 0.0f)
                                            , Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null" );
        }

        // Set the new object to be a child of the 'Container' object
        item.transform.parent       = parent.transform;

        // Set the new object to have the same local coordinates as its new parent
        item.transform.localScale   = new Vector3(0.1f, 0.1f, 1.0f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300.0f);

        return  item;
    }


    // Awake is called when the script instance is being loaded.
    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start() 
    {
        MyDebug.Log("csStoryUseTicketPop start");
        base.Start();

        // Each type maps to one string key, and SubStoryHeart and SubStoryTicket share one. For
        // None, the label is left as it is in the prefab.
        if (_type == Type.Heart)
        {
            _labelText.text     = csGameManager.GetString("SC00010");
        }
        else if (_type == Type.Ticket)
        {
            _labelText.text     = csGameManager.GetString("SC00011");
        }
        else if (_type == Type.HeartInReady)
        {
            _labelText.text     = csGameManager.GetString("SC00054");
        }
        else if (_type == Type.TicketInReady)
        {
            _labelText.text     = csGameManager.GetString("SC00055");
        }
        else if (_type == Type.SubStoryHeart || _type == Type.SubStoryTicket)
        {
            _labelText.text     = csGameManager.GetString("E000022");
        }
    }

    /// <summary>
    /// The cast keeps any number; for example, 4 becomes HeartInReady and 6 becomes None. A value
    /// outside the enum matches no branch in Start or OnStory.
    /// </summary>
    public void Init(int type, byte scene)
    {
        Init((Type)type, scene);
    }

    /// <summary>
    /// This is the main-story form. The remaining position values come from the current story info
    /// when OnStory builds the request.
    /// </summary>
    public void Init(Type type, byte scene)
    {
        _type = type;
        _scene = scene;
    }

    /// <summary>
    /// This is the sub-story form, for SubStoryHeart and SubStoryTicket. Their request and the
    /// progress save need the ids stored here.
    /// </summary>
    public void Init(int type, int event_id, int sce_id, byte stage, byte scene, byte char_no)
    {
        _type = (Type)type;
        _event_id = event_id;
        _sce_id = sce_id;
        _stage = stage;
        _scene = scene;
        _char_no = char_no;
    }

    /// <summary>
    /// evHome is raised before OnBack.
    /// </summary>
    private void OnClose()
    {
        if (evHome != null)
            evHome();
        OnBack();
    }

    private void OnStory()
    {
        MyDebug.Log("_type : " + _type);
        // Heart and HeartInReady send the same ScenarioUseLoveTicket request. Character, stage,
        // route, part and work come from the current story info; only the scene comes from Init.
        if (_type == Type.Heart || _type == Type.HeartInReady)
        {
            string[] sArray     = null;
            // 하트 사용 
            sArray = new string[] { "char_no",GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString()
                                    , "stage_no",GM.GameInfo.CurrentStoryInfo.CurrentStage.ToString()
                                    , "scene_no",_scene.ToString()
                                    , "route",GM.GameInfo.CurrentStoryInfo.CurrentRoute.ToString()
                                    , "part_no",GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString()
                                    , "work",GM.GameInfo.CurrentStoryInfo.CurrentWork.ToString()} ;
            GM.NetManager.SendPacket( sArray
                                      , csNetManager.Url_Type.ScenarioUseLoveTicket, 
                                      gameObject
                                      , ReceiveData);
        }
        else if (_type == Type.Ticket || _type == Type.TicketInReady)
        {
            // The Ticket types send the same position fields as a shop use, plus item_id from
            // sale_item_list_01 and a count of 1.
            string[]	sArray	=	null;
            sArray	=	new	string[]
            {
                "item_id",csGameManager.GetKeyItem("sale_item_list_01"),
                "cnt","1",
                "part_no",      GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(),
                "stage_no",     GM.GameInfo.CurrentStoryInfo.CurrentStage.ToString(),
                "scene_no",     _scene.ToString(),
                "route",        GM.GameInfo.CurrentStoryInfo.CurrentRoute.ToString(),
                "char_no",      GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(),
                "work",         GM.GameInfo.CurrentStoryInfo.CurrentWork.ToString() 
            } ;
            GM.NetManager.SendPacket(sArray, csNetManager.Url_Type.ShopUseLoveTicket, gameObject, ReceiveData);
        }
        else if (_type == Type.SubStoryHeart)
        {
            // SubStoryHeart sends item_id "0", where SubStoryTicket sends the sale_item_list_01
            // key. Both go to EventUseLoveTicket and come back to the same ReceiveData branch.
            string[]	sArray	=	null;
            sArray	=	new	string[]
            {
                "item_id",          "0",
                "cnt",              "1",
                "evt_id",           _event_id.ToString(),
                "sce_id",           _sce_id.ToString(),
                "stage_no",         _stage.ToString(),
                "scene_no",         _scene.ToString(),
                "char_no",          _char_no.ToString()
            } ;
            GM.NetManager.SendPacket(sArray, csNetManager.Url_Type.EventUseLoveTicket, gameObject, ReceiveData);
        }
        else if (_type == Type.SubStoryTicket)
        {
            string[]	sArray	=	null;
            sArray	=	new	string[]
            {
                "item_id",          csGameManager.GetKeyItem("sale_item_list_01"),
                "cnt",              "1",
                "evt_id",           _event_id.ToString(),
                "sce_id",           _sce_id.ToString(),
                "stage_no",         _stage.ToString(),
                "scene_no",         _scene.ToString(),
                "char_no",          _char_no.ToString()
            } ;

            GM.NetManager.SendPacket(sArray, csNetManager.Url_Type.EventUseLoveTicket, gameObject, ReceiveData);
        }
    }


    /// <summary>
    /// Returns false only for null or empty text. A reply that fails jsoResultCheck, or that has an
    /// unhandled type, returns true without changing anything.
    /// </summary>
    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if(jsonStr == null || jsonStr.Equals(string.Empty)) 
            return false;
        
        JSONObject jsonObject = new JSONObject(jsonStr);

        UnityEngine.Debug.Log("story Receive type : " + type);

        if(jsoUtil.jsoResultCheck(jsonObject))
        {
            switch (type)
            {
                case csNetManager.Url_Type.ScenarioUseLoveTicket:
                {
                    // Saves the current character, stage, route and work with the last flag set to
                    // true. A failed save is only logged, and the flow continues.
                    csFileManager   fileMgr = new csFileManager(GM);
                    
                    if(!fileMgr.SaveStoryData(GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentStage.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentRoute.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentWork.ToString(), true))
                    {
                        UnityEngine.Debug.Log("SaveStoryData fail");
                    }

                    fileMgr                             = null;

                    // 이후에 타이틀 갔다가 돌아오는 경우가 있으니 incomestory heart를 저장 해 놓을 필요 있다. 
                    GM.GameInfo.UserInfo.Heart          = jsoUtil.jsoStringRead(jsonObject, "res_data", "love_ticket");
                    // In every branch, OnBack runs before evNextStory.
                    OnBack();
                    
                    evNextStory();
                }
                    break;
                case csNetManager.Url_Type.ShopUseLoveTicket:
                {
                    int     item_id = jsoUtil.jsoIntRead(jsonObject, "res_data", "item_id");
                    int     use_cnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "use_cnt");
                    int     n_cnt   = jsoUtil.jsoIntRead(jsonObject, "res_data", "n_cnt");
                    if (n_cnt < 0)
                    {
                        n_cnt       = 0;
                    }

                    csFileManager   fileMgr = new csFileManager(GM);
                    
                    if(!fileMgr.SaveStoryData(GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentStage.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentRoute.ToString(), GM.GameInfo.CurrentStoryInfo.CurrentWork.ToString(), true))
                    {
                        UnityEngine.Debug.Log("SaveStoryData fail");
                    }

                    fileMgr                             = null;

                    // A mismatch between the local count minus use_cnt and n_cnt is only logged,
                    // and n_cnt is stored either way. For example, holding 3 with use_cnt 1
                    // expects 2; a reply of 5 logs the mismatch and stores 5.
                    if (GM.GameInfo.HaveItemInfo.LoveTicket - use_cnt != n_cnt)
                    {
                        UnityEngine.Debug.Log("GM.GameInfo.HaveItemInfo.LoveTicket - use_cnt != n_cnt");
                    }

                    GM.GameInfo.HaveItemInfo.LoveTicket = n_cnt;
                    
                    OnBack();
                    evNextStory();
                }
                break;
                // This branch serves both sub-story types. It saves sub-story progress, then sets
                // both the heart string from love_ticket and the held ticket count from n_cnt.
                case csNetManager.Url_Type.EventUseLoveTicket:
                {
                    int     item_id = jsoUtil.jsoIntRead(jsonObject, "res_data", "item_id");
                    int     use_cnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "use_cnt");
                    int     n_cnt   = jsoUtil.jsoIntRead(jsonObject, "res_data", "n_cnt");
                    if (n_cnt < 0)
                    {
                        n_cnt       = 0;
                    }

                    csFileManager   fileMgr = new csFileManager(GM);
                    
                    // The arguments are passed in the order event, scenario, character, stage,
                    // scene, which differs from the order of the request array.
                    if(!fileMgr.SaveSubStoryData(_event_id.ToString(), _sce_id.ToString(), _char_no.ToString(), _stage.ToString(), _scene.ToString(), true))
                    {
                        UnityEngine.Debug.Log("SaveStoryData fail");
                    }

                    fileMgr                             = null;

                    GM.GameInfo.UserInfo.Heart          = jsoUtil.jsoStringRead(jsonObject, "res_data", "love_ticket");

                    if (GM.GameInfo.HaveItemInfo.LoveTicket - use_cnt != n_cnt)
                    {
                        UnityEngine.Debug.Log("GM.GameInfo.HaveItemInfo.LoveTicket - use_cnt != n_cnt");
                    }

                    GM.GameInfo.HaveItemInfo.LoveTicket = n_cnt;
                    
                    OnBack();
                    if (evNextStory != null)
                        evNextStory();
                }
                break;
            }
        }

        return  true;
    }
}
