/*
 * Runs a timed quiz mini game. On Start it asks the server for a question set, and the reply fills
 * arrayQuizInfos, sets the round's time limit and opens a start popup whose event resets state,
 * shuffles the questions and shows the first one. Update counts down the overall timer and a
 * five-second clock for each question while no answer popup is open. A chosen answer or an expired
 * clock leads to DrawCorrect or DrawWrong, and closing that popup moves to the next question,
 * reshuffling after every question has been shown. When the overall timer runs out, the score and
 * play_info go to the result scene.
 */
using System;
using UnityEngine;

/*
    Q&A 퀴즈
*/

public class csMiniQuizManager : csSceneBase
{

    /// <summary>
    /// Overall round length in seconds. ReceivData replaces it with the server's limit_time before
    /// the round starts, and Update uses it as the divisor for the timer fill.
    /// </summary>
    [SerializeField]
    private float _fMaxTime = 40.0f;
    [SerializeField]
    private UISprite _spriteTimer;
    [SerializeField]
    private UISprite _spriteClock;
    /// <summary>
    /// InitClock joins this prefix with the starting digit to pick the clock sprite.
    /// </summary>
    [SerializeField]
    private string strClockNumSpriteName = string.Empty;

    [SerializeField]
    private UILabel _labelScore;
    [SerializeField]
    private UILabel _labelQuestionType;
    [SerializeField]
    private UILabel _labelQuestion;
    [SerializeField]
    private UISprite _spriteCheck;
    /// <summary>
    /// Holds four labels, indexes 0 to 3, which match Answer1 to Answer4 and the answer numbers 1
    /// to 4 that OnAnswer receives.
    /// </summary>
    [SerializeField]
    private UILabel[] _labelAnswers;

    [SerializeField]
    private UISprite _spriteChar;

    /// <summary>
    /// Its integer value is the prefix of the face sprite names: suffix _1 is the resting face, _2
    /// is shown on a correct answer and _3 on a wrong one.
    /// </summary>
    private CharSelect eCurrentChar = CharSelect.CHAR1;

    private QuizInfo[] arrayQuizInfos;

    private int nScore = 0;
    private float fTimer = 0.0f;
    /// <summary>
    /// Countdown for the current question in seconds, reset to 5 by InitClock. nCurrentClockTime
    /// holds the digit now drawn, so the sprite is swapped only when that digit changes.
    /// </summary>
    private float fClockTime = 5.0f;
    private int nCurrentClockTime = 5;
    private bool isStartGame = false;
    private bool isTimeOver = false;
    private Vector3 vecHeart = Vector3.zero;
    private int nQuizCount = 0;
    /// <summary>
    /// Number of questions received from the server. nQuizCount indexes arrayQuizInfos and wraps to
    /// zero when it reaches this count.
    /// </summary>
    private int nQuizMax = 0;
    private bool isPause = false;
    /// <summary>
    /// True while a correct or wrong popup is open. Update keeps the overall timer running but
    /// freezes the question clock.
    /// </summary>
    private bool isAnswer = false;
    private bool isQuizeTime = false;


    private MiniGamePlayInfo play_info = new MiniGamePlayInfo();
    private float fHeartBitDefaultTime = 1.1f;
    private string strGameIndex = string.Empty;

    private static Action<bool> abp;


    protected override void Awake()
    {
        base.Awake();


        GM.isQuitSafeMode = true;

        // The character is read first, because the face sprite names are built from its number.
        this.eCurrentChar = (CharSelect)GM.GameInfo.CurrentStoryInfo.CurrentChar;
        this.ChangeFace(((int)eCurrentChar).ToString() + "_1");

    }


