/*
 * Acts as the one persistent manager that holds the game's sub-managers and runs scene changes,
 * the loading overlay, the love-ticket and HP recharge timers, saved settings and a string-keyed
 * event bus. A scene move pushes a csSceneSwapData record onto _viewStaks, draws a dimmed,
 * rotating loading image under the object tagged "MainPanel", waits 0.1 s, then loads the scene
 * name that dic maps to the SceneState; MovePrevScene reads and pops that stack to go back. Update
 * counts both recharge timers down and, once one runs out, asks the server for charge data, whose
 * reply in ReceiveData resets the timers. Static helpers reach the singleton instance to look up
 * strings and items, and sendRegistedEvent delivers SendMessage calls to GameObjects registered
 * under a key. Awake must run first, since it finds the sibling components and loads the saved
 * data that later calls read.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using TapjoyUnity;

//ゲーム全体を管理するクラス
public class csGameManager : SingletonMonoBehaviour<csGameManager> {

    /// <summary>
    /// Chooses which text overlay OnGUI draws in the lower-left corner; the STATUS and LOGS buttons
    /// switch between these values, and None draws nothing.
    /// </summary>
    enum DebugStatus
    {
        None,
        UserInfo,
        Log,
    }

    #region スタック管理ファイル

    //シーンステート
    public enum SceneState {
        /// <summary>
        /// Used as a PrevScene marker meaning no earlier scene, which MovePrevScene turns into a
        /// move to MYROOM; NONE has no entry in dic, so it must never be passed to MoveScene, where
        /// the dictionary lookup would throw KeyNotFoundException.
        /// </summary>
        NONE,       //シーン遷移として使用しない
        MIRETRA,    //0:初期シーン
        MELDADEX,     //1:ロゴ表示
        OPENING,    //2:オープニング
        LOGIN,      //3:ログイン
        ANIMATION,  //4:アニメーション
        TOPPAGE,    //5:トップページ
        AVATOR_SELECT,//6:アバター選択
        MYROOM,     //7:マイルーム
        MYCLOTHES,  //8:マイクローゼット
        REMAKE,     //9:マイ改造
        MYITEMS,    //10:ストア
        ALBUM,      //11:アルバム
        READY_STORY,//12:READY STORY
        STORY_LOAD, //13:ストーリー
        STORY,      //13:ストーリー
        ENDING,     //14:エンディング
        STORE,      //15:ストア
        SETTING,    //16:設定
        FRIEND,     //17:人脈
        FANCLUB,    //18:ファン
        EVENT,      //19:イベント
        GACHA,      //20:ガチャ
        MAILBOX,    //21：メールボックス
        CHANGECHARA,//22:キャラチェンジ
        FASHIONCHECK,//23:着せ替え力診断
        FASHIONCHECKSTORY,//24:着せ替え力診断ストーリー
        MISSION,    //25:ミッション
        EVENT_STORY,//26:イベントストーリー
        CHANGE_ROOT,//27:ストーリーチェンジルート
        CHANGE_WORK,//28:ストーリーチェンジワーク
        RANKING,    //29:ランキング
        FRIEND_ROOM,//30:フレンドルーム
        BOARD,      //31:掲示板
        MINI_GAME_STORY,//32:ミニゲームストーリー
        MINI_GAME,      //33:ミニゲーム
        MINI_GAME_TEA_TIME,     //34:ミニゲーム
        MINI_GAME_QUIZ,     //35:ミニゲーム
        HELP,           //36 ヘルプ
        RESOURCE_DOWNLOAD,  //37 リソースダウンロード
        COLLECT,        //38 コレクション
        LOVEDATA_FOR_NEW_CHAR,//初期衣装キャラクター用ラブデータ
        EVENT_INTRO,//イベントシーンIntro
        /// <summary>
        /// HOME, like NONE, is not added to dic by InitDic, so it can't be the target of MoveScene.
        /// </summary>
        HOME,       //マイルームへ戻る前のホーム(シーン名なし)
    };

    //板管理
    #region 板管理
    //シーンステートとベースになるシーン名を書いたディクショナリ
    private Dictionary<SceneState, string> dic
    = new Dictionary<SceneState, string> ();

    //シーンステートスタック
    private List<csSceneSwapData> _viewStaks
        = new List<csSceneSwapData> ();

    /// <summary>
    /// Read-only access to the serialized _swapComponent object; nothing in this class changes it
    /// after the inspector sets it.
    /// </summary>
    public GameObject SwapComponent
    {
        get { return _swapComponent; }
    }

    /// <summary>
    /// True from DrawLoading until StopLoading; Update sends no charge request while it is true,
    /// and LoadingAnimation keeps looping only while it stays true.
    /// </summary>
    public bool isLoading {
        get {
            return bLoading;
        }
    }
    #endregion
    #endregion

    // ローディング用コンポーネント
    [SerializeField] private GameObject _box;
    [SerializeField] private GameObject _swapComponent;

    // ローディング画像と暗転用オブジェクト
    private GameObject objLoad;
    /// <summary>
    /// Both overlay objects are built lazily, objBlack by SetBlackOut and objLoad by DrawLoading,
    /// and both are destroyed and set back to null by SetBlackOut(false), so a null value means the
    /// next load builds a fresh one.
    /// </summary>
    private GameObject objBlack;

    #region SERIALIZEFIELD
    #endregion

    #region PUBLIC_VARIABLES
        //ログアウト・ログイン状態
        public static bool isLogOut;
        /// <summary>
        /// Update checks isLogIn before sending any charge request, so recharge requests wait until
        /// this static flag is set by the login flow.
        /// </summary>
        public static bool isLogIn;
        //デバッグモードか。専用アカウント用。(基本的に権限増やしてる)
        public bool bDebugMode;

        //リリース時のiphoneモード(陶器屋対応などにも使用)
        public bool isIphoneMode;
        //現在のシーンステート
        [HideInInspector]
        public SceneState eSceneState;
        //ローディング中か？
        [HideInInspector]
        private bool bLoading;

        //着せ替え写真確認
        [HideInInspector]
        public bool isMyCardMode;
        [HideInInspector]
        public int MyCardAmount;						//カードナンバー
        [HideInInspector]
        public string MyCardTXID = string.Empty;		//トランザクションID

        public string testUsetID = "10000028";

    // ゲームインフォ
    private csGameInfo _gameInfo;
    // ネット通信管理
    private csNetManager _netmanager;
    /// <summary>
    /// These two managers are not looked up in Awake; loadStrings and loadLoadingStrings add them
    /// as components on demand, so they stay null until those calls run.
    /// </summary>
    private csStringManager _stringManager;
    private csLoadingStringManager _loadingStringManager;
    
    /// <summary>
    /// Awake falls back to a GetComponent lookup on this GameObject only when the inspector left
    /// this unassigned; MoveScene calls changeScene on it for every scene move, so it must be set
    /// by then.
    /// </summary>
    [SerializeField] private csSoundManager _soundManager;

    // 幕間ストーリーのスワップデータ
    [HideInInspector]
    public csSceneSwapData SwapData;

    //バックグラウンドに行った時間を記録
    private float fLastPauseTime = 0;

    //ラブチケットのチャージ時間
    private double fLoveTicketChargeTime = 0;
    
    //ハートのチャージ時間
    private double fHPChargeTime = 0;

    // ラブチケットをチャージし始めるフラグ
    private bool bLoveTicketCharging = false;
    /// <summary>
    /// Each charging flag turns true the frame after its countdown goes below zero and stays true
    /// until SetLoveTicketChargeTime or SetHPChargeTime clears it; while it is true, Update stops
    /// counting down and instead tries every frame to send the charge request.
    /// </summary>
    private bool bHPCharging = false;

    /// <summary>
    /// When true, Escape does not open the quit popup; every MoveScene(state) call sets it back to
    /// false, so a scene has to set it again after each move.
    /// </summary>
    public bool isQuitSafeMode = false;

    private DebugStatus debugStatus = DebugStatus.None;

    /// <summary>
    /// Hands out the live dictionary, which other code fills; the LOGS toggle replaces the field
    /// with a new dictionary when the overlay closes, so a reference taken earlier then points at
    /// the discarded one.
    /// </summary>
    public Dictionary<string, string> DebugLogs {
        get { return debugLogs; }
    }
    /// <summary>
    /// Key/value text shown by the Log overlay; the "NotFound BG" and "NotFound CHAR" keys are also
    /// read by the NOT FOUND debug buttons.
    /// </summary>
    private Dictionary<string, string> debugLogs = new Dictionary<string, string> ();

    /// <summary>
    /// Cycles through 0, 1 and 2 with the ASSET debug button and is shown in the status overlay;
    /// nothing else in this class reads it.
    /// </summary>
    public int ImageTestFlag = 0;

    /// <summary>
    /// Seconds between steps of the loading animation; each step turns the image 30 degrees, so a
    /// full turn takes 12 steps, or about 0.84 s.
    /// </summary>
    private static float LOADING_ROTATE_INTERVAL = 0.07f;

	#endregion

    #region プロパティ
    //ユーザ情報へのアクセスプロパティ
    public csGameInfo GameInfo
    {
    	// Holds the csGameInfo found on this GameObject in Awake; it is null before Awake, and
    	// LoadUserData in Awake already depends on it.
    	get{ return _gameInfo; }
    }

    //ネット通信管理クラスへのアクセスプロパティ
    public csNetManager NetManager
    {
    	get{ return _netmanager; }
    }

    //文字データクラスへのアクセスプロパティ
    public csStringManager StringManager
    {
    	// Null until loadStrings runs, so GetString, GetKeyItem and the other static lookups that
    	// go through _stringManager need loadStrings called and finished first.
    	get{ return _stringManager; }
    }

    /// <summary>
    /// Null until loadLoadingStrings adds the component; GetLoadingString reads through this
    /// property and needs it set.
    /// </summary>
    public csLoadingStringManager LoadingStringManager {
        get { return _loadingStringManager; }
    }

    public csSoundManager SoundManager
    {
        get{ return _soundManager; }
    }

    #endregion

    #region 独自イベント
    //独自イベント管理
    private List<EventFuncInfo> _eventFuncList 
        = new List<EventFuncInfo>();
    #endregion

    //コンストラクタ
    protected override void Awake()
    {
        base.Awake();
        // SDK start-up and the session start run only when C.IsUseIgaworks is true; closing that
        // offerwall is routed to mOnClosedOfferwallPage, which shows the free-charge message.
        if (C.IsUseIgaworks) {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startApplication();

            // 시작 시점에 setSession 을 호출합니다.
            // 엑셀로그에서 세션데이터를 표시하기 위해 필요합니다.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
            //オファーウォールページイベントに登録
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener();
            //オファーウォール終了イベント登録
            IgaworksUnityAOS.IgaworksUnityPluginAOS.OnClosedOfferwallPage += mOnClosedOfferwallPage;
        }

        // Connect Tapjoy
        if (C.IsUseTapjoy) {
            // If the SDK is already connected when this manager wakes, the "free_coin_1" placement
            // is created and requested here; otherwise Connect is started and HandleConnectSuccess
            // creates the placement if mPlacement is still null.
            if (!Tapjoy.IsConnected) {
                Debug.Log("!Tapjoy.IsConnected");
                Tapjoy.Connect ();
            } else {
                Debug.Log("Tapjoy.IsConnected");
                // Request a specified placement's content
                Debug.Log("CreatePlacement free_coin_1");
                mPlacement = TJPlacement.CreatePlacement ("free_coin_1");
                mPlacement.RequestContent ();
            }

            // Add OnConnectSuccess listener to retrieve callbacks
            Tapjoy.OnConnectSuccess += HandleConnectSuccess;
            // Add OnConnectFailure listener to retrieve callbacks
            Tapjoy.OnConnectFailure += HandleConnectFailure;
            // placement.RequestContentコール成功時の処理を割り当て
            TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
            // placement.RequestContentコール失敗時の処理を割り当て
            TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
            // RequestContentロード成功時の処理を割り当て
            TJPlacement.OnContentReady += HandlePlacementContentReady;
            // オファーウォールが表示された時の処理を割当てる
            TJPlacement.OnContentShow += HandlePlacementContentShow;
            // オファーウォールが閉じられた時の処理を割当てる
            TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
        }

        // These lookups come before LoadUserData, LoadSettingData and LoadStorySettingData, which
        // all write into _gameInfo and would throw NullReferenceException if it were still null.
        if (_gameInfo == null) {
    		_gameInfo = gameObject.GetComponent<csGameInfo>();
    	}
    	if (_netmanager == null) {
    		_netmanager = gameObject.GetComponent<csNetManager>();		
    	}

        if (_soundManager == null)
        {
            _soundManager = gameObject.GetComponent<csSoundManager>();
        }

        //マルチタッチ禁止
    	Input.multiTouchEnabled = false;

        // セーブデータをロード
        LoadUserData ();
        // Missing volume keys leave the GameInfo defaults in place; missing story keys default
        // vibration to on and play speed to 0.5.
        LoadSettingData ();
        LoadStorySettingData ();

        // オブジェクトは壊れない
		DontDestroyOnLoad(this);
	}
    
    /// <summary>
    /// The argument is true when the app goes to the background and false when it returns. On pause
    /// the live countdowns are copied into UserInfo; on resume the time away is subtracted from
    /// those copies and loaded back. For example, 300 s left on the love-ticket timer and 120 s
    /// away gives 180 s; after more than 1800 s away the game restarts from MIRETRA instead.
    /// </summary>
    private void OnApplicationPause(bool WaitAMoment)
    {
        MyDebug.Log("WaitAMoment : " + WaitAMoment);

        if (WaitAMoment)
        {
            //アプリが非アクティブになった場合の処理。
            // Igaworks のセッション終了コールを呼んでください.
            if (C.IsUseIgaworks) {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
            }
            //日かずを覚えておく
            fLastPauseTime = Time.realtimeSinceStartup;

            // ポーズに入ったらチャージ時間を更新しておく
            _gameInfo.UserInfo.LoveTicketChargeTime = GetLoveTicketChargeTime();
            _gameInfo.UserInfo.HpChargeTime = GetHPChargeTime();
        }
        else
        {
            // アプリがアクティブになる場合の処理。
            // Igaworks のセッション開始コールを呼んでください.
            if (C.IsUseIgaworks) {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
            }

            // fLastPauseTime was recorded on the matching pause, so this is the number of real
            // seconds the app spent in the background.
            float pausingTime = Time.realtimeSinceStartup - fLastPauseTime;

            // 長時間離れていたら初期シーンから
            if (pausingTime > 1800) // 30 * 60 (秒)
            {
                // Returns before touching the timers or the coin check, so after a long absence
                // the charge times stay as saved at pause until the next server reply.
                MoveScene(SceneState.MIRETRA);
                return;
            }

            // チャージ時間を更新
            double tmpTime = _gameInfo.UserInfo.LoveTicketChargeTime;
            // The result can go below zero: 60 s left and 200 s away gives -140, so on the next
            // frame Update sees a negative countdown and starts charging while hearts are below 5.
            double tmpTime2 = tmpTime - pausingTime;
            _gameInfo.UserInfo.LoveTicketChargeTime = tmpTime2;

            // チャージ時間を更新
            tmpTime = _gameInfo.UserInfo.HpChargeTime;
            tmpTime2 = tmpTime - pausingTime;
            _gameInfo.UserInfo.HpChargeTime = tmpTime2;

            // 更新されたパラメータをセットする
            SetLoveTicketChargeTime();
            // Both setters also clear their charging flags so the countdowns restart from the
            // adjusted values; after that the coin balance is re-synced with the server through
            // sendCoinCheck.
            SetHPChargeTime();

            // アプリに戻った時にコイン同期
            sendCoinCheck();
        }
    }

    //デストロイ
    private void OnDestroy()
    {
        // Tapjoy
        Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        // Every SDK handler added in Awake is removed here, so static SDK events stop calling into
        // this destroyed manager.
        Tapjoy.OnConnectFailure -= HandleConnectFailure;
        TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
        TJPlacement.OnContentReady -= HandlePlacementContentReady;
        TJPlacement.OnContentShow -= HandlePlacementContentShow;
        TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;

        // Igaworks
        IgaworksUnityAOS.IgaworksUnityPluginAOS.OnClosedOfferwallPage -= mOnClosedOfferwallPage;

        //スタックと表示シーンのディクショナリを初期化
        if (_viewStaks != null)
        {
            // Once cleared and nulled, the stack and the scene-name map can't be used again
            // through this instance.
            _viewStaks.Clear ();
            _viewStaks = null;
        }
        if (dic != null)
        {
            dic.Clear ();
            dic = null;
        }
    }

    #region Tapjoy
    /// <summary>
    /// The single "free_coin_1" placement, created in Awake or HandleConnectSuccess and requested
    /// again after every dismissal; PopFreeCharge shows it for choice 3.
    /// </summary>
    private TJPlacement mPlacement;
    /// <summary>
    /// Tapjoy Connect 接続完了時の処理
    /// </summary>
    public void HandleConnectSuccess()
    {
        // placement作成
        if (mPlacement == null) {
            // Only created when Awake did not already create it because the SDK was connected at
            // start-up.
            mPlacement = TJPlacement.CreatePlacement ("free_coin_1");
            // Request a specified placement's content
            mPlacement.RequestContent ();
        }

        Debug.Log("Tapjoy Connect Success");
    }

    /// <summary>
    /// Tapjoy Connect 接続失敗時の処理
    /// </summary>
    public void HandleConnectFailure()
    {
        Debug.Log("Tapjoy Connect Failure");
    }    

    public void HandlePlacementRequestSuccess(TJPlacement placement)
    {
        Debug.Log ("HandlePlacementRequestSuccess");
    }

    public void HandlePlacementRequestFailure(TJPlacement placement, string error)
    {
        Debug.Log ("HandlePlacementRequestFailure");
    }

    public void HandlePlacementContentReady(TJPlacement placement)
    {
        Debug.Log ("HandlePlacementContentReady");
    }

    public void HandlePlacementContentShow(TJPlacement placement)
    {
        Debug.Log ("HandlePlacementContentShow");
    }

    public void HandlePlacementContentDismiss(TJPlacement placement)
    {
        // 無料ラブチケット加算
        CompleteFreeCharge ();

        // Requesting content again right after a dismissal readies the placement for the next
        // ShowContent call from PopFreeCharge.
        mPlacement.RequestContent ();

        Debug.Log ("HandlePlacementContentDismiss");
    }
    #endregion

    #region Igaworks
    /// <summary>
    /// Called when the offerwall subscribed in Awake is closed; it shares CompleteFreeCharge with
    /// the Tapjoy dismiss handler.
    /// </summary>
    private void mOnClosedOfferwallPage()
    {
        CompleteFreeCharge ();
    }
    #endregion

    private void CompleteFreeCharge ()
    {
        // Only shows an OK popup with the "ETC00011" string; no local item or coin count is
        // changed here.
        csPopup.showPopupOK (string.Empty, string.Empty, GetString ("ETC00011"), null);
    }

    // スタート
    void Start()
    {
        //休電防止機能はオフ
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        // InitDic uses Dictionary.Add, which throws on a duplicate key, so it must run once; Start
        // runs after Awake, and every MoveScene depends on the map it fills. The later
        // StartLoadImageRotate call does nothing unless DrawLoading already set bLoading.
        InitDic();

        //キャッシュのフォルダがあるかチェック
        InitCacheFolder();

        //ローディング中画像を表示する
        StartLoadImageRotate ();
    }

    //シーンステートとシーン名のリストを追加
    private void InitDic()
    {
        // Maps each SceneState to the Unity scene MoveScene loads; MYITEMS and STORE both load
        // "Store", and NONE and HOME have no entry.
        dic.Add(SceneState.MIRETRA,"Miretra");
        dic.Add (SceneState.MELDADEX,"Meldadex");                     
        dic.Add (SceneState.OPENING,"Opening");                   
        dic.Add (SceneState.LOGIN, "Login");
        dic.Add (SceneState.ANIMATION,"Animation");
        dic.Add (SceneState.TOPPAGE,"TopPage");
        // An empty scene name makes LoadLevelWithProgress skip loading, so moving to AVATOR_SELECT
        // changes eSceneState and the sound but loads no scene.
        dic.Add (SceneState.AVATOR_SELECT,string.Empty);
        dic.Add (SceneState.MYROOM,"MyRoom");
        dic.Add (SceneState.MYCLOTHES,"MyClothes");
        dic.Add (SceneState.REMAKE,"Remake");
        dic.Add (SceneState.MYITEMS,"Store");
        dic.Add (SceneState.ALBUM,"Album");
        dic.Add (SceneState.READY_STORY,"ReadyStory");
        dic.Add (SceneState.STORY_LOAD,"LoadStory");
        dic.Add (SceneState.STORY,"Story");
        dic.Add (SceneState.ENDING,"Ending");
        dic.Add (SceneState.STORE,"Store");
        dic.Add (SceneState.SETTING,"Setting");
        dic.Add (SceneState.FRIEND,"Friend");
        dic.Add (SceneState.FANCLUB,"FanClub");
        dic.Add (SceneState.EVENT,"Event");
        dic.Add (SceneState.GACHA,"Gacha");
        dic.Add (SceneState.MAILBOX, "MailBox");
        dic.Add (SceneState.CHANGECHARA, "ChangeChara");
        dic.Add (SceneState.FASHIONCHECK,"FashionCheck");
        dic.Add (SceneState.FASHIONCHECKSTORY,"FashionCheckStory");
        dic.Add (SceneState.MISSION, "Mission");
        dic.Add (SceneState.EVENT_STORY,"EventStory");
        dic.Add (SceneState.CHANGE_ROOT,"ChangeRoot");
        dic.Add (SceneState.CHANGE_WORK,"ChangeWork");
        dic.Add (SceneState.RANKING,"Ranking");
        dic.Add (SceneState.FRIEND_ROOM,"FriendRoom");
        dic.Add (SceneState.BOARD,"Board");
        dic.Add (SceneState.MINI_GAME_STORY,"MiniGameStory");
        dic.Add (SceneState.MINI_GAME,"MiniGame");
        dic.Add (SceneState.MINI_GAME_TEA_TIME,"MiniGameTeaTime");
        dic.Add (SceneState.MINI_GAME_QUIZ,"MiniGameQuiz");
        dic.Add (SceneState.HELP, "Help");
        dic.Add (SceneState.RESOURCE_DOWNLOAD, "ResourcesDownload");
        dic.Add (SceneState.COLLECT, "Collect");
        dic.Add(SceneState.LOVEDATA_FOR_NEW_CHAR, "EventLoveData");
        dic.Add(SceneState.EVENT_INTRO, "EventIntro");
    }

    //シーンとマイルーム用フォルダがなかったらフォルダ作成
    private void InitCacheFolder()
    {
        // The temp folder is emptied on every start-up: if it exists it is deleted with its
        // contents and recreated, so cached files never survive a restart.
        if (!Directory.Exists(C.GetTempFolderPath()))
        {
            Directory.CreateDirectory(C.GetTempFolderPath());
        }
        else
        {
            //フォルダの中のファイル全部ブッ壊す
            csAssistFunc.DeleteDirectory(C.GetTempFolderPath());
            Directory.CreateDirectory(C.GetTempFolderPath());
        }
    }
    
    //get -------------------
    public double GetLoveTicketChargeTime()
    {
    	return fLoveTicketChargeTime;
    }

    public double GetHPChargeTime()
    {
        return fHPChargeTime;
    }

    /// <summary>
    /// Copies UserInfo.LoveTicketChargeTime into the live countdown and clears the charging flag;
    /// callers must update UserInfo first, as ReceiveData and the resume path do.
    /// </summary>
    public void SetLoveTicketChargeTime()
    {
    	fLoveTicketChargeTime = _gameInfo.UserInfo.LoveTicketChargeTime;
    	bLoveTicketCharging = false;
    }

    public void SetHPChargeTime()
    {
        fHPChargeTime = _gameInfo.UserInfo.HpChargeTime;
        bHPCharging = false;
    }

    // 追求
    void Update()
    {
    	//ESCAPEキーの検知
        if (Input.GetKeyUp("escape"))
        {
            // Opens the quit popup only when no scene has asked for safe mode and the popup is not
            // already up, so repeated Escape presses don't stack popups.
            if (!isQuitSafeMode && !csPopup.isQuitPop)
            {
                csPopup.showPopupQuit();
            }
        }

        //----------------- ハート用チャージ開始処理
        // 開始
        if(fLoveTicketChargeTime < 0 && !bLoveTicketCharging && (int.Parse(_gameInfo.UserInfo.Heart) < 5))
        {
            // The heart timer works in three phases while Heart parses below 5: count down, flag
            // once negative, then request. For example, with 0.02 s left and a 0.033 s frame the
            // value becomes -0.013; the next frame sets the flag, and the frame after that sends
            // MemberGetChargeData. With 5 or more hearts no branch runs and the timer holds still.
            // Heart is a string, so int.Parse throws if it is not a number.
            bLoveTicketCharging = true;
        }
        //チャージ処理
        else if (!bLoveTicketCharging && (int.Parse(_gameInfo.UserInfo.Heart) < 5))
        {
            // Time.deltaTime only advances while Update runs, which is why OnApplicationPause
            // adjusts the timers for time spent in the background.
            fLoveTicketChargeTime -= Time.deltaTime;
        }
        //チャージ開始処理
        else if ( bLoveTicketCharging && (int.Parse(_gameInfo.UserInfo.Heart) < 5))
        {
            MyDebug.Log("bLoveTicketCharging : " + bLoveTicketCharging);
            //ローディング中、ログイン前、待機中なら何も処理しない
            if (isLoading || !isLogIn || NetManager.isConnect)
            {
                // When a request can't be sent now, the countdown is parked at 1000 s and the flag
                // cleared, so it restarts from there unless a server reply or a resume replaces
                // the value; the return also skips the HP section for this frame.
                fLoveTicketChargeTime = 1000f;
                bLoveTicketCharging = false;
                return;
            }
            // The empty payload is sent as is; the Url_Type alone selects the request, and the
            // reply comes back through ReceiveData, which resets both countdowns.
            string[] sendData = new string[] 
            {
            };
            NetManager.SendPacket(sendData, csNetManager.Url_Type.MemberGetChargeData, gameObject, false, ReceiveData);
        }

        //----------------- HP用チャージ処理
        // 開始
        if(fHPChargeTime < 0 && !bHPCharging && (_gameInfo.UserInfo.HP < 100))
        {
            // Same three phases as the heart timer, driven by the integer HP staying below 100,
            // and sharing the same request and reply path.
            bHPCharging = true;
        }
        //チャージ処理
        else if (!bHPCharging && (_gameInfo.UserInfo.HP < 100))
        {
            fHPChargeTime -= Time.deltaTime;
        }
        //チャージ開始処理
        else if (bHPCharging && (_gameInfo.UserInfo.HP < 100))
        {
            MyDebug.Log("bHPCharging : " + bHPCharging);
            //ローディング中、ログイン前、待機中なら何も処理しない
            if (isLoading || !isLogIn || NetManager.isConnect)
            {
                fHPChargeTime = 1000f;
                bHPCharging = false;
                return;
            }
            string[] sendData = new string[] 
            {
            };
            NetManager.SendPacket(sendData, csNetManager.Url_Type.MemberGetChargeData, gameObject, false, ReceiveData);
        }
    }
    
    //デバッグ情報表示
    void OnGUI()
    {
    	// The debug overlay appears only when bDebugMode is on and C.IsGameShowSample is off.
    	// OnGUI can run several times per frame, and GUI.Button returns true only for the pass in
    	// which it was clicked. The right-hand column of 70x50 buttons hangs from the top-right
    	// corner at x = width - 70.
    	if (bDebugMode && !C.IsGameShowSample)
        {
            // デバッグログ表示ボタン
            float w = Screen.width;
            float h = Screen.height;
            if (GUI.Button (new Rect (w - 70, 0, 70, 50), "LOG"))
            {
                // Opens the DebugPop prefab as a popup under the object tagged "MainPanel".
                csPopupComponentBase.getComponentFromPrefab(C.getPrefabPath() + "Test/DebugPop", GameObject.FindGameObjectWithTag("MainPanel"), -638f);
            }
            // アバター状態確認
            if (GUI.Button (new Rect (w - 70, 50, 70, 50), "AVATAR"))
            {
                string str = string.Empty;
                Dictionary<string, csSetAvatarInfo> dic = GameInfo.UserInfo.AvatarParts;
                foreach (var key in dic.Keys)
                {
                    csSetAvatarInfo item = dic[key];
                    str += "[" + key + "] = " + item.ItemId + "\n";
                    Debug.Log ("[" + key + "] = " + item.ItemId + string.Empty);
                }
                csScrollPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), str);
            }
            // NOT FOUND資料確認
            if (GUI.Button (new Rect (w - 70, 100, 70, 50), "NOT FOUND BG LIST"))
            {
                string str = "NOT FOUND BG LIST\n\n";
                // Shows only the header when nothing has been logged under "NotFound BG"; the CHAR
                // button below does the same for "NotFound CHAR".
                if (DebugLogs.ContainsKey("NotFound BG"))
                {
                    str += DebugLogs["NotFound BG"];
                }
                csScrollPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), str);
            }
            // NOT FOUND資料確認
            if (GUI.Button (new Rect (w - 70, 150, 70, 50), "NOT FOUND CHAR LIST"))
            {
                string str = "NOT FOUND CHAR LIST\n\n";
                if (DebugLogs.ContainsKey("NotFound CHAR"))
                {
                    str += DebugLogs["NotFound CHAR"];
                }
                csScrollPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), str);
            }

            // デバッグ用ボタン
            const float HEIGHT = 50.0f;
            // IMGUI measures y from the top, so height - 50 puts this button row along the bottom
            // edge of the screen.
            float debug_y = h - HEIGHT;

            // ユーザ情報表示ボタン
            if (GUI.Button(new Rect (0, debug_y, 70, 50), "STATUS"))
            {
                debugStatus = (debugStatus == DebugStatus.UserInfo) ? DebugStatus.None : DebugStatus.UserInfo;
            }

            // The && short-circuits, so when C.IsShowDebugLogsLog is off the LOGS button isn't
            // drawn at all; closing the log view also discards all collected entries.
            if (C.IsShowDebugLogsLog &&
                GUI.Button(new Rect (70, debug_y, 70, HEIGHT), "LOGS"))
            {
                debugStatus = (debugStatus == DebugStatus.Log) ? DebugStatus.None : DebugStatus.Log;
                if (debugStatus == DebugStatus.None)
                {
                    debugLogs = new Dictionary<string, string> ();
                }
            }

            if (GUI.Button(new Rect (140, debug_y, 70, HEIGHT), "ASSET"))
            {
                // Wraps 0 → 1 → 2 → 0 on each press.
                ImageTestFlag++;
                if (ImageTestFlag > 2) {
                    ImageTestFlag = 0;
                }
            }

            switch (debugStatus)
            {
            case DebugStatus.UserInfo:
                // Labels stack upward from 30 px above the button row, 15 px apart; on a 640 px
                // tall screen the first sits at y 560, the next at 545, and so on.
                debug_y = h - HEIGHT - 30;
                drawDebugLabel (new Rect(0, debug_y, 200, 30), "RESET UUID = " + (C.IsResetUUID ? "TRUE" : "FALSE"));

                debug_y -= 15;
                drawDebugLabel(new Rect(0, debug_y, 200, 30), "DEBUGMODE = " + (bDebugMode ? "TRUE" : "FALSE"));

                debug_y -= 15;
                drawDebugLabel(new Rect(0, debug_y, 200, 30), "LOAD RESOURCE = " + (C.IsLoadResource ? "TRUE" : "FALSE"));

                debug_y -= 15;
                drawDebugLabel(new Rect(0, debug_y, 200, 30), "ID = " + GameInfo.UserInfo.UserID);

                debug_y -= 15;
                drawDebugLabel(new Rect(0, debug_y, 200, 30), "V " + Extras.GetAppVersion());

                debug_y -= 15;
                drawDebugLabel(new Rect(0, debug_y, 200, 30), "0=Ori,1=Ass,2=jpg,now = " + ImageTestFlag);
                break;
            case DebugStatus.Log:
                debug_y = h - HEIGHT - 30;
                drawDebugLabel(new Rect(0, debug_y, 200, 30), "----- LOG -----");
                foreach (var key in debugLogs.Keys)
                {
                    debug_y -= 15;
                    // Each log entry adds one 960 px wide row upward, with a closing marker row
                    // above the last entry.
                    drawDebugLabel(new Rect(0, debug_y, 960, 30), string.Empty + key + " = " + debugLogs[key]);
                }
                debug_y -= 15;
                drawDebugLabel(new Rect(0, debug_y, 200, 30), "----- LOG -----");
                break;
            default:
                break;
            }
    	}
    }

    /// <summary>
    /// Draws the text four times in black, offset one pixel diagonally each way, then once in white
    /// on top, which gives an outline readable on any background; GUI.color is left white
    /// afterwards.
    /// </summary>
    private void drawDebugLabel(Rect rect, string str)
    {
        GUI.color = Color.black;
        GUI.Label(new Rect(rect.x - 1, rect.y - 1, rect.width, rect.height), str);
        GUI.Label(new Rect(rect.x - 1, rect.y + 1, rect.width, rect.height), str);
        GUI.Label(new Rect(rect.x + 1, rect.y - 1, rect.width, rect.height), str);
        GUI.Label(new Rect(rect.x + 1, rect.y + 1, rect.width, rect.height), str);
        GUI.color = Color.white;
        GUI.Label(rect, str);
    }

	//ゲストユーザーかどうかの判定
	public bool IsGuestUser()
	{
        // A user counts as a guest when the saved UserID is shorter than 17 characters, so an
        // 8-character ID or an empty one both return true; a null UserID would throw.
        return _gameInfo.UserInfo.UserID.Length < 17;
	}

    //カカオトーク処理
    public void KatokError(String status, String message)
    {
        // Shows the error message in an OK popup; the status argument is not shown.
        csPopup.showPopupOK (string.Empty, string.Empty, message, null);
    }

    // 카톡 메시지 전송
    public void sendKatokMessage(string templateId, string message, string user_id, KakaoResponseHandler.CompleteDelegate onSuccess, KakaoResponseHandler.ErrorDelegate onError)
    {
        Dictionary<string, string> templateArgs = new Dictionary<string, string>();

        // Only templates "3139" and "3126" get a "sender_name" argument, set from message; any
        // other template is sent with an empty argument dictionary.
        switch (templateId) {
        case "3139":
            templateArgs.Add("sender_name", message);
            break;
        case "3126":
            templateArgs.Add("sender_name", message);
            break;
        }

        KakaoNativeExtension.Instance.SendLinkMessage(templateId, user_id, string.Empty, string.Empty, templateArgs, onSuccess, onError);

    }

    public void MoveSceneMailbox()
    {
        // Pushes a record whose PrevScene is MYROOM, so MovePrevScene from the mailbox returns to
        // the room.
        csSceneSwapData swapData = new csSceneSwapData();
        swapData.PrevScene = SceneState.MYROOM;
        swapData.ScenePrevInitType = 0;
        MoveScene(SceneState.MAILBOX, swapData);
    }

    public void MoveSceneHome()
    {
        // Empties the stack and then pushes a record with PrevScene NONE, so going back from
        // MYROOM finds NONE and stays in MYROOM.
        ClearSceneStack();
        MoveScene(SceneState.MYROOM, new csSceneSwapData(SceneState.NONE, 0, 0));
    }

    /// <summary>
    /// Same as MoveSceneHome except the pushed record carries init type 1 instead of 0 for the
    /// MYROOM scene to read.
    /// </summary>
    public void MoveSceneLoveData()
    {
        ClearSceneStack();
        MoveScene(SceneState.MYROOM, new csSceneSwapData(SceneState.NONE, 1, 0));
    }

    /// <summary>
    /// ヘルプシーン移動.
    /// </summary>
    /// <param name="prev">Prev.</param>
    /// <param name="initType">Init type.</param>
    /// <param name="prevInitType">Prev init type.</param>
    public void MoveSceneHelp(SceneState prev, byte initType, byte prevInitType)
    {
        csSceneSwapData swapData = new csSceneSwapData(prev, initType, prevInitType);
        MoveScene (SceneState.HELP, swapData);
    }

    //シーン移動
    public void MoveScene (SceneState state) {
        //終了安全モードオフ
        isQuitSafeMode = false;

        // The only method that starts a scene load: eSceneState is set and the sound manager told
        // before the async load begins. It throws KeyNotFoundException for a state missing from
        // dic (NONE, HOME).
        eSceneState = state;
        _soundManager.changeScene (eSceneState);
        StartCoroutine (LoadLevelWithProgress (dic [state]));
    }

    //シーン移動描画用
    private void MoveSceneDraw(SceneState state) {
        // Without an object tagged "MainPanel" the move is silently dropped after a log line; with
        // one, the overlay is drawn and the load starts 0.1 s later.
        GameObject mainPanel =  GameObject.FindGameObjectWithTag ("MainPanel");
        if (mainPanel == null)
        {
            MyDebug.Log("NOT FOUND MAIN PANEL!!!!!");
            return;
        }
        DrawLoading (mainPanel);
        StartCoroutine (delayMoveScene(state));
    }

    IEnumerator delayMoveScene(SceneState state)
    {
        // The short wait lets the overlay start drawing before MoveScene begins the asynchronous
        // load.
        yield return new WaitForSeconds (0.1f);
        MoveScene(state);
    }

    //幕間ストーリー用
    public void MoveScene (SceneState state, csSceneSwapData data) {

        // data must be non-null: data.GetType() in this log line throws otherwise, before anything
        // is pushed.
        MyDebug.Log (
            "Add Stack data is = " + data.GetType ()
            + "prevscene = " + data.PrevScene 
            + ", nextscene = " + state
            + ", init = " + data.SceneInitType
            + ", preinit" + data.ScenePrevInitType
        );

        // シーン変更前にステート変更。武器等で使用しているから
        _viewStaks.Add (data);
        // The record is pushed and stored in SwapData before the new scene starts, so that scene
        // can read its arguments with CheckSwapData; the push happens even if MoveSceneDraw later
        // drops the move for lack of a MainPanel.
        this.SwapData = data;

        MoveSceneDraw (state);
        MyDebug.Log ("this._viewStaks = " + _viewStaks);
        MyDebug.Log ("this._viewStaks count = " + _viewStaks.Count);
    }

    /// <summary>
    /// 前のシーンに戻るために使用.
    /// </summary>
    /// <param name="state">State.</param>
    public void MoveSceneBack (SceneState state) {
        // Neither reads nor changes the stack or SwapData; it only shows the overlay and moves.
        if (C.IsShowSceneStackDebugLog) {
            MyDebug.Log ("Back Scene");
            MyDebug.Log ("!!!!!!!!!!!! DONT USE !!!!!!!!");
        }
        MoveSceneDraw (state);
    }

    /// <summary>
    /// シーンスタックにpushせずにシーン移動.
    /// </summary>
    /// <param name="state">遷移先ステート</param>
    /// <param name="data">遷移時に引数付きで遷移する場合にセットする</param>
    public void MoveSceneNoStack (SceneState state, csSceneSwapData data) {
        if (C.IsShowSceneStackDebugLog) {
            MyDebug.Log ("NO stack move to " + state);
        }
        // The new scene receives data through SwapData, but the stack is left as it was, so going
        // back from it follows whatever record is on top.
        this.SwapData = data;
        MoveSceneDraw (state);
    }

    // 前のシーンへ
    public void MovePrevScene ()
    {
        // Going back reads the top record: with an empty stack it goes to MYROOM and pushes a NONE
        // record; a top record whose PrevScene is NONE also leads to MYROOM but is not popped;
        // otherwise it moves to PrevScene and pops. Trace: after MoveSceneMailbox the stack is
        // [prev MYROOM]; back moves to MYROOM and empties it, and a second back pushes [prev NONE]
        // and stays in MYROOM.
        if (_viewStaks.Count == 0)
        {
            if (C.IsShowSceneStackDebugLog){
                MyDebug.Log("MOVE MYROOM BECAUSE NO HAVE STACK");
            }
            SwapData = new csSceneSwapData (SceneState.NONE, 0, 0);
            MoveScene (SceneState.MYROOM, SwapData);
            return;
        }
        int last = _viewStaks.Count -1;
        SwapData = _viewStaks [last];

        SceneState beforeState = SwapData.PrevScene;
        SwapData.OverWriteInitTypeFromPrevInitType ();
        // initが0だったらinitdataを代入
        if (SwapData.PrevInitSwapData != null)
        {
            // The nested record replaces SwapData, and its PrevScene is overwritten with the top
            // record's target so the destination does not change.
            SwapData = SwapData.PrevInitSwapData;
            // ステートは変えてはダメ
            SwapData.PrevScene = beforeState;
        }
        if (SwapData.PrevScene == SceneState.NONE)
        {
            if (C.IsShowSceneStackDebugLog){
                MyDebug.Log("MOVE MYROOM BECUASE PREV STACK IS NONE");
            }
            SwapData = new csSceneSwapData (SceneState.NONE, 0, 0);
            MoveScene (SceneState.MYROOM, SwapData);
        }
        else
        {
            MoveSceneDraw (SwapData.PrevScene);
            // The pop happens right away, while the scene load is still 0.1 s away in
            // delayMoveScene, and it happens even if MoveSceneDraw dropped the move.
            _viewStaks.RemoveAt (last);
        }
    }

    /// <summary>
    /// ClearSwapData only logs, so SwapData keeps its current value; only the stack is emptied.
    /// </summary>
    public void ClearSceneStack () {
        if (C.IsShowSceneStackDebugLog){
            MyDebug.Log("CLEAR STACKCLEAR STACKCLEAR STACKCLEAR STACKCLEAR STACK");
        }

        ClearSwapData();
        _viewStaks.Clear ();
    }

    /// <summary>
    /// Moves the scene draw loading.
    /// </summary>
    /// <param name="state">State.</param>
    public void MoveSceneDrawLoading(SceneState state)
    {
        // Unlike MoveSceneDraw there is no 0.1 s delay and no stack push: the overlay is drawn
        // under the given panel and MoveScene runs at once.
        GameObject mainPanel =  GameObject.FindGameObjectWithTag ("MainPanel");
        if (mainPanel == null)
        {
            MyDebug.Log("NOT FOUND MAIN PANEL!!!!!");
            return;
        }
        MoveSceneDrawLoading(state, mainPanel);
    }

    /// <summary>
    /// Moves the scene draw loading.
    /// </summary>
    /// <param name="state">State.</param>
    /// <param name="obj">Object.</param>
    public void MoveSceneDrawLoading(SceneState state, GameObject obj)
    {
        DrawLoading(obj);
        MoveScene(state);
    }

    /// <summary>
    /// Polls once per frame until ResourcesLoadFromLocal.CheckLoading() is false, then loads the
    /// scene asynchronously; only after the load finishes does it remove the overlay, unload unused
    /// assets and force a garbage collection. An empty scene name does nothing, so the overlay
    /// stays until something else calls StopLoading.
    /// </summary>
    private IEnumerator LoadLevelWithProgress(string scene)
    {
        if (!string.IsNullOrEmpty (scene)) {
            while (ResourcesLoadFromLocal.CheckLoading()) {
                yield return null;
            }
            AsyncOperation async = Application.LoadLevelAsync (scene);
            yield return async;
            StopLoading ();
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }

    /// <summary>
    /// Sets the black out.
    /// </summary>
    /// <param name="parent">Parent.</param>
    /// <param name="b">If set to <c>true</c> b.</param>
    public void SetBlackOut(GameObject parent,bool b)
    {
        // true turns on _box and builds a black texture (alpha 0) under parent, scaled to
        // 1024x1024; false turns _box off and destroys both overlay objects. parent is only read
        // when a new black object has to be built, so StopLoading can pass null.
        if (b)
        {
            SetColider();
            //パネル作成
            if (objBlack == null)
            {
                objBlack = new GameObject();

                objBlack.name = "BlackOut";
                //イメージの配置
                UITexture texture = objBlack.AddComponent<UITexture>();

                objBlack.transform.parent =  parent.transform;

                // Resources.Load returns null when "Common/black" is missing, leaving the texture
                // empty.
                texture.mainTexture = Resources.Load("Common/black") as Texture;
                
                //透過処理ONにする
                texture.shader = Shader.Find("Unlit/Transparent Colored");
                
                //透過値
                texture.alpha = 0f;
                
                // The black layer sits at z -599, one unit from the loading image at -600.
                objBlack.transform.localPosition = new Vector3(0,0,-599);
                objBlack.transform.localScale        = new Vector3(1024, 1024,1);
            }
        }
        else
        {
            RemoveColider();
            //黒背景終了処理
            if (objBlack != null)
            {
                Destroy(objBlack);
                objBlack = null;
            }
            if (objLoad != null)
            {
                Destroy(objLoad);
                objLoad = null;
            }

        }
    }

    /// <summary>
    /// Box コライダー ON
    /// </summary>
    public void SetColider() {
        // _box must be assigned in the inspector; it stays active for as long as the blackout is
        // on.
        _box.SetActive (true);
    }

    /// <summary>
    /// Box コライダー OFF
    /// </summary>
    public void RemoveColider() {
        _box.SetActive (false);
    }

    /// <summary>
    /// Draws the loading.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void DrawLoading(GameObject obj)
    {
        // An error is logged for a null panel, but execution continues into SetBlackOut and the
        // parenting below, both of which read obj.
        if (obj == null)
        {
            Debug.LogError ("Hey!!! Please set TAG 'MainPanel' !!!!");
        }

        // bLoading has to be set before StartLoadImageRotate, which returns at once while it is
        // false.
        bLoading = true;
        SetBlackOut(obj, true);

        if (objLoad == null)
        {
            objLoad = new GameObject();
            objLoad.name = "LoadImage";
            UITexture texture;
            
            texture = objLoad.AddComponent<UITexture>();
            
            // The image starts at alpha 0.1 and is scaled to the texture's pixel size;
            // LoadingAnimation then fades it in and spins it.
            texture.alpha = 0.1f;
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            texture.mainTexture = Resources.Load("Common/loading") as Texture;
            
            texture.depth = 100;
            objLoad.transform.parent = obj.transform;
            objLoad.transform.localPosition = new Vector3(0, 0, -600);
            objLoad.transform.localScale = new Vector3(texture.mainTexture.width, texture.mainTexture.height, 1);
        }
        //ローディング中画像を
        StartLoadImageRotate ();
    }

    /// <summary>
    /// ローディング終了
    /// </summary>
    public void StopLoading()
    {
        // StopCoroutine with a name only stops coroutines started with the same name, which is why
        // StartLoadImageRotate starts LoadingAnimation by string.
        StopCoroutine("LoadingAnimation");

        bLoading = false;
        //暗転終了
        SetBlackOut(null, false);
    }

    /// <summary>
    /// ローディング画像回転開始.
    /// </summary>
    private void StartLoadImageRotate() {
        // ローディング中でなければ何もしない
        if (!bLoading)
        {
            return;
        }

        // Stopping before starting keeps a single animation running, so repeated DrawLoading calls
        // don't speed up the spin.
        StopCoroutine("LoadingAnimation");
        StartCoroutine("LoadingAnimation");
    }

    /// <summary>
    /// Every 0.07 s the image is set to an absolute angle that grows by 30 degrees and wraps at
    /// 360, while alpha rises by 0.15 from 0.1 (0.25, 0.40 … up to 1.0 after about six steps, 0.42
    /// s). If objLoad is missing, the loop just waits; it ends once bLoading turns false.
    /// </summary>
    private IEnumerator LoadingAnimation() {
        // バグ対応。途中で消えてしまった時に消す。
        UITexture t = null;

        float alpha = 0.1f;
        int angleZ = 0;

        while (bLoading)
        {
            if (objLoad != null)
            {
                if (t == null)
                {
                    t = objLoad.GetComponent<UITexture>();
                }
                objLoad.transform.rotation = Quaternion.Euler(0, 0, -angleZ);
                angleZ = (angleZ + 30) % 360;

                // The clamp keeps alpha at 1 once reached, and the next line keeps it from
                // dropping below 0.
                alpha += 0.15f;
                if (alpha > 1.0f)
                {
                    alpha = 1f;
                }
                t.alpha = alpha > 0 ? alpha : 0;
            }

            yield return new WaitForSeconds(LOADING_ROTATE_INTERVAL);
        }
    }

    #region スワップデータのためのゲットセット

    /// <summary>
    /// スワップデータをクリア
    /// </summary>
    public void ClearSwapData() {
        // Makes no change to SwapData or the stack; it only logs when C.IsShowSceneStackDebugLog
        // is on.
        if (C.IsShowSceneStackDebugLog) {
            MyDebug.Log ("DONT USE !!!CLEAR ONE SWAP DATA");
        }
    }

    /// <summary>
    /// スワップデータを指定した型にして渡す.
    /// 失敗すればnullがかえる。成功すれば渡した型がかえる。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T CheckSwapData<T>() where T : class {
        // The check is for the exact type, not assignability: when SwapData is a subclass of
        // csSceneSwapData, CheckSwapData<csSceneSwapData>() returns null.
        if (SwapData != null && SwapData.GetType () == typeof(T)) {
            return SwapData as T;
        }
        return null;
    }

    /// <summary>
    /// Hands back an object of type T that already exists (one kept from an earlier screen), or null,
    /// so a screen can reuse it instead of building a new one.
    /// </summary>
    public T ResetData<T>() where T : Component {
        // FindObjectOfType searches only active loaded objects and returns the first one it finds.
        return FindObjectOfType(typeof(T)) as T;
    }
    #endregion

    #region 文字データのためのゲットセット

    /// <summary>
    /// 文字データマネージャーがロード中か確認する
    /// </summary>
    /// <returns>ロード成功したらTrue</returns>
    public bool isLoadCheck()
    {
        // Returns false until loadStrings has added the manager; after that it reports the
        // manager's own checkLoad result, so callers can poll it after loadStrings.
        if (_stringManager == null)
        {
            return false;
        }
        bool res = _stringManager.checkLoad();
        return res;
    }

    /// <summary>
    /// 文字データマネージャーのロード開始
    /// </summary>
    public void loadStrings()
    {
        if (_stringManager == null)
        {
            // A second call does not add a second component.
            _stringManager = gameObject.AddComponent<csStringManager>();
        }
    }

    /// <summary>
    /// ローディングスプライト文字列がロードしたか確認する
    /// </summary>
    /// <returns>ロードしたか</returns>
    public bool isLoadCheckLoading()
    {
        if (_loadingStringManager == null)
        {
            return false;
        }
        return _loadingStringManager.checkLoad();
    }

    /// <summary>
    /// ローディングスプライト文字列ロード開始
    /// </summary>
    public void loadLoadingStrings()
    {
        if(_loadingStringManager == null)
        {
            _loadingStringManager = gameObject.AddComponent<csLoadingStringManager>();
        }
    }

    /// <summary>
    /// 文字データをロードして文字を返す
    /// </summary>
    /// <param name="str">キー</param>
    /// <returns>文字データ</returns>
    public static string GetString(string str)
    {
        // Goes through the singleton and dereferences _stringManager directly, so it throws
        // NullReferenceException if loadStrings has not run.
        csGameManager gm = csGameManager.getInstance;
        return gm._stringManager.GetStringFromXML(str);
    }

    /// <summary>
    /// Needs loadLoadingStrings first, since LoadingStringManager is null until then.
    /// </summary>
    public static string GetLoadingString(string key) {
        csGameManager gm = csGameManager.Instance;
        return gm.LoadingStringManager.GetLoadingTextFromXML(key);
    }

    /// <summary>
    /// xmlからバイナリメールのキーを読み込む
    /// </summary>
    /// <param name="str">キー読み込み文字列</param>
    /// <returns>バイナリメールキー</returns>
    public static string GetKeyItem(string str)
    {
        csGameManager gm = csGameManager.getInstance;
        return gm._stringManager.GetKeyItemFromXML(str);
    }

    /// <summary>
    /// 番号からキャラクター名返す（主人公は除く）
    /// </summary>
    /// <param name="no">0主人公、1春馬、2義人、3大河</param>
    /// <returns>キャラクター名</returns>
    public static string GetCharaterName(int no)
    {
        //番号に応じたキャラクター名セット
        string s = string.Empty;
        // Only 1, 2 and 3 map to string keys; 0 and any other number return an empty string
        // without a lookup.
        switch (no){
        case 1:
            s = GetString("CM00029");
            break;
        case 2:
            s = GetString("CM00030");
            break;
        case 3:
            s = GetString("CM00031");
            break;
        }

        return s;
    }

    //現在選択中キャラクター名を返す
    #region CharaName
    public static string GetCurrentCharName()
    {
        string s = string.Empty;
        csGameManager gm = csGameManager.getInstance;
        // Reads the current story character and maps 1, 2 and 3 to the same keys as
        // GetCharaterName before one lookup.
        switch (gm.GameInfo.CurrentStoryInfo.CurrentChar)
        {
        case 1:
            s = "CM00029";
            break;
        case 2:
            s = "CM00030";
            break;
        case 3:
            s = "CM00031";
            break;
        }

        return gm._stringManager.GetStringFromXML(s);
    }
    #endregion

    /// <summary>
    /// 番号からキャラクター名返す（主人公含む）
    /// </summary>
    /// <param name="no">0主人公、1春馬、2義人、3大河</param>
    /// <returns>キャラクター名</returns>
    public static string GetCharaterShortName(int no)
    {
        //番号に応じたキャラクター名セット
        string s = string.Empty;
        // Only 0, 1 and 2 are mapped; any other number, 3 included, returns an empty string.
        switch (no){
        case 0:
            s = GetString("S000078");
            break;
        case 1:
            s = GetString("S000079");
            break;
        case 2:
            s = GetString("S000080");
            break;
        }

        return s;
    }

    /// <summary>
    /// アイテムIDからアバター情報を取得。
    /// ゲットセットの簡素化
    /// </summary>
    /// <param name="itemid">Itemid.</param>
    public static csAvatarItemInfo GetAvatarInfo(string itemid)
    {
        // This and the following static wrappers forward to the string manager on the singleton,
        // so they all need loadStrings to have run.
        csGameManager gm = csGameManager.getInstance;
        return gm._stringManager.getAvatarItem(itemid);
    }

    /// <summary>
    /// アイテムIDからアバター辞書を取得。
    /// ゲットセットの簡素化
    /// </summary>
    /// <param name="itemid">Itemid.</param>
    public static Dictionary<string, string> GetAvatarInfoDic(string itemid)
    {
        csGameManager gm = csGameManager.getInstance;
        return gm._stringManager.getAvatarItemDic(itemid);
    }

    //特定の物品取得(アイテムID)
    public static csItemInfo GetItemInfo(string itemid)
    {
        csGameManager gm = csGameManager.getInstance;
        return gm._stringManager.getItem(itemid);
    }

    /// <summary>
    /// アイテムに一致する推奨アイテムを検索して取得
    /// </summary>
    /// <returns>The relation item.</returns>
    /// <param name="itemId">Item identifier.</param>
    public static List<csSalesInfo> searchRelationItem(string itemId)
    {
        csGameManager gm = csGameManager.getInstance;
        return gm._stringManager.searchRelationItem(itemId);
    }

    /// <summary>
    /// セットになっているアイテム検索
    /// </summary>
    /// <returns>The set item.</returns>
    /// <param name="char_no">Char no.</param>
    /// <param name="evt_id">Evt identifier.</param>
    /// <param name="sce_type">Sce type.</param>
    public static csSalesInfo searchSetItem(string char_no, string evt_id, string sce_type)
    {
        csGameManager gm = csGameManager.getInstance;
        return gm._stringManager.searchSetItem(char_no, evt_id, sce_type);
    }

    /// <summary>
    /// イベントストーリー情報一覧を取得
    /// </summary>
    /// <returns>イベントストーリー情報</returns>
    public static List<EventStoryInfo> getEventStoryInfo() {
        csGameManager gm = csGameManager.getInstance;
        return gm.GameInfo.EventStoryInfoList;
    }

    /// <summary>
    /// アイテムに一致する推奨アイテムを取得
    /// </summary>
    /// <returns>The relation item.</returns>
    /// <param name="itemId">Item identifier.</param>
    public static csSalesInfo getRelationItem(string itemId)
    {
        // Returns the first match from searchRelationItem, or null when the list is empty.
        List<csSalesInfo> ls = searchRelationItem(itemId);
        if (ls.Count == 0)
        {
            return null;
        }
        return ls[0];
    }
    
    #endregion

    #region チュートリアル管理用

    /// <summary>
    /// Each member's name is part of the PlayerPrefs key ("Tutorial" + name), so renaming a member
    /// changes its key and loses the saved flag.
    /// </summary>
    public enum eTutorialType
    {
        MyRoom = 0,			//初めてマイルームだったか
        Closet = 1,			//初めてクローゼット開いたか
        FashionCheck = 2,	//初めて着せ替え力診断したか
        Reform = 3,			//初めて改造したか
        ReadyStory = 4,		//初めてレディストーリーしたか
        MoveStory = 5,		//初めて移動小話したか
        MoveDate = 6,		//初めて移動デートしたか
        MoveFashionCheck = 7,//初めて移動診断したか
        MiniGameTeaTime = 8,//ミニゲームチュートリアル
        EventStory = 9,		//イベントストーリーチュートリアル
    }

    public int CheckTutorial(eTutorialType type)
    {
        MyDebug.Log("load key : Tutorial" + type);
        // The key comes from the enum name, for example "TutorialMyRoom"; PlayerPrefs.GetInt
        // returns 0 when the key was never saved.
        return PlayerPrefs.GetInt ("Tutorial" + type);
    }

    public void SetTutorial(eTutorialType type)
    {
        // Stores 1 by default; neither overload calls PlayerPrefs.Save, so the value is written
        // out whenever PlayerPrefs is next saved.
        SetTutorial(type, 1);
    }

    public void SetTutorial(eTutorialType type, int param)
    {
        MyDebug.Log("save key : Tutorial" + type);
        PlayerPrefs.SetInt("Tutorial" + type, param);
    }
    #endregion

    #region パラメータをセーブしたりロードする
    //各種設定ロード
    public void LoadSettingData()
    {
        string key = string.Empty;

        // Key names pass through EncriptString, and SaveSettingData uses the same transform, so
        // the two stay matched; a missing key leaves the current GameInfo value.
        key = csAssistFunc.EncriptString("kuserkeysettingbgm");
        if (PlayerPrefs.HasKey(key))
        {
            MyDebug.Log("key : " + key);
            float bgm = PlayerPrefs.GetFloat(key);
            _gameInfo.Bgm = bgm;
        }

        key = csAssistFunc.EncriptString("kuserkeysettingse");
        if (PlayerPrefs.HasKey(key))
        {
            MyDebug.Log("key : " + key);
            float se = PlayerPrefs.GetFloat(key);
            _gameInfo.Se = se;
        }

        key = csAssistFunc.EncriptString("kuserkeysettingvoice");
        if (PlayerPrefs.HasKey(key))
        {
            MyDebug.Log("key : " + key);
            float voice = PlayerPrefs.GetFloat(key);
            _gameInfo.Voice = voice;
        }

        // NGUITools.soundVolume follows the sound-effect setting, both after loading here and
        // after SaveSettingData.
        NGUITools.soundVolume = _gameInfo.Se;
    }

    //各種設定セーブ
    public void SaveSettingData(float bgm, float se, float voice)
    {
        string key = string.Empty;

        key = csAssistFunc.EncriptString("kuserkeysettingbgm");
        PlayerPrefs.SetFloat(key, bgm);

        key = csAssistFunc.EncriptString("kuserkeysettingse");
        PlayerPrefs.SetFloat(key, se);

        key = csAssistFunc.EncriptString("kuserkeysettingvoice");
        PlayerPrefs.SetFloat(key, voice);

        // Flushed to storage before GameInfo is updated, so the saved and in-memory values agree
        // afterwards.
        PlayerPrefs.Save();
        GameInfo.Bgm = bgm;
        GameInfo.Se = se;
        GameInfo.Voice = voice;
        NGUITools.soundVolume = _gameInfo.Se;
    }

    /// <summary>
    /// ストーリー用設定ロード.
    /// vibe : バイブは端末ごとに設定
    /// playspeed : play速度は端末ごとに設定
    /// </summary>
    public void LoadStorySettingData() {
        string key = string.Empty;
        
        key = csAssistFunc.EncriptString("kuserkeysettingvibe");
        if (PlayerPrefs.HasKey(key))
        {
            
            int vibeAvailable = PlayerPrefs.GetInt(key);
            // Stored as an int: any nonzero value means vibration on, and a missing key defaults
            // to on.
            _gameInfo.Vibe = 0 != vibeAvailable;
        } else {
            _gameInfo.Vibe = true;
        }
        
        key = csAssistFunc.EncriptString("kuserkeysettingplayspeed");
        if (PlayerPrefs.HasKey(key))
        {
            float speed = PlayerPrefs.GetFloat(key);
            _gameInfo.PlaySpeed = speed;
        } else {
            _gameInfo.PlaySpeed = 0.5f;
        }

    }
    
    /// <summary>
    /// ストーリー用設定セーブ.
    /// </summary>
    /// <param name="isVibe">If set to <c>true</c> is vibe.</param>
    /// <param name="play_speed">Play_speed.</param>
    public void SaveStorySettingData(bool isVibe, float play_speed) {
        // Unlike SaveSettingData, this doesn't call PlayerPrefs.Save, so the values are written
        // out on the next save.
        string key = string.Empty;

        key = csAssistFunc.EncriptString("kuserkeysettingvibe");
        PlayerPrefs.SetInt(key, isVibe ? 1 : 0);
        
        key = csAssistFunc.EncriptString("kuserkeysettingplayspeed");
        PlayerPrefs.SetFloat(key, play_speed);

        _gameInfo.Vibe = isVibe;
        _gameInfo.PlaySpeed = play_speed;
    }

    //アカウント系ロード
    public void LoadUserData()
    {
        // The user ID and password are stored through EncriptString and read back with
        // DecriptString, while the login ID is stored and read as is; SaveUserData must keep the
        // same pairing. In debug mode with no saved user ID, fixed login values are filled in.
        string key = csAssistFunc.EncriptString ("USERDATA_USERID");
        string data = PlayerPrefs.GetString (key);
        GameInfo.UserInfo.UserID = csAssistFunc.DecriptString(data);

        key = csAssistFunc.EncriptString ("USERDATA_LOGINID");
        data = PlayerPrefs.GetString (key);
        GameInfo.UserInfo.LoginID = data;

        key = csAssistFunc.EncriptString ("USERDATA_LOGINPW");
        data = PlayerPrefs.GetString (key);
        GameInfo.UserInfo.LoginPW = csAssistFunc.DecriptString (data);
        
        //デバッグモードの場合入力していなかったらデバック用のIDでとりあえずログイン！
        if (bDebugMode && string.IsNullOrEmpty (GameInfo.UserInfo.UserID))
        {
            GameInfo.UserInfo.UserID = string.Empty;
            GameInfo.UserInfo.LoginID = "12341234";
            GameInfo.UserInfo.LoginPW = "1234qwer";
        }
    }
    
    //アカウント系セーブ
    public void SaveUserData(string userid, string loginid, string loginpw)
    {
        // Mirrors LoadUserData: the keys are transformed, the user ID and password values are
        // encrypted, the login ID is written unchanged, and all three are flushed with
        // PlayerPrefs.Save.
        string key = csAssistFunc.EncriptString ("USERDATA_USERID");
        string data = csAssistFunc.EncriptString (userid);
        PlayerPrefs.SetString (key, data);

        key = csAssistFunc.EncriptString ("USERDATA_LOGINID");
        data = loginid;
        PlayerPrefs.SetString (key, data);

        key = csAssistFunc.EncriptString ("USERDATA_LOGINPW");
        data = csAssistFunc.EncriptString(loginpw);
        PlayerPrefs.SetString (key, data);
        
        PlayerPrefs.Save();
    }

    //ユーザー情報保持ファイル全部ブッ壊す
    public void ClearAllUserFile()
    {
        // Must run while UserInfo.UserID is still set, since the image path deleted first is built
        // from it.
        DeleteAllUserFile();
    }

    //ユーザー情報パラメーター全部ブッ壊す
    public void ClearUserData()
    {
        // Resets GameInfo and then overwrites all three saved account keys with empty strings; the
        // keys remain present.
        GameInfo.ClearGameInfo();
        SaveUserData(string.Empty, string.Empty, string.Empty);
    }

    #endregion

    #region ユーザー保持ファイル削除系

    //ユーザーファイル全部ブッ壊す
    private void DeleteAllUserFile()
    {
    	//ユーザー画像を削除
        csFileManager.DeleteFile(Application.persistentDataPath + "/" + GameInfo.UserInfo.UserID + ".png");
        
        //ユーザー情報データ全削除
        csFileManager.DeleteAllUserFiles();
    }

    #endregion

    #region アイテムを取得したり消費したりするやつ
    /// <summary>
    /// Sets absolute counts. Every key item is checked in turn, with no else, and GetKeyItem runs
    /// again for each comparison; an ID that matches none of the eleven keys changes nothing.
    /// </summary>
    public void setMyItem(string getItemId, int cnt){
        if (getItemId.Equals(GetKeyItem("sale_item_list_03")))
        {
            GameInfo.HaveItemInfo.FullCandy = cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("sale_item_list_05")))
        {
            GameInfo.HaveItemInfo.LoveScope = cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("sale_item_list_01")))
        {
            GameInfo.HaveItemInfo.LoveTicket = cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("sale_item_list_02")))
        {
            GameInfo.HaveItemInfo.MiracleTicket = cnt;
        }

        if (getItemId.Equals(GetKeyItem("premium")))
        {
            GameInfo.GachaInfo.PremiumGacha = cnt;
        }

        if (getItemId.Equals(GetKeyItem("premium5")))
        {
            GameInfo.GachaInfo.PremiumGacha5 = cnt;
        }

        if (getItemId.Equals(GetKeyItem("premium2nd")))
        {
            GameInfo.GachaInfo.Premium2ndGacha = cnt;
        }

        if (getItemId.Equals(GetKeyItem("premium2nd5")))
        {
            GameInfo.GachaInfo.Premium2ndGacha5 = cnt;
        }

        if (getItemId.Equals(GetKeyItem("gachaCollection")))
        {
            GameInfo.GachaInfo.CollectionGacha = cnt;
        }

        if (getItemId.Equals(GetKeyItem("gachaCollection12")))
        {
            GameInfo.GachaInfo.CollectionGacha12 = cnt;
        }

        if (getItemId.Equals(GetKeyItem("gachaStory")))
        {
            GameInfo.GachaInfo.StoryGacha = cnt;
        }
    }
    #endregion

    #region 独自イベント管理系
    /// <summary>
    /// 指定したイベントと対象コンポーネント、実行メッセージが登録済みかどうか確認する.
    /// </summary>
    /// <returns><c>true</c>, if regist ed event was checked, <c>false</c> otherwise.</returns>
    /// <param name="key">Key.</param>
    /// <param name="target">Target.</param>
    /// <param name="messageName">Message name.</param>
    /// 
    private EventFuncInfo checkRegistedEvent(string key, GameObject target, string messageName) {
        // A linear scan that returns the first entry matching all three of key, target and method
        // name, or null.
        foreach (EventFuncInfo info in _eventFuncList) {
            if (info.Key.Equals(key) && info.Target.Equals(target) && info.MessageName.Equals(messageName)) {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// イベント・オブジェクト・関数のトリオを登録します
    /// </summary>
    /// <param name="key">イベント文字列</param>
    /// <param name="target">対象の動作を行うGameObject。大体はこのコンポーネントをつけています</param>
    /// <param name="messageName">コンポーネント名</param> 
    public void registEvent(string key, GameObject target, string messageName) {
        // Exact duplicates are ignored, but the same key can be registered for other targets or
        // methods, and each of those entries receives the event.
        if (checkRegistedEvent (key, target, messageName) != null) {
            if (C.IsShowEventDebugLog) {
                MyDebug.Log ("NONONO!!! SAME EVENT REGISTED!!!!");
                Debug.LogWarning("NONONO!!! SAME EVENT REGISTED!!!!");
            }
            return;
        }

        if (C.IsShowEventDebugLog) {
            MyDebug.Log("############## REGIST EVENT == " + key + ",  target  = "
                        + target.GetType() + ", name = " + target.name);
        }
        _eventFuncList.Add(new EventFuncInfo(key, target, messageName));
    }
    
    /// <summary>
    /// 専用イベントを消去する。
    /// </summary>
    /// <param name="key">イベント文字列名</param>
    /// <param name="target">対象オブジェクト</param>
    /// <param name="messageName">実行したい関数文字列名</param> 
    public void removeEvent(string key, GameObject target, string messageName) {
        // Removes only the entry matching all three values; an unknown combination just logs when
        // C.IsShowEventDebugLog is on.
        EventFuncInfo info = checkRegistedEvent (key, target, messageName);
        if (info == null) {
            if (C.IsShowEventDebugLog) {
                MyDebug.Log ("NONONO!!! NO EVENT !!!!" + key + ", " + 
                             target.name + " , " + messageName);
                Debug.LogWarning ("NONONO!!! NO EVENT !!!!" + key + ", " + 
                                  target.name + " , " + messageName);
            }
            return;
        }

        if (C.IsShowEventDebugLog) {
            MyDebug.Log("############## DELETE EVENT == "+ key + ",  target  = "
                        + target.GetType() + ", name = " + target.name);
        }
        _eventFuncList.Remove(info);
    }


    /// <summary>
    /// 登録済みのイベントを実行する。指定したキーと名前のイベントを実行する。	
    /// </summary>
    /// <param name="key">文字列キー</param>
    public void sendRegistedEvent(string key) {
        if (C.IsShowEventDebugLog) {
            MyDebug.Log("@@@@@ SEND EVENT");
        }
        // Entries are visited in registration order. Handlers must not call registEvent or
        // removeEvent while this loop runs, because changing the list inside a foreach throws
        // InvalidOperationException.
        foreach (EventFuncInfo info in _eventFuncList) {
            if (C.IsShowEventDebugLog) {
                MyDebug.Log(info);
            }
            if (info.Key.Equals(key)) {
                if (C.IsShowEventDebugLog) {
                    MyDebug.Log(info.Target.GetType());
                }
                MyDebug.Log(key);
                // SendMessage calls the named method on every component of the target, and
                // DontRequireReceiver means a target with no such method is skipped without an
                // error.
                info.Target.SendMessage(info.MessageName, SendMessageOptions.DontRequireReceiver);
            }
         }
        if (C.IsShowEventDebugLog) {
            MyDebug.Log("@@@@@ END EVENT");
        }
    }

    /// <summary>
    ///  静的なイベントを送る
    /// </summary>
    /// <param name="key">Key.</param>
    public static void SendEvent(string key)
    {
        // Static entry point so any code can raise an event without holding the manager, for
        // example "EC_refresh" after the coin sync.
        csGameManager srcInstance = csGameManager.getInstance;
        srcInstance.sendRegistedEvent (key);
    }

    #endregion

    #region もうやめた子供扱いするやつら

    //ゲームのマネージャーシーンに戻る。主に子シーンがエラー出したときに使用
    public static void MoveToGameManagerCreateScene()
    {
        // Loads "Miretra" directly unless C.IsStartCurrentScene is on, bypassing the stack, the
        // overlay and eSceneState.
        if (!C.IsStartCurrentScene) {
            Application.LoadLevel ("Miretra");
        }
    }

    public void PopFreeCharge(GameObject panel)
    {
        // Button イベントの処理
        // 変数に格納しておくこともできるのでやりやすい実装方法で使ってください
        csSelectCharge cpop = csSelectCharge.getObjectFromPrefab(panel).GetComponent<csSelectCharge>();
        // Choice 1 opens the Igaworks offerwall, 2 the TnK list and 3 the Tapjoy placement, each
        // only when its flag is on; any other value does nothing. Closing an offerwall reaches
        // CompleteFreeCharge through the handlers subscribed in Awake.
        cpop.evSelected += (int param) => {
            switch (param)
            {
            case 1:
                // IGAWORKS offerwall call
                if (C.IsUseIgaworks) {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adpopcorn.openOfferwall ();
                }
                break;
            case 2:
                // TnK offerwall call
                if (C.IsUseTnk) {
                    TnkAd.Plugin.Instance.popupAdList (string.Empty, "TnkCB");
                }
                break;
            case 3:
                // Tapjoy offerwall call
                if (C.IsUseTapjoy) {
                    // Relies on mPlacement having been created in Awake or HandleConnectSuccess.
                    mPlacement.ShowContent ();
                }
                break;
            }
        };
    }

    //取得したアイテムを反映
    public void addMyItem(String getItemId, int cnt){
        // Negative counts are raised to 0, so this can only add; the same eleven key checks as
        // setMyItem follow.
        if (cnt < 0) {
            cnt = 0;
        }

        if (getItemId.Equals(GetKeyItem("sale_item_list_03")))
        {
            GameInfo.HaveItemInfo.FullCandy += cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("sale_item_list_05")))
        {
            GameInfo.HaveItemInfo.LoveScope += cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("sale_item_list_01")))
        {
            GameInfo.HaveItemInfo.LoveTicket += cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("sale_item_list_02")))
        {
            GameInfo.HaveItemInfo.MiracleTicket += cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("premium")))
        {
            GameInfo.GachaInfo.PremiumGacha += cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("premium5")))
        {
            GameInfo.GachaInfo.PremiumGacha5 += cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("premium2nd")))
        {
            GameInfo.GachaInfo.Premium2ndGacha += cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("premium2nd5")))
        {
            GameInfo.GachaInfo.Premium2ndGacha5 += cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("gachaCollection")))
        {
            GameInfo.GachaInfo.CollectionGacha += cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("gachaCollection12")))
        {
            GameInfo.GachaInfo.CollectionGacha12 += cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("gachaStory")))
        {
            GameInfo.GachaInfo.StoryGacha += cnt;
        }
    }

    //使用したアイテムを反映
    public void useMyItem(String getItemId, int cnt){
        if (cnt < 0) {
            cnt = 0;
        }

        if (getItemId.Equals(GetKeyItem("sale_item_list_03")))
        {
            GameInfo.HaveItemInfo.FullCandy -= cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("sale_item_list_05")))
        {
            GameInfo.HaveItemInfo.LoveScope -= cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("sale_item_list_01")))
        {
            GameInfo.HaveItemInfo.LoveTicket -= cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("sale_item_list_02")))
        {
            GameInfo.HaveItemInfo.MiracleTicket -= cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("premium")))
        {
            GameInfo.GachaInfo.PremiumGacha -= cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("premium5")))
        {
            GameInfo.GachaInfo.PremiumGacha5 -= cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("premium2nd")))
        {
            GameInfo.GachaInfo.Premium2ndGacha -= cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("premium2nd5")))
        {
            GameInfo.GachaInfo.Premium2ndGacha5 -= cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("gachaCollection")))
        {
            GameInfo.GachaInfo.CollectionGacha -= cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("gachaCollection12")))
        {
            GameInfo.GachaInfo.CollectionGacha12 -= cnt;
        }
        
        if (getItemId.Equals(GetKeyItem("gachaStory")))
        {
            GameInfo.GachaInfo.StoryGacha -= cnt;
        }
    }
    
    /// <summary>
    /// コインを使用する。現在のコイン数と比べて正しいかをチェックする.
    /// </summary>
    /// <param name="use_coin">Use_coin.</param>
    /// <param name="current_coin">Current_coin.</param>
    public bool useCoin(int use_coin, int current_coin) {
        // The local balance minus use_coin must equal the server's current_coin for success: with
        // 500 local, 100 used and 400 from the server it returns true; with 350 from the server it
        // returns false. Either way the local balance becomes current_coin.
        if (GameInfo.UserInfo.getCoin() - use_coin == current_coin) {
            GameInfo.UserInfo.setCoin(current_coin);
            return true;
        }
        GameInfo.UserInfo.setCoin(current_coin);
        return false;
    }
    
    /// <summary>
    /// 通常のLoveTicket購入選択
    /// </summary>
    public void BuyCoin() {
        // When the player answers yes, the popup calls the BuyCoin(string) overload, which opens
        // the coin shop.
        csPopup.showPopupYESNO(string.Empty, string.Empty, GetString("CM00033"), 
                               new csPopup.PopupActionYes(BuyCoin),
                               null);
    }
    
    /// <summary>
    /// Opens the coin-shop popup under "MainPanel", gives the csPurchaseManager child the success
    /// callback, and wires the popup's buy action to pm.OnBuyCoin.
    /// </summary>
    public void BuyCoin (string key, csPurchaseManager.ClosePop evBuySuccess) {
        GameObject coinPop = csBuyCoin.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
        csBuyCoin cb = coinPop.GetComponent<csBuyCoin>();
        
        csPurchaseManager pm = gameObject.GetComponentInChildren<csPurchaseManager>();
        pm.init (evBuySuccess);
        cb.init(new csBuyCoin.BuyCoin(pm.OnBuyCoin));
    }

    /// <summary>
    /// 課金商品を購入
    /// </summary>
    public void BuyCoin (string key) {
        GameObject coinPop = csBuyCoin.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
        csBuyCoin cb = coinPop.GetComponent<csBuyCoin>();
        
        csPurchaseManager pm = gameObject.GetComponentInChildren<csPurchaseManager>();
        cb.init(new csBuyCoin.BuyCoin(pm.OnBuyCoin));
    }

    /// <summary>
    /// Goes straight to the purchase in FreePass mode, with no confirmation popup.
    /// </summary>
    public void BuyFreePass(Dictionary<string, string> dic, csPurchaseManager.CompletePurchase evBuySuccess)
    {
        if (dic == null) {
            MyDebug.Log("dic == null");
        }

        csPurchaseManager pm = gameObject.GetComponentInChildren<csPurchaseManager>();
        pm.OnBuyCoin(dic, csPurchaseManager.Mode.FreePass, evBuySuccess);
    }

    public void BuyNewCharStoryOne(string stage, csPurchaseManager.CompletePurchase evBuySuccess)
    {
        // Looks up product "800000"; the price is shown with digit grouping, so "1200" becomes
        // "1,200" in place of @d1, and the stage replaces @d2. The purchase starts only when the
        // player answers yes.
        Dictionary<string, string> dic = StringManager.getCoinNewDic("800000");
        if (dic == null) {
            MyDebug.Log("dic == null");
        }

        csPopup.showPopupYESNO(string.Empty, string.Empty, GetString("E000051").Replace("@d1", string.Format("{0:#,##0}", int.Parse(dic["price"]))).Replace("@d2", stage), (string a)=>{
            csPurchaseManager pm = gameObject.GetComponentInChildren<csPurchaseManager>();
            pm.OnBuyCoin(dic, csPurchaseManager.Mode.NewChar, evBuySuccess);
        }, null);
    }

    public void BuyNewCharStoryAll(csPurchaseManager.CompletePurchase evBuySuccess)
    {
        // Same flow as BuyNewCharStoryOne for product "800001", with the price replacing @d in
        // "E000052".
        Dictionary<string, string> dic = StringManager.getCoinNewDic("800001");
        if (dic == null) {
            MyDebug.Log("dic == null");
        }
        
        csPopup.showPopupYESNO(string.Empty, string.Empty, GetString("E000052").Replace("@d", string.Format("{0:#,##0}", int.Parse(dic["price"]))), (string a)=>{
            csPurchaseManager pm = gameObject.GetComponentInChildren<csPurchaseManager>();
            pm.OnBuyCoin(dic, csPurchaseManager.Mode.NewChar, evBuySuccess);
        }, null);
    }

    /// <summary>
    /// グループエリアキャラフルコンプリートの情報ポップアップ。
    /// </summary>
    /// <param name="collection_cnt">Collection_cnt.</param>
    /// <param name="obj">Object.</param>
    public void DrawGetColletionItem(int collection_cnt, GameObject obj) {
        // The collection popup opens only for a count above zero.
        if (collection_cnt > 0) {
            csCollectPop comp = csPopupComponentBase.getComponentFromPrefab("Prefabs_kor/Collect/CollectPop", obj, -500f).GetComponent<csCollectPop>();
            comp.init(collection_cnt);
        }
    }

    /// <summary>
    /// The reply goes to ReceiveData, which stores the server's coin count and raises "EC_refresh".
    /// </summary>
    void sendCoinCheck() {
        string[] sendData = new string[] 
        {
        };
        NetManager.SendPacket(sendData, csNetManager.Url_Type.UserCoinCheck, gameObject, false, ReceiveData);
    }

    /// <summary>
    /// プレゼント新着確認送信
    /// </summary>
    public void sendGetPresentNewCheck() {
        string[] sendData = new string[] 
        {
        };
        // The reply sets bPresentNew and raises "PN_refresh" in ReceiveData.
        NetManager.SendPacket(sendData, csNetManager.Url_Type.PresentGetPresentNewCheck, gameObject, false, ReceiveData);
    }
    
    /// <summary>
    /// Shared reply handler for every request this manager sends. It returns false only for a null
    /// or empty body and true otherwise, and it applies updates only when jsoResultCheck accepts
    /// the response.
    /// </summary>
    bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals (string.Empty)) {
            return false;
        }
        JSONObject jso = new JSONObject(jsonStr);
        Debug.Log ("story Receive type : " + type);
        if (jsoUtil.jsoResultCheck(jso))
        {
            switch(type)
            {
            //コイン確認
            case csNetManager.Url_Type.UserCoinCheck:
                int money = jsoUtil.jsoIntRead(jso, "res_data", "userCoin");
                GameInfo.UserInfo.setCoin(money);
                SendEvent("EC_refresh");
                break;
            //シナリオ解放完了
            case csNetManager.Url_Type.ShopSaveScenario:
                string sale_coin = jsoUtil.jsoStringRead(jso, "res_data", "sale_coin");
                string now_coin = jsoUtil.jsoStringRead(jso, "res_data", "now_coin");
                string stage_no = jsoUtil.jsoStringRead(jso, "res_data", "stage_no");
                string route = jsoUtil.jsoStringRead(jso, "res_data", "route");
                string work = jsoUtil.jsoStringRead(jso, "res_data", "work");
                
                break;
            // Stores the server's hearts and HP, turns empty charge times into 0, raises
            // "ELH_refresh", then loads both countdowns and clears the charging flags. With a
            // charge time of 0 and hearts still below 5, Update counts down past zero and requests
            // again a couple of frames later.
            case csNetManager.Url_Type.MemberGetChargeData:
                // データ送信
                string heart = jsoUtil.jsoStringRead(jso, "res_data", "love_ticket");
                string heartChargetime = jsoUtil.jsoStringRead(jso, "res_data", "love_ticket_charge_time");
                int HP = jsoUtil.jsoIntRead(jso, "res_data", "hp");
                string HPchargetime = jsoUtil.jsoStringRead(jso, "res_data", "hp_charge_time");
                
                _gameInfo.UserInfo.Heart = heart;
                _gameInfo.UserInfo.HP = HP;
                
                //値がヌルの場合０を代入（倉庫を使用しない時、enpty文字列が返ってくるので）
                if(string.IsNullOrEmpty(heartChargetime))
                {
                    // An empty charge-time string becomes "0" so the double.Parse below doesn't
                    // throw.
                    heartChargetime = "0";
                }
                _gameInfo.UserInfo.LoveTicketChargeTime = double.Parse(heartChargetime);
                
                if(string.IsNullOrEmpty(HPchargetime))
                {
                    HPchargetime = "0";
                }
                _gameInfo.UserInfo.HpChargeTime = double.Parse(HPchargetime);
                
                SendEvent("ELH_refresh");
                
                //チャージ時間をゲームに送る
                SetLoveTicketChargeTime();
                // This and the line above restart the live countdowns from the values just stored
                // in UserInfo.
                SetHPChargeTime();
                break;

            case csNetManager.Url_Type.PresentGetPresentNewCheck:
                string present = jsoUtil.jsoStringRead(jso, "res_data", "present_new");
                // Only the exact string "Y" counts as new presents; any other value clears the
                // flag.
                _gameInfo.bPresentNew = present.Equals("Y");
                SendEvent ("PN_refresh");
                break;
            }
        }
        return true;
    }
    #endregion
}
