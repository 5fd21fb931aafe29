/*
 * Runs a timed sorting mini game that compares items on a rail with a target item. On Start it can
 * show a one-time tip, then asks the server for settings; the reply sets the time limit, the item
 * count and the combo window, and a start popup begins the round. Each left or right input checks
 * the front item against the target: a correct sort removes it, shifts the rest forward and adds a
 * new item at the back, while a mistake leaves it in place and resets the combo. Hits in a row
 * build a combo that adds to the score and starts fever at ten, and the combo breaks if no hit
 * lands within the window. When the timer runs out, the score and play_info go to the result
 * scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csMiniTeaTimeManager : csSceneBase
{

    /// <summary>
    /// Vertical spacing between rail slots. Slot i sits at _fInitY plus i times this value, so the
    /// defaults give -200, -160, -120 and so on.
    /// </summary>
    [SerializeField]
    private float _fPadding = 40;
    [SerializeField]
    private float _fMaxTime = 40.0f;
    [SerializeField]
    private GameObject _objRail;
    [SerializeField]
    private GameObject _objThink;
    [SerializeField]
    private float _fInitY = -200;
    /// <summary>
    /// Depth of the front slot. Each later slot is one lower, so with the defaults 11 items get
    /// depths 20 down to 10.
    /// </summary>
    [SerializeField]
    private int _nInitDepth = 20;
    /// <summary>
    /// Number of items kept on the rail. It also sets the scale step, which is 0.2 divided by this
    /// count.
    /// </summary>
    [SerializeField]
    private int _nInitNum = 11;
    /// <summary>
    /// Seconds allowed between hits before the combo breaks. The server's combo_time replaces it.
    /// </summary>
    [SerializeField]
    private float _fComboFailTime = 1.0f;
    [SerializeField]
    private string strRailNormalSpriteName = string.Empty;
    [SerializeField]
    private string strRailFeverSpriteName = string.Empty;

    [SerializeField]
    private UISprite _spriteTimer;
    [SerializeField]
    private UILabel _labelScore;
    [SerializeField]
    private GameObject _objFeverBG;
    [SerializeField]
    private UISprite _spriteFeverRail;
    [SerializeField]
    private GameObject _objFeverRailEffect;
    [SerializeField]
    private UISprite _spriteChar;


    /// <summary>
    /// The target that every front item is compared against. It is replaced after each left-side
    /// match.
    /// </summary>
    private csTeaItem itemThink;
    /// <summary>
    /// Rail items from front to back. Index 0 is the item the player sorts.
    /// </summary>
    private List<csTeaItem> arrayItems = new List<csTeaItem>();

    private CharSelect eCurrentChar = CharSelect.CHAR1;

    private int nScore = 0;
    private int nCombo = 0;
    private float fTimer = 0.0f;
    private bool isStartGame = false;
    private float fComboTimer = 0.0f;
    private bool isTimeOver = false;
    private bool isPause = false;
    private csMiniGameButtonSound mButtonSound;
    private Vector3 vecHeart = Vector3.zero;
    private bool isFever = false;
    /// <summary>
    /// Server item_cnt, passed to every csTeaItem.Init call.
    /// </summary>
    private int nItemCount = 0;
    private MiniGamePlayInfo play_info = new MiniGamePlayInfo();
    private float fHeartBitDefaultTime = 1.1f;
    private string strGameIndex = string.Empty;

    private static Action<bool> abw;

    protected override void Awake()
    {
        base.Awake();

        GM.isQuitSafeMode = true;



        this.eCurrentChar = (CharSelect)GM.GameInfo.CurrentStoryInfo.CurrentChar;
        this.ChangeFace(((int)eCurrentChar).ToString() + "_1");
    }
    protected override void Start()
    {
        base.Start();

        // Must be on the same GameObject; CheckTea, PlayWrong and CountCombo use it without a null
        // check.
        this.mButtonSound = base.gameObject.GetComponent<csMiniGameButtonSound>();


        // The tip popup appears only when CheckTutorial returns 0 or less. The tip is marked as
        // seen before it shows, and the server request waits for the popup to close.
        if (GM.CheckTutorial(csGameManager.eTutorialType.MiniGameTeaTime) <= 0)
        {
            GM.SetTutorial(csGameManager.eTutorialType.MiniGameTeaTime);

            //tutorial show
            var obj = csTipAll.getObjectFromPrefab(MAINPANEL);

            var script = obj.GetComponent<csTipAll>();
            script.SetMode(csTipAll.Mode.Tip_MiniGame);

            script.evClosed += () =>
            {
                this.SendStartTeaTime();
            };

            return;
        }

        this.SendStartTeaTime();

    }

    protected override void Update()
    {
        // Escape opens the pause popup. While isPause is true, the rest of Update, including
        // base.Update and all timers, is skipped until the continue event.
        if (Input.GetKeyUp("escape") && !this.isPause)
        {
            this.OnPause();
            return;
        }
        if (this.isPause)
        {
            return;
        }

        base.Update();

        if (!this.isTimeOver && this.isStartGame)
        {
            this.play_info.PlayTime += Time.deltaTime;


            // Time over is tested before the decrement. Clearing isStartGame stops SetTimeOver
            // from running again.
            if (this.fTimer <= 0.0f) //타임오버
            {
                this.isStartGame = false;
                this.isTimeOver = true;

                SetTimeOver();
                return;
            }
            else if (this.fTimer > 0.0f) //게임진행중
            {

                this.fTimer -= Time.deltaTime;

                this._spriteTimer.fillAmount = (this.fTimer / this._fMaxTime);



                // The combo timer runs only during a combo, and every hit zeroes it in CountCombo.
                // For example, with a 1 second window the combo breaks once 1 second passes
                // without a hit.
                if (this.nCombo > 0) //카운트 올라감.
                {
                    this.fComboTimer += Time.deltaTime;
                }



                // A timeout goes through ResetCombo, which also counts a wrong in play_info and
                // ends fever.
                if (this.nCombo > 0 && this.fComboTimer >= this._fComboFailTime) //연속타이밍이 넘어감.  게이지 줄어들어서 연속이 도중 종료됨.
                {
                    this.ResetCombo();
                }
            }
        }
    }


    private void StartGame()
    {
        var obj = csStartGame.getObjectFromPrefab(MAINPANEL);
        var script = obj.GetComponent<csStartGame>();
        script.evStartGame += () =>
        {
            this.InitMiniGameState();
        };
    }


    /// <summary>
    /// EndFever runs first so a new round starts with the normal rail visuals. Old rail items are
    /// destroyed before the new ones are built.
    /// </summary>
    private void InitMiniGameState()
    {
        //Init
        this.EndFever();
        this._labelScore.text = "0";
        this.nScore = 0;
        this.nCombo = 0;
        this.fTimer = this._fMaxTime;
        this.fComboTimer = 0.0f;
        this.isTimeOver = false;




        if (this.arrayItems.Count > 0)
        {
            foreach (var item in arrayItems)
            {
                Destroy(item.gameObject);
            }
            this.arrayItems.Clear();
        }


        // Builds the rail from front to back. Item i gets y = _fInitY + _fPadding * i, depth
        // _nInitDepth - i and scale 1 - i * 0.2 / _nInitNum; with 11 items the last gets y 200,
        // depth 10 and scale about 0.82.
        for (int i = 0; i < this._nInitNum; i++)
        {
            this.OnAddItem(this._fInitY + this._fPadding * i, this._nInitDepth - i, 1.0f - i * (0.2f / this._nInitNum));
        }


        // The target is created after the rail and before isStartGame, so CheckTea has a target
        // once play starts.
        this.SetThinkTea();

        this.isStartGame = true;
    }



    /// <summary>
    /// Reports the score to the Google Play Games leaderboard only when C.IsGPMode is true. The
    /// time-over event then moves to story loading with game kind T, the game index, the score as
    /// text and play_info.
    /// </summary>
    private void SetTimeOver()
    {
        if (C.IsGPMode)
        {
            MyDebug.Log("SetTimeOver ReportScore");

            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(this.nScore, "LEADERBOARD_ID_TEATIME", success =>
            {
                MyDebug.Log("teatime ReportScore success : " + success);
            });
        }


        GameObject obj = csTimeOver.getObjectFromPrefab(MAINPANEL);
        var script = obj.GetComponent<csTimeOver>();
        script.evGameOver += () =>
        {
            GM.MoveScene(csGameManager.SceneState.STORY_LOAD, (csSceneSwapData)new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.MINI_GAME_RESULT, "T", strGameIndex, this.nScore.ToString(), this.play_info));
        };
    }


    /// <summary>
    /// Creates the new target at fixed y 0, depth 30 and scale 1 under _objThink, releases any old
    /// target, then stores the new one.
    /// </summary>
    private void SetThinkTea()
    {
        var gobj = csTeaItem.getObjectFromPrefab(this._objThink);
        var script = gobj.GetComponent<csTeaItem>();

        script.Init(0.0f, 30, 1.0f, this.nItemCount);

        if (this.itemThink != null)
        {
            this.itemThink.Release();
            this.itemThink = null;
        }

        this.itemThink = script;
    }

    private void OnAddItem(float y, int depth, float size)
    {
        var gobj = csTeaItem.getObjectFromPrefab(this._objRail);
        var script = gobj.GetComponent<csTeaItem>();
        script.Init(y, depth, size, this.nItemCount);


        this.arrayItems.Add(script);
    }

    /// <summary>
    /// Called after the front item is removed. Each remaining item moves forward by one slot of
    /// spacing and one scale step, then a new item fills the back slot one depth below the current
    /// last item, keeping the rail at _nInitNum items.
    /// </summary>
    private void OnMoveItems()
    {
        foreach (var item in this.arrayItems)
        {
            item.MoveItem(this._fPadding, 0.2f / this._nInitNum);
        }

        this.OnAddItem(this._fInitY + this._fPadding * (this._nInitNum - 1), this.GetLastDepth() - 1, 1.0f - (this._nInitNum - 1) * (0.2f / this._nInitNum));

    }




    /// <summary>
    /// Input is ignored while the front item is animating. TouchLeftCnt counts each press that
    /// passes that check, right or wrong, and the item leaves the rail only when CheckTea returns
    /// true.
    /// </summary>
    private void OnMoveLeft()
    {
        var item = this.arrayItems[0];
        if (item.isAnimation)
            return;

        this.play_info.TouchLeftCnt += 1;


        if (!this.CheckTea(item, true))
        {
            return;
        }



        item.MoveLeft();

        this.arrayItems.RemoveAt(0);

        this.OnMoveItems();

    }

    private void OnMoveRight()
    {
        var item = this.arrayItems[0];
        if (item.isAnimation)
            return;

        this.play_info.TouchRightCnt += 1;

        if (!this.CheckTea(item, false))
        {
            return;
        }

        item.MoveRight();

        this.arrayItems.RemoveAt(0);

        this.OnMoveItems();
    }



    /// <summary>
    /// Left is correct when the item's type equals the target's type, and right is correct when it
    /// differs. A left match also replaces the target, while a correct right keeps it. Both correct
    /// cases score, play the fever or normal sound and spawn a pang effect; both wrong cases call
    /// PlayWrong and item.OnWrong and return false.
    /// </summary>
    private bool CheckTea(csTeaItem item, bool is_left)
    {
        if (item.GetTeaType() == this.itemThink.GetTeaType())
        {
            if (is_left)
            {
                item.PlayParticle();

                this.itemThink.Release();
                this.itemThink = null;

                this.SetThinkTea();

                this.SetScore();

                if (isFever)
                {
                    this.mButtonSound.Play(csMiniGameButtonSound.SEType.TeaTime_Fever);
                }
                else
                {
                    this.mButtonSound.Play(csMiniGameButtonSound.SEType.TeaTime_Ok);
                }

                csPang.getObjectFromPrefab(this._objRail);

                return true;
            }
        }


        if (item.GetTeaType() == this.itemThink.GetTeaType() && !is_left)
        {
            this.PlayWrong();
            item.OnWrong();

            return false;
        }
        else if (item.GetTeaType() != this.itemThink.GetTeaType() && is_left)
        {
            this.PlayWrong();
            item.OnWrong();

            return false;
        }



        if (item.GetTeaType() != this.itemThink.GetTeaType() && !is_left)
        {
            if (isFever)
            {
                this.mButtonSound.Play(csMiniGameButtonSound.SEType.TeaTime_Fever);
            }
            else
            {
                this.mButtonSound.Play(csMiniGameButtonSound.SEType.TeaTime_Ok);
            }

            item.PlayParticle();

            this.SetScore();

            csPang.getObjectFromPrefab(this._objRail);

            return true;
        }

        return false;
    }

    /// <summary>
    /// A wrong sort shows the _3 face, plays the wrong sound and resets the combo, which also
    /// counts a wrong in play_info.
    /// </summary>
    private void PlayWrong()
    {
        this.ChangeFace(((int)eCurrentChar).ToString() + "_3");
        this.mButtonSound.Play(csMiniGameButtonSound.SEType.TeaTime_Wrong);

        this.ResetCombo();
    }




    /// <summary>
    /// Each hit is worth 1, plus 5 for every full ten of combo, counted after the combo rises. Hits
    /// 1 to 9 give 1, hits 10 to 19 give 6, and hit 20 gives 11.
    /// </summary>
    private void SetScore()
    {
        this.CountCombo();

        this.nScore += 1;

        play_info.CorrectCnt += 1;


        var comboScore = nCombo / 10;

        if (comboScore > 0)
            this.nScore += comboScore * 5;


        this._labelScore.text = this.nScore.ToString();

    }


    /// <summary>
    /// Zeroes the combo timer, raises the combo and shows its counter. At each multiple of ten it
    /// shows the _2 face, plays the combo sound and opens csCry. Fever starts when the combo is ten
    /// or more and fever is not already on.
    /// </summary>
    private void CountCombo()
    {

        this.fComboTimer = 0.0f;

        this.nCombo += 1;

        csCombo combo = csCombo.getObjectFromPrefab(MAINPANEL).GetComponent<csCombo>();
        combo.Init(this.nCombo);


        if (nCombo % 10 == 0)
        {
            //10콤보, 20콤보, 30콤보,,
            this.ChangeFace(((int)eCurrentChar).ToString() + "_2");
            this.mButtonSound.PlayCombo(nCombo);

            var cry = csCry.getObjectFromPrefab(MAINPANEL).GetComponent<csCry>();
            cry.Init(nCombo);
        }


        if (nCombo >= 10 && !isFever)
        {
            this.StartFever();
        }
    }

    private void ChangeFace(string name)
    {
        CancelInvoke("ReturnFace");

        this._spriteChar.spriteName = name;

        Invoke("ReturnFace", 1.0f);
    }
    private void ReturnFace()
    {
        this._spriteChar.spriteName = ((int)this.eCurrentChar).ToString() + "_1";
    }

    /// <summary>
    /// Saves the longest combo before clearing it. WrongCnt rises on every reset, including a
    /// timeout with no wrong input, and any fever ends.
    /// </summary>
    private void ResetCombo()
    {
        if (this.play_info.MaxCombo < this.nCombo)
            this.play_info.MaxCombo = this.nCombo;

        this.play_info.WrongCnt += 1;

        this.fComboTimer = 0.0f;
        this.nCombo = 0;

        if (isFever)
        {
            this.EndFever();
        }
    }

    /// <summary>
    /// Switches the rail sprite to the fever one, shows the fever background and rail effect, and
    /// spawns csFever under the rail.
    /// </summary>
    private void StartFever()
    {
        isFever = true;
        this._objFeverBG.SetActive(true);

        csFever.getObjectFromPrefab(this._objRail);



        this._spriteFeverRail.spriteName = strRailFeverSpriteName;
        this._objFeverRailEffect.SetActive(true);

    }

    private void EndFever()
    {
        this.isFever = false;

        this._spriteFeverRail.spriteName = this.strRailNormalSpriteName;



        this._objFeverBG.SetActive(false);
        this._objFeverRailEffect.SetActive(false);

    }

    /// <summary>
    /// Requires a non-empty rail. OnMoveItems calls it after removing the front item, so _nInitNum
    /// must be at least 2.
    /// </summary>
    private int GetLastDepth()
    {
        return this.arrayItems[this.arrayItems.Count - 1].GetDepth();
    }





    /// <summary>
    /// The flag is set before the popup opens so the next Update returns early; only the continue
    /// event clears it.
    /// </summary>
    private void OnPause()
    {
        this.isPause = true;

        GameObject obj = csPause.getObjectFromPrefab(MAINPANEL);
        var script = obj.GetComponent<csPause>();
        script.evContinue += () =>
        {
            this.isPause = false;
        };
    }




    private void SendStartTeaTime()
    {
        string[] pstrKeyValue = new string[] {
                "game_kind", "T",
            };

        GM.NetManager.SendPacket(pstrKeyValue, csNetManager.Url_Type.MiniGame2StartTeaTime, gameObject, ReceivData);
    }

    /// <summary>
    /// Returns false only for a null or empty reply. The limit, item count and combo window are
    /// stored before StartGame, because InitMiniGameState and item creation read them.
    /// </summary>
    private bool ReceivData(csNetManager.Url_Type type, string jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
            return false;

        JSONObject jsonObject = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jsonObject))
        {
            // Handle response by type
            switch (type)
            {
                case csNetManager.Url_Type.MiniGame2StartTeaTime:
                    {


                        var tStoryGIdx = jsoUtil.jsoStringRead(jsonObject, "res_data", "g_idx");
                        var limitTime = jsoUtil.jsoIntRead(jsonObject, "res_data", "limit_time");
                        var itemCnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "item_cnt");
                        var changeCnt = jsoUtil.jsoIntRead(jsonObject, "res_data", "change_cnt");
                        var combo_time = jsoUtil.jsoIntRead(jsonObject, "res_data", "combo_time");
                        var use_hp = jsoUtil.jsoIntRead(jsonObject, "res_data", "use_hp");
                        var hp = jsoUtil.jsoIntRead(jsonObject, "res_data", "hp");


                        this.strGameIndex = tStoryGIdx;

                        this._fMaxTime = limitTime;
                        this.nItemCount = itemCnt;
                        // combo_time is read as an integer, so the combo window is a whole number
                        // of seconds.
                        this._fComboFailTime = combo_time;

                        GM.GameInfo.UserInfo.HP = hp;


                        this.StartGame();


                        break;
                    }
            }

        }
        return true;


    }
}
