/*
 * Plays a scripted fashion-check scene row by row, then opens a completion popup. Start reads the
 * row list and fashion-check info from the StoryDatas object, builds a StoryManager that tracks
 * the current row and what is on screen, and shows the first row. Each later UpdateStory call
 * either finishes the typing text or advances one row, setting the speaker name, typed text,
 * sound, background and character images. A row whose page is "F" switches playType to FINISH, so
 * the next UpdateStory runs PlayFinish, which shows a pending tutorial first and then the
 * completion popup whose buttons move to READY_STORY. Background and character fades pass method
 * names as strings that match the AlphaChange methods at the end of the file.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using System;

//********************************************************************************
// csFashionCheckStory
//********************************************************************************
public class csFashionCheckStory : csSceneBase {
    /// <summary>
    /// Starts in PLAY so UpdateStory advances rows; SetPage switches it to FINISH on a row whose
    /// page is "F", and QUIT makes UpdateStory do nothing.
    /// </summary>
    private PlayType playType = PlayType.PLAY;

    /// <summary>
    /// Front background; a new background is loaded here and faded in while objStoryBG_Back fades
    /// the previous one out.
    /// </summary>
    [SerializeField]
    private GameObject objStoryBG;
    /// <summary>
    /// Holds the previous background texture during the crossfade in DrawImages.
    /// </summary>
    [SerializeField]
    private GameObject objStoryBG_Back;
    public GameObject objStoryCharHead;
    /// <summary>
    /// Extra head layer loaded from the acc_id entry; it is shown only when isGlass is true, that
    /// is when the image name starts with "2" and does not end with "N".
    /// </summary>
    public GameObject objStoryCharHead2;
    /// <summary>
    /// Body layer; it is also the only layer used when the image name is not a DicCharImage key.
    /// </summary>
    [SerializeField]
    private GameObject objStoryCharBody;
    /// <summary>
    /// Both objects are found by name in Start and destroyed in OnDestroy, so they live only as
    /// long as this scene.
    /// </summary>
    private GameObject objStoryDatas;
    private GameObject objLoadStoryManager;
    [SerializeField]
    private UILabel labelName;
    [SerializeField]
    private GameObject objStoryNameFrame;

    private csStoryDataManager mDataManager;
    private csLoadStoryManager mLoadManager;

    /// <summary>
    /// Rows of the scene in play order, indexed by manager.RowIndex.
    /// </summary>
    List<SceneData> arrayDatas;

    /// <summary>
    /// Decides in Start which fashion-check animation is shown, and is passed to the completion
    /// popup.
    /// </summary>
    FashionCheckInfo _fi;

    /// <summary>
    /// Holds the current row index and what is on screen: drawBG, drawImage and the sticky bg and
    /// img slots that DrawImages compares against to skip redundant redraws.
    /// </summary>
    StoryManager manager;
    TypeEffect mTypeffect;
    /// <summary>
    /// True only right after InitManager, so the first PlayText call skips the typing check and
    /// shows the first row; PlayText clears it.
    /// </summary>
    bool boolPlayText = false;
    /// <summary>
    /// While boolSelectPop or isLoading is true, Update and UpdateStory return at once.
    /// </summary>
    bool boolSelectPop = false;
    bool isLoading = false;
    /// <summary>
    /// While true, Update calls PlayText every frame, advancing one row per frame; animation rows
    /// and a page "F" row clear it.
    /// </summary>
    bool boolSkipToSel = false;

    Texture textureBuffer = null;

    protected override void Awake() {
        base.Awake();
    }

    // Use this for initialization
	protected override void Start () {
        base.Start();

        // StoryDatas and LoadStoryManager must already exist in the scene, since their components
        // are read straight from the Find results.
        objStoryDatas = GameObject.Find("StoryDatas");
        mDataManager = objStoryDatas.GetComponent<csStoryDataManager>();

        csStoryDatas data = objStoryDatas.GetComponent<csStoryDatas>();
        arrayDatas = data.GetDicSceneDatas();
        _fi = data.FahionCheckInfo;

        mTypeffect = gameObject.GetComponent<TypeEffect>();

        objLoadStoryManager = GameObject.Find("LoadStoryManager");
        mLoadManager = objLoadStoryManager.GetComponent<csLoadStoryManager>();


        GM.DrawGetColletionItem(mLoadManager.CollectionCnt, MAINPANEL);

        // InitManager must run before PlayText, which reads manager.RowIndex and the drawn-state
        // fields.
        InitManager();

        PlayText();

        // Levels above 2 pass true: level 3 gets true, level 2 gets false.
        if (_fi.FashionLevel > 2) {
            csAniFashionCheck.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), true);
        } else {
            csAniFashionCheck.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), false);
        }
	}

    void InitManager() {
        manager = new StoryManager();
        manager.bg = new string[2];
        manager.img = new string[5];

        manager.RowIndex = 0;

        // "BLANK" marks nothing drawn; DrawImages, DrawChar and DrawChar_FaidOut compare against
        // this exact string, so the first background and character are treated as new.
        manager.drawBG = "BLANK";
        // Character layers start invisible so the first character fades in from alpha 0 in
        // DrawChar.
        objStoryCharHead.GetComponent<UITexture>().alpha = 0;
        objStoryCharBody.GetComponent<UITexture>().alpha = 0;

        manager.drawImage = "BLANK";
        manager.drawImageL = "BLANK";
        manager.drawImageR = "BLANK";

        boolPlayText = true;
    }

    void OnDestroy() {
        if(manager != null) {
            manager.bg = null;
            manager.img = null;
            manager = null;
        }

        Destroy(objLoadStoryManager);
        Destroy(objStoryDatas);

        Destroy(textureBuffer);
    }
	
	// Update is called once per frame
	protected override void Update () {
        // Auto-advance is blocked while NetManager is missing or isConnect is true, or while a
        // popup or load flag is set.
        if (boolSelectPop || GM.NetManager == null || GM.NetManager.isConnect || isLoading)
            return;

        if (boolSkipToSel) {
            PlayText();
        }
	}
    
    public void UpdateStory()
    {
        // After a row with page "F", playType is FINISH, so the next call runs PlayFinish instead
        // of reading a row.
        if (boolSelectPop || GM.NetManager.isConnect || isLoading)
            return;

        switch (playType)
        {
            case PlayType.FINISH:
                PlayFinish();
                break;
            case PlayType.QUIT:
                break;
            case PlayType.PLAY:
                PlayText();
                break;
        }
    }

    private void PlayText()
    {
        // Past the last row this only logs; PlayFinish runs here only when RowIndex is 0 or 1,
        // e.g. an empty row list at RowIndex 0, or a one-row list after its row advanced the index
        // to 1. Longer lists finish through a page "F" row.
        if (manager.RowIndex >= arrayDatas.Count)
        {
            Debug.Log("ERROR manager.RowIndex > arrayDatas.Count !!!!!!!!!!!!!!!!!");
            if (manager.RowIndex <= 1)
            {
                PlayFinish();
            }
            return;
        }

        // A call while the type effect is still running (boolDon false) calls Stop and returns
        // without advancing, so the row index moves only on the next call once typing is done.
        if (!mTypeffect.boolDon && mTypeffect.mText != null && !boolPlayText)
        {
            mTypeffect.Stop();
            return;
        }

        // 텍스트 세팅
        manager.idx = arrayDatas[manager.RowIndex].idx;
        manager.name = arrayDatas[manager.RowIndex].name;
        manager.text = arrayDatas[manager.RowIndex].content;
        boolPlayText = false;
        // Page is read before SetPage, which uses it to choose between advancing and finishing.
        manager.Page = arrayDatas[manager.RowIndex].page;

        // BGM 재생.
        csStoryBgmManager _bgmMgr = this.gameObject.GetComponent<csStoryBgmManager>();
        // The component is optional; without it the row plays without sound. With it, the previous
        // SE and voice stop on every row before the row's sound and bgm are passed on.
        if (_bgmMgr != null)
        {
            _bgmMgr.stopSE();
            _bgmMgr.stopVoice();

            _bgmMgr.playSE(arrayDatas[manager.RowIndex].sound);
            _bgmMgr.playBGM(arrayDatas[manager.RowIndex].bgm);
        }

        // Rows with an animation only clear auto-advance and move on. They do not set text or
        // draw images.
        if (arrayDatas[manager.RowIndex].animation.Length > 0)
        {
            // Clearing the flag stops Update's per-frame advance at an animation row.
            boolSkipToSel = false;
            SetPage();
        }
        else
        {
            // SetText and DrawImages read the row at RowIndex, so SetPage, which can increment it,
            // must come last.
            SetText(manager.name, manager.text);
            DrawImages();
            SetPage();
        }
    }

    public void SetPage()
    {
        // Page "F" leaves RowIndex on the finishing row and sets FINISH; any other value,
        // including null, moves to the next row.
        switch (manager.Page)
        {
            case "F": //6월 2주차 패션체크
                boolSkipToSel = false;
                playType = PlayType.FINISH;
                break;
            default:
                manager.RowIndex++;
                break;
        }
    }

    private void FashionCheckComplete()
    {
        // Each call creates a new popup under MAINPANEL, initialised with the fashion-check info.
        csFashionCheckComplete fashionCheckComplete = csFashionCheckComplete.getObjectFromPrefab(MAINPANEL).GetComponent<csFashionCheckComplete>();
        fashionCheckComplete.Init(_fi);

        // OK and close both reset LastFashionCheck to 0 and move to READY_STORY, passing
        // FASHIONCHECKSTORY as the scene swap data.
        fashionCheckComplete.evActionOk += delegate
        {
            GM.GameInfo.CurrentStoryInfo.LastFashionCheck = 0;
            GM.MoveScene(csGameManager.SceneState.READY_STORY, new csSceneSwapData(csGameManager.SceneState.FASHIONCHECKSTORY));
        };

        fashionCheckComplete.evActionClose += delegate
        {
            GM.GameInfo.CurrentStoryInfo.LastFashionCheck = 0;
            GM.MoveScene(csGameManager.SceneState.READY_STORY, new csSceneSwapData(csGameManager.SceneState.FASHIONCHECKSTORY));
        };
    }

    private void PlayFinish()
    {
        // A non-empty result means the fashion tutorial is pending: the TU0000034 tutorial box is
        // shown and the completion popup opens only when its evFinish fires; otherwise the popup
        // opens at once.
        string prefabPath = csTutorialBox.checkTutorial(csTutorialBox.TutorialType.Fashion);
        if (!string.IsNullOrEmpty(prefabPath))
        {
            csTutorialBox comp = csTutorialBox.getComponentFromPrefab(MAINPANEL, "TU0000034");
            TU0000034 fashionTutorial = comp.gameObject.GetComponent<TU0000034>();
            fashionTutorial.evFinish += FashionCheckComplete;
        }
        else
        {
            FashionCheckComplete();
        }
    }

    private void MoveMyRoom()
    {
        // ReceiveData handles the reply, storing the scenario and returning to the previous scene.
        sendGetMyScenario();
    }

    public void SetText(string name, string text)
    {
        setPlayerName(name);
        mTypeffect.SetText(text);
    }

    void setPlayerName(string name)
    {
        // The name frame is optional; when present it is hidden for rows with a null or empty
        // speaker name.
        labelName.text = name;
        if (objStoryNameFrame != null)
            objStoryNameFrame.SetActive(!string.IsNullOrEmpty(name));
    }    

    /// <summary>
    /// An empty file name leaves the slot unchanged, so a row that leaves a bg or img cell empty
    /// keeps the previous row's image.
    /// </summary>
    void SetChar(ref string img, string filename)
    {
        if (filename.Length > 0) img = filename;
    }

    /// <summary>
    /// Picks which of the two bg slots to show: bg_view 1 selects slot 1 and any other value slot
    /// 0, so the result always fits manager.bg.
    /// </summary>
    int SetBG()
    {
        byte _viewBG = arrayDatas[manager.RowIndex].bg_view;
        if (_viewBG == 1)
            return 1;
        else
            return 0;
    }

    public void DrawImages()
    {
        // Slots are sticky: only non-empty row cells replace them, as SetChar shows.
        for (int i = 0; i < manager.bg.Length; ++i)
            SetChar(ref manager.bg[i], arrayDatas[manager.RowIndex].bg[i]);

        for (int i = 0; i < manager.img.Length; ++i)
            SetChar(ref manager.img[i], arrayDatas[manager.RowIndex].img[i]);

        byte[] imgview = new byte[5];
        string img1 = string.Empty;
        string img2 = string.Empty;
        string img3 = string.Empty;

        // Each of the five img_view codes selects a slot: 1 takes the image as is, 4 appends
        // "_ZO", other codes are ignored. A later slot overwrites an earlier one, e.g. codes
        // {1,0,0,4,0} with img[3] = "A02" give img1 = "A02_ZO".
        for (int i = 0; i < imgview.Length; ++i) {
            imgview[i] = arrayDatas[manager.RowIndex].img_view[i];
            switch (imgview[i]) {
                case 1: img1 = manager.img[i]; break;
                case 4: img1 = manager.img[i]+"_ZO"; break;
            }
        }

        int index = -1;
        {
            index = SetBG();
        }
        // BG 세팅
        if (index < 0) {
            Debug.LogError("ERROR!!!!!!!!! DON'T HAVE BG !!! DB CHECK PLEASE : " + manager.RowIndex);
        }
        else if (!manager.bg[index].Equals(manager.drawBG)) {
            byte is_zoom_in = arrayDatas[manager.RowIndex].zoom_in;
                    UITexture texture = objStoryBG.GetComponent<UITexture>();
                    UITexture bgBack = objStoryBG_Back.GetComponent<UITexture>();

                    // Crossfade: the old texture moves to the back layer at full alpha, the front
                    // gets the new "BG/" texture at alpha 0, then both tween over 0.3 s, front 0
                    // to 1 and back 1 to 0.
                    bgBack.alpha = 1;
                    bgBack.material.mainTexture = texture.material.mainTexture;

                    texture.alpha = 0;
                    texture.material.mainTexture = mDataManager.getDatas("BG/" + manager.bg[index]);

                    iTweenManager.PlayWithHashTable(0.0f, 1.0f, 0.3f, "AlphaChangeBG", "easeinoutcubic", gameObject);
                    iTweenManager.PlayWithHashTable(1.0f, 0.0f, 0.3f, "AlphaChangeBG_Back", "easeinoutcubic", gameObject);

                    manager.drawBG = manager.bg[index];
        }

        
        if (img2.Length <= 0 && img3.Length <= 0) {
            // An empty img1 fades the character out. Otherwise a DicCharImage key draws the
            // layered head and body character, a name ending in "N" is drawn layered after
            // DrawChar strips the "N", and any other name is drawn as a single body texture named
            // by img1.
            if (img1 != null && img1.Length > 0) {
                if (mLoadManager.DicCharImage.ContainsKey(img1)) {
                    // isGlass selects AlphaChangeChar2 so the extra head layer fades together with
                    // head and body.
                    bool isGlass = img1.StartsWith("2") && !img1.EndsWith("N");
                    Debug.Log("DrawImages isGlass : " + isGlass);
                    DrawChar(objStoryCharHead, objStoryCharHead2, objStoryCharBody, ref manager.drawImage, img1, (!isGlass) ? "AlphaChangeChar" : "AlphaChangeChar2");
                }
                else if (img1.EndsWith("N")) {
                    DrawChar(objStoryCharHead, objStoryCharHead2, objStoryCharBody, ref manager.drawImage, img1, "AlphaChangeChar");
                }
                else {
                    objStoryCharHead.SetActive(false);
                    objStoryCharHead2.SetActive(false);
                    DrawChar(objStoryCharBody, ref manager.drawImage, img1, "AlphaChangeChar");
                }
            }
            else {
                DrawChar_FaidOut(objStoryCharHead, objStoryCharHead2, objStoryCharBody, ref manager.drawImage, "AlphaChangeChar2");
            }
        }
    }

    /// <summary>
    /// Draws a DicCharImage entry as body plus optional head and extra head layers, remembering the
    /// drawn key in img_state. From "BLANK" the layers start at alpha 0 and tween in through
    /// method; otherwise textures are swapped in place with no tween. A missing body texture
    /// returns before img_state changes, so the next call retries.
    /// </summary>
    private void DrawChar(GameObject obj1, GameObject obj1g, GameObject obj2, ref string img_state, string img, string method) {
        if (!img.Equals(img_state)) {
            obj1.SetActive(true);
            obj2.SetActive(true);

            // isGlass is taken before the "N" is stripped, so a name ending in "N" is never
            // isGlass.
            bool isGlass = img.StartsWith("2") && !img.EndsWith("N");
            if (img.EndsWith("N"))
                img = img.Substring(0, img.Length - 1);

            if (isGlass)
                obj1g.SetActive(true);
            else
                obj1g.SetActive(false);

            Debug.Log("DrawChar isGlass : " + isGlass);

            if (!img_state.Equals("BLANK")) {
                UITexture bodyTexture = obj2.GetComponent<UITexture>();
                // body_id is tried first; char_img_id is the fallback texture.
                bodyTexture.material.mainTexture = mDataManager.getDatas("Char" + "/" + mLoadManager.DicCharImage[img]["body_id"]);

                if (bodyTexture.material.mainTexture == null) {
                    bodyTexture.material.mainTexture = mDataManager.getDatas("Char" + "/" + mLoadManager.DicCharImage[img]["char_img_id"]);
                }

                if (bodyTexture.material.mainTexture == null) {
                    MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char" + "/" + mLoadManager.DicCharImage[img]["body_id"]);
                    return;
                }

                int w = bodyTexture.material.mainTexture.width;
                int h = bodyTexture.material.mainTexture.height;
                // Worked layout: a 600x1000 body sits at (0,-320,0) with scale (600,1000,1), ypos
                // = -320 + 500 = 180, and the head goes to (-300, 500 + 180 = 680, -1), i.e. x is
                // minus half the body width and y is -320 plus the body height.
                float ypos = -320 + (h * 0.5f);
                bodyTexture.transform.localPosition = new Vector3(0, -320, 0);
                bodyTexture.transform.localScale = new Vector3(w, h, 1);

                if (mLoadManager.DicCharImage[img].ContainsKey("head_id") && !string.IsNullOrEmpty(mLoadManager.DicCharImage[img]["head_id"])) {
                    obj1.SetActive(true);
                    obj1g.SetActive(isGlass);
                    UITexture headTexture = obj1.GetComponent<UITexture>();
                    UITexture headTextureGlass = null;

                    headTexture.material.mainTexture = mDataManager.getDatas("Char" + "/" + mLoadManager.DicCharImage[img]["head_id"]);

                    // A missing head texture only logs; the body stays drawn and img_state still
                    // updates.
                    if (headTexture.material.mainTexture == null) {
                        MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char" + "/" + mLoadManager.DicCharImage[img]["head_id"]);
                    } else {
                        w = headTexture.material.mainTexture.width;
                        h = headTexture.material.mainTexture.height;
                        headTexture.transform.localScale = new Vector3(w, h, 1);
                        headTexture.transform.localPosition = new Vector3((bodyTexture.transform.localScale.x * -0.5f), bodyTexture.transform.localScale.y * 0.5f + ypos, -1);
                    }

                    if (isGlass) {
                        headTextureGlass = obj1g.GetComponent<UITexture>();
                        headTextureGlass.material.mainTexture = mDataManager.getDatas("Char" + "/" + mLoadManager.DicCharImage[img]["acc_id"]);

                        if (headTextureGlass.material.mainTexture == null) {
                            MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char" + "/" + mLoadManager.DicCharImage[img]["acc_id"]);
                        } else {
                            w = headTextureGlass.material.mainTexture.width;
                            h = headTextureGlass.material.mainTexture.height;
                            headTextureGlass.transform.localScale = new Vector3(w, h, 1);
                            headTextureGlass.transform.localPosition = new Vector3((bodyTexture.transform.localScale.x * -0.5f), bodyTexture.transform.localScale.y * 0.5f + ypos, -1);
                        }
                    }
                } else {
                    obj1.SetActive(false);
                    obj1g.SetActive(false);
                }

                img_state = img;
            } else if (img_state.Equals("BLANK")) {
                UITexture textureBody = obj2.GetComponent<UITexture>();
                textureBody.alpha = 0;
                textureBody.material.mainTexture = mDataManager.getDatas("Char" + "/" + mLoadManager.DicCharImage[img]["body_id"]);
                if (textureBody.material.mainTexture == null) {
                    textureBody.material.mainTexture = mDataManager.getDatas("Char" + "/" + mLoadManager.DicCharImage[img]["char_img_id"]);
                }

                if (textureBody.material.mainTexture == null) {
                    MyDebug.LogFotmat("img = @@, NULL TEXTURE = @@", img, "Char" + "/" + mLoadManager.DicCharImage[img]["body_id"]);
                    return;
                }

                int w = textureBody.material.mainTexture.width;
                int h = textureBody.material.mainTexture.height;

                float ypos = -320 + (h * 0.5f);
                textureBody.transform.localPosition = new Vector3(0, -320, 0);
                textureBody.transform.localScale = new Vector3(w, h, 1);
                
                if (mLoadManager.DicCharImage[img].ContainsKey("head_id") && !string.IsNullOrEmpty(mLoadManager.DicCharImage[img]["head_id"])) {
                    obj1g.SetActive(isGlass);
                    UITexture headTextureGlass = null;

                    obj1.SetActive(true);
                    UITexture headTexture = obj1.GetComponent<UITexture>();
                    // The head also starts at alpha 0 so it fades in with the body; the extra head
                    // layer's alpha is driven only when method is AlphaChangeChar2.
                    headTexture.alpha = 0;
                    headTexture.material.mainTexture = mDataManager.getDatas("Char" + "/" + mLoadManager.DicCharImage[img]["head_id"]);
                    if (headTexture.material.mainTexture == null) {
                        MyDebug.LogFotmat("img = @@, NULL TEXTURE = @@", img, "Char" + "/" + mLoadManager.DicCharImage[img]["head_id"]);
                    } else {
                        w = headTexture.material.mainTexture.width;
                        h = headTexture.material.mainTexture.height;
                        headTexture.transform.localScale = new Vector3(w, h, 1);
                        headTexture.transform.localPosition = new Vector3((textureBody.transform.localScale.x * -0.5f), textureBody.transform.localScale.y * 0.5f + ypos, -1);
                    }

                    if (isGlass) {
                        headTextureGlass = obj1g.GetComponent<UITexture>();
                        headTextureGlass.material.mainTexture = mDataManager.getDatas("Char" + "/" + mLoadManager.DicCharImage[img]["acc_id"]);
                        if (headTextureGlass.material.mainTexture == null) {
                            MyDebug.LogFotmat("img1 = @@, NULL TEXTURE = @@", img, "Char" + "/" + mLoadManager.DicCharImage[img]["acc_id"]);
                        } else {
                            w = headTextureGlass.material.mainTexture.width;
                            h = headTextureGlass.material.mainTexture.height;
                            headTextureGlass.transform.localScale = new Vector3(w, h, 1);
                            headTextureGlass.transform.localPosition = new Vector3((textureBody.transform.localScale.x * -0.5f), textureBody.transform.localScale.y * 0.5f + ypos, -1);
                        }
                    }
                } else {
                    obj1.SetActive(false);
                    obj1g.SetActive(false);
                }
                
                iTweenManager.PlayWithHashTable(0.0f, 1.0f, 0.3f, method, "easeinoutcubic", gameObject);

                img_state = img;
            }
        } else if (!img_state.Equals("BLANK")) {
            // Same image as before: if both head and body were hidden, all three layers are
            // reactivated without reloading textures.
            if (!obj1.activeSelf && !obj2.activeSelf) {
                obj1.SetActive(true);
                obj1g.SetActive(true);
                obj2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Uses img itself as the "Char/" texture name, keeps the current x and places the texture at y
    /// -320, z 1. It fades in only from "BLANK" and swaps instantly otherwise; drawImage is shared
    /// with the layered overload, so switching between them goes through the swap branch.
    /// </summary>
    private void DrawChar(GameObject obj, ref string img_state, string img, string method) {

        if (!img.Equals(img_state)) {

            obj.SetActive(true);
            if (!img_state.Equals("BLANK")) {

                UITexture texture = obj.GetComponent<UITexture>();
                texture.material.mainTexture = mDataManager.getDatas("Char" + "/" + img);
                int w = texture.material.mainTexture.width;
                int h = texture.material.mainTexture.height;

                texture.transform.localPosition = new Vector3(texture.transform.localPosition.x, -320, 1);
                texture.transform.localScale = new Vector3(w, h, 1);
            } else if (img_state.Equals("BLANK")) {

                UITexture text = obj.GetComponent<UITexture>();
                text.alpha = 0;
                text.material.mainTexture = mDataManager.getDatas("Char" + "/" + img);

                // A missing texture returns with img_state still "BLANK", so a later row tries
                // again.
                if (text.material.mainTexture == null) {
                    return;
                }

                int w = text.material.mainTexture.width;
                int h = text.material.mainTexture.height;

                text.transform.localPosition = new Vector3(text.transform.localPosition.x, -320, 1);
                text.transform.localScale = new Vector3(w, h, 1);

                iTweenManager.PlayWithHashTable(0.0f, 1.0f, 0.3f, method, "easeinoutcubic", gameObject);
            }

            img_state = img;
        }
    }

    /// <summary>
    /// Sets alpha to 1 and tweens it to 0 through method, then marks img_state "BLANK"; the objects
    /// stay active at alpha 0, so a later DrawChar takes its fade-in branch. Nothing happens when
    /// already "BLANK".
    /// </summary>
    private void DrawChar_FaidOut(GameObject obj, ref string img_state, string method) {
        if (!img_state.Equals("BLANK")) {
            UITexture texture = obj.GetComponent<UITexture>();
            texture.alpha = 1;

            iTweenManager.PlayWithHashTable(1.0f, 0.0f, 0.3f, method, "easeinoutcubic", gameObject);

            img_state = "BLANK";
        }
    }

    /// <summary>
    /// The first call sets img_state to "BLANK", so the second finds "BLANK" and does nothing; the
    /// one tween started by the first call drives every layer the method sets.
    /// </summary>
    private void DrawChar_FaidOut(GameObject obj1, GameObject obj2, ref string img_state, string method) {
        DrawChar_FaidOut(obj1, ref img_state, method);
        DrawChar_FaidOut(obj2, ref img_state, method);
    }

    /// <summary>
    /// As in the two-object overload only the first call starts a tween; with AlphaChangeChar2 that
    /// tween fades head, extra head layer and body together.
    /// </summary>
    private void DrawChar_FaidOut(GameObject obj1, GameObject obj1g, GameObject obj2, ref string img_state, string method) {
        DrawChar_FaidOut(obj1, ref img_state, method);
        DrawChar_FaidOut(obj2, ref img_state, method);
    }

    /// <summary>
    /// Linear search returning the first row whose scene_no matches; with no match it logs and
    /// returns 0, the first row.
    /// </summary>
    private int FindRowIndex(int scene)
    {
        for (int i = 0; i < arrayDatas.Count; i++)
            if (arrayDatas[i].scene_no == scene) return i;

        Debug.LogError("ERROR NOT FOUND FindRowIndex");
        return 0;
    }

    private void sendGetMyScenario()
    {
        // SendPacket takes flat key/value pairs: char_no then part_no, both from the current story
        // info.
        string[] param = new string[]
        { "char_no", GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(), 
        "part_no" , GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString() };

        GM.NetManager.SendPacket(param, csNetManager.Url_Type.ScenarioGetMyScenario, gameObject, ReceiveData);
    }

    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // A null or empty reply returns false before parsing; any non-empty reply returns true,
        // even for types not handled here.
        if (jsonStr == null || jsonStr.Equals(string.Empty)) return false;

        JSONObject resultJson = new JSONObject(jsonStr);

        switch (type)
        {
            case csNetManager.Url_Type.ScenarioGetChoice:
                break;
            case csNetManager.Url_Type.ScenarioGetMyScenario:
                csStory.setGetMyScenario(resultJson);
                GM.MovePrevScene();
                break;
        }

        return true;
    }

    /// <summary>
    /// Tween callbacks named by string in DrawImages and DrawChar; each receives the current alpha.
    /// </summary>
    void AlphaChangeBG(float alpha)
    {
        objStoryBG.GetComponent<UITexture>().alpha = alpha;
    }

    void AlphaChangeBG_Back(float alpha)
    {
        objStoryBG_Back.GetComponent<UITexture>().alpha = alpha;
    }

    /// <summary>
    /// AlphaChangeChar leaves objStoryCharHead2 untouched, whereas AlphaChangeChar2 also drives it.
    /// </summary>
    void AlphaChangeChar(float alpha)
    {
        objStoryCharHead.GetComponent<UITexture>().alpha = alpha;
        objStoryCharBody.GetComponent<UITexture>().alpha = alpha;
    }

    void AlphaChangeChar2(float alpha)
    {
        objStoryCharHead.GetComponent<UITexture>().alpha = alpha;
        objStoryCharHead2.GetComponent<UITexture>().alpha = alpha;
        objStoryCharBody.GetComponent<UITexture>().alpha = alpha;
    }

}
