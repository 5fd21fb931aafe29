/*
 * Event story scene that opens the event story popup for the event id and stage carried in swap
 * data. The first time the EventStory tutorial flag is unset, it records the flag and then shows
 * the event tip.
 */
using UnityEngine;

[RequireComponent(typeof(csSceneBase))]
public class csEventStory : csSceneBase {

    int _event_id;
    byte _stage;

    protected override void Awake()
    {
        base.Awake();
        // Without swap data, the event id and stage keep their default of 0.
        if (GM.CheckSwapData<csEventStorySwapData>() != null)
        {
            csEventStorySwapData data = GM.CheckSwapData<csEventStorySwapData>();
            _event_id = data.EventId;
            _stage = data.Stage;
        }
    }

    // Use this for initialization
    protected override void Start () {
        base.Start();
        GameObject objPopup = csStoryEventStoryPop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
        csStoryEventStoryPop popup = objPopup.GetComponent<csStoryEventStoryPop>();
        // The int event id is passed to the popup as a string.
        popup.Init(_event_id.ToString(), _stage);

        if (GM.CheckTutorial(csGameManager.eTutorialType.EventStory) <= 0)
        {
            GM.SetTutorial(csGameManager.eTutorialType.EventStory);

            csTipAll all = csTipAll.getObjectFromPrefab(MAINPANEL).GetComponent<csTipAll>();
            all.SetMode(csTipAll.Mode.Tip_Event);
        }

    }
	
	
}
