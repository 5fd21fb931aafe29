/*
 * Event scene entry point that chooses which event view to build from the swap data left by the
 * previous scene. Gacha animation data is handled first: it reopens the story gacha view along
 * with the collection items just won. Plain event data is routed by its init type to a sub story,
 * story gacha or collection view, to the new-character scene, or to the event list. With no swap
 * data, the event list opens.
 */
using UnityEngine;


[RequireComponent(typeof(csSceneBase))]
public class csEvent : csSceneBase
{
    /// <summary>
    /// Start routes each mode's replay variant to the same view as the mode itself and passes the
    /// exact value on to that view's Init. Values are cast from the int SceneInitType, so their
    /// order must match what the sending scene stores.
    /// </summary>
    public enum eEventType
    {
        None = 0,
        SubStory,
        StoryGacha,
        ReplayList,
        SubStoryReplay,
        StoryGachaReplay,
        Collection,
        CollectionReplay,
        NewChar,
        NewCharReplay,
    }

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        // Checked first, so the gacha branch takes precedence over event swap data.
        if (GM.CheckSwapData<csGachaAnimationSwapData>() != null)
        {
            csGachaAnimationSwapData data = GM.CheckSwapData<csGachaAnimationSwapData>();

            // The collected item count is drawn first. The gacha view is then built with the story
            // id as its event id, and the animation data is attached after Init.
            GM.DrawGetColletionItem(data.CollectionCnt, MAINPANEL);

            GameObject gachaObj = csEventStoryGacha.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            csEventStoryGacha gacha = gachaObj.GetComponent<csEventStoryGacha>();
            gacha.EventId = data.StoryId;
            gacha.Init((eEventType)data.SceneInitType);
            gacha.GachaAniData = data;

        }
        else if (GM.CheckSwapData<csEventSwapData>() != null)
        {
            csEventSwapData data = GM.CheckSwapData<csEventSwapData>();

            MyDebug.Log(string.Concat("csEvent : ", (eEventType)data.SceneInitType));

            if (data.SceneInitType == (int)eEventType.SubStory || data.SceneInitType == (int)eEventType.SubStoryReplay)
            {
                GameObject subObj = csEventSubStory.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
                csEventSubStory subStory = subObj.GetComponent<csEventSubStory>();
                subStory.EventId = data.EventId;
                subStory.Init((eEventType)data.SceneInitType);
            }
            else if (data.SceneInitType == (int)eEventType.StoryGacha || data.SceneInitType == (int)eEventType.StoryGachaReplay)
            {
                GameObject gachaObj = csEventStoryGacha.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
                csEventStoryGacha gacha = gachaObj.GetComponent<csEventStoryGacha>();
                gacha.EventId = data.EventId;
                gacha.Init((eEventType)data.SceneInitType);
            }
            else if (data.SceneInitType == (int)eEventType.Collection || data.SceneInitType == (int)eEventType.CollectionReplay)
            {
                GameObject collectObj = csEventCollectStory.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
                csEventCollectStory collect = collectObj.GetComponent<csEventCollectStory>();
                collect.EventId = data.EventId;
                collect.Init((eEventType)data.SceneInitType);
            }
            else if (data.SceneInitType == (int)eEventType.NewChar || data.SceneInitType == (int)eEventType.NewCharReplay)
            {
                // New-character modes leave this scene instead of building a view, recording EVENT
                // as the origin scene.
                GM.MoveScene(csGameManager.SceneState.LOVEDATA_FOR_NEW_CHAR, new csSceneSwapData(csGameManager.SceneState.EVENT, (byte)0, (byte)0));
            }
            else
            {
                // None, ReplayList and any unlisted value fall through to the event list, which
                // receives the mode through Init.
                GameObject listObj = csEventList.getObjectFromPrefab(MAINPANEL);
                csEventList list = listObj.GetComponent<csEventList>();
                list.Init((eEventType)data.SceneInitType);
            }

        }
        else
        {
            MyDebug.Log("csEventList");
            csEventList.getObjectFromPrefab(MAINPANEL);
        }
    }

}
