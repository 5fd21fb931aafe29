/*
 * Full-screen prompt for a story event tied to an avatar item. Init supplies the event ID before
 * Start. Start finds the matching event entry and shows one of two panels: the start-story panel
 * when the event is open, or the gacha panel naming the item and its stage. It also loads the
 * item's thumbnail. Yes starts the event story or goes to the gacha; No tells the server to skip
 * the event and then moves to story preparation.
 */
using UnityEngine;

public class csStoryEventStoryPop : csFullSCComponentBase {

	public delegate void OnClick();
	
    [SerializeField]
    private UITexture textureThumbnail;

    [SerializeField]
    private UILabel labelText;

    [SerializeField]
    private UnityEngine.GameObject  _objEventStory;
    [SerializeField]
    private UnityEngine.GameObject  _objGacha;

    private bool isHave             = false;    // 시작할 스토리를 가지고 있는지?
    private byte _stage             = 0;        // 가챠로 가기 위한 스테이지
    private byte _fashion_stage     = 0;        // 의상의 스테이지.
    private string _event_id        = string.Empty;

    private string _item_id         = string.Empty;

    public static GameObject getObjectFromPrefab( GameObject parent ) {
        string strPath	= C.getPrefabPath() + "EventStory/StoryEventStoryPop";
        Object obj		= Resources.Load( strPath );
        GameObject item	= Instantiate( obj , new Vector3( 0, 0, 0 ) , Quaternion.identity ) as GameObject;
        if( item == null ) {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3( 1f , 1f , 1f );
        csAssistFunc.LocalTransformSetZ( item.transform , 0.0f );

        return item;
    }

	protected override void Awake () {
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();

        MyDebug.Log("evnetID = " + _event_id );

        // _event_id must parse as an integer, or int.Parse throws here. The first entry whose
        // SceEvtId matches supplies the item ID, stage and open state. With no match, those fields
        // keep their defaults.
        foreach (EventStoryInfo info in GM.GameInfo.EventStoryInfoList) {
            MyDebug.Log("info event id = " + info.ItemId);
            if (info.SceEvtId == int.Parse(_event_id) )
            {
                _item_id        = info.ItemId.ToString();
                _stage          = info.StageNo;
                isHave          = info.IsOpen;
                break;
            }
        }

        // Both texts put the item's name in place of @s, and the gacha text also puts the stage
        // number in place of @d.
        if (isHave) {
            csAvatarItemInfo info = csGameManager.GetAvatarInfo(_item_id);

            labelText.text = csGameManager.GetString("SC00024").Replace( "@s" , info.Name);
            _objEventStory.SetActive(true);
            _objGacha.SetActive(false);
        }
        else {

            csAvatarItemInfo info = csGameManager.GetAvatarInfo(_item_id);
            labelText.text = csGameManager.GetString( "SC00023" ).Replace( "@s" , info.Name).Replace( "@d" , _stage.ToString());
            _objEventStory.SetActive(false);
            _objGacha.SetActive(true);
        }

        // The thumbnail is the avatar item image. It is loaded directly in resource mode, or
        // otherwise from an asset bundle through an added loader component.
        string filename = "AvatarItem/" + _item_id;

		if( C.IsLoadResource ) {
			textureThumbnail.mainTexture	= ResourcesLoadFromLocal.Load( filename );
		}
		else {
			string assetbundlename		= csAssistFunc.ConvertAssetBundleImageToFilename( filename );
			string foldername			= csAssistFunc.ConvertAssetBundleImageToPath( filename );
			
			ResourcesLoadFromLocal loadCs	= gameObject.AddComponent< ResourcesLoadFromLocal >();
			loadCs.LoadFromAssetbundleSingleImage( ResourcesLoadFromLocal.pathForDocumentsFile( foldername ) , assetbundlename ,  textureThumbnail );
		}
    }

    /// <summary>
    /// Must be called before Start, since Start reads _event_id.
    /// </summary>
    public void Init(string event_id, byte stage) {
        _event_id = event_id;
        _fashion_stage = stage;
    }

    #region on Click function.
    private void OnReadyStory() {
        GM.MoveScene(csGameManager.SceneState.READY_STORY, new csSceneSwapData( csGameManager.SceneState.EVENT_STORY , (byte)0 , (byte)0 ));
    }
    #endregion

    private void OnYes() {

		if( isHave ) {
			csLoadStorySwapData swap = new csLoadStorySwapData( csGameManager.SceneState.MYROOM , StoryType.EVENT_STORY );	// Story를 처음 시작할 씬과 idx를 담아 StoryLoad로 넘김.
			swap.ScenePrevInitType  = (byte)1;        // csLoadStory 씬에서 시작시 이벤트 스토리 list에 있는지 체크 하기 위해.
			// The same event ID, as an int, tells the loading scene which event story to start.
			swap.EventStoryId       = int.Parse(_event_id);
			GM.MoveScene(csGameManager.SceneState.STORY_LOAD , swap);
        }
        else {
			// A tracking event is sent only when both config switches are on; the gacha move
			// happens either way.
			if( C.IsUsePartyTrack && C.IsKatokMode ) {
				Partytrack.sendEvent( C.party_track_move_gacha );
			}
			GM.MoveScene( csGameManager.SceneState.GACHA , new csSceneSwapData( csGameManager.SceneState.MYROOM , (byte)0 , (byte)0 ) );
        }
    }

    private void OnNo() {
        SendEventSkip();
    }

    private void OnHome() {
		GM.MoveSceneLoveData();
    }

    /// <summary>
    /// The skip is sent to the server first, and local event state is cleared only after a
    /// successful reply.
    /// </summary>
    private void SendEventSkip()
    {
        string[] paramData = {
            "sce_evt_id"    , _event_id
		};

        GM.NetManager.SendPacket(paramData, csNetManager.Url_Type.ScenarioSkipEvent, this.gameObject, ReceiveData);
    }

    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr) {
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            return false;
        }

        JSONObject jso = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type) {
                case csNetManager.Url_Type.ScenarioSkipEvent:
                    // Both event fields are reset to 0 before moving on, so the current story no
                    // longer refers to this event.
                    GM.GameInfo.CurrentStoryInfo.SceEvt = 0;
                    GM.GameInfo.CurrentStoryInfo.SceEvtId = 0;

                    OnReadyStory();
                    break;
                default:
                    break;
            }
        }

        return true;
    }
}
