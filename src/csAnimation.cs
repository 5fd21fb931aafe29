/*
 * Plays one transition animation between scenes and then moves on. Start reads SceneInitType from
 * the shared swap data as an AnimationType and fetches the matching typed swap data from GM. It
 * instantiates the matching animation prefab under the object tagged MainPanel, subscribes
 * evFinished to that prefab's finish event and then freezes scaled time. When the animation
 * reports completion, evFinished uses the same stored type and swap data to build the next scene's
 * swap data and navigate there. OnDestroy restores the time scale.
 */
using System;

using UnityEngine;

public class csAnimation : csSceneBase
{
    /// <summary>
    /// Set once in Start and read again in evFinished, so both methods branch on the same value.
    /// </summary>
    private AnimationType _type;

    public enum AnimationType
    {
        None = 0,
        DokiAnimation,
        GachaAnimationPremium,
        GachaAnimationPremium5,
        GachaAnimationStoryGacha,
        GachaFree,
        Mission,
        MissionClear,
        Fanclub,
    }

    /// <summary>
    /// Only the field for the current animation family is filled in Start; the others stay null,
    /// and evFinished checks for null in the fanclub and gacha branches.
    /// </summary>
    private csSwapFanclubAnimation _fanclubSwapData;
    private csSwapMissionAnimation _missionSwapData;
    private csSwapSceEventAnimation _sceSwapData;

    private csGachaAnimationSwapData _gachaSwapData;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 何かデータが初期化されるまで処理を停止
    /// </summary>
    protected override void Start()
    {
        base.Start();

        string tagName = string.Empty;
        // The byte maps by position: 0 is None, 1 is DokiAnimation and so on up to 8 for Fanclub.
        // None or an unlisted value matches no case, so no animation is created.
        this._type = (AnimationType)GM.SwapData.SceneInitType;
        switch (this._type)
        {
            // シーン進行時ドキドキの演出
            case AnimationType.DokiAnimation:
                if (GM.CheckSwapData<csSwapSceEventAnimation>() != null)
                {
                    this._sceSwapData = GM.CheckSwapData<csSwapSceEventAnimation>();
                    GameObject item = csAniDokiEvent.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
                    csAniDokiEvent ani = item.GetComponent<csAniDokiEvent>();
                    ani.evFinished += this.evFinished;
                }
                break;

            // ガチャを引く
            case AnimationType.GachaAnimationPremium:
            case AnimationType.GachaAnimationPremium5:
                // Both premium variants share one path, and only the current character changes the
                // prefab name: CHAR1 uses AniGacha1-3, CHAR2 uses AniGacha2-2 and CHAR3 uses
                // AniGacha2-1. Any other value leaves aniName null when it is passed to
                // getObjectFromPrefab.
                if (GM.CheckSwapData<csGachaAnimationSwapData>() != null)
                {
                    this._gachaSwapData = GM.CheckSwapData<csGachaAnimationSwapData>();
                    string aniName = null;
                    string aniNameChar3 = "AniGacha2-1";
                    string aniNameChar2 = "AniGacha2-2";
                    string aniNameChar1 = "AniGacha1-3";

                    switch ((CharSelect)GM.GameInfo.CurrentStoryInfo.CurrentChar)
                    {
                        case CharSelect.CHAR1:
                            aniName = aniNameChar1;
                            break;

                        case CharSelect.CHAR2:
                            aniName = aniNameChar2;
                            break;

                        case CharSelect.CHAR3:
                            aniName = aniNameChar3;
                            break;
                    }

                    GameObject item = csAniGacha.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), aniName);
                    csAniGacha ani = item.GetComponent<csAniGacha>();
                    ani.evFinished += this.evFinished;
                }
                break;

