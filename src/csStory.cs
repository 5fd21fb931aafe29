/*
 * Runs a scripted story scene: it walks through the rows in arrayDatas, and for each row it draws
 * the background and up to three character slots, types the text, plays sound, and then reads the
 * row's page code to decide what happens next. Start prepares the helpers and seeds manager from
 * row 0 through InitManager, then calls PlayText. PlayText copies the row into manager and
 * schedules the Draw coroutine. Draw shows the row and calls SetPage, which either moves
 * manager.RowIndex or sets playType. Update, the skip toggle and auto-play all lead to
 * UpdateToStory, which acts on playType. The end of a scene or stage goes out as network packets,
 * and ReceiveData then opens the next popup or loads the next scene.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using UnityEngine;
using P31RestKit;
using GooglePlayGames;

/// <summary>
/// Overrides the Awake, Start, Update and OnBack hooks of csSceneBase. Most state lives in manager,
/// playType and the flag fields, and every drawing method reads the row at manager.RowIndex.
/// </summary>
public class csStory : csSceneBase {

    // Backgound Image
    [SerializeField]
    public GameObject objStoryBG;

    /// <summary>
    /// Back background layer. DrawBG copies the outgoing texture here and fades this layer out
    /// while objStoryBG fades in with the new texture.
    /// </summary>
    [SerializeField]
    private GameObject objStoryBG_Back;

    // Char Image
    public GameObject objStoryChar;
    /// <summary>
    /// The centre character is built from three stacked textures: head, head2 and body. head2 is
    /// only shown when the image name starts with "2" and does not end with "N" (the "glass" test
    /// in the drawing methods).
    /// </summary>
    public GameObject objStoryCharHead;
    public GameObject objStoryCharHead2;
    public GameObject objStoryCharBody;

    /// <summary>
    /// Button group that setLabelFrame hides and shows together with the text frame, name label and
    /// text label.
    /// </summary>
    [SerializeField]
    private GameObject objBtns;

    //Select Image
    [SerializeField]
    private UILabel[] objSelect;

    /// <summary>
    /// One marker per choice button. SetScope shows a marker only for a choice whose Point equals
    /// 3.
    /// </summary>
    [SerializeField]
    private GameObject[] objButterfly;

    /// <summary>
    /// Holds the csKiraAnimation used after a choice. OnClickSelect moves it onto the clicked
    /// button's parent position before it plays.
    /// </summary>
    [SerializeField]
    private GameObject objKiras;

    /// <summary>
    /// Selection animation. Its evFinished event is wired to SaveChoice in Start, so a choice is
    /// saved only after this animation reports it has finished.
    /// </summary>
    private csKiraAnimation mSelectAnimation;

    //Char Image Left, Right
    public GameObject objStoryCharL;
    /// <summary>
    /// Left character slot, laid out like the centre slot. It is drawn with DrawCharZO, which loads
    /// the "_ZO" texture variants.
    /// </summary>
    public GameObject objStoryCharLHead;
    public GameObject objStoryCharLHead2;
    public GameObject objStoryCharLBody;

    /// <summary>
    /// Right character slot. It uses the same three-layer layout and "_ZO" textures as the left
    /// slot.
    /// </summary>
    public GameObject objStoryCharR;
    public GameObject objStoryCharRHead;
    public GameObject objStoryCharRHead2;
    public GameObject objStoryCharRBody;

    // Label UI
    public GameObject objStoryFrame;
    public GameObject objStoryLabel;

    //Animation
    public GameObject objAnimation;

    //CSV DataManager
    GameObject objStoryDatas;

    //LoadDateManager
    GameObject objLoadStoryManager;

    /// <summary>
    /// Handed to csStoryAnimation through SetAnimationInit in Start; this class does not read it
    /// anywhere else.
    /// </summary>
    [SerializeField]
    private UISlider mSlider;

    //DataManager
    [HideInInspector]
    public csStoryDataManager mDataManager;
    /// <summary>
    /// These three components live on this same GameObject or on the named LoadStoryManager object,
    /// and Start fetches them. mStatusManager must be set before InitManager runs, because
    /// InitManager calls SetStatus.
    /// </summary>
    private csStoryAnimation mAnimation;
    private csLoadStoryManager mLoadManager;
    private csStoryStatusManager mStatusManager;

    /// <summary>
    /// The scene rows, taken from the csStoryDatas component in Start and never reassigned.
    /// CompleteLoad reads row 0 from this same reference after a new scenario has loaded.
    /// </summary>
    private List<SceneData> arrayDatas;

    /// <summary>
    /// Three choice slots, created lazily when a choice reply arrives. SetSelect and SetScope read
    /// all three. OnClickSelect and SaveChoice read the slot at the button number minus one.
    /// </summary>
    private SelectData[] mSelectData = new SelectData[3];

    public UILabel labelName;

    /// <summary>
    /// NON while no choice is pending. OnClickSelect sets it from the clicked button's number.
    /// SaveChoice then uses (int)eSelect - 1 as the slot index, so BUTTON2 maps to mSelectData[1].
    /// </summary>
    private Select eSelect;

    [SerializeField]
    private GameObject objSelectPanel;

    /// <summary>
    /// Non-null while the settings popup is open. checkUpdateEnable pauses story advancement until
    /// the close handler in OnSetting clears it.
    /// </summary>
    private csStorySettingPop _settingPop;

    /// <summary>
    /// Non-null while the history popup is open. It pauses advancement in the same way until its
    /// evClose handler in OnHistory clears it.
    /// </summary>
    private csStoryHistoryPop _historyPop;

    /// <summary>
    /// Current playback state: the row index, the identifiers of the current scene, and the names
    /// of the background and character images now drawn, where "BLANK" marks an empty slot.
    /// </summary>
    public StoryManager manager;
    /// <summary>
    /// Typing component that receives each row's text. Its boolDon flag gates auto-play in Update
    /// and the stop-or-continue decision in checkTypeEffect.
    /// </summary>
    private TypeEffect mTypeffect;
    /// <summary>
    /// Results of a stage end, filled from the ScenarioEndStage reply. The ScenarioGetMyScenario
    /// reply and OnNextStory read them to choose the next destination.
    /// </summary>
    private EndStage mEndStage = new EndStage();

    /// <summary>
    /// Set to true by InitManager and to false by PlayText just before Draw is scheduled.
    /// checkTypeEffect only stops typing in progress while this is false.
    /// </summary>
    private bool boolPlayText = false;
    /// <summary>
    /// True from PlaySelect until the choice has been saved. While it is set, checkUpdateEnable
    /// blocks every advance, so the story waits on the choice panel.
    /// </summary>
    private bool boolSelectPop = false;
    /// <summary>
    /// Set by MoveScene while the next scenario loads and cleared by CompleteLoad. While it is set,
    /// Update does nothing.
    /// </summary>
    private bool isLoading = false;

    /// <summary>
    /// boolAutoPlayOn is the user's auto-play setting. boolAutoPlay is whether auto-play runs at
    /// this moment, and flows such as choices and scene ends switch it off and back on.
    /// </summary>
    private bool boolAutoPlayOn = false;
    private bool boolAutoPlay = false;

    public bool BoolAutoPlayOn {
        get {
            return boolAutoPlayOn;
        }
    }

    /// <summary>
    /// Changes both flags only when the setting really changes. Calling this again with the value
    /// already set leaves a paused boolAutoPlay paused.
    /// </summary>
    public void setSettingAutoPlay(bool flag)
    {
        if (this.boolAutoPlayOn != flag) {
            this.boolAutoPlayOn = this.boolAutoPlay = flag;
        }
    }

    /// <summary>
    /// Pauses or resumes auto-play only while the setting is on. For example, with boolAutoPlayOn
    /// false, setAutoPlay(true) leaves boolAutoPlay false.
    /// </summary>
    public void setAutoPlay(bool flag)
    {
        if (boolAutoPlayOn)
            boolAutoPlay = flag;
    }

    /// <summary>
    /// Skip mode, switched by OnSkip. While it is true, Update calls UpdateToStory on every frame
    /// it is allowed to run, without waiting for auto-play. Pages "F", "Q" and "X" turn it off.
    /// </summary>
    private bool boolSkipToSel = false;

    /// <summary>
    /// Copy of the background texture, made with Instantiate when the scene is left. The previous
    /// copy is destroyed before a new one is made, and OnDestroy destroys the last one.
    /// </summary>
    private Texture textureBuffer;

    private StoryType story_type;
    /// <summary>
    /// True when the tutorial is active, as decided in Awake. It selects the tutorial branches in
    /// SetPage, UseLoveTicket, the ScenarioEndStage reply and the fashion-check branch.
    /// </summary>
    private bool _isTutorial = false;

    /// <summary>
    /// True from the moment PlayText starts a row until Draw finishes it. A second PlayText call
    /// returns early, and checkUpdateEnable blocks Update during this window.
    /// </summary>
    public bool isPlayText = false;
    private bool isEndScene = false;

    /// <summary>
    /// State that UpdateToStory acts on. SetPage and the end-of-scene flows set it; it starts at
    /// PLAY so the first advance plays the next row.
    /// </summary>
    private PlayType playType = PlayType.PLAY;

    /// <summary>
    /// Shows or hides the text frame, name label, text label and buttons together. Draw turns them
    /// on for every row that has no animation.
    /// </summary>
    public void setLabelFrame(bool flag)
    {
        objStoryFrame.SetActive(flag);
        labelName.gameObject.SetActive(flag);
        objStoryLabel.SetActive(flag);
        objBtns.SetActive(flag);
    }

    public void setStatusPanelVisible(bool flag)
    {
        mStatusManager.setStatusPanelVisible(flag);
    }

    /// <summary>
    /// Marks the tutorial as active unless C.IsTutorialOffMode is set. The test is that the user's
    /// Tutorial info is not IsDefault.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        GM.isQuitSafeMode = true;

        if (GM == null)
        {
            return;
        }

        if (!C.IsTutorialOffMode)
        {
            this._isTutorial = !GM.GameInfo.UserInfo.Tutorial.IsDefault;
        }
    }

    /// <summary>
    /// The setup order matters. StoryDatas and LoadStoryManager are found by object name.
    /// mStatusManager and story_type must be set before InitManager, because InitManager calls
    /// SetStatus. InitManager must create manager before it is passed to SetAnimationInit. PlayText
    /// then shows row 0.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        
        // Resets the stored auto-play setting on every scene start. Since boolAutoPlayOn also
        // starts as false, the setSettingAutoPlay call that follows changes nothing and auto-play
        // starts off.
        GM.GameInfo.AutoPlay = false;
        // Calls SetStatus whenever "EITB_refresh" fires. OnDestroy removes this registration.
        GM.registEvent("EITB_refresh", this.gameObject, "SetStatus");

        setSettingAutoPlay(GM.GameInfo.AutoPlay);

        objStoryDatas = GameObject.Find("StoryDatas");
        mDataManager = objStoryDatas.GetComponent<csStoryDataManager>();
        
        csStoryDatas mStoryDatas = objStoryDatas.GetComponent<csStoryDatas>();
        arrayDatas = mStoryDatas.GetDicSceneDatas(); 

        mTypeffect = base.gameObject.GetComponent<TypeEffect>();
        // Text speed is cast to a whole number of characters per second. OnSetting re-applies it
        // when the settings popup closes.
        mTypeffect.charsPerSecond = (int)GM.GameInfo.CurrentTextSpeed;

        objLoadStoryManager = GameObject.Find("LoadStoryManager");
        mLoadManager = objLoadStoryManager.GetComponent<csLoadStoryManager>();

        GM.DrawGetColletionItem(mLoadManager.CollectionCnt, MAINPANEL);
        
        objSelectPanel.SetActive(false);

        eSelect = Select.NON;

        mStatusManager = base.gameObject.GetComponent<csStoryStatusManager>();
        story_type = GM.GameInfo.CurrentStoryInfo.eStoryType;
        
        InitManager();

        mAnimation = base.gameObject.GetComponent<csStoryAnimation>();
        mAnimation.SetAnimationInit(arrayDatas, manager, mSlider);

        mSelectAnimation = objKiras.GetComponent<csKiraAnimation>();
        // Choices are saved only when the selection animation finishes, not at the moment of the
        // click.
        mSelectAnimation.evFinished += SaveChoice;

        // Plays row 0. It uses the images and state that InitManager has just reset.
        PlayText();
    }

    /// <summary>
    /// Creates a fresh StoryManager: two background slots (SetBG picks index 0 or 1) and five image
    /// slots (matching the loop in DrawImages). Every drawn name is set to "BLANK". All nine
    /// character textures get alpha 0, so the first draw of each slot fades in. The scene
    /// identifiers are copied from row 0, so arrayDatas must not be empty here.
    /// </summary>
    private void InitManager()
    {
        if (C.IsShowStoryDebugLog)
            Debug.Log("initManager");
        manager = new StoryManager();

        manager.bg = new string[2];
        manager.img = new string[5];
        manager.RowIndex = 0;

        manager.drawBG = "BLANK";

        //Images
        objStoryCharHead.GetComponent<UITexture>().alpha = 0.0f;
        objStoryCharHead2.GetComponent<UITexture>().alpha = 0.0f;
        objStoryCharBody.GetComponent<UITexture>().alpha = 0.0f;

        objStoryCharLBody.GetComponent<UITexture>().alpha = 0.0f;
        objStoryCharLHead.GetComponent<UITexture>().alpha = 0.0f;
        objStoryCharLHead2.GetComponent<UITexture>().alpha = 0.0f;

        objStoryCharRBody.GetComponent<UITexture>().alpha = 0.0f;
        objStoryCharRHead.GetComponent<UITexture>().alpha = 0.0f;
        objStoryCharRHead2.GetComponent<UITexture>().alpha = 0.0f;

        // "BLANK" tells DrawChar and DrawCharZO that nothing is drawn, so the next image takes the
        // fade-in path instead of a direct texture swap.
        manager.drawImage = "BLANK";

        manager.drawImageL = "BLANK";
        manager.drawImageR = "BLANK";
        manager.RowIndex = 0;

        MyDebug.Log("arrayDatas : " + arrayDatas.Count);
        MyDebug.Log("manager.RowIndex : " + manager.RowIndex);
        manager.stage = arrayDatas[manager.RowIndex].stage_no;
        manager.char_no = arrayDatas[manager.RowIndex].char_no;
        manager.v_scene = arrayDatas[manager.RowIndex].v_scene_no;
        manager.scene = arrayDatas[manager.RowIndex].scene_no;
        manager.route = arrayDatas[manager.RowIndex].route;
        manager.work = arrayDatas[manager.RowIndex].work;
        manager.u_char_no = arrayDatas[manager.RowIndex].u_char_no;

        // Fills the status panel from the identifiers just copied. This is why mStatusManager has
        // to be set before this method runs.
        SetStatus();

        // Left true until PlayText, so checkTypeEffect will not stop typing before the first row
        // has set its text.
        boolPlayText = true;
    }

    /// <summary>
    /// Destroys the two data objects that Start found by name so they go away with this scene. It
    /// also destroys the background copy kept in textureBuffer and unregisters the SetStatus event.
    /// </summary>
    void OnDestroy()
    {
        if (manager != null)
        {
            manager.bg = null;
            manager.img = null;
            manager = null;
        }

        if (objLoadStoryManager != null)
        {
            Destroy(objLoadStoryManager);
        }

        if (objStoryDatas != null)
        {
            Destroy(objStoryDatas);
        }

        if (textureBuffer != null)
        {
            Destroy(textureBuffer);
        }

        this.GM.removeEvent("EITB_refresh", this.gameObject, "SetStatus");
    }

    /// <summary>
    /// Every listed story type returns to the previous scene except SUBSTORY_MAIN. For
    /// SUBSTORY_MAIN, GM.CheckTutorial(MoveDate) &lt;= 0 sends the player home instead. Types not
    /// listed, such as MINI_GAME_STORY, do nothing here.
    /// </summary>
    protected override void OnBack()
    {
		switch (story_type)
		{
			case StoryType.PROLOG:
				GM.MovePrevScene();
				break;
			case StoryType.MAIN:
				GM.MovePrevScene();
				break;
			
			case StoryType.SUBSTORY_PROLOG:
			case StoryType.SUBSTORY_REPLAY:
            case StoryType.EVENT_NEW_STORY:
                    GM.MovePrevScene();
				break;
			
			case StoryType.SUBSTORY_MAIN:
				if (GM.CheckTutorial(csGameManager.eTutorialType.MoveDate) <= 0)
				{
					GM.MoveSceneHome();
                }
                else
                {
                    GM.MovePrevScene();
                }
				break;

			case StoryType.GACHA_SINGLE:
			case StoryType.GACHA_ALL:
				GM.MovePrevScene();
				break;
			case StoryType.REPLAY:
			case StoryType.FANCLUB:
            case StoryType.EVENT_STORY:
            case StoryType.CHAR_CALL:
					GM.MovePrevScene();
				break;
		}
    }

    /// <summary>
    /// Debug drawing, only when GM.bDebugMode is set. The unlabelled button toggles skip mode, and
    /// "SHOWDB" opens a popup with the manager's current row and image state. The DebugLogs entry
    /// is rewritten every frame while C.IsShowDebugLogsLog is set.
    /// </summary>
    void OnGUI()
    {
        if (GM.bDebugMode)
        {
            if (GUI.Button(new Rect(0, 0, 100, 100), string.Empty))
            {
                OnSkip();
            }
            if (GUI.Button(new Rect(0, 100, 100, 100), "SHOWDB"))
            {
                csPopup.showPopup(ePOPUP_TYPE.OK, "index = " + manager.RowIndex, "idx = " + manager.idx + ", stage = " + manager.stage +
                    "\nscene = " + manager.scene + "\nnowDrawBG = " + manager.drawBG +
                    "\ndrawImage = " + manager.drawImage + "\ndrawImageL = " + manager.drawImageL + "\ndrawImageR = " + manager.drawImageR);
            }
        }
        
        if (C.IsShowDebugLogsLog)
        {
            GM.DebugLogs["SHOWDB"] = "index = " + manager.RowIndex + "idx = " + manager.idx + ", stage = " + manager.stage +
                    "scene = " + manager.scene + "nowDrawBG = " + manager.drawBG +
                    "drawImage = " + manager.drawImage + "drawImageL = " + manager.drawImageL + "drawImageR = " + manager.drawImageR;
        }
    }

    /// <summary>
    /// Story advancement is allowed only when no settings or history popup is open, no choice is
    /// pending, no network request is in progress, no scene is loading, no animation is running and
    /// no row is being drawn. UpdateToStory checks this again, so direct calls from buttons are
    /// blocked too.
    /// </summary>
    private bool checkUpdateEnable() {
        if (this._settingPop != null || this._historyPop != null) {
            return false;
        }

        if (this.boolSelectPop || GM.NetManager.isConnect || this.isLoading || this.mAnimation == null || this.mAnimation.isAnimation || this.isPlayText)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// If the text is still typing and PlayText has already released boolPlayText, this stops the
    /// typing and returns false, so that tap does not advance. Once boolDon is set, or before any
    /// text exists, it returns true and the caller goes on.
    /// </summary>
    private bool checkTypeEffect()
    {
        if (!mTypeffect.boolDon && mTypeffect.mText != null && !boolPlayText)
        {
            mTypeffect.Stop();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each frame, skip mode advances at once. Auto mode waits until typing is done and no voice
    /// clip is playing, then starts the delayed advance.
    /// </summary>
    protected override void Update()
    {
        if (!checkUpdateEnable()) return;

        if (boolSkipToSel) { UpdateToStory(); }
        else if (this.boolAutoPlay && this.mTypeffect.boolDon)
        {

            csStoryBgmManager bgmManager = this.gameObject.GetComponent<csStoryBgmManager>();

            if (bgmManager.IsVoicePlaying())
            {
                return;
            }

            // Started by its name so that UpdateToStory can cancel it with StopCoroutine using the
            // same string.
            base.StartCoroutine("UpateAutoToStory");
        }
    }

    /// <summary>
    /// Waits CurrentAutoPlaySpeed seconds, then advances as if the user had tapped.
    /// </summary>
    IEnumerator UpateAutoToStory()
    {
        yield return new WaitForSeconds(this.GM.GameInfo.CurrentAutoPlaySpeed);
        UpdateToStory();
    }

    /// <summary>
    /// Central advance step. It cancels any pending auto-advance first, so a manual tap and the
    /// auto timer cannot both act. It then acts on playType, which SetPage and the end-of-scene
    /// flows set.
    /// </summary>
    public void UpdateToStory()
    {
        base.StopCoroutine("UpateAutoToStory");
        
        if (!checkUpdateEnable()) return;
            
        switch (this.playType)
        {
            // Pauses auto-play and asks the server for the choices. playType goes back to PLAY at
            // once, but boolSelectPop holds the story until the choice is saved.
            case PlayType.SELECT:
                this.setAutoPlay(false);
                this.PlaySelect();
                this.playType = PlayType.PLAY;
                break;

            // At the end of a scene. Story types other than SUBSTORY_MAIN go straight to
            // EndSceneProc. playType becomes NONE, so the next advance re-reads the page through
            // SetPage.
            case PlayType.FINISH:
                if (checkTypeEffect())
                {
                    this.setAutoPlay(false);
                    if (C.IsShowStoryDebugLog)
                        Debug.Log("PlayType.FINISH");

                    if (story_type != StoryType.SUBSTORY_MAIN)
                    {
                        EndSceneProc();
                        this.playType = PlayType.NONE;
                        return;
                    }

                    // For SUBSTORY_MAIN without a set item, an event whose Kind is "M" only
                    // reports the scene end and returns, leaving playType at FINISH. The
                    // EventEndOutstoryScene reply then moves on to the mission scene.
                    if (!this.mLoadManager.EventStoryInfos.UseSetitem || story_type == StoryType.SUBSTORY_REPLAY)
                    {
                        if (this.mLoadManager != null)
                        {
                            if (this.mLoadManager.EventStoryInfos != null && this.mLoadManager.EventStoryInfos.Kind.Equals("M"))
                            {
                                SendEndOutstoryScene();
                                return;
                            }
                        }
                    }

                    // Replaces the shown background with a copy held in textureBuffer. The
                    // previous copy is destroyed first, so at most one copy exists at a time.
                    UITexture storyBg_t = this.objStoryBG.GetComponent<UITexture>();

                    if (storyBg_t.material.mainTexture != null)
                    {
                        if (this.textureBuffer != null)
                        {
                            UnityEngine.Object.Destroy(this.textureBuffer);
                        }

                        this.textureBuffer = (Texture)UnityEngine.Object.Instantiate(storyBg_t.material.mainTexture);
                        storyBg_t.material.mainTexture = textureBuffer;
                    }

                    EndSceneProc();
                    this.playType = PlayType.NONE;
                }
                break;

            // Page "M" has already moved RowIndex on, so this plays the next row and returns to
            // normal playback.
            case PlayType.MOVE:
                this.PlayText();
                this.playType = PlayType.PLAY;
                break;
                
            // End of a stage. Like FINISH, it waits for typing, pauses auto-play, keeps a copy of
            // the background, then lets PlayQuit choose the end-of-stage request or scene move.
            case PlayType.QUIT:
                if (checkTypeEffect())
                {
                    this.setAutoPlay(false);
                    UITexture storyBg_t = this.objStoryBG.GetComponent<UITexture>();

                    if (storyBg_t.material.mainTexture != null)
                    {
                        if (this.textureBuffer != null)
                        {
                            UnityEngine.Object.Destroy(this.textureBuffer);
                        }

                        this.textureBuffer = (Texture)UnityEngine.Object.Instantiate(storyBg_t.material.mainTexture);
                        storyBg_t.material.mainTexture = textureBuffer;
                    }

                    PlayQuit();
                    this.playType = PlayType.NONE;
                }
                break;

            // The whole scenario is done. playType stays COMPLETE, which PopStageComplete,
            // OnNextStory and the ScenarioGetMyScenario reply all test.
            case PlayType.COMPLETE:
                if (checkTypeEffect())
                {
                    this.setAutoPlay(false);
                    PlayScenarioComplete();
                }
                break;

            case PlayType.PLAY:
                this.PlayText();
                break;

            // SetPage re-reads the current row's page, and the recursive call acts on the result.
            // For page "E" or an unlisted code, SetPage only moves RowIndex and playType stays
            // NONE, so the next call repeats this on the next row. The chain ends at a row whose
            // page sets a new playType.
            case PlayType.NONE:
                SetPage();
                UpdateToStory();
                break;
            }
    }

    /// <summary>
    /// Plays the row at manager.RowIndex. It returns without effect past the end of the rows, while
    /// text is still typing, during an animation, or while a previous row is still drawing.
    /// Otherwise it copies the row into manager, starts the background change at once, and
    /// schedules the rest in Draw after EndAnimation's delay.
    /// </summary>
    private void PlayText()
    {
        if (manager.RowIndex >= arrayDatas.Count) {
            if (C.IsShowStoryDebugLog)
                Debug.LogError("ERROR manager.RowIndex > arrayDatas.Count !!!!!!!!!!!!!!!!!");
            return;
        }
        
        if (!checkTypeEffect()) {
            return;
        }

        if (mAnimation.isAnimation) {
            return;
        }

        if (this.isPlayText) {
            return;
        }
        
        // Cleared at the end of Draw. Until then, further PlayText calls return early and Update
        // is blocked.
        this.isPlayText = true;

        manager.idx = arrayDatas[manager.RowIndex].idx;
        manager.v_scene = arrayDatas[manager.RowIndex].v_scene_no;
        manager.scene = arrayDatas[manager.RowIndex].scene_no;
        manager.name = arrayDatas[manager.RowIndex].name;
        manager.text = arrayDatas[manager.RowIndex].content;
        manager.Page = arrayDatas[manager.RowIndex].page;
        manager.u_char_no = arrayDatas[manager.RowIndex].u_char_no;
        manager.vc_sound = arrayDatas[manager.RowIndex].vc_sound;

        // SetChar keeps the previous name when a row cell is empty, so an empty cell means
        // "unchanged". For example, if row 1 has img[0] = "A" and row 2 has "", manager.img[0]
        // stays "A". The row's bg and img arrays must have at least 2 and 5 entries.
        for (int i = 0; i < (int)manager.bg.Length; i++)
        {
            SetChar(ref manager.bg[i], arrayDatas[manager.RowIndex].bg[i]);
        }

        for (int i = 0; i < (int)manager.img.Length; i++)
        {
            SetChar(ref manager.img[i], arrayDatas[manager.RowIndex].img[i]);
        }        

        DrawBG();
        
		// Released here so checkTypeEffect can stop this row's typing once Draw has set the text.
		boolPlayText = false;
		StartCoroutine(Draw(mAnimation.EndAnimation()));

    }

    /// <summary>
    /// Runs after the delay PlayText passed in. It stops the last sound effect and voice and starts
    /// the row's sound effect and music. It then picks a voice clip, shows the row as an animation
    /// or as text and images, and finally releases isPlayText.
    /// </summary>
    private IEnumerator Draw(float time) {
        yield return new WaitForSeconds(time);

        csStoryBgmManager bgmManager = this.gameObject.GetComponent<csStoryBgmManager>();

        if (bgmManager != null)
        {
            bgmManager.stopSE();
            bgmManager.stopVoice();

            bgmManager.playSE(arrayDatas[manager.RowIndex].sound);
            bgmManager.playBGM(arrayDatas[manager.RowIndex].bgm);

            // Voice is tried for PROLOG, CHAR_CALL and EVENT_STORY always, and for MAIN and REPLAY
            // only when UseVoice is 1. All other cases turn the voice indicator off.
            if ((story_type == StoryType.PROLOG) || 
                (story_type == StoryType.CHAR_CALL) || 
                ((story_type == StoryType.MAIN) && GM.GameInfo.CurrentStoryInfo.UseVoice == 1) ||
                (story_type == StoryType.EVENT_STORY || (story_type == StoryType.REPLAY && GM.GameInfo.CurrentStoryInfo.UseVoice == 1)))
            {
                string voice_path = string.Empty;

                switch (story_type)
                {
                    case StoryType.PROLOG:
                        voice_path = "Voice/Prolog/";
                        break;

                    case StoryType.MAIN:
                    case StoryType.REPLAY:
                        {
                            // The folder depends on stage_no. Below 14 the stage number is used,
                            // for 14 or 15 the route is used, and above 15 the work value is used.
                            // For example, char 2, stage 15, route 1 gives "Voice/2/r_1/", and
                            // char 2, stage 9 gives "Voice/2/9/".
                            if (arrayDatas[manager.RowIndex].stage_no < 14)
                            {
                                voice_path = "Voice/" + arrayDatas[manager.RowIndex].char_no + "/" + arrayDatas[manager.RowIndex].stage_no + "/";
                            }
                            else if (arrayDatas[manager.RowIndex].stage_no == 14 || arrayDatas[manager.RowIndex].stage_no == 15)
                            {
                                voice_path = "Voice/" + arrayDatas[manager.RowIndex].char_no + "/r_" + arrayDatas[manager.RowIndex].route + "/";
                            }
                            else if (arrayDatas[manager.RowIndex].stage_no > 15)
                            {
                                voice_path = "Voice/" + arrayDatas[manager.RowIndex].char_no + "/e_" + arrayDatas[manager.RowIndex].work + "/";
                            }
                        }
                        break;

                    case StoryType.EVENT_STORY:
                        // char_no and stage_no are joined with no separator. Char 1 and stage 12
                        // give "Voice/Event112/".
                        voice_path = "Voice/Event" + arrayDatas[manager.RowIndex].char_no + arrayDatas[manager.RowIndex].stage_no + "/";
                        break;
                    case StoryType.MINI_GAME_STORY:
                        break;

                    case StoryType.MINI_GAME_RESULT:
                        break;

                    case StoryType.CHAR_CALL:
                        voice_path = "Voice/Call/";
                        break;
                }

                // Folder plus the row's vc_sound file. When the data manager has no clip under
                // that name, the status panel shows the voice as off and nothing plays.
                string voice_name = voice_path + arrayDatas[manager.RowIndex].vc_sound;
                AudioClip voice_clip = this.mDataManager.getAudioDatas(voice_name);

                if (voice_clip != null)
                {
                    this.mStatusManager.SetVoice(true);
                    bgmManager.playVoice(voice_clip);
                }
                else
                {
                    this.mStatusManager.SetVoice(false);
                }
            }
            else {
                this.mStatusManager.SetVoice(false);
            }
        }

        // Vibrates only when the row has a vib value and the player's Vibe setting is on.
        if (!string.IsNullOrEmpty(arrayDatas[manager.RowIndex].vib) && GM.GameInfo.Vibe)
        {
            gameObject.GetComponent<csStoryBgmManager>().playVib();
        }

        // A page of "M" also shakes the screen before SetPage moves to the next row.
        if (arrayDatas[manager.RowIndex].page == "M")
        {
            mAnimation.ShakeScreen();
        }

        // A row with an animation hands its display to mAnimation.DrawAnimation, and SetPage is
        // not called here for it. Every other row gets its frame, text and characters and then
        // runs SetPage.
        if (arrayDatas[manager.RowIndex].animation.Length > 0)
        {
            mAnimation.DrawAnimation();
        }
        else
        {
            setLabelFrame(true);
            SetText(manager.name, manager.text);
            DrawImages();
            SetPage();
        }
        
        this.isPlayText = false;
    }

    /// <summary>
    /// Reads the current row's page code. "S" opens a choice, "E" jumps or moves to the next row,
    /// "F" ends the scene, "M" moves and plays, "Q" ends the stage, and "X" completes the scenario.
    /// Any other code moves to the next row. "E" and unlisted codes leave playType as it is, so
    /// under PLAY the next advance plays the new row.
    /// </summary>
    public void SetPage()
    {
        if (C.IsShowStoryDebugLog)
        {
            MyDebug.Log("csStory - SetPage - page = " + manager.Page);
        }

        switch (manager.Page)
        {
            case "S":
                this.playType = PlayType.SELECT;
                break;

            case "E":
                // A link above 0 jumps to the first row whose scene_no equals it. FindRowIndex
                // returns 0 when no row matches. A link of 0 moves to the next row.
                byte link = arrayDatas[manager.RowIndex].link;

                if (link > 0)
                {
                    manager.RowIndex = FindRowIndex((byte)link);
                }
                else
                {
                    manager.RowIndex++;
                }
                break;

            case "F":
                {
                    this.boolSkipToSel = false;
                    this.playType = PlayType.FINISH;
                }
                break;

            case "M":
                this.playType = PlayType.MOVE;
                manager.RowIndex++;
                break;

            case "Q":
                {
                    this.boolSkipToSel = false;
                    // During the tutorial, on a MAIN story, while CheckTutorialClearToIndex for
                    // that key is false, the end of the stage is reported straight away and
                    // playType stays as it is. Otherwise the progress is saved and QUIT lets
                    // PlayQuit send the end of stage.
                    if (this._isTutorial && !C.CheckTutorialClearToIndex("TU0000010") && story_type == StoryType.MAIN)
                    {
                        string[] pname = { "part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(), 
                                                    "char_no", manager.char_no.ToString(), 
                                                    "stage_no", manager.stage.ToString(), 
                                                    "route", manager.route.ToString(), 
                                                    "work", manager.work.ToString() };

                        this.GM.NetManager.SendPacket(pname, csNetManager.Url_Type.ScenarioEndStage, this.gameObject,
                            new Func<csNetManager.Url_Type, string, bool>(this.ReceiveData), new Func<csNetManager.Url_Type, string, bool>(this.ReceiveMainError));
                    }
                    else
                    {
                        this.SaveStoryData();
                        this.playType = PlayType.QUIT;
                    }
                }
                    break;

            case "X":
                {
                    // Only in C.IsGPMode. The achievement id comes from char_no 1 to 3 and work 1
                    // to 3. Any other combination leaves achievementId empty. Progress is reported
                    // as 100, and the result callback ignores the outcome.
                    if (C.IsGPMode)
                    {
                        string achievementId = string.Empty;
                        switch (this.manager.char_no)
                        {
                            case 1 :
                                if (this.manager.work == 1) achievementId = "ACHIEVEMENT_ID_CHAR1_WORK1";
                                else if (this.manager.work == 2) achievementId = "ACHIEVEMENT_ID_CHAR1_WORK2";
                                else if (this.manager.work == 3) achievementId = "ACHIEVEMENT_ID_CHAR1_WORK3";
                                break;
                            case 2:
                                if (this.manager.work == 1) achievementId = "ACHIEVEMENT_ID_CHAR2_WORK1";
                                else if (this.manager.work == 2) achievementId = "ACHIEVEMENT_ID_CHAR2_WORK2";
                                else if (this.manager.work == 3) achievementId = "ACHIEVEMENT_ID_CHAR2_WORK3";
                                break;
                            case 3:
                                if (this.manager.work == 1) achievementId = "ACHIEVEMENT_ID_CHAR3_WORK1";
                                else if (this.manager.work == 2) achievementId = "ACHIEVEMENT_ID_CHAR3_WORK2";
                                else if (this.manager.work == 3) achievementId = "ACHIEVEMENT_ID_CHAR3_WORK3";
                                break;
                        }

                        PlayGamesPlatform.Instance.ReportProgress(achievementId, 100, (bool success) => { });
                    }

                    // After any achievement report, the progress is saved and playType becomes
                    // COMPLETE. UpdateToStory then calls PlayScenarioComplete on the next advance.
                    SaveStoryData();
                    this.boolSkipToSel = false;
                    this.playType = PlayType.COMPLETE;

                }
                break;

            default:
                manager.RowIndex++;
                break;
        }
    }

    /// <summary>
    /// Only MAIN and SUBSTORY_MAIN write local progress; every other story type saves nothing. The
    /// constant "0" arguments and false are passed the same way in both calls.
    /// </summary>
    private void SaveStoryData()
    {
        if (story_type == StoryType.MAIN)
        {
            csFileManager mFileManager = new csFileManager(GM);
            mFileManager.SaveStoryData(GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), "0", "0", "0", false);
            mFileManager = null;
        }
        else if (story_type == StoryType.SUBSTORY_MAIN)
        {
            csFileManager mFileManager = new csFileManager(GM);
            mFileManager.SaveSubStoryData(this.mLoadManager.EventStoryInfos.EventId, 
                                          this.mLoadManager.EventStoryInfos.StoryId, 
                                          manager.char_no.ToString(), 
                                          "0", 
                                          "0", 
                                          false);
            mFileManager = null;
        }
    }

    /// <summary>
    /// Blocks advancement and asks for the choices. Event-based substories send the event and scene
    /// ids, and MAIN or REPLAY send the scenario position and part number. The reply fills
    /// mSelectData and calls SetSelect. No request is sent for other story types.
    /// </summary>
    private void PlaySelect()
    {
        boolSelectPop = true;

        if (story_type == StoryType.SUBSTORY_MAIN || story_type == StoryType.SUBSTORY_REPLAY || story_type == StoryType.EVENT_NEW_STORY)
        {
            string[] paramsName = { "evt_id", mLoadManager.EventStoryInfos.EventId, 
                                  "sce_id", mLoadManager.EventStoryInfos.StoryId, 
                                  "char_no", manager.char_no.ToString(), 
                                  "stage_no", manager.stage.ToString(), 
                                  "scene_no", manager.scene.ToString() };
            GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.EventGetChoice, gameObject, ReceiveData);
           
        }
        else if (story_type == StoryType.MAIN || story_type == StoryType.REPLAY)
        {
            string[] paramsName = { "char_no", manager.char_no.ToString(), 
                                  "stage_no", manager.stage.ToString(), 
                                  "scene_no", manager.scene.ToString(), 
                                  "route", manager.route.ToString(), 
                                  "part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString() };
            GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.ScenarioGetChoice, gameObject, ReceiveData);
            
        }
    }

    /// <summary>
    /// Routes the end of a scene. A PROLOG finishes locally. Substories and new-character events
    /// report to their own endpoints. MAIN always reports through SendScenarioEndScene, with or
    /// without a miracle ticket, and the reply then calls PlayFinish. REPLAY, GACHA_ALL, FANCLUB
    /// and GACHA_SINGLE finish locally.
    /// </summary>
    private void EndSceneProc()
    {
        if (story_type == StoryType.PROLOG)
        {
            PlayFinish();
            return;
        }

        bool loveTicket = GM.GameInfo.CurrentStoryInfo.UseMiracle > 0;

        if (story_type == StoryType.SUBSTORY_MAIN || this.story_type == StoryType.SUBSTORY_REPLAY)
        {
            SendEndOutstoryScene();
        }
        else if (this.story_type == StoryType.EVENT_NEW_STORY) {
            SendNewCharEndScene();
        }
        else if (loveTicket || story_type == StoryType.REPLAY || story_type == StoryType.GACHA_ALL || story_type == StoryType.FANCLUB)
        {
            if (story_type == StoryType.MAIN)
            {
                SendScenarioEndScene();
            }
            else
            {
                PlayFinish();
            }
        }
        else if (story_type == StoryType.GACHA_SINGLE)
        {
            PlayFinish();
        }
        else
        {
            SendScenarioEndScene();
        }
    }

    /// <summary>
    /// Decides what follows a finished scene. Some types load the next scene at once. MAIN with
    /// UseMiracle above 0 saves and loads without asking. MAIN with UseMiracle 0 saves and then
    /// asks to spend a heart or ticket through UseLoveTicket. GACHA_SINGLE goes to my room.
    /// </summary>
    private void PlayFinish()
    {
        if (this.story_type == StoryType.PROLOG || this.story_type == StoryType.SUBSTORY_REPLAY || this.story_type == StoryType.EVENT_NEW_STORY)
        {
            MoveScene();
            return;
        }

        bool useMiracle = GM.GameInfo.CurrentStoryInfo.UseMiracle > 0;

        if (story_type == StoryType.SUBSTORY_MAIN)
        {
            if (this.mLoadManager.EventStoryInfos.UseSetitem)
            {
                MoveScene();
            }
            else
            {
                UseLoveTicket();
            }
        }
        else if (useMiracle || this.story_type == StoryType.REPLAY || story_type == StoryType.GACHA_ALL || story_type == StoryType.FANCLUB)
        {
            if (story_type == StoryType.MAIN)
            {
                SaveStoryData();
            }
            MoveScene();
        }
        else if (story_type == StoryType.GACHA_SINGLE)
        {
            MoveMyRoom();
        }
        else
        {
            SaveStoryData();
            UseLoveTicket();
        }
    }

    /// <summary>
    /// Reports the end of a main scene. The reply runs PlayFinish and shows the collection count it
    /// returns. Errors go to ReceiveMainError.
    /// </summary>
    private void SendScenarioEndScene()
    {
        string[] paramsName = { "part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(), 
                                "char_no", manager.char_no.ToString(), 
                                "scene_no", manager.scene.ToString(), 
                                "stage_no", manager.stage.ToString(), 
                                "route", manager.route.ToString(), 
                                "work",manager.work.ToString(),
                                "idx",manager.idx.ToString()};
        GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.ScenarioEndScene, gameObject, ReceiveData, ReceiveMainError);
    }

    /// <summary>
    /// Reports the end of a substory scene. The reply sets manager.scene from the server before
    /// finishing or moving to the mission scene.
    /// </summary>
    private void SendEndOutstoryScene()
    {
        string[] paramsName = { "evt_id", mLoadManager.EventStoryInfos.EventId, 
                                "sce_id", mLoadManager.EventStoryInfos.StoryId, 
                                "stage_no", manager.stage.ToString(),
                                "scene_no", manager.scene.ToString(), 
                                "kind", mLoadManager.EventStoryInfos.Kind };
        GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.EventEndOutstoryScene, gameObject, ReceiveData);
    }

    /// <summary>
    /// Reports the end of a new-character event scene. The reply stores the returned scene number
    /// and calls PlayFinish.
    /// </summary>
    private void SendNewCharEndScene()
    {
        string[] paramsName = { "evt_id", mLoadManager.EventStoryInfos.EventId,
                                "sce_id", mLoadManager.EventStoryInfos.StoryId, 
                                "stage_no", manager.stage.ToString(), 
                                "scene_no", manager.scene.ToString(),
                                "v_scene_no", manager.v_scene.ToString() };
        GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.NewCharEndScene, gameObject, ReceiveData);
    }

    /// <summary>
    /// Reports the end of a new-character event stage. The reply either goes back (stage 6) or
    /// opens the stage-clear popup.
    /// </summary>
    private void SendNewCharEndStage()
    {
        string[] paramsName = { "evt_id", mLoadManager.EventStoryInfos.EventId,
                                "sce_id", mLoadManager.EventStoryInfos.StoryId, 
                                "stage_no", manager.stage.ToString(), 
                                "scene_no", manager.scene.ToString(),
                                "v_scene_no", manager.v_scene.ToString() };
        GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.NewCharEndStage, gameObject, ReceiveData);
    }

    /// <summary>
    /// Heart is kept as a string and parsed here. A positive count opens the ticket popup in mode
    /// 2, and otherwise a positive ticket count opens it in mode 3. Continuing sets the story id
    /// and stage, resets the scene to 0 and calls NextStory. With neither, the purchase list opens,
    /// and a finished purchase calls this method again with the same arguments to re-check.
    /// </summary>
    private void UseLoveTicket(byte char_no, Int32 sce_id, Int32 event_id, byte stage, byte scene)
    {
        if (Int32.Parse(GM.GameInfo.UserInfo.Heart) > 0)
        {
            GameObject mStoryUseTicketPop = csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csStoryUseTicketPop temp = mStoryUseTicketPop.GetComponent<csStoryUseTicketPop>();
            temp.Init(2, event_id, sce_id, stage, scene, char_no);
            temp.evNextStory += () =>
            {
                this.mLoadManager.EventStoryInfos.StoryId = sce_id.ToString();
                this.manager.stage = stage;
                this.manager.scene = 0;

                NextStory();
            };

            temp.evHome += MoveMyRoom;
        }
        else if (GM.GameInfo.HaveItemInfo.LoveTicket > 0)
        {
            GameObject mStoryUseTicketPop = csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csStoryUseTicketPop temp = mStoryUseTicketPop.GetComponent<csStoryUseTicketPop>();
            temp.Init(3, event_id, sce_id, stage, scene, char_no);
            temp.evNextStory += () =>
            {
                this.mLoadManager.EventStoryInfos.StoryId = sce_id.ToString();
                this.manager.stage = stage;
                this.manager.scene = 0;

                NextStory();
            };

            temp.evHome += MoveMyRoom;
        }
        else
        {
            GameObject mBuySaleItems = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csBuySaleItems temp = mBuySaleItems.GetComponent<csBuySaleItems>();
            temp.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_01"));
            temp.IsUseThisView = true;
            temp.evFinishedBuy += delegate(csSalesInfo salesInfo)
            {
                this.UseLoveTicket(char_no, sce_id, event_id, stage, scene);
            };

            temp.evCancelBuy += MoveMyRoom;
        }
    }

    /// <summary>
    /// Opens the set-item popup for sale_id. Its first button goes to the mailbox with swap data
    /// pointing back at the event scene. Its second button continues with the episode's scene id
    /// and stage from scene 0.
    /// </summary>
    private void GetSetItem(EventEpisodeInfo info, string sale_id)
    {
        csEventSetItemGet temp = csEventSetItemGet.getObjectFromPrefab(MAINPANEL).GetComponent<csEventSetItemGet>();
        temp.InitItemId(sale_id, this.mLoadManager.EventStoryInfos.EventId,
            this.mLoadManager.EventStoryInfos.StoryId, manager.scene.ToString(), manager.stage.ToString(), manager.char_no.ToString());
        temp.evClickButton01 += delegate
        {
            csSceneSwapData temp2 = new csSceneSwapData(csGameManager.SceneState.EVENT, 0, 0);
            GM.MoveScene(csGameManager.SceneState.MAILBOX, temp2);
        };
        temp.evClickButton02 += delegate
        {
            this.mLoadManager.EventStoryInfos.StoryId = info.SceId;
            this.manager.stage = info.StageNo;
            this.manager.scene = 0;

            NextStory();
        };
        temp.evCompleteBuyItem += delegate
        {
        };
    }

    /// <summary>
    /// Gate before the next scene. In the tutorial, while step TU0000005 is not cleared, a ticket
    /// popup and a tutorial box are shown together, and the box's next step destroys the popup and
    /// goes on; otherwise the tutorial goes straight on. MAIN and SUBSTORY_MAIN spend a heart
    /// first, then a ticket, or else offer a purchase whose "no" answer returns to my room. Other
    /// types do nothing.
    /// </summary>
    private void UseLoveTicket()
    {
        if (this._isTutorial) {
            if (!C.CheckTutorialClearToIndex("TU0000005")) {
                csStoryUseTicketPop sut = csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csStoryUseTicketPop>();
                csTutorialBox comp = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000005");
                comp.evNextProc += delegate (string currentTutoIdx)
                {
                    Destroy(sut.gameObject);
                    NextStory();
                };
            }
            else
            {
                NextStory();
            }
        }
        else if (story_type == StoryType.MAIN)
        {
            if (Int32.Parse(GM.GameInfo.UserInfo.Heart) > 0)
            {
                this.UseHeart();
            }
            else if (GM.GameInfo.HaveItemInfo.LoveTicket > 0)
            {
                this.UseTicket();
            }
            else
            {
                csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("SC00012"), new csPopup.PopupActionYes( // 러브티켓을 구입하시겠습니까?
                                    delegate(string key) {
                    this.BuyLoveTicket();
                }), new csPopup.PopupActionNo(
                                    delegate(string a) {
                                    this.MoveMyRoom();
                                    }));
            }
        }
        else if (story_type == StoryType.SUBSTORY_MAIN)
        {
            if (Int32.Parse(GM.GameInfo.UserInfo.Heart) > 0)
            {
                // Substory version of the ticket popup. Mode 2 here and mode 3 below are chosen by
                // which resource is available, and the event and story ids are parsed from strings
                // for Init.
                csStoryUseTicketPop temp = csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csStoryUseTicketPop>();
                temp.Init(2, Int32.Parse(mLoadManager.EventStoryInfos.EventId),
                        Int32.Parse(mLoadManager.EventStoryInfos.StoryId), manager.stage, manager.scene, manager.char_no);
                temp.evNextStory += NextStory;
                temp.evHome += MoveMyRoom;
            }
            else if (GM.GameInfo.HaveItemInfo.LoveTicket > 0)
            {
                csStoryUseTicketPop temp = csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csStoryUseTicketPop>();
                temp.Init(3, Int32.Parse(mLoadManager.EventStoryInfos.EventId),
                        Int32.Parse(mLoadManager.EventStoryInfos.StoryId), manager.stage, manager.scene, manager.char_no);
                temp.evNextStory += NextStory;
                temp.evHome += MoveMyRoom;
            }
            else
            {
                csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("SC00012"), new csPopup.PopupActionYes( // 러브티켓을 구입하시겠습니까?
                                    delegate(string key) {
                    this.BuyLoveTicket();
                }), new csPopup.PopupActionNo(
                                    delegate(string a) {
                                    this.MoveMyRoom();
                                    }));
            }
        }
    }

    /// <summary>
    /// Opens the heart popup for the next scene number. For example, manager.scene 3 passes 4.
    /// Continue runs NextStory and home runs MoveMyRoom.
    /// </summary>
    private void UseHeart() {
        csStoryUseTicketPop temp = csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csStoryUseTicketPop>();
        temp.Init(csStoryUseTicketPop.Type.Heart, (byte)(manager.scene + 1));
        temp.evNextStory += NextStory;
        temp.evHome += MoveMyRoom;
    }

    /// <summary>
    /// Same as UseHeart but with the ticket type; it also passes manager.scene + 1.
    /// </summary>
    private void UseTicket()
    {
        csStoryUseTicketPop temp = csStoryUseTicketPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csStoryUseTicketPop>();
        temp.Init(csStoryUseTicketPop.Type.Ticket, (byte)(manager.scene + 1));
        temp.evNextStory += NextStory;
        temp.evHome += MoveMyRoom;
    }

    /// <summary>
    /// Opens the purchase list under the "sale_item_list_01" key. A finished purchase runs
    /// UseLoveTicket again so the new balance is checked, and cancel goes to my room.
    /// </summary>
    private void BuyLoveTicket()
    {
        GameObject mBuySaleItems = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
        csBuySaleItems temp = mBuySaleItems.GetComponent<csBuySaleItems>();
        temp.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_01"));
        temp.IsUseThisView = true;
        temp.evFinishedBuy += delegate(csSalesInfo salesInfo)
        {
            this.UseLoveTicket();
        };

        temp.evCancelBuy += MoveMyRoom;
    }

    /// <summary>
    /// Refreshes the heart and ticket counts on the status panel before loading the next scene.
    /// </summary>
    private void NextStory() {
        mStatusManager.SetLoveTicket(Int32.Parse(GM.GameInfo.UserInfo.Heart), GM.GameInfo.HaveItemInfo.LoveTicket);
        MoveScene();
    }

    /// <summary>
    /// Requests the next scenario, passing the name of CompleteLoad as the callback, and sets
    /// isLoading so Update stays idle until it arrives. PROLOG and FANCLUB ask for stage + 1, so
    /// stage 3 asks for "4". MAIN uses next_scene "0" and REPLAY uses "1". Substory types ask for
    /// the current scene number.
    /// </summary>
    private void MoveScene()
    {
        isLoading = true;

		switch (story_type)
		{
			case StoryType.PROLOG:
				{
                    byte next_stage = this.manager.stage;
                    next_stage++;
					string[] paramsName = {"stage_no", next_stage.ToString()};
					mLoadManager.LoadScenario(GM, paramsName, csNetManager.Url_Type.ScenarioGetPrologue, gameObject, "CompleteLoad");
				}
				break;

			case StoryType.REPLAY:
				{
					string[] paramsName = { "char_no", manager.char_no.ToString(), "stage_no", manager.stage.ToString(), "scene_no", manager.scene.ToString(), "route", manager.route.ToString(), "work", manager.work.ToString(), "idx", manager.idx.ToString(), "next_scene", "1" };
					mLoadManager.LoadSaveScenario(GM, paramsName, gameObject, "CompleteLoad");
				}
				break;
			
			case StoryType.MAIN:
				{
					string[] paramsName = { "char_no", manager.char_no.ToString(), "stage_no", manager.stage.ToString(), "scene_no", manager.scene.ToString(), "route", manager.route.ToString(), "work", manager.work.ToString(), "idx", manager.idx.ToString(), "next_scene", "0" };
					mLoadManager.LoadScenario(GM, paramsName, gameObject, "CompleteLoad");
				}
				break;
			
			case StoryType.GACHA_ALL:
                {
                    MyDebug.Log("mLoadManager.EventStoryInfos.Readcount : " + mLoadManager.EventStoryInfos.Readcount);
                    // GACHA_ALL loads StoryIds[Readcount], and CompleteLoad then increases
                    // Readcount. If Readcount is 0, this loads entry 0 and leaves Readcount at 1,
                    // which is why OnHistory reads entry Readcount - 1.
                    string[] paramsName1 = { "evt_id", mLoadManager.EventStoryInfos.EventId, 
                                           "sce_id", mLoadManager.EventStoryInfos.StoryIds[mLoadManager.EventStoryInfos.Readcount], 
                                           "stage_no", "0", 
                                           "scene_no", "0" };
					mLoadManager.LoadScenario(GM, paramsName1, csNetManager.Url_Type.EventGetScenario, gameObject, "CompleteLoad");
                }
				break;

			case StoryType.FANCLUB:
				{
                    byte next_stage = this.manager.stage;
                    next_stage++;
                    string[] paramsName1 = { "evt_id", mLoadManager.EventStoryInfos.EventId, 
                                           "sce_id", mLoadManager.EventStoryInfos.StoryId, 
                                           "stage_no", next_stage.ToString(), 
                                           "scene_no", "0" };
					mLoadManager.LoadScenario(GM, paramsName1, csNetManager.Url_Type.EventGetScenario, gameObject, "CompleteLoad");
				}
				break;

			case StoryType.SUBSTORY_MAIN:
			case StoryType.SUBSTORY_REPLAY:
            case StoryType.EVENT_NEW_STORY:
                {
                    byte scene_no = this.manager.scene;
                    string[] param = { "evt_id", mLoadManager.EventStoryInfos.EventId, 
                                           "sce_id", mLoadManager.EventStoryInfos.StoryId, 
                                           "stage_no", manager.stage.ToString(), 
                                           "scene_no", scene_no.ToString()
                    };
					mLoadManager.LoadScenario(this.GM, param, csNetManager.Url_Type.EventGetScenario, this.gameObject, "CompleteLoad");
				}
				break;
		}

        // Hides every character part and resets all drawn names to "BLANK". The first row of the
        // next scene then fades its characters in, and DrawBG redraws because no real name equals
        // "BLANK".
        objStoryCharHead.SetActive(false);
        objStoryCharHead2.SetActive(false);
        objStoryCharBody.SetActive(false);

        objStoryCharRHead.SetActive(false);
        objStoryCharRHead2.SetActive(false);
        objStoryCharRBody.SetActive(false);

        objStoryCharLHead.SetActive(false);
        objStoryCharLHead2.SetActive(false);
        objStoryCharLBody.SetActive(false);

        manager.drawImage = "BLANK";
        manager.drawImageL = "BLANK";
        manager.drawImageR = "BLANK";
        
        manager.drawBG = "BLANK";
    }

    /// <summary>
    /// Routes the end of a stage. EVENT_STORY, REPLAY and the gacha types go to my room. PROLOG and
    /// CHAR_CALL send a tracking event and go back. Event substories and FANCLUB send
    /// EventFinishScenario, new-character events send NewCharEndStage, and everything else tracks
    /// the stage and sends ScenarioEndStage.
    /// </summary>
    private void PlayQuit()
    {
        if (C.IsShowStoryDebugLog)
            Debug.Log("story_type : " + story_type);

        if (story_type == StoryType.EVENT_STORY)
        {
            MoveMyRoom();
        }
        else if (story_type == StoryType.PROLOG || story_type == StoryType.CHAR_CALL)
        {
            csUtil.sendTrackStoryWithFiveRocks("Prolog", "Stage", 0);
            OnBack();
        }
        else if (story_type == StoryType.REPLAY || story_type == StoryType.GACHA_ALL || story_type == StoryType.GACHA_SINGLE)
        {
            MoveMyRoom();
        }
        else if (story_type == StoryType.SUBSTORY_MAIN || story_type == StoryType.FANCLUB || story_type == StoryType.SUBSTORY_PROLOG || story_type == StoryType.SUBSTORY_REPLAY)
        {
            string[] paramsName = { "evt_id", mLoadManager.EventStoryInfos.EventId, 
                                  "sce_id", mLoadManager.EventStoryInfos.StoryId, 
                                  "scene_no", manager.scene.ToString() };
            GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.EventFinishScenario, gameObject, ReceiveData);
            
        }
        else if (story_type == StoryType.EVENT_NEW_STORY) {
            this.SendNewCharEndStage();
        }
        else
        {
            csUtil.sendTrackStoryWithFiveRocks("Main", "Stage", manager.stage);
            sendScenarioEndStage();
        }
    }

    /// <summary>
    /// Reports the end of a main stage. The reply handler compares next_stage_no with the current
    /// stage to choose between a plain finish and the results flow.
    /// </summary>
    private void sendScenarioEndStage()
    {
        string[] paramsName = { "part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(), 
                                "char_no", manager.char_no.ToString(), 
                                "stage_no", manager.stage.ToString(), 
                                "route", manager.route.ToString(), 
                                "work",manager.work.ToString()};
        GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.ScenarioEndStage, gameObject, ReceiveData, ReceiveMainError);
        
    }

    /// <summary>
    /// After page "X": replays and event stories go to my room, new-character events report the
    /// stage end, and every other type sends ScenarioEndStage.
    /// </summary>
    private void PlayScenarioComplete()
    {
        if (story_type == StoryType.REPLAY)
        {
            MoveMyRoom();
        }
        else if (story_type == StoryType.EVENT_STORY) {
            MoveMyRoom();
        }
        else if(story_type == StoryType.EVENT_NEW_STORY){
            SendNewCharEndStage();
        }
        else
        {
            this.sendScenarioEndStage();
        }
    }

    /// <summary>
    /// A completed MAIN scenario opens an album image keyed by the background name at index
    /// bg_view. Every other case opens the stage-clear popup with the scene identifiers, up_thrill
    /// and that background texture. Closing that popup resets FashionCheck to 0, so the later
    /// my-scenario reply does not take the fashion-check route.
    /// </summary>
    private void PopStageComplete(string relation, int up_thrill)
    {
        if (this.playType == PlayType.COMPLETE && story_type == StoryType.MAIN)
        {
            string key = manager.bg[(int)arrayDatas[manager.RowIndex].bg_view];
            GameObject mStageComplete = csAlbumStealImage.getObjectFromPrefab(MAINPANEL);
            csAlbumStealImage temp = mStageComplete.GetComponent<csAlbumStealImage>();
            temp.Init(key);
            // Finish Exit
            temp.evClose += () =>
            {
                MoveMyRoom();
            };
        }
        else
        {
            GameObject mStageComplete = csStoryStageClear.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csStoryStageClear temp = mStageComplete.GetComponent<csStoryStageClear>();
            temp.Init(manager.char_no, manager.stage, manager.scene, manager.route, manager.work, up_thrill, mDataManager.getDatas("BG/" +
                manager.bg[(int)arrayDatas[manager.RowIndex].bg_view]));
            // Finish Exit
            temp.evClose += () =>
            {
                mEndStage.FashionCheck = 0;
                MoveMyRoom();
            };

            // Next Story
            temp.evNextStory += OnNextStory;
        }
    }

    /// <summary>
    /// Callback after MoveScene's load. It resets to row 0, copies the new scene identifiers, and
    /// advances the gacha read counter. It then plays the first row, refreshes the status, returns
    /// to PLAY, releases isLoading and resumes auto-play if the setting is on.
    /// </summary>
    private void CompleteLoad()
    {
        manager.RowIndex = 0;

        manager.stage = arrayDatas[manager.RowIndex].stage_no;
        manager.char_no = arrayDatas[manager.RowIndex].char_no;
        manager.v_scene = arrayDatas[manager.RowIndex].v_scene_no;
        manager.scene = arrayDatas[manager.RowIndex].scene_no;
        manager.route = arrayDatas[manager.RowIndex].route;
        manager.work = arrayDatas[manager.RowIndex].work;
        
        if (story_type == StoryType.GACHA_ALL)
        {
            mLoadManager.EventStoryInfos.Readcount++;
        }
        
        PlayText();
        SetStatus();
        playType = PlayType.PLAY;
        isLoading = false;
        setAutoPlay(true);
    }

    /// <summary>
    /// Pushes the story type, ticket and scope flags, heart and ticket counts, and stage into the
    /// status panel. An empty Heart string is replaced with "0" so Int32.Parse has a number to
    /// read.
    /// </summary>
    private void SetStatus()
    {
        mStatusManager.Type = story_type; 
        mStatusManager.SetMiracleTicket(GM.GameInfo.CurrentStoryInfo.UseMiracle == 1);
        mStatusManager.SetLoveScope(GM.GameInfo.CurrentStoryInfo.UseScope == 1);
        
        if (String.IsNullOrEmpty(GM.GameInfo.UserInfo.Heart))
        {
            GM.GameInfo.UserInfo.Heart = "0";
        }

        mStatusManager.SetLoveTicket(Int32.Parse(GM.GameInfo.UserInfo.Heart), GM.GameInfo.HaveItemInfo.LoveTicket);

        mStatusManager.SetStage(manager.stage, manager.v_scene);
    }

    /// <summary>
    /// Turns the text and name labels back on if they were hidden, then starts typing the text
    /// through mTypeffect.
    /// </summary>
    public void SetText(string name, string text)
    {
        if (!objStoryLabel.activeSelf)
        {
            objStoryLabel.SetActive(true);
        }

        if (!labelName.gameObject.activeSelf)
        {
            labelName.gameObject.SetActive(true);
        }

        setPlayerName(name);
        mTypeffect.SetText(text);
    }

    private void setPlayerName(string name)
    {
        labelName.text = name;
    }

    public void SetNormalFrame(bool flag)
    {
        MyDebug.Log("FRAME CHANGE = " + flag);
    }

    /// <summary>
    /// Overwrites the stored name only when the row cell is not empty, so empty cells keep the
    /// image from earlier rows.
    /// </summary>
    private void SetChar(ref string img, string filename)
    {
        if (filename.Length > 0)
        {
            img = filename;
        }
    }

    /// <summary>
    /// Maps bg_view to a background slot: 1 gives slot 1, and any other value, such as 0 or 2,
    /// gives slot 0.
    /// </summary>
    private int SetBG()
    {
        byte bg_view = arrayDatas[manager.RowIndex].bg_view;

        if (bg_view == 1)
            return 1;
        else
            return 0;
    }

    /// <summary>
    /// Cross-fades to the row's background. It returns if the chosen slot has no name. Names
    /// starting "RT", "WR" or "CM" are left undrawn. A name equal to drawBG is not redrawn. Any
    /// other name moves the current texture to the back layer and loads the new one on the front
    /// layer at alpha 0.
    /// </summary>
    private void DrawBG()
    {
        int check = -1;

        check = SetBG();

        if (manager.bg[check] == null)
        {
            MyDebug.Log("manager.bg [" + check + "] == null");
            return;
        }

        if (manager.drawBG == null)
        {
            MyDebug.Log("manager.drawBG == null");
        }

        if (check < 0)
        {
            Debug.LogError("ERROR!!!!!!!!! DON'T HAVE BG !!! DB CHECK PLEASE : " + manager.RowIndex);
        }
        else if (manager.bg[check].StartsWith("RT") || manager.bg[check].StartsWith("WR") || manager.bg[check].StartsWith("CM"))
        {
            // 빨간색, 초록색, 검은색(채워넣기용) 빼고는 BG로 그린다.
        }
        else if (!manager.bg[check].Equals(manager.drawBG))
        {
            UITexture image = objStoryBG.GetComponent<UITexture>();
            UITexture bg_back = objStoryBG_Back.GetComponent<UITexture>();
            bg_back.alpha = 1.0f;
            bg_back.material.mainTexture = image.material.mainTexture;
            image.alpha = 0.0f;

			Texture tex_bg = mDataManager.getDatasBG("BG/" + manager.bg[check]);
			image.material.mainTexture = tex_bg;
			
			if (C.IsShowDebugLogsLog)
			{
				if (tex_bg == null)
				{
					if (!GM.DebugLogs.ContainsKey("NotFound BG"))
					{
						GM.DebugLogs["NotFound BG"] = manager.bg [check] + ",";
					}
					else if (GM.DebugLogs ["NotFound BG"].IndexOf (manager.bg [check]) < 0)
					{
						GM.DebugLogs ["NotFound BG"] += manager.bg [check] + ",";
					}
					Debug.Log ("NotFound BG\n" + GM.DebugLogs ["NotFound BG"]);
				}
			}
			
			// The two tweens call AlphaChangeBG and AlphaChangeBG_Back, whose float argument
			// becomes the layer's alpha. The front goes from 0 to 1 and the back from 1 to 0, both
			// with the same ease.
			iTweenManager.PlayWithHashTable(0.0f, 1.0f, 0.3f, 0.0f, "AlphaChangeBG", "easeinoutcubic", gameObject, "CompleteChangeBG", gameObject);
			iTweenManager.PlayWithHashTable(1.0f, 0.0f, 0.3f, "AlphaChangeBG_Back", "easeinoutcubic", gameObject);

			// Recorded so the next row with the same background name skips the fade.
			manager.drawBG = manager.bg[check];
        }
    }

    /// <summary>
    /// Puts the "BLK" background texture on the front layer (bg_view not 1) or the back layer
    /// (bg_view 1) and records it as drawn. A later DrawBG with a real name will then redraw.
    /// </summary>
    public void DrawBGBLANK()
    {
        int check = -1;

        check = SetBG();

        UITexture image = null;

        if (check == 0)
        {
            image = objStoryBG.GetComponent<UITexture>();
        }
        else
        {
            image = objStoryBG_Back.GetComponent<UITexture>();
        }

        string nullBGPath = "BLK";
        image.mainTexture = mDataManager.getDatas("BG/" + nullBGPath);
        manager.drawBG = nullBGPath;
    }

    /// <summary>
    /// Picks the centre image from the image slots the row flags with 1 or 4. The last flagged slot
    /// wins: img_view {1,0,4,0,0} takes manager.img[2]. The left and right names come straight from
    /// the row. What is drawn depends on which sides are present: when either side is present the
    /// centre fades out, and when both are empty the sides fade and the centre is drawn.
    /// </summary>
    public void DrawImages()
    {
        byte[] img_view = new byte[5];
        string iImage = string.Empty, iImageL = string.Empty, iImageR = string.Empty;

        for (int i = 0; i < img_view.Length; i++)
        {
            img_view[i] = arrayDatas[manager.RowIndex].img_view[i];
            byte d_view_img = img_view[i];

            if (d_view_img == 1)
            {
                if (manager.img[i] == null && GM.bDebugMode)
                {
                    csPopup.showPopup(ePOPUP_TYPE.OK, "DEBUG MODE image view error", "img [" + i + "] is null");
                }

                iImage = manager.img[i];
            }
            else if (d_view_img == 4)
            {
                iImage = manager.img[i];
            }
        }

        if (!String.IsNullOrEmpty(this.arrayDatas[manager.RowIndex].left))
        {
            iImageL = this.arrayDatas[manager.RowIndex].left;
        }
        else
        {
            iImageL = string.Empty;
        }

        
        if (!String.IsNullOrEmpty(this.arrayDatas[manager.RowIndex].right))
        {
            iImageR = arrayDatas[manager.RowIndex].right;
        }
        else
        {
            iImageR = string.Empty;
        }

        byte zoom_in = this.arrayDatas[manager.RowIndex].zoom_in;

        bool glass;

        if (iImageL.Length > 0 && iImageR.Length > 0)
        {
            // The glass test picks the tween that also fades the head2 layer. "2A" counts as
            // glass, and "2AN" and "3A" do not.
            glass = iImageL.StartsWith("2") && !iImageL.EndsWith("N");

            DrawCharZO(objStoryCharLHead, objStoryCharLHead2, objStoryCharLBody, ref manager.drawImageL, iImageL, glass ? "AlphaChangeCharL2" : "AlphaChangeCharL");

            glass = iImageR.StartsWith("2") && !iImageR.EndsWith("N");

            DrawCharZO(objStoryCharRHead, objStoryCharRHead2, objStoryCharRBody, ref manager.drawImageR, iImageR, glass ? "AlphaChangeCharR2" : "AlphaChangeCharR");

            DrawChar_FaidOut(objStoryCharHead, objStoryCharHead2, objStoryCharBody, ref manager.drawImage, "AlphaChangeChar2");
        }
        else if (iImageL.Length <= 0 && iImageR.Length > 0)
        {
            glass = iImageR.StartsWith("2") && !iImageR.EndsWith("N");

            DrawCharZO(objStoryCharRHead, objStoryCharRHead2, objStoryCharRBody, ref manager.drawImageR, iImageR, glass ? "AlphaChangeCharR2" : "AlphaChangeCharR");

            DrawChar_FaidOut(objStoryCharLHead, objStoryCharLHead2, objStoryCharLBody, ref manager.drawImageL, "AlphaChangeCharL2");

            DrawChar_FaidOut(objStoryCharHead, objStoryCharHead2, objStoryCharBody, ref manager.drawImage, "AlphaChangeChar2");
        }
        else if (iImageL.Length > 0 && iImageR.Length <= 0)
        {
            glass = iImageL.StartsWith("2") && !iImageL.EndsWith("N");
            
            DrawCharZO(objStoryCharLHead, objStoryCharLHead2, objStoryCharLBody, ref manager.drawImageL, iImageL, glass ? "AlphaChangeCharL2" : "AlphaChangeCharL");

            DrawChar_FaidOut(objStoryCharRHead, objStoryCharRHead2, objStoryCharRBody, ref manager.drawImageR, "AlphaChangeCharR2");

            DrawChar_FaidOut(objStoryCharHead, objStoryCharHead2, objStoryCharBody, ref manager.drawImage, "AlphaChangeChar2");
            
        }
        else if (iImageL.Length <= 0 && iImageR.Length <= 0)
        {
            DrawChar_FaidOut(objStoryCharLHead, objStoryCharLHead2, objStoryCharLBody, ref manager.drawImageL, "AlphaChangeCharL2");

            DrawChar_FaidOut(objStoryCharRHead, objStoryCharRHead2, objStoryCharRBody, ref manager.drawImageR, "AlphaChangeCharR2");

            // With no side images, an empty centre name fades the centre out; otherwise the centre
            // is drawn.
            if (iImage == null || iImage.Length <= 0)
            {
                DrawChar_FaidOut(objStoryCharHead, objStoryCharHead2, objStoryCharBody, ref manager.drawImage, "AlphaChangeChar2");
            }
            else if (iImage.Length > 0)
            {
                // A name found in DicCharImage is drawn as layered parts. A name ending in "N" is
                // also drawn layered, because DrawChar strips the "N" before the lookup. Any other
                // name hides both head layers and is loaded as one body texture named "Char/" +
                // name.
                if (this.mLoadManager.DicCharImage.ContainsKey(iImage))
                {
                    bool glass1 = iImage.StartsWith("2") && !iImage.EndsWith("N");

                    DrawChar(objStoryCharHead, objStoryCharHead2, objStoryCharBody, ref manager.drawImage, iImage, glass1 ? "AlphaChangeChar2" : "AlphaChangeChar");
                }
                else if (iImage.EndsWith("N"))
                {
                    DrawChar(objStoryCharHead, objStoryCharHead2, objStoryCharBody, ref manager.drawImage, iImage, "AlphaChangeChar");
                }
                else
                {
                    objStoryCharHead.SetActive(false);
                    objStoryCharHead2.SetActive(false);

                    DrawChar(objStoryCharBody, ref manager.drawImage, iImage, "AlphaChangeChar");
                }

                // Zoom only applies to the centre-only case. Entering zoom moves the container to
                // (-40,-100) at scale 1.5, and only when the previous row was not zoomed, so a run
                // of zoomed rows does not reapply it. A row with zoom_in 0 puts it back at (-40,0)
                // and scale 1.
                if (zoom_in > 0)
                {
                    if (manager.zoom_in == 0)
                    {
                        objStoryChar.transform.localPosition = new Vector3(-40, -100, 0);
                        objStoryChar.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                    }

                    manager.zoom_in = zoom_in;
                }
                else {
                    objStoryChar.transform.localPosition = new Vector3(-40, 0, 0);
                    objStoryChar.transform.localScale = new Vector3(1, 1, 1);

                    manager.zoom_in = 0;
                }
            }
        }
    }

    /// <summary>
    /// Draws a layered character from the DicCharImage entry for img. If img matches what is drawn,
    /// parts that were hidden get switched back on. If something else was drawn, the textures are
    /// swapped at once. If the slot was "BLANK", the parts start at alpha 0 and fade in through
    /// method. img_state only changes when a body texture was found.
    /// </summary>
    private void DrawChar(GameObject obj1, GameObject obj1g, GameObject obj2, ref string img_state, string img, string method)
    {
        if (!img.Equals(img_state))
        {
            bool glass = img.StartsWith("2") && !img.EndsWith("N");

            if (img.EndsWith("N"))
            {
                // A trailing "N" only turns off the glass layer. It is removed before the
                // DicCharImage lookup, so "2AN" looks up "2A".
                img = img.Substring(0, img.Length - 1);
            }

            obj1.SetActive(true);
            obj2.SetActive(true);
            obj1g.SetActive(glass);

            if (!img_state.Equals("BLANK"))
            {
                UITexture child_t00 = obj2.GetComponent<UITexture>();

                // The body texture comes from body_id, falling back to char_img_id. When both are
                // missing, only a log line is written and img_state stays unchanged, so the next
                // row tries again.
                child_t00.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["body_id"].ToString());

                if (child_t00.material.mainTexture == null)
                {
                    child_t00.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["char_img_id"].ToString());
                }

                if (child_t00.material.mainTexture == null)
                {
                    MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["body_id"].ToString());
                }
                else
                {
                    int width = child_t00.material.mainTexture.width;
                    int height = child_t00.material.mainTexture.height;
                    // Each part is scaled to its texture's pixel size, with the body at x -480 and
                    // y -320. The head is placed at body height × 0.5 + head_h. For a body 800
                    // high, head_h = -320 + 400 = 80, so the head goes at y 480. Its z of -1 puts
                    // it in front of the body.
                    float head_h = -320f + (float)height * 0.5f;

                    child_t00.transform.localPosition = new Vector3(-480, -320.0f, 0.0f);
                    child_t00.transform.localScale = new Vector3((float)width, (float)height, 1.0f);

                    //머리그림!

                    if (this.mLoadManager.DicCharImage[img].ContainsKey("head_id")
                        && !string.IsNullOrEmpty(this.mLoadManager.DicCharImage[img]["head_id"]))
                    {
                        obj1.SetActive(true);
                        obj1g.SetActive(glass);
                        if (glass && obj1g.GetComponent<UITexture>().alpha < 1f)
                        {
                            obj1g.GetComponent<UITexture>().alpha = 1f;
                        }

                        UITexture child_t01 = obj1.GetComponent<UITexture>();
                        UITexture child_t02 = null;

                        child_t01.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["head_id"].ToString());

                        if (child_t01.material.mainTexture == null)
                        {
                            MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["head_id"].ToString());
                        }
                        else
                        {
                            width = child_t01.material.mainTexture.width;
                            height = child_t01.material.mainTexture.height;

                            child_t01.transform.localScale = new Vector3((float)width, (float)height, 1.0f);
                            child_t01.transform.localPosition = new Vector3(-480, child_t00.transform.localScale.y * 0.5f + head_h, -1f);
                        }

                        //안경!
                        if (glass)
                        {
                            child_t02 = obj1g.GetComponent<UITexture>();

                            child_t02.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["acc_id"].ToString());
                            if (child_t02.material.mainTexture == null)
                            {
                                MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["acc_id"].ToString());
                            }
                            else
                            {
                                width = child_t02.material.mainTexture.width;
                                height = child_t02.material.mainTexture.height;

                                child_t02.transform.localScale = new Vector3((float)width, (float)height, 1.0f);
                                child_t02.transform.localPosition = new Vector3(-480, child_t00.transform.localScale.y * 0.5f + head_h, -1f);
                            }
                        }
                    }
                    else
                    {
                        // An entry without a head_id hides the head and glass layers, leaving only
                        // the body.
                        obj1.SetActive(false);
                        obj1g.SetActive(false);
                    }

                    img_state = img;
                }
            }
            else if (img_state.Equals("BLANK"))
            {
                UITexture child_t00 = obj2.GetComponent<UITexture>();

                // Starts the body at alpha 0 so the tween at the end of this branch fades it in.
                // The head is set the same way further down.
                child_t00.alpha = 0.0f;
                child_t00.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["body_id"].ToString());

                if (child_t00.material.mainTexture == null)
                {
                    child_t00.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["char_img_id"].ToString());
                }

                if (child_t00.material.mainTexture == null)
                {
                    MyDebug.LogFotmat("img = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["body_id"].ToString());
                }
                else
                {
                    int width = child_t00.material.mainTexture.width;
                    int height = child_t00.material.mainTexture.height;
                    float head_h = -320f + (float)height * 0.5f;

                    child_t00.transform.localPosition = new Vector3(-480, -320.0f, 0.0f);
                    child_t00.transform.localScale = new Vector3((float)width, (float)height, 1.0f);

                    //머리그림!
                    if (this.mLoadManager.DicCharImage[img].ContainsKey("head_id")
                        && !string.IsNullOrEmpty(this.mLoadManager.DicCharImage[img]["head_id"]))
                    {
                        obj1g.SetActive(glass);
                        UITexture child_t02 = null;

                        obj1.SetActive(true);
                        UITexture child_t01 = obj1.GetComponent<UITexture>();

                        child_t01.alpha = 0.0f;
                        child_t01.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["head_id"].ToString());

                        if (child_t01.material.mainTexture == null)
                        {
                            MyDebug.LogFotmat("img = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["head_id"].ToString());
                        }
                        else
                        {
                            width = child_t01.material.mainTexture.width;
                            height = child_t01.material.mainTexture.height;

                            child_t01.transform.localScale = new Vector3((float)width, (float)height, 1.0f);
                            child_t01.transform.localPosition = new Vector3(-480, child_t00.transform.localScale.y * 0.5f + head_h, -1f);
                        }

                        //안경!
                        if (glass)
                        {
                            child_t02 = obj1g.GetComponent<UITexture>();

                            child_t02.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["acc_id"].ToString());
                            if (child_t02.material.mainTexture == null)
                            {
                                MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["acc_id"].ToString());
                            }
                            else
                            {
                                width = child_t02.material.mainTexture.width;
                                height = child_t02.material.mainTexture.height;

                                child_t02.transform.localScale = new Vector3((float)width, (float)height, 1.0f);
                                child_t02.transform.localPosition = new Vector3(-480, child_t00.transform.localScale.y * 0.5f + head_h, -1f);
                            }
                        }
                    }
                    else
                    {
                        obj1.SetActive(false);
                        obj1g.SetActive(false);
                    }

                    iTweenManager.PlayWithHashTable(0.0f, 1.0f, 0.3f, method, "easeinoutcubic", this.gameObject);

                    img_state = img;
                }
            }
        }
        else if (!img_state.Equals("BLANK"))
        {
            // Same name as before: switches the parts back on after MoveScene or SetSelect hid
            // them, without reloading textures.
            if (!obj1.activeSelf && !obj2.activeSelf)
            {
                obj1.SetActive(true);
                obj1g.SetActive(true);
                obj2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Left and right version of DrawChar. It loads the "_ZO" texture variants and centres the body
    /// at x 0. The head goes at x = body width × -0.5, so a body 600 wide puts the head at x -300.
    /// A name missing from DicCharImage hides the slot and returns without changing img_state.
    /// </summary>
    private void DrawCharZO(GameObject obj1, GameObject obj1g, GameObject obj2, ref string img_state, string img, string method)
    {
        if (!img.Equals(img_state))
        {
            bool glass = img.StartsWith("2") && !img.EndsWith("N");

            if (img.EndsWith("N"))
            {
                img = img.Substring(0, img.Length - 1);
            }

            obj1.SetActive(true);
            obj2.SetActive(true);

            obj1g.SetActive(glass);
			if (glass) {
				Debug.Log ("isGlass : " + glass);
			}


			if (!img_state.Equals("BLANK"))
            {
                UITexture child_t00 = obj2.GetComponent<UITexture>();
                
				if (this.mLoadManager.DicCharImage.ContainsKey(img)) {
					child_t00.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["body_id"].ToString() + "_ZO");
				} else {
					Debug.Log("img : " + img);
					obj1.SetActive(false);
					obj2.SetActive(false);
					return;
				}

                if (child_t00.material.mainTexture == null)
                {
					child_t00.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["char_img_id"].ToString() + "_ZO");
                }

                if (child_t00.material.mainTexture == null)
                {
                    MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["body_id"].ToString() + "_ZO");
                }
                else
                {

                    int width = child_t00.material.mainTexture.width;
                    int height = child_t00.material.mainTexture.height;
                    float head_h = -320f + (float)height * 0.5f;

                    child_t00.transform.localPosition = new Vector3(0, -320.0f, 0.0f);
                    child_t00.transform.localScale = new Vector3((float)width, (float)height, 1.0f);
                    
					if (this.mLoadManager.DicCharImage[img].ContainsKey("head_id")
						&& !string.IsNullOrEmpty(this.mLoadManager.DicCharImage[img]["head_id"] + "_ZO"))
                    {
                        obj1.SetActive(true);
                        obj1g.SetActive(glass);

                        UITexture child_t01 = null;
                        UITexture child_t02 = obj1.GetComponent<UITexture>();

						child_t02.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["head_id"].ToString() + "_ZO");
                        if (child_t02.material.mainTexture == null)
                        {
                            MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["head_id"].ToString() + "_ZO");
                        }
                        else
                        {
                            width = child_t02.material.mainTexture.width;
                            height = child_t02.material.mainTexture.height;

                            child_t02.transform.localScale = new Vector3((float)width, (float)height, 1.0f);
                            child_t02.transform.localPosition = new Vector3(child_t00.transform.localScale.x * -0.5f, child_t00.transform.localScale.y * 0.5f + head_h, -1f);
                        }

                        //안경!
                        if (glass)
                        {
                            child_t01 = obj1g.GetComponent<UITexture>();

							child_t01.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["acc_id"].ToString() + "_ZO");
                            if (child_t01.material.mainTexture == null)
                            {
                                MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["acc_id"].ToString() + "_ZO");
                            }
                            else
                            {
                                width = child_t01.material.mainTexture.width;
                                height = child_t01.material.mainTexture.height;

                                child_t01.transform.localScale = new Vector3((float)width, (float)height, 1.0f);
                                child_t01.transform.localPosition = new Vector3(child_t00.transform.localScale.x * -0.5f, child_t00.transform.localScale.y * 0.5f + head_h, -1f);
                            }
                        }
                    }
                    else
                    {
                        obj1.SetActive(false);
                        obj1g.SetActive(false);
                    }

                    img_state = img;
                }
            }
            else if (img_state.Equals("BLANK"))
            {
                UITexture child_t00 = obj2.GetComponent<UITexture>();

                child_t00.alpha = 0.0f;
				if (this.mLoadManager.DicCharImage.ContainsKey(img))
				{
					child_t00.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["body_id"].ToString() + "_ZO");
				} else {
					Debug.Log("img : " + img);
					obj1.SetActive(false);
					obj2.SetActive(false);
					return;
				}

                if (child_t00.material.mainTexture == null)
                {
					child_t00.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["char_img_id"].ToString() + "_ZO");
                }

                if (child_t00.material.mainTexture == null)
                {
                    MyDebug.LogFotmat("img = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["body_id"].ToString() + "_ZO");
                }
                else
                {

                    int width = child_t00.material.mainTexture.width;
                    int height = child_t00.material.mainTexture.height;
                    float head_h = -320f + (float)height * 0.5f;

                    child_t00.transform.localPosition = new Vector3(0, -320.0f, 0.0f);
                    child_t00.transform.localScale = new Vector3((float)width, (float)height, 1.0f);

					if (this.mLoadManager.DicCharImage[img].ContainsKey("head_id")
						&& !string.IsNullOrEmpty(this.mLoadManager.DicCharImage[img]["head_id"] + "_ZO"))
                    {
                        obj1.SetActive(true);
                        obj1g.SetActive(glass);

                        UITexture child_t01 = null;
                        UITexture child_t02 = obj1.GetComponent<UITexture>();

                        child_t02.alpha = 0.0f;

						child_t02.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["head_id"].ToString() + "_ZO");
                        if (child_t02.material.mainTexture == null)
                        {
                            MyDebug.LogFotmat("img = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["head_id"].ToString() + "_ZO");
                        }
                        else
                        {
                            width = child_t02.material.mainTexture.width;
                            height = child_t02.material.mainTexture.height;

                            child_t02.transform.localScale = new Vector3((float)width, (float)height, 1.0f);
                            child_t02.transform.localPosition = new Vector3(child_t00.transform.localScale.x * -0.5f, child_t00.transform.localScale.y * 0.5f + head_h, -1f);
                        }

                        //안경!
                        if (glass)
                        {
                            child_t01 = obj1g.GetComponent<UITexture>();

							child_t01.material.mainTexture = this.mDataManager.getDatas("Char/" + this.mLoadManager.DicCharImage[img]["acc_id"].ToString() + "_ZO");
                            if (child_t01.material.mainTexture == null)
                            {
                                MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char/" + this.mLoadManager.DicCharImage[img]["acc_id"].ToString() + "_ZO");
                            }
                            else
                            {
                                width = child_t01.material.mainTexture.width;
                                height = child_t01.material.mainTexture.height;

                                child_t01.transform.localScale = new Vector3((float)width, (float)height, 1.0f);
                                child_t01.transform.localPosition = new Vector3(child_t00.transform.localScale.x * -0.5f, child_t00.transform.localScale.y * 0.5f + head_h, -1f);
                            }
                        }
                    }
                    else
                    {
                        obj1.SetActive(false);
                        obj1g.SetActive(false);
                    }

                    iTweenManager.PlayWithHashTable(0.0f, 1.0f, 0.3f, method, "easeinoutcubic", gameObject);

                    img_state = img;
                }
            }
        }
        else if (!img_state.Equals("BLANK"))
        {
            if (!obj1.activeSelf && !obj2.activeSelf)
            {
                obj1.SetActive(true);
                obj2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Single-texture version of DrawChar, used for centre names that are not in DicCharImage. It
    /// loads "Char/" + img, keeps the current x, puts y at -320 and z at 1, and scales to the
    /// texture size. A missing texture hides the object or leaves it invisible. img_state is
    /// updated even then.
    /// </summary>
    private void DrawChar(GameObject obj, ref string img_state, string img, string method)
    {
        if (!img.Equals(img_state))
        {
            obj.SetActive(true);

            if (!img_state.Equals("BLANK"))
            {
                UITexture child_t00 = obj.GetComponent<UITexture>();

                child_t00.material.mainTexture = mDataManager.getDatas("Char/" + img);

                if (child_t00.material.mainTexture != null)
                {
                    int width = child_t00.material.mainTexture.width;
                    int height = child_t00.material.mainTexture.height;

                    child_t00.transform.localPosition = new Vector3(child_t00.transform.localPosition.x, -320.0f, 1f);

                    child_t00.transform.localScale = new Vector3((float)width, (float)height, 1.0f);
                }
                else {
                    obj.SetActive(false);

                    if (C.IsShowDebugLogsLog)
                    {
                        if (!GM.DebugLogs.ContainsKey("NotFound CHAR"))
                        {
                            GM.DebugLogs["NotFound CHAR"] = img + ",";
                        }
                        else if (GM.DebugLogs["NotFound CHAR"].IndexOf(img) < 0)
                        {
                            GM.DebugLogs["NotFound CHAR"] += img + ",";
                        }
                        MyDebug.Log("NotFound CHAR\n" + GM.DebugLogs["NotFound CHAR"]);
                    }
                }
            }
            else if (img_state.Equals("BLANK"))
            {
                UITexture child_t00 = obj.GetComponent<UITexture>();

                child_t00.alpha = 0.0f;
                child_t00.material.mainTexture = mDataManager.getDatas("Char/" + img);

                if (child_t00.material.mainTexture != null)
                {
                    int width = child_t00.material.mainTexture.width;
                    int height = child_t00.material.mainTexture.height;

                    child_t00.transform.localPosition = new Vector3( child_t00.transform.localPosition.x , -320.0f, 1f);

                    child_t00.transform.localScale = new Vector3((float)width, (float)height, 1.0f);

                    iTweenManager.PlayWithHashTable(0.0f, 1.0f, 0.3f, method, "easeinoutcubic", gameObject);
                }
                else if (C.IsShowDebugLogsLog)
                {
                    if (!GM.DebugLogs.ContainsKey("NotFound CHAR"))
                    {
                        GM.DebugLogs["NotFound CHAR"] = img + ",";
                    }
                    else if (GM.DebugLogs["NotFound CHAR"].IndexOf(img) < 0)
                    {
                        GM.DebugLogs["NotFound CHAR"] += img + ",";
                    }
                    MyDebug.Log("NotFound CHAR\n" + GM.DebugLogs["NotFound CHAR"]);
                }
            }

            img_state = img;
        }
        else if (!img_state.Equals("BLANK"))
        {
            if (!obj.activeSelf)
            {
                obj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fades a drawn slot out. The part is set to alpha 1, the tween method takes it to 0, and
    /// img_state becomes "BLANK". The object stays active at alpha 0, and a slot already "BLANK" is
    /// left alone.
    /// </summary>
    private void DrawChar_FaidOut(GameObject obj, ref string img_state, string method)
    {
        if (!img_state.Equals("BLANK"))
        {
            UITexture child_t00 = obj.GetComponent<UITexture>();

            if (child_t00 == null)
            {
                img_state = "BLANK";
                iTweenManager.PlayWithHashTable(1.0f, 0.0f, 0.3f, method, "easeinoutcubic", gameObject);
                return;
            }
            
            child_t00.alpha = 1.0f;
            iTweenManager.PlayWithHashTable(1.0f, 0.0f, 0.3f, method, "easeinoutcubic", gameObject);

            img_state = "BLANK";
        }
    }

    /// <summary>
    /// Calls the single fade for obj1 and then obj2. The first call already sets img_state to
    /// "BLANK", so the call for obj2 returns at once.
    /// </summary>
    private void DrawChar_FaidOut(GameObject obj1, GameObject obj2, ref string img_state, string method)
    {
        DrawChar_FaidOut(obj1, ref  img_state, method);
        DrawChar_FaidOut(obj2, ref  img_state, method);
    }

    /// <summary>
    /// As with the two-object version, only the first call fades, and obj1g is not passed on. The
    /// whole slot still fades because the method passed, such as AlphaChangeChar2, sets the alpha
    /// of head, head2 and body together.
    /// </summary>
    private void DrawChar_FaidOut(GameObject obj1, GameObject obj1g, GameObject obj2, ref string img_state, string method)
    {
        DrawChar_FaidOut(obj1, ref  img_state, method);
        DrawChar_FaidOut(obj2, ref  img_state, method);
    }

    /// <summary>
    /// Linear search for the first row whose scene_no equals the target. When nothing matches, it
    /// returns 0, which restarts the scene from its first row.
    /// </summary>
    private int FindRowIndex(int scene)
    {
        for (int i = 0; i < arrayDatas.Count; i++)
        {
            if (arrayDatas[i].scene_no == scene)
            {
                return i;
            }
        }

        if (C.IsShowStoryDebugLog)
            Debug.LogError("ERROR NOT FOUND FindRowIndex");

        return 0;
    }

    /// <summary>
    /// Runs while tutorial step TU0000007 is not cleared, showing three tutorial boxes in a chain.
    /// After the first, the scope markers are shown. After the last, BUTTON2 is selected as if
    /// clicked.
    /// </summary>
    private void showScopeTutorial()
    {
        if (!C.CheckTutorialClearToIndex("TU0000007"))
        {
            csTutorialBox temp = csTutorialBox.getComponentFromPrefab(MAINPANEL, "TU0000006");
            temp.evNextProc += delegate (string currentTutoIdx)
            {
                mStatusManager.SetLoveScope(true);
                SetScope();
                csTutorialBox temp2 = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000007");
                temp2.evNextProc += delegate (string currentTuto07) {
                    csTutorialBox temp3 = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000008");
                    temp3.evNextProc += delegate (string currentTuto08)
                    {
                        this.OnClickSelect(((int)Select.BUTTON2).ToString());
                    };
                };
            };
        }
    }

    /// <summary>
    /// Hides all character parts and opens the choice panel with the three texts from mSelectData,
    /// so all three slots must be filled. Scope markers are shown only when UseScope is above 0 and
    /// the story is not a replay. SUBSTORY_MAIN returns before that check.
    /// </summary>
    private void SetSelect()
    {
        if (!C.IsTutorialOffMode && !GM.GameInfo.UserInfo.Tutorial.IsDefault)
        {
            this.showScopeTutorial();

        }

        objStoryCharHead.SetActive(false);
        objStoryCharHead2.SetActive(false);
        objStoryCharBody.SetActive(false);

        objStoryCharRHead.SetActive(false);
        objStoryCharRHead2.SetActive(false);
        objStoryCharRBody.SetActive(false);

        objStoryCharLHead.SetActive(false);
        objStoryCharLHead2.SetActive(false);
        objStoryCharLBody.SetActive(false);

        objSelectPanel.SetActive(true);

        for (int i = 0; i < 3; i++)
        {
            objSelect[i].text = mSelectData[i].ChoiceText;
        }

        if (C.IsShowStoryDebugLog)
            MyDebug.Log("UseScope : " + GM.GameInfo.CurrentStoryInfo.UseScope);

        if (story_type == StoryType.SUBSTORY_MAIN)
        {
            return;
        }
        else if (story_type != StoryType.REPLAY && story_type != StoryType.SUBSTORY_REPLAY && GM.GameInfo.CurrentStoryInfo.UseScope > 0)
        {
            SetScope();
        }
    }

    /// <summary>
    /// Shows a marker for each choice whose Point equals 3. OnClickSelect uses the same value to
    /// choose between StartAnimation and StartNGAnimation.
    /// </summary>
    private void SetScope()
    {
        for (int i = 0; i < 3; i++)
        {
            objButterfly[i].SetActive(mSelectData[i].Point == 3);
        }
    }

    /// <summary>
    /// Runs when the selection animation finishes. RowIndex already points at the chosen branch.
    /// Story types other than MAIN and SUBSTORY_MAIN close the panel and play at once. MAIN and
    /// SUBSTORY_MAIN send the chosen SelectNo, and their reply closes the panel and plays.
    /// </summary>
    private void SaveChoice()
    {
        if (story_type != StoryType.MAIN && story_type != StoryType.SUBSTORY_MAIN)
        {
            objSelectPanel.SetActive(false);
            boolSelectPop = false;
            setAutoPlay(true);
            eSelect = Select.NON;
            PlayText();
            return;
        }

        string select_no = string.Empty;

        select_no = mSelectData[(int)eSelect - 1].SelectNo.ToString();

        if (story_type == StoryType.MAIN)
        {
            string[] paramsName = { "char_no", manager.char_no.ToString(), 
                                  "stage_no", manager.stage.ToString(), 
                                  "scene_no", manager.scene.ToString(), 
                                  "route", manager.route.ToString(), 
                                  "work", manager.work.ToString(), 
                                  "select_no", select_no };
            GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.ScenarioSaveChoice, gameObject, ReceiveData);
        }
        else if (story_type == StoryType.SUBSTORY_MAIN)
        {
            string[] paramsName = { "evt_id", mLoadManager.EventStoryInfos.EventId, 
                                  "sce_id", mLoadManager.EventStoryInfos.StoryId, 
                                  "char_no", manager.char_no.ToString(), 
                                  "stage_no", manager.stage.ToString(), 
                                  "scene_no", manager.scene.ToString(), 
                                  "select_no", select_no };
            GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.EventSaveChoice, gameObject, ReceiveData);
        }
        else
        {
            this.setAutoPlay(true);
        }
    }

    /// <summary>
    /// Opens the scope popup. "Yes" shows the markers, and buying runs BuyLoveScope, which reopens
    /// this popup once the purchase finishes.
    /// </summary>
    private void OnScope()
    {
        GameObject mScopeItem = csStoryUseScopePop.getObjectFromPrefab(MAINPANEL);
        csStoryUseScopePop ss = mScopeItem.GetComponent<csStoryUseScopePop>();
        ss.evYes += () =>
        {
            mStatusManager.SetLoveScope(true);
            SetScope();
        };

        ss.evBuyItem += BuyLoveScope;
    }

    private void BuyLoveScope()
    {
        GameObject mBuySaleItems = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
        csBuySaleItems temp = mBuySaleItems.GetComponent<csBuySaleItems>();
        temp.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_05"));
        temp.IsUseThisView = true;
        temp.evFinishedBuy += delegate(csSalesInfo salesInfo)
        {
            this.OnScope();
        };
    }

    /// <summary>
    /// param is the button number as text, such as "2". It sets eSelect and jumps RowIndex to the
    /// row linked by that choice. A choice with Point 3 outside REPLAY plays StartAnimation, and
    /// any other plays StartNGAnimation. In both cases objKiras moves onto the clicked button's
    /// parent.
    /// </summary>
    private void OnClickSelect(string param)
    {
        int index = Int32.Parse(param);
        eSelect = (Select)index;
        switch (eSelect)
        {
            case Select.BUTTON1:
                manager.RowIndex = FindRowIndex(mSelectData[0].Link);
               
                break;
            case Select.BUTTON2:
                manager.RowIndex = FindRowIndex(mSelectData[1].Link);
                
                break;
            case Select.BUTTON3:
                manager.RowIndex = FindRowIndex(mSelectData[2].Link);
                break;
        }


        // Uses the same 1-based index: "2" reads mSelectData[1] and objSelect[1].
        if (mSelectData[index-1].Point == 3 && story_type != StoryType.REPLAY)
        {
            mSelectAnimation.StartAnimation();
            if (objKiras != null)
            {
                objKiras.transform.position = objSelect[index-1].transform.parent.position;
            }
        }
        else
        {
            mSelectAnimation.StartNGAnimation();
            if (objKiras != null)
            {
                objKiras.transform.position = objSelect[index - 1].transform.parent.position;
            }
        }
    }

    /// <summary>
    /// Switches skip mode. While it is on, Update advances every frame it is allowed to run.
    /// </summary>
    private void OnSkip()
    {
        if (boolSkipToSel)
        {
            boolSkipToSel = false;
        }
        else
        {
            boolSkipToSel = true;
        }
    }

    /// <summary>
    /// Switches the stored auto-play setting and applies it to the sprite and to both auto-play
    /// flags. Turning it on also resumes auto-play right away.
    /// </summary>
    private void OnAutoPlay()
    {
        bool flag;
        bool auto_flag = !GM.GameInfo.AutoPlay;
        GM.GameInfo.AutoPlay = auto_flag;
        flag = auto_flag;

        mStatusManager.SetAutoPlaySprite(flag);

        setSettingAutoPlay(flag);
    }

    private void OnHome()
    {
        MoveMyRoom();
    }

    /// <summary>
    /// Tween callback for the front background layer. The tweened value becomes its alpha.
    /// </summary>
    private void AlphaChangeBG(float alpha)
    {
        UITexture image = objStoryBG.GetComponent<UITexture>();
        image.alpha = alpha;
    }

    private void AlphaChangeBG_Back(float alpha)
    {
        UITexture image = objStoryBG_Back.GetComponent<UITexture>();
        image.alpha = alpha;
    }

    /// <summary>
    /// Two-layer tween callbacks leave head2 alone, so the glass layer keeps its alpha. The
    /// versions ending in 2 below also set head2.
    /// </summary>
    private void AlphaChangeChar (float alpha)
    {
        objStoryCharHead.GetComponent<UITexture> ().alpha = alpha;
        objStoryCharBody.GetComponent<UITexture> ().alpha = alpha;
    }

    private void AlphaChangeCharL (float alpha)
    {
        objStoryCharLHead.GetComponent<UITexture> ().alpha = alpha;
        objStoryCharLBody.GetComponent<UITexture> ().alpha = alpha;
    }

    private void AlphaChangeCharR (float alpha)
    {
        objStoryCharRHead.GetComponent<UITexture> ().alpha = alpha;
        objStoryCharRBody.GetComponent<UITexture> ().alpha = alpha;
    }

    private void AlphaChangeChar2(float alpha)
    {
        objStoryCharHead.GetComponent<UITexture>().alpha = alpha;
        objStoryCharHead2.GetComponent<UITexture>().alpha = alpha;
        objStoryCharBody.GetComponent<UITexture>().alpha = alpha;
    }

    private void AlphaChangeCharL2(float alpha)
    {
        objStoryCharLHead.GetComponent<UITexture>().alpha = alpha;
        objStoryCharLHead2.GetComponent<UITexture>().alpha = alpha;
        objStoryCharLBody.GetComponent<UITexture>().alpha = alpha;
    }

    private void AlphaChangeCharR2(float alpha)
    {
        objStoryCharRHead.GetComponent<UITexture>().alpha = alpha;
        objStoryCharRHead2.GetComponent<UITexture>().alpha = alpha;
        objStoryCharRBody.GetComponent<UITexture>().alpha = alpha;
    }

    /// <summary>
    /// From the stage-clear popup. A completed MAIN scenario saves ending data with MaxWork and
    /// goes to my room. COMPLETE in other story types does nothing. Otherwise both outcomes of the
    /// end-stage test go to my room.
    /// </summary>
    private void OnNextStory()
    {
        if (this.playType == PlayType.COMPLETE)
        {
            if(this.story_type == StoryType.MAIN) {
                csFileManager mFileManager = new csFileManager(GM);
                mFileManager.SaveEndingData(this.manager.char_no.ToString(), this.mEndStage.MaxWork.ToString(), true);
                this.MoveMyRoom();
            }
            return;
        }
        MyDebug.LogFotmat("sce.evt = @@, mission = @@, maxroute = @@, maxwork = @@, fashioncheck = @@", this.mEndStage.SceEvt, this.mEndStage.Mission, this.mEndStage.MaxRoute, this.mEndStage.MaxWork, this.mEndStage.FashionCheck);
        if (this.mEndStage.SceEvt > 0
            || this.mEndStage.Mission > 0
            || this.mEndStage.MaxRoute > 0
            || this.mEndStage.MaxWork > 0
            || this.mEndStage.FashionCheck > 0)
        {
            MoveMyRoom();
        }
        else {
            this.MoveMyRoom();
        }
    }

    /// <summary>
    /// Asks for the player's scenario state instead of changing scene directly. The reply runs
    /// setGetMyScenario and then picks the destination from playType and mEndStage.
    /// </summary>
    private void MoveMyRoom()
    {
        string[] paramsName = { "char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), 
                                "part_no", GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString() };
        GM.NetManager.SendPacket(paramsName, csNetManager.Url_Type.ScenarioGetMyScenario, gameObject, ReceiveData);
    }

    private void OnHistory()
    {
        _historyPop = csStoryHistoryPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel")).GetComponent<csStoryHistoryPop>();

        if (story_type == StoryType.PROLOG)
		{
            _historyPop.ShowHistory(manager.stage, manager.idx);
		}
		else if (story_type == StoryType.MAIN || story_type == StoryType.REPLAY || story_type == StoryType.EVENT_STORY)
		{
            _historyPop.ShowHistory(manager.char_no, manager.stage, manager.scene, manager.route, manager.work, manager.idx);
		}
		else if (story_type == StoryType.GACHA_SINGLE || story_type == StoryType.FANCLUB ||
			     story_type == StoryType.SUBSTORY_MAIN || story_type == StoryType.SUBSTORY_PROLOG ||
			     story_type == StoryType.SUBSTORY_REPLAY || story_type == StoryType.EVENT_NEW_STORY)
		{
            _historyPop.ShowHistory(mLoadManager.EventStoryInfos.EventId, mLoadManager.EventStoryInfos.StoryId, manager.stage, manager.scene, manager.idx);
		}
		else if (story_type == StoryType.GACHA_ALL)
		{
            MyDebug.Log("mLoadManager.EventStoryInfos.Readcount : " + mLoadManager.EventStoryInfos.Readcount);
            _historyPop.ShowHistory(mLoadManager.EventStoryInfos.EventId, mLoadManager.EventStoryInfos.StoryIds[mLoadManager.EventStoryInfos.Readcount - 1], 
                            manager.stage, manager.scene, manager.idx);
		}
		_historyPop.evClose += () =>
        {
            _historyPop = null;
        };
    }

    private void OnSetting()
    {
        this._settingPop = csStorySettingPop.getObjectFromPrefab(this.MAINPANEL).GetComponent<csStorySettingPop>();
        this._settingPop.evClose += delegate
        {
            MyDebug.Log("mTypeffect.charsPerSecond : " + mTypeffect.charsPerSecond);
            this._settingPop = null;
            this.mTypeffect.charsPerSecond = (int)GM.GameInfo.CurrentTextSpeed;
        };
    }

    /// <summary>
    /// Copies the my-scenario reply into the shared game info. It rebuilds SceInfoList from sce_cnt
    /// entries, where the thrill and charm scenes are empty and up_thrill and up_charm are "0". It
    /// updates the current story position and ticket flags and rebuilds EventStoryInfoList. Missing
    /// numeric fields are set to "0" before byte.Parse or int.Parse, so an absent field reads as
    /// zero.
    /// </summary>
    public static void setGetMyScenario(JSONObject jso)
    {
        csGameManager csgm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        string b = jsoUtil.jsoStringRead(jso, "res_data", "mission");
        string text = jsoUtil.jsoStringRead(jso, "res_data", "mission_id");
        string str = jsoUtil.jsoStringRead(jso, "res_data", "last_part_no");
        string str2 = jsoUtil.jsoStringRead(jso, "res_data", "last_stage_no");
        string str3 = jsoUtil.jsoStringRead(jso, "res_data", "last_v_scene");
        string str4 = jsoUtil.jsoStringRead(jso, "res_data", "last_scene_no");
        string str5 = jsoUtil.jsoStringRead(jso, "res_data", "last_route");
        string str6 = jsoUtil.jsoStringRead(jso, "res_data", "last_work");
        string str7 = jsoUtil.jsoStringRead(jso, "res_data", "last_use_miracle");
        string str8 = jsoUtil.jsoStringRead(jso, "res_data", "last_use_scope");
        string str9 = jsoUtil.jsoStringRead(jso, "res_data", "last_voice");
        string text2 = jsoUtil.jsoStringRead(jso, "res_data", "last_fashion_check");
        string s = jsoUtil.jsoStringRead(jso, "res_data", "part_end");
        string text3 = jsoUtil.jsoStringRead(jso, "res_data", "sce_evt");
        string text4 = jsoUtil.jsoStringRead(jso, "res_data", "sce_evt_id");
        string text5 = jsoUtil.jsoStringRead(jso, "res_data", "relation");
        string text6 = jsoUtil.jsoStringRead(jso, "res_data", "need_route");
        string text7 = jsoUtil.jsoStringRead(jso, "res_data", "need_work");

        // Both lists are cleared before refilling, so entries from an older reply never remain.
        csgm.GameInfo.SceInfoList.Clear();
        int num = jsoUtil.jsoIntRead(jso, "res_data", "sce_cnt");

        for (int i = 0; i < num; i++)
        {
            string str10 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "part_no");
            string str11 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "stage_no");
            string str12 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "char_no");
            string str13 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "route");
            string str14 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "work");
            string str15 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "open_scene");
            string str16 = string.Empty;
            string str17 = string.Empty;
            string str18 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "cur_idx");
            string str19 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "mission");
            string str20 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "mission_id");
            string str21 = "0";
            string str22 = "0";
            string str23 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "clear");
            string str24 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "stored");
            string str25 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "use_miracle");
            string str26 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "use_scope");
            string str27 = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "voice");
            string clidx = jsoUtil.jsoStringRead(jso, "res_data", "sce_info", i, "fashion_check");
            csgm.GameInfo.SceInfoList.Add(new SceInfo(item_part_no: str10, item_stage_no: str11, item_char_no: str12, item_route: str13, item_work: str14, item_open_scene: str15, item_thrill_scene: str16, item_charm_scene: str17, item_cur_idx: str18, item_mission: str19, item_mission_id: str20, item_up_thrill: str21, item_up_charm: str22, item_clear: str23, item_stored: str24, item_use_miracle: str25, item_use_scope: str26, item_use_voice: str27, item_last_fashion_check: clidx));
        }

        csgm.GameInfo.CurrentStoryInfo.Mission = csAssistFunc.getByteParser(b);
        csgm.GameInfo.CurrentStoryInfo.MissionId = csAssistFunc.getIntParser(text);
        csgm.GameInfo.CurrentStoryInfo.CurrentPartNo = csAssistFunc.getByteParser(str);
        csgm.GameInfo.CurrentStoryInfo.CurrentStage = csAssistFunc.getByteParser(str2);
        csgm.GameInfo.CurrentStoryInfo.CurrentViewScene = csAssistFunc.getByteParser(str3);
        csgm.GameInfo.CurrentStoryInfo.CurrentScene = csAssistFunc.getByteParser(str4);
        csgm.GameInfo.CurrentStoryInfo.CurrentRoute = csAssistFunc.getByteParser(str5);
        csgm.GameInfo.CurrentStoryInfo.CurrentWork = csAssistFunc.getByteParser(str6);
        csgm.GameInfo.CurrentStoryInfo.UseMiracle = csAssistFunc.getByteParser(str7);
        csgm.GameInfo.CurrentStoryInfo.UseScope = csAssistFunc.getByteParser(str8);
        csgm.GameInfo.CurrentStoryInfo.UseVoice = csAssistFunc.getByteParser(str9);

        num = jsoUtil.jsoIntRead(jso, "res_data", "sce_event_cnt");
        csgm.GameInfo.EventStoryInfoList.Clear();

        for (int i = 0; i < num; i++)
        {
            byte item_stage_no2 = jsoUtil.jsoByteRead(jso, "res_data", "sce_event", i, "stage_no");
            int item_item_id = jsoUtil.jsoIntRead(jso, "res_data", "sce_event", i, "item_id");
            byte item_next_stage_no = jsoUtil.jsoByteRead(jso, "res_data", "sce_event", i, "next_stage_no");
            int item_sce_evt_id = jsoUtil.jsoIntRead(jso, "res_data", "sce_event", i, "sce_evt_id");
            byte b2 = jsoUtil.jsoByteRead(jso, "res_data", "sce_event", i, "is_open");
            csgm.GameInfo.EventStoryInfoList.Add(new EventStoryInfo(item_stage_no2, item_item_id, item_next_stage_no, item_sce_evt_id, b2 == 1));
        }

        if (string.IsNullOrEmpty(text2))
        {
            if (C.IsShowStoryDebugLog)
                Debug.LogError("last_fashion_check is null @@@@@@@@@@@@@@@@@@@");
            text2 = "0";
        }

        csgm.GameInfo.CurrentStoryInfo.LastFashionCheck = byte.Parse(text2);
        csgm.GameInfo.CurrentStoryInfo.setFirstStoryCleared((CharSelect)csgm.GameInfo.CurrentStoryInfo.CurrentChar, s == "1");

        if (string.IsNullOrEmpty(text3))
        {
            text3 = "0";
        }

        csgm.GameInfo.CurrentStoryInfo.SceEvt = byte.Parse(text3);
        
        if (string.IsNullOrEmpty(text4))
        {
            text4 = "0";
        }

        csgm.GameInfo.CurrentStoryInfo.SceEvtId = int.Parse(text4);
        csgm.GameInfo.CurrentStoryInfo.Relation = text5;
        
        if (string.IsNullOrEmpty(text6))
        {
            text6 = "0";
        }

        csgm.GameInfo.CurrentStoryInfo.NeedRoute = byte.Parse(text6);
        
        if (string.IsNullOrEmpty(text7))
        {
            text7 = "0";
        }

        csgm.GameInfo.CurrentStoryInfo.NeedWork = byte.Parse(text7);
        string text8 = jsoUtil.jsoStringRead(jso, "res_data", "alarm");
        csgm.GameInfo.SetAlarm(text8);
        byte b3 = jsoUtil.jsoByteRead(jso, "res_data", "mycard_check");
        csgm.GameInfo.bOpenMyCard = (b3 == 1);
        string text9 = jsoUtil.jsoStringRead(jso, "res_data", "present_new");
        // present_new counts as new only for the exact text "Y".
        csgm.GameInfo.bPresentNew = text9.Equals("Y");
    }

    /// <summary>
    /// Both network-error actions send the player to my room.
    /// </summary>
    private void evNetWorkError(string key)
    {
        MoveMyRoom();
    }

    /// <summary>
    /// Hands the error to NetManager with evNetWorkError for both of its actions, and always
    /// reports it as handled.
    /// </summary>
    private bool ReceiveMainError(csNetManager.Url_Type type, string errorMessage)
    {
        GM.NetManager.ReceiveError(type, errorMessage, this.evNetWorkError, this.evNetWorkError);
        return true;
    }

    /// <summary>
    /// Handles every reply this scene sends for. An empty body returns false. A failed result is
    /// otherwise ignored, except for ScenarioEndStage, which goes to my room. Each successful reply
    /// continues the flow that sent its request, and the method returns true.
    /// </summary>
    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }

        JSONObject jso = new JSONObject(jsonStr);
        csGameInfo ai;

        if (!jsoUtil.jsoResultCheck(jso))
        {
            if (type == csNetManager.Url_Type.ScenarioEndStage)
            {
                MoveMyRoom();
            }
            return true;
        }

        int num = 0;
        if (C.IsShowStoryDebugLog)
        {
            Debug.Log("story Receive type : " + type);
        }

        switch (type)
        {
            case csNetManager.Url_Type.ScenarioEndScene:
                this.PlayFinish();
                int collectionCnt = jsoUtil.jsoIntRead(jso, "res_data", "collection_cnt");
                this.GM.DrawGetColletionItem(collectionCnt, this.MAINPANEL);
                break;

            case csNetManager.Url_Type.ScenarioEndStage:
                {
                    string mission = jsoUtil.jsoStringRead(jso, "res_data", "mission");
                    string mission_id = jsoUtil.jsoStringRead(jso, "res_data", "mission_id");
                    string sce_evt = jsoUtil.jsoStringRead(jso, "res_data", "sce_evt");
                    string sce_evt_id = jsoUtil.jsoStringRead(jso, "res_data", "sce_evt_id");
                    string pop_shop_flag = jsoUtil.jsoStringRead(jso, "res_data", "popup_shop_flag");
                    string next_stage = jsoUtil.jsoStringRead(jso, "res_data", "next_stage_no");
                    string f_check = jsoUtil.jsoStringRead(jso, "res_data", "fashion_check");
                    string relation = jsoUtil.jsoStringRead(jso, "res_data", "relation");
                    string thrill = jsoUtil.jsoStringRead(jso, "res_data", "thrill");
                    int up_thrill = jsoUtil.jsoIntRead(jso, "res_data", "up_thrill");
                    string max_route = jsoUtil.jsoStringRead(jso, "res_data", "max_route");
                    string max_work = jsoUtil.jsoStringRead(jso, "res_data", "max_work");

                    byte nowStage = GM.GameInfo.CurrentStoryInfo.CurrentStage;

                    // If next_stage_no still equals the current stage, the stage did not advance,
                    // so progress is saved and PlayFinish runs the scene-end route. For example,
                    // CurrentStage 5 with "5" finishes, while "6" takes the results path below.
                    if (nowStage.ToString().Equals(next_stage))
                    {
                        this.SaveStoryData();
                        this.PlayFinish();
                    }
                    else
                    {
                        // Each result field is read as a string and set to "0" when empty before
                        // parsing. OnNextStory and the my-scenario reply use these values in order
                        // of precedence.
                        GM.GameInfo.UserInfo.Thrill = thrill;

                        if (string.IsNullOrEmpty(mission))
                        {
                            mission = "0";
                        }

                        mEndStage.Mission = Byte.Parse(mission);
                        
                        if (string.IsNullOrEmpty(mission_id))
                        {
                            mission_id = "0";
                        }

                        mEndStage.MissionId = Int32.Parse(mission_id);
                        
                        if (string.IsNullOrEmpty(sce_evt))
                        {
                            sce_evt = "0";
                        }

                        mEndStage.SceEvt = Byte.Parse(sce_evt);
                        
                        if (string.IsNullOrEmpty(sce_evt_id))
                        {
                            sce_evt_id = "0";
                        }

                        mEndStage.SceEvtId = Int32.Parse(sce_evt_id);
                        
                        if (string.IsNullOrEmpty(next_stage))
                        {
                            next_stage = "0";
                        }

                        mEndStage.NextStageNo = Byte.Parse(next_stage);
                        
                        if (string.IsNullOrEmpty(f_check))
                        {
                            f_check = "0";
                        }

                        mEndStage.FashionCheck = Byte.Parse(f_check);
                        
                        if (string.IsNullOrEmpty(max_route))
                        {
                            max_route = "0";
                        }

                        mEndStage.MaxRoute = Byte.Parse(max_route);
                        
                        if (string.IsNullOrEmpty(max_work))
                        {
                            max_work = "0";
                        }

                        mEndStage.MaxWork = Byte.Parse(max_work);

                            // In the tutorial, the stage results are shown through the tutorial
                            // chain in TutorialEndStageProc instead of the stage-clear popup.
                            // playType becomes NONE.
                            if (this._isTutorial)
                            {
                                csStory.TutorialEndStageProc temp = new csStory.TutorialEndStageProc();
                                temp.story = this;
                                temp.comp = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000010");
                                temp.comp.evNextProc += new csTutorialBox.TutorialNextProc(temp.OnTutorial10Next);
                                this.playType = PlayType.NONE;
                            }
                            else
                            {
                                PopStageComplete(relation, up_thrill);
                            }

                        GM.GameInfo.CurrentStoryInfo.Relation = relation;
                        GM.GameInfo.bOpenSaleCoin = pop_shop_flag.Equals("Y");
                    }
                }
                break;

            case csNetManager.Url_Type.NewCharEndStage:
                // A new-character stage end at stage 6 goes back; any other stage opens the
                // stage-clear popup without relation or thrill.
                if (manager.stage == 6)
                {
                    OnBack();
                }
                else
                {
                    PopStageComplete(string.Empty, 0);
                }
                break;

            case csNetManager.Url_Type.NewCharEndScene:
                {
                    string scene_no = jsoUtil.jsoStringRead(jso, "res_data", "scene_no");
                    manager.scene = Byte.Parse(scene_no);
                    PlayFinish();
                }
                break;

            case csNetManager.Url_Type.EventEndOutstoryScene:
                {
                    string scene_no2 = jsoUtil.jsoStringRead(jso, "res_data", "scene_no");
                    manager.scene = byte.Parse(scene_no2);

                    // Substories with a set item, other than replays, finish normally. Otherwise
                    // an event whose Kind is "M" goes to the mission scene with swap data that
                    // returns to the event, and any other kind finishes normally.
                    if (mLoadManager.EventStoryInfos.UseSetitem && this.story_type != StoryType.SUBSTORY_REPLAY)
                    {
                        this.PlayFinish();
                    }
                    else
                    {
                        if (this.mLoadManager != null)
                        {
                            if (this.mLoadManager.EventStoryInfos != null && this.mLoadManager.EventStoryInfos.Kind.Equals("M"))
                            {
                                csMissionSwapData missionSwapData = new csMissionSwapData(csMission.Type.SubStory, csAssistFunc.getIntParser(this.mLoadManager.EventStoryInfos.EventId), this.manager.char_no, csAssistFunc.getIntParser(this.mLoadManager.EventStoryInfos.StoryId), (int)this.manager.scene, (int)this.manager.stage, false, false);
                                missionSwapData.PrevScene = csGameManager.SceneState.EVENT;
                                missionSwapData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, 1, 0, this.mLoadManager.EventStoryInfos.EventId);
                                this.GM.MoveScene(csGameManager.SceneState.MISSION, missionSwapData);
                                break;
                            }
                        }

                        this.PlayFinish();
                    }
                }
                break;

            case csNetManager.Url_Type.ScenarioGetChoice:
                {
                    ai = GM.GetComponent<csGameInfo>();
                    ai.UserInfo.Charm = jsoUtil.jsoStringRead(jso, "res_data", "charm");
                    ai.UserInfo.Thrill = jsoUtil.jsoStringRead(jso, "res_data", "thrill");
                    ai.UserInfo.Heart = jsoUtil.jsoStringRead(jso, "res_data", "love_ticket");

                    // mSelectData has three slots. Slots the reply's choice_cnt does not reach
                    // keep values from an earlier choice.
                    num = jsoUtil.jsoIntRead(jso, "res_data", "choice_cnt");
                    for (int i = 0; i < num; i++)
                    {
                        if (mSelectData[i] == null)
                        {
                            mSelectData[i] = new SelectData();
                        }
                        mSelectData[i].SelectNo = jsoUtil.jsoIntRead(jso, "res_data", "choices", i, "select_no");
                        mSelectData[i].CharNo = jsoUtil.jsoByteRead(jso, "res_data", "choices", i, "char_no");
                        mSelectData[i].StageNo = jsoUtil.jsoByteRead(jso, "res_data", "choices", i, "stage_no");
                        mSelectData[i].SceneNo = jsoUtil.jsoByteRead(jso, "res_data", "choices", i, "scene_no");
                        mSelectData[i].Route = jsoUtil.jsoByteRead(jso, "res_data", "choices", i, "route");
                        mSelectData[i].ChoiceText = jsoUtil.jsoStringRead(jso, "res_data", "choices", i, "choice");
                        mSelectData[i].Point = jsoUtil.jsoIntRead(jso, "res_data", "choices", i, "point");
                        mSelectData[i].Link = jsoUtil.jsoIntRead(jso, "res_data", "choices", i, "link");
                    }

                    SetSelect();
                }
                break;

            case csNetManager.Url_Type.EventGetChoice:
                {
                    ai = GM.GetComponent<csGameInfo>();
                    ai.UserInfo.Charm = jsoUtil.jsoStringRead(jso, "res_data", "charm");
                    ai.UserInfo.Thrill = jsoUtil.jsoStringRead(jso, "res_data", "thrill");
                    ai.UserInfo.Heart = jsoUtil.jsoStringRead(jso, "res_data", "love_ticket");

                    num = jsoUtil.jsoIntRead(jso, "res_data", "choice_cnt");

                    for (int i = 0; i < num; i++)
                    {
                        if (mSelectData[i] == null)
                        {
                            mSelectData[i] = new SelectData();
                        }
                        mSelectData[i].SelectNo = jsoUtil.jsoIntRead(jso, "res_data", "choices", i, "select_no");
                        mSelectData[i].CharNo = jsoUtil.jsoByteRead(jso, "res_data", "choices", i, "char_no");
                        mSelectData[i].StageNo = jsoUtil.jsoByteRead(jso, "res_data", "choices", i, "stage_no");
                        mSelectData[i].SceneNo = jsoUtil.jsoByteRead(jso, "res_data", "choices", i, "scene_no");
                        mSelectData[i].Route = jsoUtil.jsoByteRead(jso, "res_data", "choices", i, "route");
                        mSelectData[i].ChoiceText = jsoUtil.jsoStringRead(jso, "res_data", "choices", i, "choice");
                        mSelectData[i].Point = jsoUtil.jsoIntRead(jso, "res_data", "choices", i, "point");
                        mSelectData[i].Link = jsoUtil.jsoIntRead(jso, "res_data", "choices", i, "link");
                    }

                    SetSelect();
                }
                break;

			// The choice is stored, so the panel closes, the row that OnClickSelect jumped to is
			// played, and auto-play resumes if its setting is on.
			case csNetManager.Url_Type.ScenarioSaveChoice:
			case csNetManager.Url_Type.EventSaveChoice:
				objSelectPanel.SetActive(false);
				boolSelectPop = false;
				eSelect = Select.NON;
				PlayText();
				setAutoPlay(true);
				break;

            // Event stories, gacha, FANCLUB and the substory prologue go to my room. For
            // SUBSTORY_MAIN and SUBSTORY_REPLAY, a sce_type below 3 opens the main-clear popup
            // with the set item for char_no 1 to 3, and other values open the episode-clear popup.
            // Both popups go back on OK.
            case csNetManager.Url_Type.EventFinishScenario:
                if (this.story_type == StoryType.EVENT_STORY || this.story_type == StoryType.GACHA_SINGLE || this.story_type == StoryType.GACHA_ALL
                    || this.story_type == StoryType.FANCLUB || this.story_type == StoryType.SUBSTORY_PROLOG)
                {
                    this.MoveMyRoom();
                }
                else if (this.story_type == StoryType.SUBSTORY_MAIN || this.story_type == StoryType.SUBSTORY_REPLAY)
                {
                    int tempInt = jsoUtil.jsoIntRead(jso, "res_data", "sce_type");

                    if (tempInt < 3)
                    {
                        string sale_item_id = string.Empty;

                        switch (this.manager.char_no)
                        {
                            case 1:
                                {
                                    sale_item_id = C.SUBSTORY_SETITEM_EPIA_CHAR01();
                                }
                                break;

                            case 2:
                                {
                                    sale_item_id = C.SUBSTORY_SETITEM_EPIA_CHAR02();
                                }
                                break;

                            case 3:
                                {
                                    sale_item_id = C.SUBSTORY_SETITEM_EPIA_CHAR03();
                                }
                                break;

                        }

                        string key = this.GM.StringManager.GetKeyItemFromXML(sale_item_id);

                        Debug.Log("sale_id : " + key);
                        GameObject goEventSubStoryMainClear = csEventSubStoryMainClear.getObjectFromPrefab(MAINPANEL);
                        csEventSubStoryMainClear esss = goEventSubStoryMainClear.GetComponent<csEventSubStoryMainClear>();
                        esss.Init(key);
                        esss.evOk += OnBack;
                    }
                    else
                    {
                        GameObject goEventSubStoryEpisodeClear = csEventSubStoryEpisodeClear.getObjectFromPrefab(MAINPANEL);
                        csEventSubStoryEpisodeClear esss = goEventSubStoryEpisodeClear.GetComponent<csEventSubStoryEpisodeClear>();
                        esss.evOk += OnBack;
                    }
                }
                break;
            
            // Picks the next scene in this order: the ending for a completed MAIN scenario, a
            // scene-event animation, going back for a mission, a route change, a work change, a
            // fashion check outside the tutorial, and otherwise back. For example, SceEvt 0,
            // Mission 0 and MaxRoute 2 open CHANGE_ROOT with 2.
            case csNetManager.Url_Type.ScenarioGetMyScenario:
                {
                    csStory.setGetMyScenario(jso);
                    if (playType == PlayType.COMPLETE
                        && story_type == StoryType.MAIN)
                    {
                        csSceneSwapData swapData = new csSceneSwapData();
                        swapData.PrevScene = csGameManager.SceneState.STORY;
                        swapData.ScenePrevInitType = 1;
                        this.GM.MoveScene(csGameManager.SceneState.ENDING, swapData);
                    }
                    // EVENT, MISSION, ROUTE, WORK, FASHION
                    else if (this.mEndStage.SceEvt > 0)
                    {
                        GM.GameInfo.CurrentStoryInfo.SceEvtId = mEndStage.SceEvtId;
                        var swapData = new csSwapSceEventAnimation(csGameManager.SceneState.MYROOM, 1, 1, mEndStage.NextStageNo);

                        this.GM.MoveScene(csGameManager.SceneState.ANIMATION, swapData);
                    }
                    else if (this.mEndStage.Mission > 0)
                    {
                        this.OnBack();
                    }
                    else if (this.mEndStage.MaxRoute > 0)
                    {
                        csChangeRootSwapData temp = new csChangeRootSwapData(this.mEndStage.MaxRoute);
                        this.GM.MoveScene(csGameManager.SceneState.CHANGE_ROOT, temp);
                    }
                    else if (this.mEndStage.MaxWork > 0)
                    {
                        // Replaces MaxWork with the NeedWork value that setGetMyScenario has just
                        // stored from this reply.
                        this.mEndStage.MaxWork = this.GM.GameInfo.CurrentStoryInfo.NeedWork;
                        csChangeWorkSwapData temp = new csChangeWorkSwapData(this.mEndStage.MaxWork);
                        this.GM.MoveScene(csGameManager.SceneState.CHANGE_WORK, temp);
                    }
                    else if (this.mEndStage.FashionCheck > 0 && !this._isTutorial)
                    {
                        this.GM.MoveScene(csGameManager.SceneState.READY_STORY, new csSceneSwapData(csGameManager.SceneState.FASHIONCHECK));
                    }
                    else
                    {
                        this.OnBack();
                    }
                }
                break;
        }
        
        return true;
    }

    /// <summary>
    /// Keeps the first tutorial box and the story while three tutorial steps run in order. Next on
    /// box 10 opens box 11. Next on box 11 destroys box 10, saves progress, sets QUIT, marks the
    /// default tutorial finished and opens box 12. Next on box 12 goes to my room.
    /// </summary>
    sealed class TutorialEndStageProc
    {
        internal csTutorialBox comp;
        internal csStory story;

        public TutorialEndStageProc()
        {
        }

        internal void OnTutorial10Next(string currentTutoIdx)
        {
            csTutorialBox temp = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000011");
            temp.evNextProc += new csTutorialBox.TutorialNextProc(this.OnTutorial11Next);
        }

        internal void OnTutorial12Next(string currentTuto12Idx)
        {
            this.story.MoveMyRoom();
        }

        internal void OnTutorial11Next(string currentTuto11Idx)
        {
            UnityEngine.Object.Destroy(this.comp.gameObject);
            this.story.SaveStoryData();
            this.story.playType = PlayType.QUIT;
            this.story.GM.GameInfo.UserInfo.Tutorial.setFinishedDefault();
            csTutorialBox temp = csTutorialBox.getComponentFromPrefab(UnityEngine.GameObject.FindGameObjectWithTag("MainPanel"), "TU0000012");
            temp.evNextProc += new csTutorialBox.TutorialNextProc(this.OnTutorial12Next);
        }
    }

    private enum MoveType
    {
        None,
        Move_Back,
        Move_FashionCheck,
        Move_EventStory
    }

}
