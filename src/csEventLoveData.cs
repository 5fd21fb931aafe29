/*
 * Love-data screen for a fixed event. It asks the server for the event's details, builds one
 * SceDataInfo per scenario, and shows each stage as a pendant whose sprite reflects whether the
 * stage is open. Pendant presses go through OnPendant, which compares the stage with the event's
 * current stage and the last opened stage to replay, play, offer a purchase or show a message. A
 * purchase reply stores the new coin total and requests the details again, so the pendants are
 * rebuilt from server state. _eventData and _arrayDatas are filled only when a detail reply
 * arrives.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(csFullSCComponentBase))]
public class csEventLoveData : csFullSCComponentBase {

    /// <summary>
    /// Holds the pendant array. Server stage numbers index it as stage - 1, so it needs at least as
    /// many pendants as the highest stage number.
    /// </summary>
    [SerializeField]
    private LoveDataManager mLoveDataManager;
    [SerializeField]
    private UILabel labelFirstName;
    [SerializeField]
    private UILabel labelStage;
    [SerializeField]
    private UILabel labelScene;
    [SerializeField]
    private UILabel labelDetail;
    /// <summary>
    /// Shown from Start until a detail reply has been applied. It stays visible if the result check
    /// fails or if the prologue branch returns early.
    /// </summary>
    [SerializeField]
    private GameObject objLoading;
    /// <summary>
    /// Hidden once a detail reply leaves _last_open above 0.
    /// </summary>
    [SerializeField]
    private GameObject objAllBuy;

    /// <summary>
    /// Scenario id of the prologue, taken from the detail reply and used by OnProlog.
    /// </summary>
    private string _prolog_id;
    /// <summary>
    /// Stage number of the last scenario marked open, in reply order. It is never reset between
    /// replies, so a reply with no open stage keeps the earlier value.
    /// </summary>
    private int _last_open;
    List<SceDataInfo> _arrayDatas = new List<SceDataInfo>();
    private EventData _eventData;


    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        objLoading.SetActive(true);

        if (labelFirstName != null)
        {
            labelFirstName.text = GM.GameInfo.UserInfo.FirstName;
        }

        // Registers resetCoin for EC_refresh; OnDestroy removes the same registration, so the two
        // calls must stay paired.
        GM.registEvent("EC_refresh", this.gameObject, "resetCoin");

        resetCoin();

        // The event id is a fixed literal. The reply builds _eventData, which the handlers below
        // dereference.
        SendGetEventDetail("10007");
    }


    [SerializeField]
    UILabel labelCoin;

    private void resetCoin()
    {


        labelCoin.text = GM.GameInfo.UserInfo.Coin;
    }


    private void setStage(byte stage)
    {
        labelStage.text = csGameManager.GetString("SC00001").Replace("@d", stage.ToString());
    }

    private void setScene(byte scene)
    {
        labelScene.text = csGameManager.GetString("SC00043").Replace("@d", scene.ToString());       
    }

    private void setCurrentStage(byte c_stage)
    {
        mLoveDataManager.SetKira(c_stage);
    }

    void OnDestroy()
    {
        GM.removeEvent("EC_refresh", this.gameObject, "resetCoin");
    }

    /// <summary>
    /// Applies each scenario's open flag to its pendant image and marks cleared scenarios as saved.
    /// OnPendant reads that saved mark through IsSave, so this must run after each detail reply.
    /// </summary>
    void SetLoveDatas()
    {
        foreach( SceDataInfo data in _arrayDatas)
        {
            mLoveDataManager.SetImage(data.stage_no, data.opened, data.is_clear);
        }
    }

    void OnBuyCoin()
    {
        MyDebug.Log("OnBuyCoin");
        GM.BuyCoin(string.Empty, resetCoin);
    }

    /// <summary>
    /// Receives the pendant's stage number as a string, parsed with int.Parse. A saved stage
    /// replays. The current stage plays if open or offers a purchase if not. Earlier open stages
    /// replay. Later stages show E000054 if open, offer a purchase if they are exactly one past
    /// _last_open, and show E000055 otherwise. Example: with C_StageNo 2 and _last_open 2, pressing
    /// a closed stage 3 offers to buy it, while stage 4 gets E000055.
    /// </summary>
    void OnPendant(string param)
    {
        MyDebug.Log("param : " + param);

        int stage = getStage(param);
        bool isSave = mLoveDataManager.IsSave(param);
        bool isOpen = mLoveDataManager.IsOpen(param);

        
        if (isSave)
        {
            // _arrayDatas is indexed by stage - 1, so the reply's scenarios must arrive in stage
            // order starting at 1.
            OnRePlay(_arrayDatas[stage - 1]);
        }
        else if (stage == _eventData.C_StageNo)
        {
            if (isOpen)
            {
                OnStory(_arrayDatas[stage - 1]);
            }
            else
            {
                OnBuyStoryOne(_arrayDatas[stage - 1]);
            }
        }
        else if (stage < _eventData.C_StageNo)
        {

            // An earlier stage that is open replays; a closed earlier stage is only logged and
            // nothing opens.
            if (isOpen)
            {
                MyDebug.Log("what?");

                OnRePlay(_arrayDatas[stage - 1]);
            }
            else 
            {
                MyDebug.Log("Error");
            }
        }
        else
        {
            
            if (isOpen)
            {
                csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("E000054"), null);
            }
            else if ( stage == _last_open + 1 && !isOpen )
            {
                OnBuyStoryOne(_arrayDatas[stage - 1]);
            }
            else if( stage > _last_open && !isOpen )
            {
                csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("E000055"), null);
            }
        }
    }

    void OnIntro()
    {
        GM.MoveScene(csGameManager.SceneState.EVENT_INTRO, new csSceneSwapData(csGameManager.SceneState.LOVEDATA_FOR_NEW_CHAR));
    }

    void OnAlbum()
    {
        GM.MoveScene(csGameManager.SceneState.ALBUM, new csSceneSwapData(csGameManager.SceneState.LOVEDATA_FOR_NEW_CHAR, (byte)1));
    }

    void OnMyRoom()
    {
        GM.MoveSceneHome();
    }

    void OnPrev()
    {
        GM.MovePrevScene();
    }

    /// <summary>
    /// Starts the prologue story with stage and scene 0, recording LOVEDATA_FOR_NEW_CHAR as the
    /// origin scene.
    /// </summary>
    void OnProlog()
    {
        csLoadStorySwapData data = new csLoadStorySwapData(csGameManager.SceneState.LOVEDATA_FOR_NEW_CHAR,
                                                        StoryType.SUBSTORY_PROLOG,
                                                        _eventData.Id,
                                                        _prolog_id,
                                                        0,
                                                        0);
        GM.MoveScene(csGameManager.SceneState.STORY_LOAD, data);
    }

    int getStage(string param)
    {
        int stage = int.Parse(param);

        return stage;
    }


    /// <summary>
    /// Plays from the event's current scene number, whereas OnRePlay always starts at scene 1.
    /// </summary>
    void OnStory(SceDataInfo info)
    {
        csLoadStorySwapData data = new csLoadStorySwapData(csGameManager.SceneState.LOVEDATA_FOR_NEW_CHAR,
                                                        StoryType.EVENT_NEW_STORY,
                                                        _eventData.Id,
                                                        info.sce_id,
                                                        info.stage_no,
                                                        _eventData.C_SceneNo);
        GM.MoveScene(csGameManager.SceneState.STORY_LOAD, data);
    }

    void OnRePlay(SceDataInfo info)
    {
        csLoadStorySwapData data = new csLoadStorySwapData(csGameManager.SceneState.LOVEDATA_FOR_NEW_CHAR,
                                                        StoryType.EVENT_NEW_STORY,
                                                        _eventData.Id,
                                                        info.sce_id,
                                                        info.stage_no,
                                                        1);
        GM.MoveScene(csGameManager.SceneState.STORY_LOAD, data);
    }

    void OnBuyStoryOne(SceDataInfo info)
    {
        // The confirm lambda captures info, so the stage bought is the one pressed; the popup's
        // string argument is ignored.
        csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("E000051").Replace("@d", info.stage_no.ToString()), (string a) => sendOpenStageOne(info), null);        
    }

    void OnBuyStoryAll()
    {
        csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("E000052"), (string a) => sendOpenStageAll(), null);        
    }

    private void SendGetEventDetail(string evt_id)
    {
        string[] param = new string[] { "evt_id", evt_id };
        GM.NetManager.SendPacket(param, csNetManager.Url_Type.EventGetEventDetail, this.gameObject, ReceiveData);
    }

    /// <summary>
    /// Single-stage purchase marked with sce_type S and carrying the stage and scenario ids.
    /// sendOpenStageAll sends type A with only the event id. Both replies arrive as
    /// PaymentChargeNewCharacter.
    /// </summary>
    private void sendOpenStageOne(SceDataInfo info)
    {
        string[] param = new string[] { "sale_id", "400125"
                                    , "evt_id", _eventData.Id
                                    , "stage_no", info.stage_no.ToString()
                                    , "sce_id", info.sce_id
                                    , "sce_type", "S"};

        GM.NetManager.SendPacket(param, csNetManager.Url_Type.PaymentChargeNewCharacter, this.gameObject, ReceiveData);
    }

    private void sendOpenStageAll()
    {
        string[] param = new string[] { "sale_id", "400124"
                                    , "evt_id", _eventData.Id
                                    , "sce_type","A"};

        GM.NetManager.SendPacket(param, csNetManager.Url_Type.PaymentChargeNewCharacter, this.gameObject, ReceiveData);
    }

    /// <summary>
    /// Returns false only for a null or empty body. A failed result check returns true without
    /// changing anything.
    /// </summary>
    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if( jsonStr == null || jsonStr.Equals(string.Empty) )
        {
            return false;
        }

        JSONObject json = new JSONObject(jsonStr);
        UnityEngine.Debug.Log(string.Concat("story Receive type : ", type));
        if (jsoUtil.jsoResultCheck(json))
        {
            switch (type)
            {
                case csNetManager.Url_Type.PaymentChargeNewCharacter:
                   
                    // After a purchase, the new coin total is stored and EC_refresh fires so
                    // resetCoin updates the label. The details are then fetched again so the
                    // pendants show the newly opened stage.
                    int coin = jsoUtil.jsoIntRead(json, "res_data", "my_coin");
                    GM.GameInfo.UserInfo.setCoin(coin);
                    csGameManager.SendEvent("EC_refresh");
                    SendGetEventDetail(_eventData.Id);
                    break;
                case csNetManager.Url_Type.EventGetEventDetail:
                    {
                        string evt_id = jsoUtil.jsoStringRead(json, "res_data", "evt_id");
                        byte evt_type = jsoUtil.jsoByteRead(json, "res_data", "evt_type");
                        _prolog_id = jsoUtil.jsoStringRead(json, "res_data", "prologue_id");
                        byte c_stage = jsoUtil.jsoByteRead(json, "res_data", "c_stage_no");
                        byte c_scene = jsoUtil.jsoByteRead(json, "res_data", "c_scene_no");
                        byte v_scene = jsoUtil.jsoByteRead(json, "res_data", "v_scene_no");
                        string evt_title = jsoUtil.jsoStringRead(json, "res_data", "evt_title");
                        string evt_detail = jsoUtil.jsoStringRead(json, "res_data", "evt_detail");

                       
                        _eventData = new EventData(evt_id, evt_type, evt_title, evt_detail, c_stage, c_scene, v_scene );

                        // Clearing first keeps the list matched to this reply's sce_cnt entries
                        // from the sces array, so index stage - 1 stays aligned.
                        _arrayDatas.Clear();
                        int scecnt = jsoUtil.jsoIntRead(json, "res_data", "sce_cnt");
                        for( int i = 0 ; i < scecnt; ++i)
                        {
                            SceDataInfo addInfo = new SceDataInfo();
                            string sce_id = jsoUtil.jsoStringRead(json, "res_data", "sces", i, "sce_id");
                            byte char_no = jsoUtil.jsoByteRead(json, "res_data", "sces", i, "char_no");
                            byte stage_no = jsoUtil.jsoByteRead(json, "res_data", "sces", i, "stage_no");
                            string is_clear_str = jsoUtil.jsoStringRead(json, "res_data", "sces", i, "is_clear");
                            string is_open_str = jsoUtil.jsoStringRead(json, "res_data", "sces", i, "opened");

                            // Flags arrive as strings, and only exactly "1" counts as true.
                            bool is_clear = is_clear_str.Equals("1");
                            bool is_open = is_open_str.Equals("1");
                            MyDebug.Log(string.Concat("is_open : ", is_open));
                            if( is_open )
                            {
                                _last_open = stage_no;
                            }
                            addInfo.sce_id = sce_id;
                            addInfo.char_no = char_no;
                            addInfo.stage_no = stage_no;
                            addInfo.is_clear = is_clear;
                            addInfo.opened = is_open;

                            _arrayDatas.Add(addInfo);
                        }

                        // On the first visit (PlayerPrefs value below 1), the prologue starts at
                        // once and the key is set. This skips all label and pendant setup, because
                        // OnProlog changes scene.
                        if( PlayerPrefs.GetInt("kuserkeyplaynewchar") < 1 )
                        {
                            OnProlog();
                            PlayerPrefs.SetInt("kuserkeyplaynewchar", 1);
                            return true;
                        }

                        if( _last_open > 0 )
                        {
                            csAssistFunc.SetEnableGameObject(objAllBuy, false);
                        }

                        // The highlight moves only for a stage of at least 1, because SetKira
                        // indexes pendant[stage - 1]. The stage label is still set with 0.
                        if( c_stage > 0 )
                        {
                            setCurrentStage(c_stage);
                        }
                        setStage(c_stage);
                        setScene(v_scene);
                        labelDetail.text = evt_detail;
                        SetLoveDatas();

                        objLoading.SetActive(false);
                        
                    }
                    break;
            }

        }

        return true;
    }

    /// <summary>
    /// One scenario row from the detail reply: is_clear feeds the pendant's saved mark, and opened
    /// feeds its sprite.
    /// </summary>
    public class SceDataInfo
    {
        public string sce_id = string.Empty;
        public byte char_no;
        public byte stage_no;
        public bool is_clear;
        public bool opened;
    }

    /// <summary>
    /// Serializable so the pendant array and highlight object are set in the inspector. Each method
    /// turns a 1-based stage into a pendant index.
    /// </summary>
    [System.Serializable]
    public class LoveDataManager
    {

        [SerializeField]
        Pendant[] pendant;

        [SerializeField]
        GameObject objKira;

        public void SetImage(byte stage, bool open, bool save )
        {
            MyDebug.Log(string.Concat("stage : ", stage));
            pendant[stage - 1].SetImage(open);
            if ( save )
            {
                pendant[stage - 1].SaveStage();
            }
        }

        /// <summary>
        /// A non-numeric parameter makes int.Parse throw, and a stage outside 1 to the pendant
        /// count indexes out of range.
        /// </summary>
        public bool IsOpen( string param )
        {
            int stage = int.Parse(param);
            return pendant[stage - 1].IsOpen;
        }

        public bool IsOpen(int param)
        {
            int stage = param;
            return pendant[stage - 1].IsOpen;
        }

        public bool IsSave( string param )
        {
            int stage = int.Parse(param);
            return pendant[stage - 1].IsSave;
        }

        /// <summary>
        /// Reparents the single highlight object under the chosen pendant's parent at local z -10,
        /// so calling it again moves the highlight rather than adding a second one.
        /// </summary>
        public void SetKira( byte stage )
        {
            Transform trans = null;
            
            objKira.SetActive(true);
            

            trans = pendant[stage - 1].GetTransform();
            objKira.transform.parent = trans;
            objKira.transform.localPosition = new Vector3(0, 0, -10);
            
        }

        /// <summary>
        /// Per-stage button state. _isOpen is rewritten on every SetImage call, while _isSave is
        /// set by SaveStage and never cleared, so a saved stage stays saved across detail
        /// refreshes.
        /// </summary>
        [System.Serializable]
        private class Pendant
        {
            [SerializeField]
            UISprite spriteStage;
            [SerializeField]
            ImageType imageType;
            bool _isSave;
            bool _isOpen;

            /// <summary>
            /// Stores the open flag before the null check, so IsOpen is correct even without a
            /// sprite. The sprite name comes from imageType and the open flag; None sets no sprite.
            /// Closed pendants show the sibling "txt" and hide "txt_save". Open ones swap the two
            /// only when C.IsKorVer is true, and otherwise leave them as they are.
            /// </summary>
            public void SetImage( bool isOpen )
            {
                _isOpen = isOpen;
                if (spriteStage == null)
                {
                    Debug.Log("spriteStage is null");
                    return;
                }

                switch( imageType )
                {
                    case ImageType.Type01:
                        if(isOpen)
                        {
                            spriteStage.spriteName = "lovedata_btn_storyclear_02";
                        }
                        else
                        {
                            spriteStage.spriteName = "new_characte_lovedata_btn_story_01";
                        }
                        break;
                    case ImageType.Type02:
                        if(isOpen )
                        {
                            spriteStage.spriteName = "lovedata_btn_storyclear_01";
                        }
                        else
                        {
                            spriteStage.spriteName = "new_characte_lovedata_btn_story_02";
                        }
                        break;
                    case ImageType.Type03:
                        if( isOpen )
                        {
                            spriteStage.spriteName = "new_characte_lovedata_btn_story_end_02";
                        }
                        else
                        {
                            spriteStage.spriteName = "new_characte_lovedata_btn_story_end_01";
                        }
                        break;
                }

                if (spriteStage != null)
                {
                    spriteStage.MakePixelPerfect();
                }

                if (isOpen == false && spriteStage != null )
                {
                    if (spriteStage.gameObject.transform.parent.FindChild("txt") != null)
                    {
                        spriteStage.gameObject.transform.parent.FindChild("txt").gameObject.SetActive(true);
                    }
                    if (spriteStage.gameObject.transform.parent.FindChild("txt_save") != null)
                    {
                        spriteStage.gameObject.transform.parent.FindChild("txt_save").gameObject.SetActive(false);
                    }
                }
                else if (isOpen && C.IsKorVer && spriteStage != null)
                {
                    if (spriteStage.gameObject.transform.parent.FindChild("txt") != null)
                    {
                        spriteStage.gameObject.transform.parent.FindChild("txt").gameObject.SetActive(false);
                    }
                    if (spriteStage.gameObject.transform.parent.FindChild("txt_save") != null)
                    {
                        spriteStage.gameObject.transform.parent.FindChild("txt_save").gameObject.SetActive(true);
                    }
                }
                
            }

            public void SaveStage()
            {
                _isSave = true;
            }

            /// <summary>
            /// Returns the sprite's parent, the node that holds the txt labels and receives the
            /// highlight.
            /// </summary>
            public Transform GetTransform()
            {
                return spriteStage.gameObject.transform.parent;
            }

            public bool IsSave
            {
                get { return _isSave; }
            }

            public bool IsOpen
            {
                get { return _isOpen; }
            }

            private enum ImageType
            {
                None = 0,
                Type01,
                Type02,
                Type03,
            }
        }
    }
}
