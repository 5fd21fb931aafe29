/*
 * Decides which gacha view to open when the scene starts, based on the init type in GM.SwapData
 * and on which kind of swap data is attached. Each branch creates one view prefab under the
 * MainPanel object and hands it this scene. When animation swap data is present, the branch also
 * passes that data on and draws the collection items. Branches with nothing more specific to show
 * set isEventComponentSetted, so a plain csGachaTop is created after the switch.
 */
using UnityEngine;

public class csGacha : csSceneBase
{
    /// <summary>
    /// 가챠로 들어올 수 있는 화면 Code
    /// </summary>
    public enum InitType
    {
        /// <summary>
        /// 로딩 스토리 호출 시에 입력될 타입
        /// </summary>
        None = 0,
        /// <summary>
        /// 무료 가챠 화면
        /// </summary>
        Free = 1,
        /// <summary>
        /// 프리미엄 가챠
        /// </summary>
        Premium = 2,
        /// <summary>
        /// 가챠 -> 목록([EVENT2]이벤트사용) -> 스토리정보 -> 뒤로( 이벤트2로 오옴 스토리 정보로 이동 및 정보 표시 )
        /// </summary>
        CollectionList = 3,
        /// <summary>
        /// 가챠 -> 목록([STORY]사용) -> 스토리정보 -> 뒤로( 스토리로 오옴 )
        /// </summary>
        StoryList = 4,
        /// <summary>
        /// 스토리 가챠 다이렉트 출력_기본 가챠에서 Show Story를 눌렀을때
        /// </summary>
        Story = 5,
        /// <summary>
        /// 가챠 -> 목록([EVENT2]사용) -> 스토리정보 -> 표시(뒤로)( 이벤트를 통해 보여줬을 때 )
        /// </summary>
        CollectionListFromEvent = 6,
        /// <summary>
        /// 가챠 -> 목록([STORY]사용) -> 스토리정보 -> 표시(뒤로)( 이벤트에서 왔을때 )
        /// </summary>
        StoryListFromEvent = 7,
        /// <summary>
        /// 가챠 다이렉트 출력_이벤트에서 Show Story를 눌렀을때
        /// </summary>
        StoryFromEvent = 8
    }

    /// <summary>
    /// Set at the start of Start from the swap data, before any view is created and given this
    /// instance.
    /// </summary>
    public InitType MyInitType = InitType.None;

