/*
 * Runs the top scene. On startup it sets the version label, picks a background by the hour and
 * requests the login bonus from the server. The reply either opens a login bonus window or goes
 * straight to showEventPop. That method works through the queued events and notices in GM.GameInfo
 * one at a time, and ends in InitTopPageView. InitTopPageView may play a random title voice, then
 * either shows a tutorial box with the button group hidden, or loads the banner textures and
 * starts coroutines that rotate them every three seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class csTopPage:csSceneBase
{
    #region Declare
    #region Serialize Declare
    [SerializeField] private UITexture _textureBG;
    [SerializeField] private UITexture _textureBanner;
    [SerializeField] private UITexture _textureEvent;
    [SerializeField] private UILabel _labelVersion;
    [SerializeField] private GameObject _objKakao;
    /// <summary>
    /// Filled by InitTopPageView with one slot per entry in GM.GameInfo.EventBannerImg and read by
    /// SetEventBanner; a null slot ends that rotation.
    /// </summary>
    private Texture[] textureEventImages;
    private Texture[] textureBannerImages;
    #endregion
    #region Private Declare
    
    [SerializeField] private GameObject _objBtn;					//버튼 묶음 (게임오버일경우 비활성)

    /// <summary>
    /// Set to true only in InitTopPageView, after the popup chain has run; until then OnMyRoom
    /// ignores presses.
    /// </summary>
    private bool isStartMode;										//현재 터치가 가능한 상태인지 체크
	
	private int testCount = 2;										//테스트용으로 쓰던 변수
    #endregion
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// 초기화
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        Extras.SetPushAppId(GM.GameInfo.UserInfo.UserID);

        if (_labelVersion != null)
        {
			//스킨 ver 입력
			_labelVersion.text = "ver." + Extras.GetAppVersion();
        }
    }

    /// <summary>
	/// firstFrame
	/// </summary>
    protected override void Start()
    {
        base.Start();

		//시간에 따른 bg 입력
        DateTime setTime = DateTime.Now;                                        // 현재 시간
        int hours = setTime.Hour;

        if (_textureBG != null)
        {
            string filename = string.Empty;
            // Hours 8 through 21 use bg_01 and every other hour uses bg_02; for example 7:59 gives
            // hour 7 and bg_02, and 21:30 gives hour 21 and bg_01.
            if (hours > 7 && hours < 22)
            {
                filename = "Common/bg_01";
            }
            else
            {
                filename = "Common/bg_02";
            }

            _textureBG.mainTexture = Resources.Load(filename) as Texture2D;
        }

		//게임종료 방지 off
        GM.isQuitSafeMode = true;

        // The popup chain starts from this request's reply: a successful reply shows the bonus
        // window, while a failed result or an error goes directly to showEventPop.
        SendBonusLoginBonus();									//로그인 요청
        
        if (_objKakao != null)
        {															//카카오 톡 버튼 표시여부
            _objKakao.SetActive(C.IsKatokMode);
        }
    }
	
    private void showLoginBonus(string count, List<csLoginBonus.LoginItemInfo> items)
    {
		//보상아이템
        GameObject _obj = csLoginBonus.getObjectFromPrefab(MAINPANEL);
        csLoginBonus _cs = _obj.GetComponent<csLoginBonus>();
        // Subscribed before Init, so that closing the bonus window continues with the event and
        // notice popups.
        _cs.evComplete += () => { showEventPop(); };
        _cs.Init(count, items);
    }

	//[topL_8] 이벤트 팝업
    private void showEventPop()
    {
        MyDebug.Log("showEventPop");
        // Each call handles only the head of ArrayEvent, or else the head of ArrayNotice. The
        // method is entered again after every popup closes, so both lists drain one entry at a
        // time before the view is initialized.
        if (GM.GameInfo.ArrayEvent != null && GM.GameInfo.ArrayEvent.Count > 0) 
		{//이벤트 팝업 체크
            MyDebug.Log("ArrayEvent");
            string keys = PlayerPrefs.GetString("EventPopkeys");
            // An entry is shown when no keys are stored yet or csUtil.CheckPop accepts it against
            // the stored keys. Otherwise the entry is dropped and the next one is checked at once
            // through direct recursion.
            if(string.IsNullOrEmpty(keys) || csUtil.CheckPop(keys, GM.GameInfo.ArrayEvent[0]))
            {
                GameObject _objwindow = csEventPop.getObjectFromPrefab(MAINPANEL);
                csEventPop _cswindow = _objwindow.GetComponent<csEventPop>();
                _cswindow.Init(GM.GameInfo.ArrayEvent[0].Content, GM.GameInfo.ArrayEvent[0].Link);
                _cswindow.evCloseEventPop += (bool flg) =>
                {
                    // SaveCheck must run before RemoveAt, because both use index 0 to reach this
                    // same entry.
                    if (flg)
                        csUtil.SaveCheck(GM.GameInfo.ArrayEvent[0]);
                    GM.GameInfo.ArrayEvent.RemoveAt(0);
                    // Invoke finds the method by its name string, so this literal must match
                    // showEventPop; the next step runs 0.1 seconds later rather than inside the
                    // close callback.
                    Invoke("showEventPop", 0.1f);
                };
            }
            else
            {
                GM.GameInfo.ArrayEvent.RemoveAt(0);
                showEventPop();
            }
        }
        else if(GM.GameInfo.ArrayNotice != null && GM.GameInfo.ArrayNotice.Count > 0)
        {
            MyDebug.Log("ArrayNotice");
            // 공지사항 체크
            csPopup.showBigPopupOK(string.Empty, string.Empty, GM.GameInfo.ArrayNotice[0], (string key) =>
            {
                GM.GameInfo.ArrayNotice.RemoveAt(0);
                Invoke("showEventPop", 0.1f);
            }, (string a) =>
            {
                GM.GameInfo.ArrayNotice.RemoveAt(0);
                Invoke("showEventPop", 0.1f);
            });
        }
        else if (GM.GameInfo.BonusInfo.LoginBonusCheck)
        {//로그인보상 체크
            // ReceiveData clears LoginBonusCheck on a successful bonus reply, so this branch sends
            // another request only while the flag is still true.
            SendBonusLoginBonus();
        }
        else
        {
            InitTopPageView();
        }
    }

    /// <summary>
    /// 이벤트 배너, 메인페이지수 보상본 설정
    /// </summary>
    private void InitTopPageView()
    {
        // No title voice is played when the store is "rakuten"; isStartMode and the banners are
        // still set up below.
        if (!Extras.getStore().Equals("rakuten"))
        {
			string[] name = new string[9];
			
			DateTime setTime = DateTime.Now;                                        // 현재 시간
            int hours = setTime.Hour;
            MyDebug.Log("time : " + hours);

            name[0] = "title_1";
            name[1] = "title_2";
            name[2] = "title_3";

            string area = string.Empty;
            // Hours 4 to 11 map to "m", 12 to 19 to "a", and all others to "e". For example, hour
            // 13 gives "a", so name[3] to name[8] become title_a_1_01 through title_a_3_02.
            if (hours >= 4 && hours < 12)
            {
                area = "m";
            }
            else if (hours >= 12 && hours < 20)
            {
                area = "a";
            }
            else
            {
                area = "e";
            }

            string filename = "title_";
            name[3] = filename + area + "_1_01";
            name[4] = filename + area + "_1_02";
            name[5] = filename + area + "_2_01";
            name[6] = filename + area + "_2_02";
            name[7] = filename + area + "_3_01";
            name[8] = filename + area + "_3_02";

            // The integer overload of Random.Range excludes its upper bound, so the index is 0 to
            // 8 and any of the nine names can be chosen.
            string path = "Sound/" + name[UnityEngine.Random.Range(0, name.Length)];

			UnityEngine.AudioClip clip = Resources.Load(path, typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip;
			// A clip missing from Resources is skipped without an error.
			if (clip != null) 
			{
				GM.SoundManager.PlayVoice(clip);
			}
		}
		
        isStartMode = true; 									//현재 터치 가능상태인지를 판별
        
		//튜토리얼 마지막 부분일 경우
		if (! GM.GameInfo.UserInfo.Tutorial.IsEndTutorial && ! C.IsTutorialOffMode)
		{
			// The first tutorial page opens until TU0000070 is cleared, and after that the second
			// page opens.
			if(! C.CheckTutorialClearToIndex("TU0000070"))
				csTutorialBox.getComponentFromPrefab(MAINPANEL, "TU0000070");			//1페이지
			else
				csTutorialBox.getComponentFromPrefab(MAINPANEL, "TU0000071");			//2페이지

			// Hiding the button group keeps the scene buttons out of reach during the tutorial.
			_objBtn.SetActive(false);
		}
		else
		{
			//이벤트 배너 설정
			int cnt = GM.GameInfo.EventBannerImg.Count;								//이벤트 이미지 개수
			if(cnt > 0)
			{
	            UnityEngine.Debug.Log("cnt : " + cnt);
				// The array is sized to the list count, so the index used by the coroutine matches
				// the list index.
				textureEventImages = new Texture[cnt];
				for(int i = 0; i < cnt; i++)
				{
					if(C.IsLoadResource)
					{
	                    UnityEngine.Debug.Log(GM.GameInfo.EventBannerImg[i]);
						textureEventImages[i] = ResourcesLoadFromLocal.Load(GM.GameInfo.EventBannerImg[i]);
					}
					else
					{//(어셋번들인 경우)
	                    string filename = csAssistFunc.ConvertAssetBundleImageToFilename(GM.GameInfo.EventBannerImg[i]);			//확장자를 제거
	                    string filepath = csAssistFunc.ConvertAssetBundleImageToPath(GM.GameInfo.EventBannerImg[i]);
	                    // A new ResourcesLoadFromLocal component is added for each image, and the
	                    // array slot is passed by ref for it to fill.
	                    ResourcesLoadFromLocal _cs = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
						_cs.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(filepath), filename, ref textureEventImages[i]);
					}
				}
				// The rotation starts at index 0 right after every slot has been requested.
				StartCoroutine(SetEventBanner(0, cnt));
			}
			
			//이벤트 배너 설정
			cnt = GM.GameInfo.BannerImg.Count;                         				//이벤트 이미지 개수
			if(cnt > 0)
			{
				textureBannerImages = new Texture[cnt];
				for(int i = 0; i < cnt; i++)
				{
					if(C.IsLoadResource)
					{
	                    UnityEngine.Debug.Log(GM.GameInfo.BannerImg[i]);
						textureBannerImages[i] = ResourcesLoadFromLocal.Load(GM.GameInfo.BannerImg[i]);
					}
					else
					{//(어셋번들인 경우)
	                    string filename = csAssistFunc.ConvertAssetBundleImageToFilename(GM.GameInfo.BannerImg[i]);			//확장자를 제거
	                    string filepath = csAssistFunc.ConvertAssetBundleImageToPath(GM.GameInfo.BannerImg[i]);
	                    ResourcesLoadFromLocal _cs = this.gameObject.AddComponent<ResourcesLoadFromLocal>();
						_cs.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(filepath), filename, ref textureBannerImages[i]);
					}
				}
				StartCoroutine(SetBanner(0, cnt));
	        }
		}
    }

    private IEnumerator SetBanner(int position, int max_position)
    {
        // A null slot ends this chain, and the banner then stops changing.
        if (textureBannerImages[position] == null)
            yield break;

        _textureBanner.mainTexture = textureBannerImages[position];

        yield return new WaitForSeconds(3);
        
        // Each step starts a new coroutine for the next index instead of looping. With 3 images
        // the positions run 0, 1, 2, 0, and so on, one every 3 seconds.
        if (position + 1 == max_position)
        {
            position = 0;
            StartCoroutine(SetBanner(position, max_position));
        }
        else
        {
            StartCoroutine(SetBanner(position + 1, max_position));
        }
    }

    private IEnumerator SetEventBanner(int position, int max_position)
    {
        // Works the same way as SetBanner, but on the event texture and textureEventImages.
        if (textureEventImages[position] == null)
            yield break;

        _textureEvent.mainTexture = textureEventImages[position];

        yield return new WaitForSeconds(3);

        if (position + 1 == max_position)
        {
            position = 0;
            StartCoroutine(SetEventBanner(position, max_position));
        }
        else
        {
            StartCoroutine(SetEventBanner(position + 1, max_position));
        }
    }

	//객체해제시 해야할,
    private void OnDestroy()
    {
    }

	/// <summary>
	/// 매 Frame당
	/// </summary>
    protected override void Update()
    {
        base.Update();
    }

    //임시쓰는 버튼
    private void OnGUI()
    {
        // These buttons appear only in debug mode. The reset button deletes every PlayerPrefs key,
        // including EventPopkeys, so all event popups count as unseen again.
        if (GM.bDebugMode)
        {
            float w = Screen.width;
            float h = Screen.height;

            if(GUI.Button(new Rect(0, h - 200, 70, 50), "reset"))
			{
				PlayerPrefs.DeleteAll();
				PlayerPrefs.Save();
			}

            if (GUI.Button(new Rect(0, 400, 50, 50), "LOGOUT"))
            {
                GM.ClearUserData();
                // The swap data records TOPPAGE as the origin when moving to the login scene.
                GM.MoveSceneNoStack(csGameManager.SceneState.LOGIN, new csSceneSwapData(csGameManager.SceneState.TOPPAGE));
            }
		}

    }

	
	#endregion

	#region CallBack
	#region Button CallBack
	private void OnStory()
    {
		csLoadStorySwapData _loadswapdata = new csLoadStorySwapData(csGameManager.SceneState.NONE);
		// Existing swap data is cleared before the story load data is assigned, which the story
		// load scene then receives.
		GM.ClearSwapData();
		GM.SwapData = _loadswapdata;
		GM.MoveSceneDrawLoading(csGameManager.SceneState.STORY_LOAD, GameObject.FindGameObjectWithTag("MainPanel"));
    }

    private void OnFriend()
    {
        GM.MoveSceneDrawLoading(csGameManager.SceneState.FRIEND, GameObject.FindGameObjectWithTag("MainPanel"));
    }

    private void OnStore()
    {
        GM.MoveSceneDrawLoading(csGameManager.SceneState.STORE, GameObject.FindGameObjectWithTag("MainPanel"));
    }

    private void OnEvent()
    {
        GM.MoveScene(csGameManager.SceneState.EVENT, new csSceneSwapData(csGameManager.SceneState.TOPPAGE));
    }

    private void OnMyRoom()
    {
		if(! isStartMode)
		{
			return;
		}
		GM.MoveSceneNoStack(csGameManager.SceneState.MYROOM, new csSceneSwapData(csGameManager.SceneState.TOPPAGE));
	}
	
    private void OnFanClub()
    {
        GM.MoveSceneDrawLoading(csGameManager.SceneState.FANCLUB, GameObject.FindGameObjectWithTag("MainPanel"));
    }

    private void OnSetting()
    {
        // Settings do not open while C.IsGameShowSample is set.
        if(! C.IsGameShowSample)
            csSettingSetting.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
    }

    // 고객센터
    private void OnNotice()
	{
		string path = C.getPrefabPath() + "Notice/SupportMain";
		// The support prefab is placed under MainPanel with its scale reset to 1 and its local z
		// set to -300.
		GameObject obj = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		obj.transform.parent = GameObject.FindGameObjectWithTag("MainPanel").transform;
		obj.transform.localScale = new Vector3(1,1,1);
		obj.transform.LocalTransformSetZ(-300f);
    }
    #endregion

    #region Test Code
    private void OnTest()
    {
        Debug.Log("BUTTON");
    }
    #endregion
    #endregion
	
	private void SendBonusLoginBonus()
    {
        // The login bonus request sends an empty packet.
        string[] _packet = new string[0];
        GM.NetManager.SendPacket(_packet, csNetManager.Url_Type.BonusLoginBonus, base.gameObject, ReceiveData, ReceiveError);
    }
	
    private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
    {
        // An empty or null body returns false and opens no popup, so the chain does not go on from
        // here.
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        	return false;
			
        JSONObject jso = new JSONObject(jsonStr);
        // If the result check fails, the bonus reply skips the window and continues with
        // showEventPop.
        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
                case csNetManager.Url_Type.BonusLoginBonus:
                    List<csLoginBonus.LoginItemInfo> _items = null;

                    GM.GameInfo.BonusInfo.LoginBonusCheck = false;
                    // day_count and the presentCnt items under res_data build the list that is
                    // passed to the bonus window.
                    string _count = jsoUtil.jsoStringRead(jso, "res_data", "day_count");
                    int cnt = jsoUtil.jsoIntRead(jso, "res_data", "presentCnt");
                    _items = new List<csLoginBonus.LoginItemInfo>();
                    for (int i = 0; i < cnt; i++)
                    {
                        csLoginBonus.LoginItemInfo _item = new csLoginBonus.LoginItemInfo();
                        string _id = jsoUtil.jsoStringRead(jso, "res_data", "presentList", i, "item_id");
                        int _num = jsoUtil.jsoIntRead(jso, "res_data", "presentList", i, "count");
                        _item.ItemID = _id;
                        _item.Count = _num;
                        _items.Add(_item);
                    }
                    showLoginBonus(_count, _items);
                    break;
            }
        }else{
			switch (type)
			{
				case csNetManager.Url_Type.BonusLoginBonus:
					showEventPop();
					break;
			}	
		}
        return true;
    }
    
    private bool ReceiveError(csNetManager.Url_Type type, string jsonStr)
    {
		// Any error still runs the popup chain, so the view is initialized even without a bonus
		// reply.
		showEventPop();
        return true;
    }

	private void evNoticeClosed()
	{
		// testCount starts at 2, so closing a notice opens a new detail at most twice; each new
		// detail subscribes to this same handler.
		if(testCount > 0)
		{
			testCount--;
			csNoticeDetail _csDetail = csNoticeDetail.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			_csDetail.evClose += evNoticeClosed;
		}
	}
}
