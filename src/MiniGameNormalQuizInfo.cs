using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 평범한 미니게임의 한 문제에 대해서 담는 클래스
/// </summary>
public class MiniGameNormalQuizInfo 
{
	//queston_word[1..5]
    private string[] _list = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

    /// <summary>
    /// Returns the internal array, so callers that write to it change this quiz.
    /// </summary>
    public string[] List { get { return _list; } }

	//answer
    private string _answer = string.Empty;

    public string Answer { get { return _answer; } }

    public MiniGameNormalQuizInfo()
    {
        _answer = string.Empty;
    }

    /// <summary>
    /// 평범한 미니게임의 한 문제에 대해서 담는 클래스
    /// </summary>
    /// <param name="strList">질문에 대한 보기</param>
    /// <param name="answer">질문에 대한 답</param>
    public MiniGameNormalQuizInfo(string[] strList, string answer)
    {
        // Always five slots: extra entries in strList are dropped and missing ones stay
        // string.Empty. A null strList throws.
        for (int i = 0; i < _list.Length ; ++i)
        {
            if (i < strList.Length)
            {
                _list[i] = strList[i];
            }
        }
        // answer is stored as given and may be null.
        _answer = answer;
    }

    public void showLog()
    {
        Debug.Log("@@@@@@@@");
        Debug.Log(_answer);

        foreach( string a in _list) {
            Debug.Log(a);
        }
    }
}