    protected override void Start()
    {
        base.Start();

		bool isEventComponentSetted = false;
        MyInitType = (csGacha.InitType)GM.SwapData.SceneInitType;
		MyDebug.Log("GM.SwapData.SceneInitType : " + MyInitType);

        // An init type without a case here, such as a value above 8, creates no view, since the
        // fallback flag stays false.
        switch ((csGacha.InitType)GM.SwapData.SceneInitType)
        {
            case csGacha.InitType.None:
                // csSceneSwapData is checked before csLoadStorySwapData; with neither attached,
                // the plain gacha top opens through the fallback.
                if (GM.CheckSwapData<csSceneSwapData>() != null)
                {
                    isEventComponentSetted = true;
                }
                else if (GM.CheckSwapData<csLoadStorySwapData>() != null)
                {
                    csLoadStorySwapData swapData = GM.CheckSwapData<csLoadStorySwapData>();
                    setFirstViewAtStoryType(swapData);
                }
                else
                {
                    isEventComponentSetted = true;
                }
                break;

            case csGacha.InitType.Free:
            case csGacha.InitType.Premium:
                {
                    // After a gacha animation the top view gets the animation data and the
                    // collection items are drawn; without that data the plain top opens through
                    // the fallback.
                    if (GM.CheckSwapData<csGachaAnimationSwapData>() != null)
                    {
                        csGachaAnimationSwapData swapData = GM.CheckSwapData<csGachaAnimationSwapData>();

                        GameObject obj = csGachaTop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
                        csGachaTop top = obj.GetComponent<csGachaTop>();

                        top.Gacha = this;
                        top.GachaAniData = swapData;
						GM.DrawGetColletionItem( swapData.CollectionCnt, MAINPANEL );
                    }
                    else
                    {
                        isEventComponentSetted = true;
                    }
                }
                break;

			case csGacha.InitType.Story:
			case csGacha.InitType.StoryFromEvent:
			{
				Debug.Log( "InitType.Story @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@" );
				Debug.Log( GM.SwapData.GetType() );

				// Animation data is checked first: with it, the view's EventId comes from the
				// StoryId. With only csEventSwapData it comes from the event id. With neither,
				// nothing is created, because this branch never sets the fallback flag.
				if( GM.CheckSwapData<csGachaAnimationSwapData>() != null )
				{
					Debug.Log( "InitType.StoryFromEvent" );
					var info = GM.CheckSwapData<csGachaAnimationSwapData>();
					var eventStoryTop = csEventStoryGacha.getObjectFromPrefab( GameObject.FindGameObjectWithTag( "MainPanel" ) ).GetComponent<csEventStoryGacha>();
					
					eventStoryTop.EventId = info.StoryId;
					eventStoryTop.GachaAniData = info;
					GM.DrawGetColletionItem( info.CollectionCnt, MAINPANEL );
				}
				else
				if( GM.CheckSwapData<csEventSwapData>() != null )
				{
					Debug.Log( "InitType.Story" );
					var swapData = GM.CheckSwapData<csEventSwapData>();
					var eventStoryTop = csEventStoryGacha.getObjectFromPrefab( GameObject.FindGameObjectWithTag( "MainPanel" ) ).GetComponent<csEventStoryGacha>();
					
					eventStoryTop.EventId = swapData.EventId;
				}
			}
				break;
				
            case csGacha.InitType.CollectionList:
            case csGacha.InitType.CollectionListFromEvent:
                // Both paths create the collection list and give it this scene. Only when
                // animation data is attached does the list also get that data and the collection
                // items get drawn.
                if (GM.CheckSwapData<csGachaAnimationSwapData>() != null) // 스토리 정보를 표시하고 나옴
                {
                    csGachaAnimationSwapData swapData = GM.CheckSwapData<csGachaAnimationSwapData>();

                    GameObject obj = csGachaCollectionList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
                    csGachaCollectionList list = obj.GetComponent<csGachaCollectionList>();

                    list.GachaAniData = swapData;
                    list.Gacha = this;

					GM.DrawGetColletionItem( swapData.CollectionCnt, MAINPANEL );
                }
                else
                {
                    GameObject obj = csGachaCollectionList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
                    csGachaCollectionList list = obj.GetComponent<csGachaCollectionList>();

                    list.Gacha = this;
                }

                break;                

            case csGacha.InitType.StoryList:
            case csGacha.InitType.StoryListFromEvent:
                // Same pattern as the collection list, using the story list view.
                if (GM.CheckSwapData<csGachaAnimationSwapData>() != null) // 스토리 정보를 표시하고 나옴
                {
                    csGachaAnimationSwapData swapData = GM.CheckSwapData<csGachaAnimationSwapData>();

                    GameObject obj = csGachaStoryList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
                    csGachaStoryList list = obj.GetComponent<csGachaStoryList>();

                    list.GachaAniData = swapData;
                    list.Gacha = this;

					GM.DrawGetColletionItem( swapData.CollectionCnt, MAINPANEL );
                }
                else
                {
                    GameObject obj = csGachaStoryList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
                    csGachaStoryList list = obj.GetComponent<csGachaStoryList>();

                    list.Gacha = this;
                }

                break;
        } // end switch

		// The fallback top is built in this one place after the switch, so each branch only has to
		// set the flag.
		if(isEventComponentSetted == true)
		{
			var obj = csGachaTop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			var shopTop = obj.GetComponent<csGachaTop>();

			shopTop.Gacha = this;
		}
    }

    /// <summary>
    /// Only GACHA_SINGLE and GACHA_ALL open the event story view, with the data's EventId. Other
    /// story types open nothing, and the None branch sets no fallback flag in that case, so the
    /// screen gets no view.
    /// </summary>
    private void setFirstViewAtStoryType( csLoadStorySwapData data )
    {
        switch (data.StoryType)
        {
            case StoryType.PROLOG:
            case StoryType.MAIN:
            case StoryType.SUBSTORY_PROLOG:
            case StoryType.SUBSTORY_MAIN:
            case StoryType.FANCLUB:
                break;                

            case StoryType.GACHA_SINGLE:
            case StoryType.GACHA_ALL:
				{
					var obj = csEventStoryGacha.getObjectFromPrefab(GameObject.FindGameObjectWithTag( "MainPanel" ) );
					var eventStoryTop = obj.GetComponent<csEventStoryGacha>();
					eventStoryTop.EventId = data.EventId;
				}
                break;
        }
    }

    private void OnGUI()
    {
    
    }

    /// <summary>
    /// Public so it can be called from outside this class; it hands straight over to OnBack.
    /// </summary>
    public void OnPrevView()
    {
		OnBack();
    }
}
