/*
 * Holds story scene rows and mini-game and fashion-check results on one object that Awake keeps
 * alive across scene loads. The normal-answer and fashion-check objects are built once and only
 * exposed for reading, while bonus and story info start null and are assigned from outside.
 */
using System.Collections.Generic;
using UnityEngine;

public class csStoryDatas : MonoBehaviour
{
    /// <summary>
    /// 보너스 미니 게임 데이터  null이 아니라면 보너스 미니게임 중임.	
    /// </summary>
    private MiniGameBonusInfo _miniBonusInfo;

    public MiniGameBonusInfo MiniBonusInfo
    {
        get { return _miniBonusInfo; }
        set { _miniBonusInfo = value; }
    }

    private MiniGameNormalAnswerInfo _miniNormalInfo = new MiniGameNormalAnswerInfo();
    public MiniGameNormalAnswerInfo MiniNormalInfo
    {
        get { return _miniNormalInfo; }
    }

    private MiniGameStoryInfo _miniStoryInfo;

    public MiniGameStoryInfo MiniStoryInfo
    {
        get { return _miniStoryInfo; }
        set { _miniStoryInfo = value; }
    }

    private List<SceneData > _dicSceneDatas = new List<SceneData >();

    private FashionCheckInfo _fahion_check_Info = new FashionCheckInfo();

    public FashionCheckInfo FahionCheckInfo
    {
        get { return _fahion_check_Info; }
    }

    void Awake()
    {
        GameObject.DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 로딩할 씬데이터 리스트 반환
    /// </summary>
    /// <returns></returns>
    public List<SceneData > GetDicSceneDatas()
    {
        // Returns the live list rather than a copy, so changes made through it change this
        // object's list.
        return _dicSceneDatas;
    }
}