    protected override void Start()
    {
        base.Start();


        // The check mark stays hidden until OnAnswer places it on a chosen row.
        this._spriteCheck.gameObject.SetActive(false);


        // Nothing else runs until the server replies; ReceivData then starts the game flow.
        this.SendStartQuiz();

    }
    protected override void Update()
    {
        // Escape opens the pause popup. While isPause is true, the rest of Update, including
        // base.Update and both timers, is skipped until the popup's continue event clears the
        // flag.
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


            // Time over is tested before the decrement, so it fires on the frame after fTimer
            // reaches zero or below. Clearing isStartGame stops SetTimeOver from running again.
            if (this.fTimer <= 0.0f) //타임오버
            {
                this.isStartGame = false;
                this.isTimeOver = true;

                this.SetTimeOver();
                return;
            }
            else if (this.fTimer > 0.0f) //게임진행중
            {

                this.fTimer -= Time.deltaTime;

                // The fill falls from 1 at the start toward 0. For example, a 40 second limit with
                // 10 seconds left gives 0.25.
                this._spriteTimer.fillAmount = (this.fTimer / this._fMaxTime);


                if (this.isAnswer)
                    return;



                fClockTime -= Time.deltaTime;

                // Running out of time on a question counts as a wrong answer. DrawWrong sets
                // isAnswer, so this fires once per question.
                if (this.fClockTime <= 0.0f)
                {
                    DrawWrong();
                }
                else
                {
                    this.SetClock();
                }


            }
        }

    }


    private void StartGame()
    {

        // The round begins from the start popup's event. Shuffling comes before GetQuestion
        // because GetQuestion reads the slot at nQuizCount.
        var obj = csStartGame.getObjectFromPrefab(MAINPANEL);
        var script = obj.GetComponent<csStartGame>();
        script.evStartGame += () =>
        {
            this.InitMiniGameState();
            this.ShuffleArray();
            this.GetQuestion();
        };

    }


    /// <summary>
    /// isStartGame is set last, so Update counts down only after the score, timer and clock have
    /// been reset.
    /// </summary>
    private void InitMiniGameState()
    {
        //초기화.
        this._labelScore.text = "0";
        this.nScore = 0;
        this._spriteCheck.gameObject.SetActive(false);
        this.fTimer = this._fMaxTime;


        this.InitClock();

        this.nQuizCount = 0;
        this.isTimeOver = false;
        this.isStartGame = true;


    }

    private void InitClock()
    {
        this.fClockTime = 5.0f;
        this.nCurrentClockTime = 5;
        this._spriteClock.spriteName = this.strClockNumSpriteName + this.nCurrentClockTime.ToString();
    }

    /// <summary>
    /// Example: with 10 questions, after index 9 the count reaches 10, so it wraps to 0 and the
    /// array is reshuffled. Questions can then repeat in a new order until time runs out.
    /// </summary>
    private void SetNextQuiz()
    {
        this._spriteCheck.gameObject.SetActive(false);

        this.nQuizCount += 1;

        if (this.nQuizCount >= nQuizMax)
        {
            this.nQuizCount = 0;
            this.ShuffleArray();
        }

        // UI 수정
        this.GetQuestion();

        this.InitClock();
    }

    private void GetQuestion()
    {
        // Requires at least one question in arrayQuizInfos, because the slot at nQuizCount is read
        // directly.
        var item = this.arrayQuizInfos[this.nQuizCount];
        _labelQuestionType.text = this.GetQuizType(item.QType);
        _labelQuestion.text = item.Question;
        _labelAnswers[0].text = item.Answer1;
        _labelAnswers[1].text = item.Answer2;
        _labelAnswers[2].text = item.Answer3;
        _labelAnswers[3].text = item.Answer4;
    }

    /// <summary>
    /// Maps the numeric q_type text to a localized category label wrapped in brackets. Null or
    /// empty becomes 0, which falls to the default label, as does any value outside 1 to 5. Text
    /// that is not a number makes int.Parse throw.
    /// </summary>
    private string GetQuizType(string type)
    {
        if (string.IsNullOrEmpty(type))
            type = "0";

        string strtype = string.Empty;


        //q_type	Quiz 종류 (1 : 구어체, 2 : 유행어, 3 : 속담, 4 : 상식, 5 : 숙어, 6 : 그외)
        switch (int.Parse(type))
        {
            case 1:
                strtype = csGameManager.GetString("MG00010");
                break;
            case 2:
                strtype = csGameManager.GetString("MG00011");
                break;
            case 3:
                strtype = csGameManager.GetString("MG00012");
                break;
            case 4:
                strtype = csGameManager.GetString("MG00013");
                break;
            case 5:
                strtype = csGameManager.GetString("MG00014");
                break;
            default:
                strtype = csGameManager.GetString("MG00015");
                break;
        }


        strtype = "[" + strtype + "]";

        return strtype;
    }




    /// <summary>
    /// The digit shown is the integer part plus one, so 4.3 seconds shows 5 and 0.2 shows 1. Each
    /// time the digit changes, the sprite is swapped and the ClockTimeScale tween plays once.
    /// </summary>
    private void SetClock()
    {
        int nTime = (int)this.fClockTime;

        if (this.nCurrentClockTime == nTime + 1)
            return;

        this.nCurrentClockTime = nTime + 1;
        this._spriteClock.spriteName = "mini_game_txt_time" + ((int)this.fClockTime + 1);




        var clockGrow = this._spriteClock.gameObject;
        iTweenEvent.GetEvent(clockGrow, "ClockTimeScale").Play();
    }

    /// <summary>
    /// Any pending revert is cancelled first, so every face change gets a full second before
    /// ReturnFace restores the _1 sprite.
    /// </summary>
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
    /// Counts a wrong answer, sets isAnswer to freeze the clock, and waits for the popup's close
    /// event to clear the flag and advance. The score does not change.
    /// </summary>
    private void DrawWrong()
    {
        this.play_info.WrongCnt += 1;

        this.isAnswer = true;
        this.ChangeFace(((int)eCurrentChar).ToString() + "_3");

        var obj = csWrong.getObjectFromPrefab(MAINPANEL);
        var script = obj.GetComponent<csWrong>();
        script.evClose += () =>
        {
            this.isAnswer = false;

            this.SetNextQuiz();
        };
    }
    /// <summary>
    /// SetScore runs while the popup is still open, so it reads the point value of the current
    /// nQuizCount question before SetNextQuiz advances.
    /// </summary>
    private void DrawCorrect()
    {
        this.play_info.CorrectCnt += 1;

        this.isAnswer = true;
        this.ChangeFace(((int)eCurrentChar).ToString() + "_2");

        var obj = csCorrect.getObjectFromPrefab(MAINPANEL);
        var script = obj.GetComponent<csCorrect>();
        script.evClose += () =>
        {
            this.isAnswer = false;

            this.SetNextQuiz();
        };


        this.SetScore();
    }



    /// <summary>
    /// Reports the score to the Google Play Games leaderboard only when C.IsGPMode is true. The
    /// time-over popup's event then moves to story loading with game kind D, the server's game
    /// index, the score as text and play_info.
    /// </summary>
    private void SetTimeOver()
    {
        if (C.IsGPMode)
        {
            MyDebug.Log("SetTimeOver ReportScore");

            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(this.nScore, "LEADERBOARD_ID_QUIZ", success =>
            {
                MyDebug.Log("teatime ReportScore success : " + success);
            });
        }


        GameObject obj = csTimeOver.getObjectFromPrefab(MAINPANEL);
        var script = obj.GetComponent<csTimeOver>();
        script.evGameOver += () =>
        {
            GM.MoveScene(csGameManager.SceneState.STORY_LOAD, (csSceneSwapData)new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.MINI_GAME_RESULT, "D", strGameIndex, this.nScore.ToString(), this.play_info));
        };
    }

    private void SetScore()
    {
        // Point arrives from the server as text, and int.Parse throws if it is empty or not a
        // number. For example, a score of 30 plus a point value of 10 shows 40.
        this.nScore += int.Parse(this.arrayQuizInfos[this.nQuizCount].Point);
        this._labelScore.text = this.nScore.ToString();
    }




    /// <summary>
    /// Replaces arrayQuizInfos with the array the helper returns. The cast expects GetArrObj to
    /// hand back a QuizInfo array.
    /// </summary>
    private void ShuffleArray()
    {
        var suffle = new ShuffleArray();
        suffle.SetArrObj(this.arrayQuizInfos);
        suffle.SetShuffle();
        this.arrayQuizInfos = (QuizInfo[])suffle.GetArrObj();

    }
    /// <summary>
    /// param is the chosen answer number as text, from 1 to 4. It indexes _labelAnswers after
    /// subtracting one, and it is compared as text with CorrectAnswer, so correct_answer must use
    /// the same form, such as 2.
    /// </summary>
    private void OnAnswer(string param)
    {
        // Moves the check mark to the chosen row's height and keeps its x and z.
        var posY = this._labelAnswers[int.Parse(param) - 1].gameObject.transform.position;
        var retopos = this._spriteCheck.transform.position;
        retopos.y = posY.y;
        this._spriteCheck.transform.position = retopos;
        this._spriteCheck.gameObject.SetActive(true);



        if (this.arrayQuizInfos[this.nQuizCount].CorrectAnswer.Equals(param))
        {
            //정답
            this.DrawCorrect();
        }
        else
        {
            //오답
            this.DrawWrong();
        }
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

    /// <summary>
    /// Requests the quiz set with game kind D, and the reply goes to ReceivData.
    /// </summary>
    private void SendStartQuiz()
    {
        string[] pstrKeyValue = new string[] {
                "game_kind", "D",
            };

        GM.NetManager.SendPacket(pstrKeyValue, csNetManager.Url_Type.MiniGame2StartDialog, gameObject, ReceivData);
    }

    /// <summary>
    /// Returns false only for a null or empty reply. Otherwise it returns true, and the game starts
    /// only when the result check passes.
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
                case csNetManager.Url_Type.MiniGame2StartDialog:
                    {
                        var soulCollectionGIdx = jsoUtil.jsoStringRead(jsonObject, "res_data", "g_idx");
                        var limitTime = jsoUtil.jsoIntRead(jsonObject, "res_data", "limit_time");
                        var useHp = jsoUtil.jsoIntRead(jsonObject, "res_data", "use_hp");
                        var serverHp = jsoUtil.jsoIntRead(jsonObject, "res_data", "hp");
                        // question_cnt sets both the array size and nQuizMax, so the wrap in
                        // SetNextQuiz matches the number of questions read.
                        var count = jsoUtil.jsoIntRead(jsonObject, "res_data", "question_cnt");




                        this.nQuizMax = count;


                        if (this.arrayQuizInfos != null)
                        {
                            this.arrayQuizInfos = null;
                        }
                        this.arrayQuizInfos = new QuizInfo[count];


                        // Each question is read from res_data.questions at index i. All of its
                        // fields are kept as text and parsed later where they are used.
                        for (int i = 0; i < count; i++)
                        {
                            QuizInfo item = new QuizInfo();

                            var qtype = jsoUtil.jsoStringRead(jsonObject, "res_data", "questions", i, "q_type");
                            var question = jsoUtil.jsoStringRead(jsonObject, "res_data", "questions", i, "question");
                            var cAnswer = jsoUtil.jsoStringRead(jsonObject, "res_data", "questions", i, "correct_answer");

                            var answer1 = jsoUtil.jsoStringRead(jsonObject, "res_data", "questions", i, "answer_1");
                            var answer2 = jsoUtil.jsoStringRead(jsonObject, "res_data", "questions", i, "answer_2");
                            var answer3 = jsoUtil.jsoStringRead(jsonObject, "res_data", "questions", i, "answer_3");
                            var answer4 = jsoUtil.jsoStringRead(jsonObject, "res_data", "questions", i, "answer_4");

                            var point = jsoUtil.jsoStringRead(jsonObject, "res_data", "questions", i, "point");


                            item.QType = qtype;
                            item.Question = question;
                            item.CorrectAnswer = cAnswer;
                            item.Answer1 = answer1;
                            item.Answer2 = answer2;
                            item.Answer3 = answer3;
                            item.Answer4 = answer4;
                            item.Point = point;


                            this.arrayQuizInfos[i] = item;
                        }

                        this.strGameIndex = soulCollectionGIdx;
                        // The server limit replaces the inspector default before StartGame, so the
                        // countdown and the timer fill both use it.
                        this._fMaxTime = limitTime;

                        GM.GameInfo.UserInfo.HP = serverHp;

                        this.StartGame();


                        break;
                    }
            }

        }
        return true;


    }

}
