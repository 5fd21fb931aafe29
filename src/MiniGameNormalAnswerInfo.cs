using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Result of a normal mini-game: bonus flag, success flag, rewards, quiz list and background.
/// </summary>
public class MiniGameNormalAnswerInfo
{
    #region 보너스 모드
    private bool _isBonusMode = false;

    public bool IsBonusMode
    {
        get { return _isBonusMode; }
    }
	
	/// <summary>
	/// 보너스 모드를 활성화합니다. (플래그)
	/// </summary>
    public void setBonusMode()
    {
        // One-way flag; nothing in this class clears it.
        _isBonusMode = true;
    }
    #endregion 보너스모드

    #region 클리어 판정
    private bool _isSuccess = false;
    public bool IsSuccess
    {
        get { return _isSuccess; }
    }
    #endregion

    #region 보상
    private int _addTalkPt = 0;
    private int _addGachaPt = 0;
    private int _talkPt= 0;
    private int _gachaPt = 0;
    private int _hp = 0;

    public int AddGachaPt
    {
        get { return _addGachaPt; }
    }

    public int AddTalkPt
    {
        get { return _addTalkPt; }
    }
    public int GachaPt
    {
        get { return _gachaPt; }
    }

    public int Hp
    {
        get { return _hp; }
    }

    public int TalkPt
    {
        get { return _talkPt; }
    }
    #endregion 보상 end

    #region 문제
    // 실질적으로는 미니게임당 하나의 문제만 내는데, 
    // 확장성을 위해 여러개의 문제도 보여줄 수 있는 자료구조
    // (Linq의 Count를 쓰면 성능 큰 저하 위험)
    List<MiniGameNormalQuizInfo> _quizList = new List<MiniGameNormalQuizInfo>();

    /// <summary>
    /// 퀴즈할 문제를 추가한다.
    /// </summary>
    /// <param name="quiz">추가할 문제</param>
    public void AddQuiz(MiniGameNormalQuizInfo quiz)
    {
        _quizList.Add(quiz);
    }

    /// <summary>
    /// 준비된 문제의 개수를 반환한다.
    /// </summary>
    /// <returns></returns>
    public int getQuizCount()
    {
        return _quizList.Count;
    }

    /// <summary>
    /// index에 해당하는 문제를 반환한다.
    /// 만약,없다면 빈 문제를 반환.
    /// </summary>
    /// <param name="index">index</param>
    /// <returns>index에 해당하는 문제, 없다면 빈 문제를 반환.</returns>
    public MiniGameNormalQuizInfo getQuizAtIndex(int index)
    {
        // An index at or past the end yields a new empty quiz, not an exception. A negative index
        // is not checked and throws.
        if (index >= _quizList.Count)
        {
            return new MiniGameNormalQuizInfo();
        }

        // Returns the stored instance, not a copy.
        return _quizList[index];
    }

    #endregion


    string _bg = string.Empty;

    public string Bg
    {
        get { return _bg; }
        set { _bg = value; }
    }
	
	/// <summary>
	/// 미니게임 성립에 따른 보상을 할당
	/// bonus는 정답을 맞추성 성공한 경우에만 해당하기 때문에 없음
	/// </summary>
	/// <param name="isSuccess"> 미니 게임 결과</param>
    /// <param name="addTalk">추가된 토크아이템 개수</param>
    /// <param name="addGacha">추가된 뽑기 개수</param>
    /// <param name="talk">현재 유저의 토크 개수 결과</param>
    /// <param name="gacha">현재 유저의 뽑기 개수 결과</param>
    /// <param name="hp">현재 HP</param>
    public void setPoints(bool isSuccess, int addTalk, int addGacha, int talk, int gacha, int hp)
    {
        // Overwrites every reward field at once; Add values are the amounts gained, the others the
        // totals after the game.
        _isSuccess = isSuccess;
        _addTalkPt = addTalk;
        _addGachaPt = addGacha;
        _talkPt = talk;
        _gachaPt = gacha;
        _hp = hp;
    }
}
