/*
 * Plays the special staging for the current story row: DrawAnimation reads the animation code of
 * arrayDatas[manager.RowIndex] and switches between an incoming-call screen (R codes), an
 * outgoing-call screen (C codes), mail screens (E codes), status panel toggles (K codes) and
 * screen wipes (PS, PC, PT codes). SetAnimationInit must run first, because it caches the sibling
 * csStory, the row list, the manager and the slider that most methods here use. isAnimation stays
 * true while a sequence is running. Tween callbacks, coroutines or UI handlers such as OnMail,
 * OnCall and OnSlider clear it, and most of them then move the story on through UpdateStory.
 * manager.animation holds the code of the row just handled; wipe and end sequences reset it to
 * empty, and the two-step codes branch on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csStoryAnimation : MonoBehaviour
{
    [SerializeField] private GameObject objMail;
    [SerializeField] private UILabel labelText;
    [SerializeField] private GameObject objMailButton;
    [SerializeField] private GameObject objMailMain;
    [SerializeField] private UILabel labelMailName;
    [SerializeField] private UILabel labelMailMainName;
    [SerializeField] private UISprite spriteMailMainChar;
    [SerializeField] private GameObject objReceive;
    /// <summary>
    /// Frames of the ringing loop in WaitStart, which indexes positions 0 to 2, so this array needs
    /// at least three entries.
    /// </summary>
    [SerializeField] private UISprite[] spriteReceiveAni;
    [SerializeField] private UILabel labelReceiveName;
    [SerializeField] private GameObject objCall;
    [SerializeField] private UISprite spriteCallChar;
    [SerializeField] private UILabel labelCallName;
    [SerializeField] private GameObject objCalling;
    [SerializeField] private UISprite spriteCallingChar;
    [SerializeField] private UILabel labelCallingName;
    /// <summary>
    /// Wipe panels for the PS codes; even indices move toward positive X and odd indices toward
    /// negative X.
    /// </summary>
    [SerializeField] private GameObject[] objFadeSides;
    [SerializeField] private GameObject objFade;

    [SerializeField] private GameObject objScreen;

    [SerializeField] private GameObject _objLoveScope;
    [SerializeField] private GameObject _objMiracle;
    [SerializeField] private GameObject _objNameFrame;
    [SerializeField] private GameObject _objMessageFrame;
    [SerializeField] private GameObject _objNameLabel;
    [SerializeField] private GameObject _objTextLabel;

    private csStory story = null;
    private List<SceneData> arrayDatas = null;
    private StoryManager manager = null;
    private UISlider mSlider = null;

    /// <summary>
    /// Frames moved together by fadeoutLabelFrame and fadeinLabelFrame.
    /// </summary>
    [SerializeField] private GameObject[] objStoryLabelFrames;
    /// <summary>
    /// True while a staged sequence owns the screen; OnEndEmail does nothing while it is set.
    /// </summary>
    [HideInInspector] public bool isAnimation = false;
    /// <summary>
    /// Flips on each R1/C1 row: the first visit shows the line, the second closes the call.
    /// </summary>
    private bool isEndCall = false;
    /// <summary>
    /// Armed by the E and E0 codes and by the closing R1/C1 visit; EndAnimation consumes it so the
    /// closing slide runs only once per arming.
    /// </summary>
    private bool isEndAnimation = false;
    /// <summary>
    /// Handle of the current WaitStart step; each step replaces it so StopReceiveAni can stop the
    /// live one.
    /// </summary>
    private Coroutine receiveAniRoutine = null;

    /// <summary>
    /// Distance added or subtracted on Y by the label frame tweens.
    /// </summary>
    private float _fMessageFrameOffsetY = 1.0f;
    /// <summary>
    /// Tracks whether the label frames are in their shown place, so a repeated fade call snaps to
    /// position instead of tweening again.
    /// </summary>
    private bool _isLabelFrameShow = true;
    /// <summary>
    /// Shared timing for the wipe tweens; the PS1/PC1/PT1 fade-ins wait fFadeDelay first, and the
    /// PS2 slide uses a fixed 0.5 s.
    /// </summary>
    private float fFadeDuration = 0.5f;
    private float fFadeDelay = 0.5f;

    public void Start()
    {
    }

    /// <summary>
    /// Must be called before DrawAnimation; it picks up csStory from the same GameObject.
    /// </summary>
    public void SetAnimationInit(List<SceneData> array, StoryManager m, UISlider s)
    {
        story = this.gameObject.GetComponent<csStory>();
        arrayDatas = array;
        manager = m;
        mSlider = s;
    }

    /// <summary>
    /// Dispatches on the current row's animation code; any code not listed is drawn as an ordinary
    /// row by storyNextProc.
    /// </summary>
    public void DrawAnimation()
    {
        MyDebug.Log("DrawAnimation : " + arrayDatas[manager.RowIndex].animation);

        switch (arrayDatas[manager.RowIndex].animation)
        {
            case "R":
                {
                    isAnimation = true;
                    // Auto play is turned off here and is only turned back on by UpdateStory after
                    // the sequence ends.
                    story.setAutoPlay(false);
                    story.objStoryChar.SetActive(false);
                    story.objStoryCharR.SetActive(false);
                    story.objStoryCharL.SetActive(false);
                    story.setLabelFrame(false);
                    objMailButton.gameObject.SetActive(false);
                    objMail.SetActive(false);
                    objMailMain.SetActive(false);
                    objReceive.SetActive(true);
                    objCalling.SetActive(false);
                    objCall.SetActive(false);
                    // Slides the animation panel to target 0; EndAnimation later sends it to -2.
                    iTweenManager.MoveTo(0, 0.5f, story.objAnimation, "easeInOutQuad");
                    MyDebug.Log("manager.u_char_no : " + manager.u_char_no);
                    // The character number is u_char_no / 10, e.g. 23 gives 2, narrowed to byte.
                    // SetCharName ignores this number and shows manager.name.
                    SetCharName(labelReceiveName, (byte)(manager.u_char_no / 10));
                    SetCallingCharImage(spriteCallingChar, (byte)(manager.u_char_no / 10));
                    SetCharName(labelCallingName, (byte)(manager.u_char_no / 10));
                    // Starts the looping ringing frames, which run until an R0 row stops them.
                    StartReceiveAni();

                    story.SetPage();
                    // Stores the code so later rows can tell which staging is active.
                    manager.animation = arrayDatas[manager.RowIndex].animation;
                }
                break;
            case "R0":
                {
                   // If the panel is still below y 0, because the slide from R has not finished or
                   // no R row came first, the ringing stops and the panel snaps to 0 before the
                   // call screen is shown.
                   if (GetPositionAnimationPanel() < 0f)
                   {
                       MyDebug.Log(spriteCallingChar.spriteName);
                       StopReceiveAni();
                       SetCallingCharImage(spriteCallingChar, (byte)(manager.u_char_no / 10));
                       SetCharName(labelCallingName, (byte)(manager.u_char_no / 10));
                       SetPositionAnimationPanel(0f);
                   }

                    MyDebug.Log("manager.u_char_no : " + manager.u_char_no);
                    story.objStoryChar.SetActive(false);
                    story.objStoryCharR.SetActive(false);
                    story.objStoryCharL.SetActive(false);
                    story.setLabelFrame(true);
                    // Stops the ringing loop in either case; calling it twice is harmless because
                    // StopReceiveAni checks for null.
                    StopReceiveAni();
                    objReceive.SetActive(false);
                    objCalling.SetActive(true);
                    story.SetPage();
                    story.SetText(manager.name, manager.text);
                    manager.animation = arrayDatas[manager.RowIndex].animation;
                }
                break;
            case "R1":
            case "C1":
                {
                    // The first visit only hides the ringing screen and shows the line. The next
                    // R1/C1 visit hides the label frame, runs EndAnimation, and advances the story
                    // one second later through delayUpdateStory.
                    if (isEndCall == false)
                    {
                        isEndCall = true;
                        objReceive.SetActive(false);
                        manager.animation = arrayDatas[manager.RowIndex].animation;
                        story.SetText(manager.name, manager.text);
                    }
                    else
                    {
                        story.setLabelFrame(false);
                        isEndCall = false;
                        isEndAnimation = true;
                        isAnimation = true;

                        // isEndAnimation was just set, so this call always performs the closing
                        // slide.
                        EndAnimation();
                        StartCoroutine(delayUpdateStory(1f));
                        story.isPlayText = false;
                    }
                }
                break;
            // Outgoing call: the caller portrait and the in-call portrait are both set from the
            // same character number.
            case "C":
                {
                    // Blocks further playing until OnMail is called or the row is advanced.
                    story.setAutoPlay(false);
                    isAnimation = true;
                    story.objStoryChar.SetActive(false);
                    story.objStoryCharR.SetActive(false);
                    story.objStoryCharL.SetActive(false);
                    story.setLabelFrame(false);
                    objMailButton.gameObject.SetActive(false);
                    objMail.SetActive(false);
                    objMailMain.SetActive(false);
                    objReceive.SetActive(false);
                    objCalling.SetActive(false);
                    objCall.SetActive(true);
                    iTweenManager.MoveTo(0, 0.5f, story.objAnimation, "easeInOutQuad");
                    MyDebug.Log("manager.u_char_no : " + manager.u_char_no);
                    SetCharImage(spriteCallChar, (byte)(manager.u_char_no / 10));
                    SetCharName(labelCallName, (byte)(manager.u_char_no / 10));
                    SetCallingCharImage(spriteCallingChar, (byte)(manager.u_char_no / 10));
                    SetCharName(labelCallingName, (byte)(manager.u_char_no / 10));

                    story.SetPage();
                    manager.animation = arrayDatas[manager.RowIndex].animation;
                }
                break;
            case "C0":
                {
                    
                        if (GetPositionAnimationPanel() < 0f)
                        {
                            SetCallingCharImage(spriteCallingChar, (byte)(manager.u_char_no / 10));
                            SetCharName(labelCallingName, (byte)(manager.u_char_no / 10));
                            SetPositionAnimationPanel(0f);
                        }
                    

                    MyDebug.Log("manager.u_char_no : " + manager.u_char_no);
                    story.objStoryChar.SetActive(false);
                    story.objStoryCharR.SetActive(false);
                    story.objStoryCharL.SetActive(false);
                    story.setLabelFrame(true);
                    objCall.SetActive(false);
                    objCalling.SetActive(true);
                    story.SetPage();
                    story.SetText(manager.name, manager.text);
                    manager.animation = arrayDatas[manager.RowIndex].animation;
                }
                break;
            // Mail notice with its open button; isAnimation stays true until OnMail is called from
            // the button.
            case "E":
                {
                    story.setAutoPlay(false);
                    isAnimation = true;
                    isEndAnimation = true;
                    objMail.SetActive(true);
                    objMailButton.gameObject.SetActive(true);
                    objMailMain.SetActive(false);
                    objReceive.SetActive(false);
                    objCall.SetActive(false);
                    objCalling.SetActive(false);
                    story.objStoryChar.SetActive(false);
                    story.objStoryCharR.SetActive(false);
                    story.objStoryCharL.SetActive(false);
                    story.setLabelFrame(false);
                    SetCharName(labelMailName, (byte)(manager.u_char_no / 10));
                    SetCharName(labelMailMainName, (byte)(manager.u_char_no / 10));
                    SetCharImage(spriteMailMainChar, (byte)(manager.u_char_no / 10));
                    iTweenManager.MoveTo(0, 0.5f, story.objAnimation, "easeInOutQuad");
                    ReSetEmailScroll();
                    manager.animation = arrayDatas[manager.RowIndex].animation;
                }
                break;
            // Opens the mail body directly; completeEmailAni clears isAnimation when the slide
            // tween finishes.
            case "E0":
                {
                    story.setAutoPlay(false);
                    isAnimation = true;
                    isEndAnimation = true;
                    objMail.SetActive(true);
                    objMailButton.gameObject.SetActive(false);
                    objMailMain.SetActive(true);
                    objReceive.SetActive(false);
                    objCall.SetActive(false);
                    objCalling.SetActive(false);
                    story.objStoryChar.SetActive(false);
                    story.objStoryCharR.SetActive(false);
                    story.objStoryCharL.SetActive(false);
                    story.setLabelFrame(false);
                    SetCharName(labelMailName, (byte)(manager.u_char_no / 10));
                    SetCharName(labelMailMainName, (byte)(manager.u_char_no / 10));
                    SetCharImage(spriteMailMainChar, (byte)(manager.u_char_no / 10));
                    // The completion callback is passed by method name, so renaming
                    // completeEmailAni would silently stop isAnimation from clearing.
                    iTweenManager.MoveTo(0, 0.5f, story.objAnimation, "easeInOutQuad", "completeEmailAni", this.gameObject);
                    ReSetEmailScroll();
                    manager.animation = arrayDatas[manager.RowIndex].animation;
                    SetMailLabels();
                }
                break;
            case "F":
                {
                    story.SetPage();
                    story.SetText(manager.name, manager.text);
                }
                break;
            case "F1":
                {
                    story.SetPage();
                    story.SetText(manager.name, manager.text);
                }
                break;
            case "K0":
                {
                    // Hides or shows the status panel and then draws the row normally.
                    story.setStatusPanelVisible(false);
                    this.storyNextProc();
                }
                break;
            case "K1":
                {
                    story.setStatusPanelVisible(true);
                    this.storyNextProc();
                }
                break;
            case "PS1":
            case "PC1":
            case "PT1":
                {
                    // 출력된 이미지 페이드 아웃
                    isAnimation = true;

                    story.setLabelFrame(true);
                    // Paired with RemoveColider, which delaySetText calls once the wipe has
                    // finished.
                    story.GM.SetColider();
                    story.DrawImages();
                    // Shows a single space rather than the row text; delaySetText puts the real
                    // text in after the wipe.
                    story.SetText(string.Empty, " ");

                    // The exact wipe is chosen by the row's code: side panels for PS1, a radial
                    // fill for PC1, a vertical fill for PT1.
                    DrawFadeIn();
                }
                break;
            case "PS2":
            case "PC2":
            case "PT2":
                {
                    // With manager.animation empty, the row is drawn normally and its code is
                    // stored. A later call made while manager.animation is non-empty plays the
                    // closing wipe, and CompleteFadeOut empties it again.
                    if (manager.animation.Length == 0)
                    {
                        story.setLabelFrame(true);
                        story.SetText(manager.name, manager.text);
                        story.setLabelFrame(true);
                        story.DrawImages();
                        manager.animation = arrayDatas[manager.RowIndex].animation;
                    }
                    else if (manager.animation.Length > 0)
                    {
                        isAnimation = true;
                        story.setLabelFrame(true);
                        story.GM.SetColider();
                        DrawFadeOut();
                    }
                }
                break;

            default: this.storyNextProc(); break;
        }
    }

    /// <summary>
    /// Ordinary row drawing: label frame on, text, images, then page state.
    /// </summary>
    private void storyNextProc()
    {
        story.setLabelFrame(true);
        story.SetText(manager.name, manager.text);
        story.DrawImages();
        story.SetPage();
    }

    /// <summary>
    /// Fixed local Y positions of the message UI when it is visible.
    /// </summary>
    private void setLabelFrameShowPos()
    {
        csAssistFunc.LocalTransformSetY(_objLoveScope.transform, -122.5729f);
        csAssistFunc.LocalTransformSetY(_objMiracle.transform, -123.2151f);
        csAssistFunc.LocalTransformSetY(_objNameFrame.transform, -155f);
        csAssistFunc.LocalTransformSetY(_objMessageFrame.transform, -320f);
        csAssistFunc.LocalTransformSetY(_objNameLabel.transform, -112.973f);
        csAssistFunc.LocalTransformSetY(_objTextLabel.transform, -183.2527f);
    }

    private void setLabelFrameHiddenPos()
    {
        // Every element is moved 320 units below its shown position, keeping the layout relative.
        float fPosY = 320f;
        csAssistFunc.LocalTransformSetY(_objLoveScope.transform, -122.5729f - fPosY);
        csAssistFunc.LocalTransformSetY(_objMiracle.transform, -123.2151f - fPosY);
        csAssistFunc.LocalTransformSetY(_objNameFrame.transform, -155f - fPosY);
        csAssistFunc.LocalTransformSetY(_objMessageFrame.transform, -320f - fPosY);
        csAssistFunc.LocalTransformSetY(_objNameLabel.transform, -112.973f - fPosY);
        csAssistFunc.LocalTransformSetY(_objTextLabel.transform, -183.2527f - fPosY);
    }

    /// <summary>
    /// Running tweens are stopped first so they cannot overwrite the positions set below.
    /// </summary>
    public void fadeoutLabelFrame()
    {
        foreach (GameObject go in objStoryLabelFrames)
        {
            if (go != null) iTween.Stop(go);
        }

        // Only the transition from shown to hidden animates, with a near-instant 0.01 s move.
        // Calling it while already hidden just snaps to the hidden layout.
        if (_isLabelFrameShow)
        {
            _isLabelFrameShow = false;
            setLabelFrameShowPos();
            foreach (GameObject go in objStoryLabelFrames)
            {
                if (go != null) iTweenManager.MoveAddY(-_fMessageFrameOffsetY, 0.01f, go, "linear");
            }
        }
        else
        {
            setLabelFrameHiddenPos();
        }
    }

    /// <summary>
    /// The reverse of fadeoutLabelFrame: from hidden it snaps to the hidden layout and tweens up
    /// over 0.3 s; if already shown, it snaps to the shown layout.
    /// </summary>
    public void fadeinLabelFrame()
    {
        foreach (GameObject go in objStoryLabelFrames)
        {
            iTween.Stop(go);
        }

        if (_isLabelFrameShow == false)        
        {
            _isLabelFrameShow = true;
            setLabelFrameHiddenPos();
            foreach (GameObject go in objStoryLabelFrames)
            {
                iTweenManager.MoveAddY(_fMessageFrameOffsetY, 0.3f, go, "linear");
            }
        }
        else
        {
            setLabelFrameShowPos();
        }
    }

    /// <summary>
    /// Tween completion target for the E0 slide.
    /// </summary>
    private void completeEmailAni()
    {
        isAnimation = false;
    }

    #region Receive Functions
    /// <summary>
    /// Restarts the ringing loop from a clean state: stops any running loop and hides every frame
    /// before showing frame 0.
    /// </summary>
    private void StartReceiveAni()
    {
        StopReceiveAni();
        foreach (var sprite in spriteReceiveAni)
        {
            sprite.gameObject.SetActive(false);
        }
        receiveAniRoutine = StartCoroutine(WaitStart(0.3f, 0));
    }
    /// <summary>
    /// Shows frame position, waits v seconds, then starts the next step. Frames add up (0, then
    /// 0–1, then 0–2); after position 2 all are hidden and the loop restarts, so one cycle takes
    /// 0.9 s with v = 0.3.
    /// </summary>
    IEnumerator WaitStart(float v, int position)
    {
        spriteReceiveAni[position].gameObject.SetActive(true);
        yield return new WaitForSeconds(v);
        if (position >= 2)
        {
            foreach (var sprite in spriteReceiveAni)
            {
                sprite.gameObject.SetActive(false);
            }
            receiveAniRoutine = StartCoroutine(WaitStart(0.3f, 0));
        }
        else
        {
            receiveAniRoutine = StartCoroutine(WaitStart(0.3f, position + 1));
        }
    }
    /// <summary>
    /// Stops only the coroutine in receiveAniRoutine.
    /// </summary>
    private void StopReceiveAni()
    {
        if (receiveAniRoutine != null) StopCoroutine(receiveAniRoutine);
        receiveAniRoutine = null;
    }
    #endregion

    #region Common Functions
    /// <summary>
    /// Maps CharSelect values to the portrait sprite; numbers outside CHAR1 to CHAR6 leave the
    /// sprite unchanged.
    /// </summary>
    private void SetCharImage(UISprite sprite, byte char_no)
    {
        MyDebug.Log("char_no : " + char_no);
        switch ((CharSelect)char_no)
        {
            case CharSelect.CHAR1: sprite.spriteName = "etc_43"; break;
            case CharSelect.CHAR2: sprite.spriteName = "etc_44"; break;
            case CharSelect.CHAR3: sprite.spriteName = "etc_45"; break;
            case CharSelect.CHAR4: sprite.spriteName = "etc_46"; break;
            case CharSelect.CHAR5: sprite.spriteName = "etc_47"; break;
            case CharSelect.CHAR6: sprite.spriteName = "etc_48"; break;
        }
    }
    /// <summary>
    /// Same mapping as SetCharImage but to the in-call sprite set.
    /// </summary>
    private void SetCallingCharImage(UISprite sprite, byte char_no)
    {
        MyDebug.Log("char_no : " + char_no);
        switch ((CharSelect)char_no)
        {
            case CharSelect.CHAR1: sprite.spriteName = "etc_49"; break;
            case CharSelect.CHAR2: sprite.spriteName = "etc_50"; break;
            case CharSelect.CHAR3: sprite.spriteName = "etc_51"; break;
            case CharSelect.CHAR4: sprite.spriteName = "etc_52"; break;
            case CharSelect.CHAR5: sprite.spriteName = "etc_53"; break;
            case CharSelect.CHAR6: sprite.spriteName = "etc_54"; break;
        }
    }
    /// <summary>
    /// char_no is only logged; the label always receives manager.name.
    /// </summary>
    private void SetCharName(UILabel label, byte char_no)
    {
        MyDebug.Log("char_no : " + char_no);
        label.text = manager.name;
    }

    // 페이드인 애니메이션
    private void DrawFadeIn()
    {
        // Wipe-in for PS1, PC1 and PT1; each variant reports to CompleteFadeIn.
        switch (arrayDatas[manager.RowIndex].animation)
        {
            case "PS1":
                {
                    int i = 0;
                    foreach (GameObject go in objFadeSides)
                    {
                        // Each side is reset to x 0 with z -50 before sliding out to ±3.2 after
                        // fFadeDelay; i = 0 gives +3.2, i = 1 gives −3.2.
                        go.transform.localPosition = new Vector3(0, go.transform.localPosition.y, -50f);

                        int pos = -1;
                        if (i % 2 == 0) pos = 1;

                        // Only the first side's tween carries the CompleteFadeIn callback, so
                        // completion fires once however many sides there are.
                        if ( i == 0) iTweenManager.MoveToX(3.2f * pos, fFadeDuration, fFadeDelay, go, "linear", "CompleteFadeIn", this.gameObject);
                       else iTweenManager.MoveToX(3.2f * pos, fFadeDuration, fFadeDelay, go, "linear");
                        
                        i++;
                    }
                }
                break;
            case "PC1":
                {
                    // 타원
                    objFade.GetComponent<UIFilledSprite>().fillAmount = 1.0f;
                    objFade.GetComponent<UIFilledSprite>().fillDirection = UIFilledSprite.FillDirection.Radial360;
                    // Tweens the fill from 1 to 0 over fFadeDuration after fFadeDelay, feeding
                    // each value into UpdateFade.
                    iTweenManager.PlayWithHashTable(1.0f, 0.0f, fFadeDuration, fFadeDelay, "UpdateFade", "linear", this.gameObject, "CompleteFadeIn", this.gameObject);
                }
                break;
            case "PT1":
                {
                    // 위 아래
                    objFade.GetComponent<UIFilledSprite>().fillAmount = 1.0f;
                    objFade.GetComponent<UIFilledSprite>().fillDirection = UIFilledSprite.FillDirection.Vertical;
                    iTweenManager.PlayWithHashTable(1.0f, 0.0f, fFadeDuration, fFadeDelay, "UpdateFade", "linear", this.gameObject, "CompleteFadeIn", this.gameObject);
                }
                break;
        }
    }

    // 페이드아웃 애니메이션
    private void DrawFadeOut()
    {
        // Wipe-out for PS2, PC2 and PT2; each variant reports to CompleteFadeOut.
        switch (arrayDatas[manager.RowIndex].animation)
        {
            case "PS2":
                {
                    int i = 0;
                    foreach (GameObject go in objFadeSides)
                    {
                        int pos = -1;
                        if (i % 2 == 0) pos = 1;
                        // Sides start off screen at x ±1024 with z 0 and close to x 0 in 0.5 s;
                        // the first side alone gets the completion callback.
                        go.transform.localPosition = new Vector3(1024 * pos, go.transform.localPosition.y, 0);
                        if (i == 0) iTweenManager.MoveToX(0f, 0.5f, go, "linear", "CompleteFadeOut", this.gameObject);
                        else iTweenManager.MoveToX(0f, 0.5f, go, "linear");

                        i++;
                    }
                }
                break;
            case "PC2":
                {
                    // 타원
                    objFade.GetComponent<UIFilledSprite>().fillDirection = UIFilledSprite.FillDirection.Radial360;
                    // Fills from 0 to 1 with no delay, the opposite of the PC1 fade-in.
                    iTweenManager.PlayWithHashTable(0.0f, 1.0f, fFadeDuration, "UpdateFade", "linear", this.gameObject, "CompleteFadeOut", this.gameObject);
                }
                break;
            case "PT2":
                {
                    // 위 아래
                    objFade.GetComponent<UIFilledSprite>().fillDirection = UIFilledSprite.FillDirection.Vertical;
                    iTweenManager.PlayWithHashTable(0.0f, 1.0f, fFadeDuration, "UpdateFade", "linear", this.gameObject, "CompleteFadeOut", this.gameObject);
                }
                break;
        }
    }

    // 페이드 에니메션 갱신
    private void UpdateFade(float v)
    {
        // Receives each tweened value from PlayWithHashTable.
        objFade.GetComponent<UIFilledSprite>().fillAmount = v;
    }

    /// <summary>
    /// SetPage runs at once, but the text appears 0.1 s later through delaySetText.
    /// </summary>
    private void CompleteFadeIn()
    {
        StartCoroutine(delaySetText());
        story.SetPage();
    }

    /// <summary>
    /// Ends the wipe-in: clears isAnimation, shows the row text, removes the collider and empties
    /// manager.animation.
    /// </summary>
    IEnumerator delaySetText()
    {
        yield return new WaitForSeconds(0.1f);
        isAnimation = false;
        story.SetText(manager.name, manager.text);
        story.GM.RemoveColider();

        manager.animation = string.Empty;
    }

    /// <summary>
    /// Used by the closing R1/C1 visit; it waits for the panel slide and then resumes auto play
    /// through UpdateStory.
    /// </summary>
    IEnumerator delayUpdateStory(float time)
    {
        yield return new WaitForSeconds(time);
        isAnimation = false;
        story.SetPage();
        UpdateStory();
    }

    // 페이드아웃이 끝났을때 오브젝트 리셋
    private void CompleteFadeOut()
    {
        StartCoroutine(CompleteFadeOut(0.1f));
    }

    /// <summary>
    /// Blanks the text, waits, then puts the sides back at ±1024 with z -50 and empties the fill.
    /// It then hides the character parts, shows a blank background, advances the story and empties
    /// manager.animation.
    /// </summary>
    IEnumerator CompleteFadeOut(float time)
    {
        story.SetText(string.Empty, " ");
        yield return new WaitForSeconds(time);


        int i = 0;
        foreach (GameObject go in objFadeSides)
        {
            int pos = -1;
            if (i % 2 == 0) pos = 1;

            go.transform.localPosition = new Vector3(1024 * pos, go.transform.localPosition.y, -50f);
            i++;
        }

        isAnimation = false;
        
        objFade.GetComponent<UIFilledSprite>().fillAmount = 0.0f;
        story.objStoryCharBody.SetActive(false);
        story.objStoryCharHead.SetActive(false);
        story.objStoryCharL.SetActive(false);
        story.objStoryCharR.SetActive(false);
        story.DrawBGBLANK();
        story.SetPage();
        UpdateStory();
        story.GM.RemoveColider();

        manager.animation = string.Empty;
    }   
    #endregion

    #region EndAnimation
    /// <summary>
    /// Returns 1.0 when the closing slide actually ran and 0.0 when nothing was armed. It also
    /// brings back the three character objects that the call and mail codes hid.
    /// </summary>
    public float EndAnimation()
    {
        if (isEndAnimation)
        {
            isEndAnimation = false;
            iTweenManager.MoveTo(-2, 0.5f, story.objAnimation, "easeInOutQuad");
            story.objStoryChar.SetActive(true);
            story.objStoryCharR.SetActive(true);
            story.objStoryCharL.SetActive(true);

            manager.animation = string.Empty;

            return 1.0f;
        }
        return 0.0f;
    }
    #endregion

    public void ShakeScreen()
    {
        // Shakes objScreen by 0.1 on X and Y for 0.5 s.
        iTween.ShakePosition(objScreen, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
    }

    /// <summary>
    /// Dragging the slider to 1 resets it, clears isAnimation and advances the story; any smaller
    /// value tweens back to 0 over 0.2 s through OnSliderChange.
    /// </summary>
    private void OnSlider()
    {
        if (mSlider.sliderValue == 1)
        {
            OnSliderChange(0); // 슬라이더 값을 0으로 초기화

            StopCoroutine("WaitStart");
            isAnimation = false;

            UpdateStory();
        }
        else
        {
            iTweenManager.PlayWithHashTable(mSlider.sliderValue, 0f, 0.2f, "OnSliderChange", "linear", this.gameObject);
        }
    }

    private void OnSliderChange(float v)
    {
        mSlider.sliderValue = v;
    }

    #region Mail
    /// <summary>
    /// Mail button handler: clears isAnimation, swaps the button for the mail body and fills the
    /// text.
    /// </summary>
    private void OnMail()
    {
        isAnimation = false;

        objMailButton.gameObject.SetActive(false);
        objMailMain.SetActive(true);
        SetMailLabels();
    }

    /// <summary>
    /// Call handler: clears isAnimation and advances the story.
    /// </summary>
    private void OnCall()
    {
        isAnimation = false;
        UpdateStory();
    }

    /// <summary>
    /// Advances the story and turns auto play back on after the call and mail codes turned it off.
    /// </summary>
    private void UpdateStory()
    {
        story.UpdateToStory();
        story.setAutoPlay(true);
    }

    /// <summary>
    /// Clears the clip offset of the mail text's parent panel while keeping its size, and puts the
    /// panel back at y -175 before new mail text is shown.
    /// </summary>
    private void ReSetEmailScroll()
    {
        Vector4 v4d = labelText.transform.parent.gameObject.GetComponent<UIPanel>().clipRange;
        labelText.transform.parent.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, v4d.z, v4d.w);
        labelText.transform.parent.localPosition = new Vector3(0, -175f, 0);
    }

    /// <summary>
    /// Ignored while isAnimation is true, so mail can only be closed after OnMail or after the E0
    /// slide completes.
    /// </summary>
    private void OnEndEmail()
    {
        if (isAnimation == true)
        {
            return;
        }
        story.SetPage();
        UpdateStory();
    }

    /// <summary>
    /// csFixLabelHeight is added only when it is missing, so repeated calls do not stack
    /// components.
    /// </summary>
    private void SetMailLabels()
    {
        labelText.text = manager.text;
        if (labelText.gameObject.GetComponent<csFixLabelHeight>() == null)
            labelText.gameObject.AddComponent<csFixLabelHeight>();
    }
    #endregion
    #region Position
    /// <summary>
    /// Changes only the Y of the animation panel; X and Z are kept.
    /// </summary>
    private void SetPositionAnimationPanel(float position)
    {
        story.objAnimation.transform.localPosition = new Vector3(story.objAnimation.transform.localPosition.x, position, story.objAnimation.transform.localPosition.z);
    }
    private  float GetPositionAnimationPanel()
    {
        return story.objAnimation.transform.localPosition.y;
    }
    #endregion
}