            // ストリー中のガチャを引く
            case AnimationType.GachaAnimationStoryGacha:
                if (GM.CheckSwapData<csGachaAnimationSwapData>() != null)
                {
                    this._gachaSwapData = GM.CheckSwapData<csGachaAnimationSwapData>();
                    GameObject item = csAniGacha.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "AniGacha3");
                    csAniGacha ani = item.GetComponent<csAniGacha>();
                    ani.evFinished += this.evFinished;
                }
                break;

            // ミッション進行
            case AnimationType.Mission:
                if (GM.CheckSwapData<csSwapMissionAnimation>() != null)
                {
                    this._missionSwapData = GM.CheckSwapData<csSwapMissionAnimation>();
                }

                // Main missions create the mission prefab with just the finished flag false; any
                // other type also passes CharNo as an extra argument.
                if (this._missionSwapData.Type == csMission.Type.Main)
                {
                    GameObject item = csAniMission.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), false);
                    csAniMission ani = item.GetComponent<csAniMission>();
                    ani.evFinished += this.evFinished;
                }
                else
                {
                    GameObject item = csAniMission.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), false, (int)this._missionSwapData.CharNo);
                    csAniMission ani = item.GetComponent<csAniMission>();
                    ani.evFinished += this.evFinished;
                }
                break;

            // ミッションクリア時
            case AnimationType.MissionClear:
                if (GM.CheckSwapData<csSwapMissionAnimation>() != null)
                {
                    this._missionSwapData = GM.CheckSwapData<csSwapMissionAnimation>();
                }

                // Missing swap data is handled like a main mission: the story's Mission and
                // MissionId are reset to 0 and LastFashionCheck is set to 1 before the clear
                // prefab (flag true) is created.
                if (this._missionSwapData == null || this._missionSwapData.Type == csMission.Type.Main)
                {
                    GM.GameInfo.CurrentStoryInfo.Mission = 0;
                    GM.GameInfo.CurrentStoryInfo.MissionId = 0;
                    GM.GameInfo.CurrentStoryInfo.LastFashionCheck = 1;

                    GameObject item = csAniMission.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), true);
                    csAniMission ani = item.GetComponent<csAniMission>();
                    ani.evFinished += this.evFinished;
                }
                else
                {
                    GameObject item = csAniMission.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), true, (int)this._missionSwapData.CharNo);
                    csAniMission ani = item.GetComponent<csAniMission>();
                    ani.evFinished += this.evFinished;
                }
                break;

            // ファンクラブ
            case AnimationType.Fanclub:
                if (GM.CheckSwapData<csSwapFanclubAnimation>() != null)
                {
                    this._fanclubSwapData = GM.CheckSwapData<csSwapFanclubAnimation>();
                    // AnimationName from the swap data is used directly as the prefab selector.
                    // Without swap data only an error is logged, and evFinished is never
                    // subscribed.
                    tagName = this._fanclubSwapData.AnimationName;

                    GameObject item = csAniFanclub.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), tagName);
                    csAniFanclub ani = item.GetComponent<csAniFanclub>();
                    ani.evFinished += this.evFinished;
                }
                else
                {
                    Debug.LogError("@@ NODATA");
                }
                break;

            // 椅子ガチャを引く
            case AnimationType.GachaFree:
                if (GM.CheckSwapData<csGachaAnimationSwapData>() != null)
                {
                    this._gachaSwapData = GM.CheckSwapData<csGachaAnimationSwapData>();
                    // The free gacha reuses csAniGacha's loader with the chair prefab, but takes
                    // the finish event from its csAniGachaChair component.
                    GameObject item = csAniGacha.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "AniGachaChair1");
                    csAniGachaChair ani = item.GetComponent<csAniGachaChair>();
                    ani.evFinished += this.evFinished;
                }
                else
                {
                    Debug.LogError("@@NODATA");
                }
                break;
        }
        // Scaled time stays at zero for the whole life of this scene, and OnDestroy sets it back
        // to 1 so the next scene does not start paused. It is set after the switch, so it applies
        // even when no animation was created.
        Time.timeScale = 0.0f;
    }

    void OnDestroy()
    {
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Update
    /// </summary>
    protected override void Update()
    {
        base.Update();
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Called by the animation's finish event. Doki returns to EVENT_STORY with the current
    /// SceEvtId and the stage, and missions go to MISSION. A main or missing mission clear goes to
    /// READY_STORY with Raffle as the previous init type and MYROOM as the previous scene; a
    /// sub-story clear goes through STORY_LOAD. Fanclub loads its story, and the gacha types return
    /// to GACHA or EVENT. Missing fanclub or gacha data falls back to OnBack.
    /// </summary>
    private void evFinished()
    {
        switch (this._type)
        {
            case AnimationType.DokiAnimation:
                csEventStorySwapData newSwapData = new csEventStorySwapData(GM.GameInfo.CurrentStoryInfo.SceEvtId, this._sceSwapData.Stage);
                GM.MoveSceneNoStack(csGameManager.SceneState.EVENT_STORY, newSwapData);
                break;

            case AnimationType.Mission:
                if (this._missionSwapData.Type == csMission.Type.Main)
                {
                    // Main missions need only the mission id; sub-stories carry the full position
                    // (event, character, scenario, scene, stage) plus both clear flags into the
                    // mission scene.
                    csMissionSwapData swapData = new csMissionSwapData(csMission.Type.Main, this._missionSwapData.MissionId);
                    GM.MoveSceneNoStack(csGameManager.SceneState.MISSION, swapData);
                }
                else if (this._missionSwapData.Type == csMission.Type.SubStory)
                {
                    csMissionSwapData swapData = new csMissionSwapData(csMission.Type.SubStory, this._missionSwapData.EventId, this._missionSwapData.CharNo, this._missionSwapData.SceId, this._missionSwapData.SceneNo, this._missionSwapData.StageNo, this._missionSwapData.IsCleared1st, this._missionSwapData.IsCleared2nd);
                    GM.MoveSceneNoStack(csGameManager.SceneState.MISSION, swapData);
                }
                break;

            case AnimationType.MissionClear:
                if (this._missionSwapData == null || this._missionSwapData.Type == csMission.Type.Main)
                {
                    csSceneSwapData swapData = new csSceneSwapData();
                    swapData.SceneInitType = (byte)SceneInitializeType.None;
                    swapData.ScenePrevInitType = (byte)SceneInitializeType.Raffle;
                    swapData.PrevScene = csGameManager.SceneState.MYROOM;
                    GM.MoveScene(csGameManager.SceneState.READY_STORY, swapData);
                }
                else if (this._missionSwapData.Type == csMission.Type.SubStory)
                {
                    // Like the main clear branch, this uses MoveScene rather than
                    // MoveSceneNoStack. It passes NextSceneNo instead of the SceneNo used by the
                    // mission branch, and the mission thumbnail becomes the banner path.
                    csLoadStorySwapData swapData = new csLoadStorySwapData(csGameManager.SceneState.EVENT, StoryType.SUBSTORY_MAIN, this._missionSwapData.EventId.ToString(), this._missionSwapData.SceId.ToString(), this._missionSwapData.StageNo, this._missionSwapData.NextSceneNo);
                    swapData.BannerPath = this._missionSwapData.ImgThumbnail;
                    GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
                }
                break;

            case AnimationType.Fanclub:
                if (this._fanclubSwapData != null)
                {
                    csLoadStorySwapData swapData = new csLoadStorySwapData(csGameManager.SceneState.ANIMATION, StoryType.FANCLUB);
                    swapData.FanclubStoryId = this._fanclubSwapData.SceId;
                    swapData.FanclubInfo = this._fanclubSwapData.FanclubInfo;
                    GM.MoveSceneNoStack(csGameManager.SceneState.STORY_LOAD, swapData);
                }
                else
                {
                    this.OnBack();
                }
                break;

            case AnimationType.GachaAnimationPremium:
            case AnimationType.GachaAnimationPremium5:
            case AnimationType.GachaFree:
                if (this._gachaSwapData != null)
                {
                    // The same swap data object fetched in Start is passed on to GACHA after
                    // OverWriteInitTypeFromPrevInitType is applied to it; the story gacha branch
                    // below does the same but targets EVENT.
                    this._gachaSwapData.OverWriteInitTypeFromPrevInitType();

                    GM.MoveSceneNoStack(csGameManager.SceneState.GACHA, this._gachaSwapData);
                }
                else
                {
                    this.OnBack();
                }
                break;

            case AnimationType.GachaAnimationStoryGacha:
                if (this._gachaSwapData != null)
                {
                    this._gachaSwapData.OverWriteInitTypeFromPrevInitType();
                    GM.MoveSceneNoStack(csGameManager.SceneState.EVENT, this._gachaSwapData);
                }
                else
                {
                    this.OnBack();
                }
                break;
        }
    }
}
