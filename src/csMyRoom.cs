/*
 * Runs the player's room scene. Awake picks whose avatar parts to show: the current user's by
 * default, or a map carried in swap data from the previous scene. It then builds or reuses the
 * female and male avatar panels. Start loads the profile image and picks a greeting line, routes
 * csLineButtonManager clicks to OnButtonClick, and chains tutorials and queued event popups.
 * OnButtonClick maps each key string to a scene move, a popup, or a one-second pan of the drag
 * panel between the room at x 0 and the story view at x -960. Server replies come back through
 * receiveData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csMyRoom : csSceneBase
{
	/// <summary>
	/// OnButtonClick switches on these values, so a click key that equals none of them does
	/// nothing.
	/// </summary>
	public const string MYROOM		= "MyRoom";
	public const string STORY		= "Story";
	public const string SETTING		= "Setting";
	public const string CLOSET		= "Closet";
	public const string ITEM		= "Item";
	public const string RANKING		= "Ranking";
	public const string GACHA		= "Gacha";
	public const string COMMENT		= "Comment";
	public const string FRIEND		= "Friend";
	public const string EVENT		= "Event";
	public const string DATE		= "Date";
	public const string ALBUM		= "Album";
	public const string PRESENT		= "Present";
	public const string VISIT		= "Visit";
	public const string DIALOG		= "Dialog";
	public const string COLLECT		= "Collect";
	public const string FB			= "FaceBook";
	public const string FC			= "FreeCoin";
	public const string NOTICE		= "Notice";
	public const string CAFE		= "Cafe";


	/// <summary>
	/// OnButtonClick opens CAFE_URL_KAKAO when C.IsKatokMode is true and CAFE_URL otherwise.
	/// </summary>
	private const string CAFE_URL_KAKAO = "http://cafe.example/community-a";
	private const string CAFE_URL = "http://cafe.example/community-b";



	/// <summary>
	/// Awake casts the incoming csSceneSwapData.SceneInitType to this enum.
	/// </summary>
	public enum InitType
	{
		None,
		LoveData
	}

	private enum MyRoomState
	{
		ALBUM,
		CLOSET,
		DIARY,
		COMMENT
	}

	/// <summary>
	/// Starts as the current user's id from setDefaultUserData and is replaced by the friend's id
	/// when csSwapFriendUserData arrives.
	/// </summary>
	private string _MyRoomUserID = string.Empty;
	/// <summary>
	/// The map handed to the female avatar panel and to the closet scene. When it comes from
	/// csSwapMyRoomData it is a new dictionary, so later edits do not reach the swap data's map.
	/// </summary>
	private Dictionary<string, csSetAvatarInfo> _avatarParts;

	public Dictionary<string, csSetAvatarInfo> AvatarParts
	{
		get { return _avatarParts; }
	}

	[SerializeField]
	private UITexture _textureProfileImg;

	[SerializeField]
	private csLineButtonManager LBM;

	/// <summary>
	/// Start activates every entry, so each slot must be assigned in the inspector or that loop
	/// throws.
	/// </summary>
	[SerializeField]
	private GameObject[] objChains = new GameObject[3];

	/// <summary>
	/// Found or created by setAvatarParts; the CLOSET case reparents both under GM.SwapComponent
	/// before changing scene.
	/// </summary>
	GameObject objAvatarW, objAvatarM;

	[SerializeField]
	private csStatus Status;
	[SerializeField]
	private csLoveData LoveData;

	/// <summary>
	/// When true, Start calls setViewHistory so the room opens already panned to the story view.
	/// </summary>
	private bool _isStartHistory = false;

	/// <summary>
	/// Shown by delayCloseUIWall while the drag panel pans.
	/// </summary>
	[SerializeField]
	GameObject _uiWall;

	[SerializeField]
	GameObject objFaceBook;

	[SerializeField]
	GameObject objFreeCoin;

	[SerializeField]
	GameObject objPresentBox;

	[SerializeField]
	GameObject objNotice;

	[SerializeField]
	UILabel _labelDialog;

	[SerializeField]
	private GameObject _objNew;
	[SerializeField]
	private GameObject _objPresentBoxNew;
	[SerializeField]
	private GameObject _objCollect;

	/// <summary>
	/// Rows read by SetDialogText. Each row needs the keys char_no, hour, hit, stage, message and
	/// vc_sound, and stage must parse as an int, or the indexer or int.Parse throws.
	/// </summary>
	private List<Dictionary<string,string>> _arrayDailogDicList = null;


	public bool IsTutorial
	{
		get { return _isTutorial; }
	}
	
	
	private bool _isTutorial = false;
	
	/// <summary>
	/// Holds the most recently spawned move tutorial; the STORY click destroys it before spawning
	/// step two.
	/// </summary>
	private csFullSCComponentBase objTutoMoveStory = null;

	/// <summary>
	/// Counts SetDialogText calls and is compared with each row's hit value, so the first call
	/// looks for hit "0", the next for "1", and so on.
	/// </summary>
	private int nDialogCount;

	protected override void Awake ()
	{
		base.Awake ();

		// Loads the current user's id and parts first, so the swap data branches below only
		// override what they carry.
		setDefaultUserData();

		// Without a game manager, the dialog list, swap data handling and avatar setup are all
		// skipped.
		if (GM == null)
		{
			return;
		}

		// new message string manager
		_arrayDailogDicList = GM.StringManager.getMyRoomDialogDicList();

		// Only the first matching swap type is applied: a csSceneSwapData result wins over friend
		// or room swap data, which are never checked in that case.
		if (GM.CheckSwapData<csSceneSwapData>() != null)
		{
			csSceneSwapData data = GM.CheckSwapData<csSceneSwapData>();
			
			InitType type = (InitType)data.SceneInitType;
		}
		else if (GM.CheckSwapData<csSwapFriendUserData>() != null)
		{
			csSwapFriendUserData data = GM.CheckSwapData<csSwapFriendUserData>();
			_MyRoomUserID = data.FriendInfo.UserId;
		}
		else if (GM.CheckSwapData<csSwapMyRoomData>() != null)
		{
			csSwapMyRoomData data = GM.CheckSwapData<csSwapMyRoomData>();
			_avatarParts = new Dictionary<string, csSetAvatarInfo>(data.AvatarParts);
		}


		// In this mode the free coin button is hidden and the notice button is shown at y -125,
		// with the present box moved to y -30; each keeps its x and z.
		if (C.IsKatokMode)
		{
			objFreeCoin.SetActive( false );
			
			objNotice.SetActive( true );
			objNotice.transform.localPosition = new Vector3( objNotice.transform.localPosition.x, -125f, objNotice.transform.localPosition.z );
			objPresentBox.transform.localPosition = new Vector3( objPresentBox.transform.localPosition.x, -30f, objPresentBox.transform.localPosition.z );
		}

		// Runs last so it uses whichever parts map the branches above left in _avatarParts.
		setAvatarParts();
	}

	void OnGUI()
	{
	}


	/// <summary>
	/// UI Wall을 seconds만큼 유지 시킨다.
	/// 소유하고있는 버튼이 1초 내에 반응을 보이는 경우, 노드 비활성시 애니메이션도 끊김 현상 방지 
	/// </summary>
	/// <param name="seconds">Seconds.</param>
	private IEnumerator delayCloseUIWall(float seconds)
	{
		// The wall stays active for the given time; OnMoveMyRoom and OnMoveStory pass 1 second,
		// the same as their pan duration.
		_uiWall.SetActive(true);
		yield return new WaitForSeconds(seconds);
		_uiWall.SetActive(false);
	}

	/// <summary>
	/// 사용자 정보를 재설정한다.
	/// </summary>
	private void setDefaultUserData()
	{
		_MyRoomUserID = GM.GameInfo.UserInfo.UserID;
		_avatarParts = GM.GameInfo.UserInfo.AvatarParts;
	}

	protected override void Start ()
	{
		base.Start ();

		{
			MyDebug.Log("Start GM.GameInfo.UserInfo.ProfileImg : " + GM.GameInfo.UserInfo.ProfileImg);
			
			csDownloadManager downloadManager = this.gameObject.GetComponent<csDownloadManager>();
			
			// An empty ProfileImg skips the download; otherwise the texture is stored under a file
			// name derived from the URL and assigned to _textureProfileImg.
			if (!string.IsNullOrEmpty(GM.GameInfo.UserInfo.ProfileImg))
				downloadManager.addDownloadTexture (GM.GameInfo.UserInfo.ProfileImg, csAssistFunc.ConvertUrlImageToFilename(GM.GameInfo.UserInfo.ProfileImg), _textureProfileImg);
		}
		
		// First call, so nDialogCount is 0 and rows with hit "0" can match directly.
		SetDialogText();

		LBM.evClick += OnButtonClick;

		foreach( GameObject obj in objChains )
			obj.SetActive(true);

		if (_isStartHistory)
			setViewHistory();

		// The link button is shown only when a LinkUrl exists, because the FB case opens that URL.
		objFaceBook.SetActive( !string.IsNullOrEmpty( GM.GameInfo.LinkUrl ) );

		_objNew.SetActive( GM.GameInfo.bNewEvent );
		_objCollect.SetActive( GM.GameInfo.bCollectionFlag );

        {
			// A CheckTutorial result of zero or less means that tutorial is not done. Every branch
			// ends in showEventPop; in the first branch it runs only after the room tutorial
			// closes, so popups do not stack on the tutorial.
			if( GM.CheckTutorial( csGameManager.eTutorialType.MyRoom ) <= 0 )
			{
				GameObject prefab = csFullSCComponentBase.getComponentFromPrefab( C.getPrefabPath() + "Tutorial/TutorialMyRoom", MAINPANEL, -550f ).gameObject;

				csTutorial tutorial = prefab.GetComponent<csTutorial>();
				tutorial.evClosed += delegate() {

					GM.SetTutorial( csGameManager.eTutorialType.MyRoom );

					if( GM.CheckTutorial( csGameManager.eTutorialType.MoveStory ) <= 0 )
					{
						StartMoveStoryTutorial(1);
					}

					showEventPop();
				};
			}
			else
			{
				if( GM.CheckTutorial( csGameManager.eTutorialType.MoveStory ) <= 0 )
				{
					StartMoveStoryTutorial(1);

					showEventPop();

				}				
				else if(GM.CheckTutorial(csGameManager.eTutorialType.MoveDate )<2)
				{
					StartMoveDateTutorial(1);
					showEventPop();
				}
				else
				{
					showEventPop();
				}
			}
        }

		// GM calls resetPresnetNew on this object by name for the PN_refresh event, so renaming
		// the method breaks it. OnDestroy removes the same registration. The direct call sets the
		// badge from the current flag before any new result.
		GM.registEvent( "PN_refresh", this.gameObject, "resetPresnetNew" );
		GM.sendGetPresentNewCheck();
		resetPresnetNew();
	}

	private void resetPresnetNew()
	{
		_objPresentBoxNew.SetActive( GM.GameInfo.bPresentNew );
	}

	private void showEventPop()
	{
		// Treats MyroomArrayEvent as a queue with its head at index 0, and stops when the list is
		// null or empty.
		if (GM.GameInfo.MyroomArrayEvent != null && GM.GameInfo.MyroomArrayEvent.Count > 0)
		{
			MyDebug.Log("MyroomArrayEvent");

			string popKeyKeys = PlayerPrefs.GetString("EventPopkeys");
					
			// With no saved keys every event shows; otherwise csUtil.CheckPop decides whether the
			// head event still shows.
			if (string.IsNullOrEmpty(popKeyKeys) || csUtil.CheckPop(popKeyKeys, GM.GameInfo.MyroomArrayEvent[0]))
			{
				csEventPop popup = csEventPop.getObjectFromPrefab( MAINPANEL ).GetComponent<csEventPop>();

				popup.Init(GM.GameInfo.MyroomArrayEvent[0].Content, GM.GameInfo.MyroomArrayEvent[0].Link);

				popup.evCloseEventPop += delegate(bool flg) {

					// A true flag from the popup records the event through csUtil.SaveCheck before
					// it is dequeued.
					if (flg ) {
						csUtil.SaveCheck(GM.GameInfo.MyroomArrayEvent[0]);
					} 

					GM.GameInfo.MyroomArrayEvent.RemoveAt(0);
					
					// Invoked by name after 0.1 s, so the next popup opens after this one has
					// closed.
					Invoke("showEventPop", 0.1f);
				};
			}
			else
			{
				// A skipped event is dropped and the next one is tried at once. For example, with
				// three events where the first is skipped, the second shows right away and the
				// third shows 0.1 s after the second closes.
				GM.GameInfo.MyroomArrayEvent.RemoveAt(0);
				
				showEventPop();
			}
		}
	}

	private void StartMoveStoryTutorial(int type)
	{
		GameObject parent = GameObject.FindGameObjectWithTag( "Room" );
		
		// The "00" format pads the step number, so type 1 loads TutorialMoveMyRoom01.
		string path = C.getPrefabPath() + "Tutorial/TutorialMoveMyRoom" + type.ToString( "00" );
		
		objTutoMoveStory = csFullSCComponentBase.getComponentFromPrefab( path, parent, -300f );
	}

	private void StartMoveDateTutorial(int type)
	{
		GameObject parent = GameObject.FindGameObjectWithTag( "Room" );

		// Step one spawns csTutorialMoveDate01; closing it records MoveDate as 1, shows the
		// buttons and starts step two. Step two loads TutorialMoveDate02 into objTutoMoveStory.
		// Any other type does nothing.
		switch( type )
		{
			case 1:

				csTutorialMoveDate01 t01 = csTutorialMoveDate01.getObjectFromPrefab( parent ).GetComponent<csTutorialMoveDate01>();

				t01.evClose += delegate(){
					
					GM.SetTutorial( csGameManager.eTutorialType.MoveDate, 1 );	
					
					LBM.ShowButtons();
					
					StartMoveDateTutorial(2);
				};

			break;

		case 2:

			string path = C.getPrefabPath() + "Tutorial/TutorialMoveDate" + type.ToString( "00" );
			
			objTutoMoveStory = csFullSCComponentBase.getComponentFromPrefab( path, parent, -300f );


			break;
		}
	}


	private IEnumerator delaal()
	{
		yield return new WaitForSeconds(1f);
		setViewHistory();
	}

	void OnDestroy()
	{
		GM.removeEvent("PN_refresh", this.gameObject, "resetPresnetNew");
	}


	private void setViewHistory()
	{
		GameObject dragPanelObj = GameObject.FindGameObjectWithTag("DragPanel");
		// Shifts the panel content to x -960 and the clip centre to x 960, so the clip window
		// moves with the offset and shows the story view.
		csAssistFunc.LocalTransformSetX ( dragPanelObj.transform, -960.0f );
		
		UIPanel drag_panel = dragPanelObj.GetComponent<UIPanel> ();
		if (drag_panel != null) {
			Vector4 pos = drag_panel.clipRange;
			pos.x = 960.0f;
			drag_panel.clipRange = pos;
		}
		
		SpringPanel spring_panel = dragPanelObj.GetComponent<SpringPanel> ();
		if (spring_panel != null) {
			// Gives SpringPanel the same x target so it settles at -960 instead of pulling the
			// panel back.
			Vector3 target = spring_panel.target;
			target.x = -960.0f;
			spring_panel.target = target;
		}
	}

	private void setAvatarParts()
	{
		// Reuses any existing object named PanelAvatarW; otherwise it creates one under AvatarW
		// and zeroes its local x and y.
		objAvatarW = GameObject.Find( "PanelAvatarW" );
		if( objAvatarW == null )
		{
			objAvatarW = csAvatarW.getObjectFromPrefab( GameObject.Find("AvatarW") );

			csAssistFunc.LocalTransformSetXAndY( objAvatarW.transform, 0f, 0f );
		}

		// The female panel is dressed from _avatarParts, while the male panel below uses the
		// current user's CharItemId.
		objAvatarW.GetComponent<csAvatarW>().setAvatarImagesFromDic( _avatarParts );


		objAvatarM = GameObject.Find( "PanelAvatarM" );
		if( objAvatarM == null )
		{
			objAvatarM = csAvatarM.getObjectFromPrefab( GameObject.Find("AvatarM") );

			csAssistFunc.LocalTransformSetXAndY( objAvatarM.transform, 0f, 0f );
		}

		string charItemId = GM.GameInfo.UserInfo.CharItemId;
		objAvatarM.GetComponent<csAvatarM>().setAvatarManImagesFromID( charItemId );
	}

	private void PopMessageBoard()
	{
		// Opens the board for GM.GameInfo.UserInfo.UserID, not _MyRoomUserID.
		csMessageBoard.getObjectFromPrefab(MAINPANEL).GetComponent<csMessageBoard>().Init(GM.GameInfo.UserInfo.UserID);
	}

	private void OnNewInfo()
	{
		csMyRoomNewInfo newInfo = csMyRoomNewInfo.getObjectFromPrefab(MAINPANEL).GetComponent<csMyRoomNewInfo>();
		// Both handlers stay attached for as long as the newInfo popup exists.
		newInfo.evMessageBoard += PopMessageBoard;
		newInfo.evLoveData += OnMoveStory;
	}

	private void OnVisit()
	{
		csGameManager gameManager = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
		// Sends the room as the previous scene, with 1 and 0 as its init bytes.
		gameManager.MoveScene(csGameManager.SceneState.FRIEND_ROOM, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte) 1, (byte) 0));
	}

	private void OnPresentBox()
	{
		csGameManager gameManager = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
		
		csSceneSwapData data = new csSceneSwapData();
		
		data.PrevScene = csGameManager.SceneState.MYROOM;
		
		data.ScenePrevInitType = (byte)0;
		
		gameManager.MoveScene(csGameManager.SceneState.MAILBOX, data);
	}

	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// Returns false only for a null or empty body; any other body returns true, even when the
		// result check fails.
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		
		JSONObject jso = new JSONObject(jsonStr);
		
		if (jsoUtil.jsoResultCheck(jso))
		{
			switch (type)
			{
				case csNetManager.Url_Type.ClosetGetAvatarParts:
					{
						// Clears whatever dictionary _avatarParts currently refers to, then
						// rebuilds it from parts_cnt entries.
						_avatarParts.Clear();
						
						int partsCount = jsoUtil.jsoIntRead(jso, "res_data", "parts_cnt");
						
						for (int i = 0; i < partsCount; ++i)
						{
							string kind = jsoUtil.jsoStringRead(jso, "res_data", "parts", i, "kind");
							string itemId = jsoUtil.jsoStringRead(jso, "res_data", "parts", i, "item_id");
							string idx = jsoUtil.jsoStringRead(jso, "res_data", "parts", i, "idx");
							// When two entries share a kind, the first one is kept; for example,
							// two "T1" entries keep the first entry's idx and item id.
							if (!_avatarParts.ContainsKey(kind))
							{
								_avatarParts.Add(kind, new csSetAvatarInfo(idx, itemId));
							}
						}
						
						GM.GameInfo.UserInfo.AvatarParts = _avatarParts;
						
						// Saves the rebuilt map to UserInfo and redraws both avatars from it.
						setAvatarParts();
					}
					break;
			}
		}
		
		return true;
	}

	private bool checkWomanAvatarItem( string kind )
	{
		// Returns false for these twelve codes (M1 to M9, MA, MB and MC) and true for any other
		// kind.
		string[] array = {"M1","M2","M3","M4","M5","M6","M7","M8","M9","MA","MB","MC"};
		
		foreach( string str in array )
		{
			if( str.Equals( kind ) )
			{
				return false;
			}
		}
		return true;
	}

	private void OnAlbum()
	{
		// Passes the room as the previous scene with init bytes 0 and 1, the same as OnChangeChar.
		GM.MoveScene( csGameManager.SceneState.ALBUM, new csSceneSwapData(
			       csGameManager.SceneState.MYROOM,
			       (byte)0, 
			       (byte)1 ));
	}

	private void OnChangeChar()
	{
		GM.MoveScene(csGameManager.SceneState.CHANGECHARA, new csSceneSwapData(
			csGameManager.SceneState.MYROOM,
			(byte)0, 
			(byte)1 ));
	}

	

	private void SetDialogText()
	{
		string str = string.Empty;

		int currentStageId = GM.GameInfo.CurrentStoryInfo.CurrentStage;
		string currentCharId = GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString();
		// Gives the local hour as two 24-hour digits, such as "09", so it can be compared with
		// each row's hour text.
		string currentHourString = System.DateTime.Now.ToString("HH");

		// Works on a copy so that removing rows never changes _arrayDailogDicList.
		List<Dictionary<string,string>> tempArrayDailogDicList = new List<Dictionary<string, string>>(_arrayDailogDicList);
		
		List<int> removeObjects = new List<int> ();

		bool check = false;

		for (int nIndex = 0; nIndex < tempArrayDailogDicList.Count; ++nIndex)
		{
			Dictionary<string, string> dicSub = tempArrayDailogDicList[ nIndex ];

			string sChar = dicSub["char_no"];
			string sHour = dicSub["hour"];
			string sHit = dicSub["hit"];
			int sStage = int.Parse(dicSub["stage"]);
			string sMsg = dicSub["message"];
			string sSound = dicSub["vc_sound"];

			// A row whose hit equals the call count and whose character is "0" or the current
			// character wins outright. Its voice plays unless the sound is empty, the store is the
			// one excluded here, or the clip does not load.
			if (sHit.Equals(nDialogCount.ToString())) // 매칭 정보 일치
			{
				if (sChar.Equals("0") || sChar.Equals(GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString()))
				{
					check = true;

					str = sMsg;
					
					if (string.IsNullOrEmpty(sSound) || Extras.getStore().Equals("rakuten"))
					{
						break;
					}

					GM.SoundManager.StopVoice();
					
					string path = "Sound/" + sSound;
					AudioClip audioClip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
					if ( audioClip == null )
					{
						break;
					}
					GM.SoundManager.PlayVoice( audioClip );
					
					break;
				}
			}

			// Rows tied to this count but for another character, and any row with a nonzero hit,
			// are never random candidates.
			if (sHit.Equals(nDialogCount.ToString()) || (!sHit.Equals("0")))
			{
				removeObjects.Add(nIndex);
				continue;
			}				

			// 스테이지 추가 
			if ((sStage != 0 && sStage < currentStageId) ||
			    (!sHour.Equals("00") && !sHour.Equals(currentHourString)) || !(sChar.Equals("0") || sChar.Equals(currentCharId)))			// 시 데이터 일치 체크 // 스테이지 체크
			{
				removeObjects.Add(nIndex);
				continue;
			}				
		}

		// Falls back to a random pick only if no row matched and at least one row survived.
		// Removal runs from the end because the indices were gathered in ascending order.
		if( !check && removeObjects.Count < tempArrayDailogDicList.Count )
		{
			for (int i = removeObjects.Count - 1; i >= 0; i--)
			{
				tempArrayDailogDicList.RemoveAt(removeObjects[i]);
			}
			
			// The guard above ensures at least one row survived, so count is positive here.
			int count = tempArrayDailogDicList.Count;
			
			// The int overload of Random.Range excludes its upper bound, so with 3 rows the index
			// is 0, 1 or 2.
			int index = Random.Range(0, count);
			
			str = tempArrayDailogDicList[ index ]["message"];

			string sSound = tempArrayDailogDicList[index]["vc_sound"];
			
			if (!string.IsNullOrEmpty(sSound) && !Extras.getStore().Equals("rakuten"))
			{
				GM.SoundManager.StopVoice();
				
				string path = "Sound/" + sSound;
				
				AudioClip audioClip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
				if ( audioClip != null )
				{			
					GM.SoundManager.PlayVoice( audioClip );	
				}
			}
		}

		// Left empty when nothing matched and every row was filtered out.
		_labelDialog.text = str;

		tempArrayDailogDicList.Clear ();
		tempArrayDailogDicList = null;

		// Incremented every call, so each DIALOG click moves on to the next hit value.
		nDialogCount++;
	}

	private void OnMoveMyRoom()
	{
		{
			float delayTime = 1f;

			// Pans to x 0 over 1 s while the UI wall blocks input for the same second.
			csMoveDraggingPanel.SetMoveDraggingPanelToX(0.0f, delayTime, GameObject.FindGameObjectWithTag("DragPanel"));

			StartCoroutine(delayCloseUIWall(delayTime));
		}
	}

	private void OnMoveStory()
	{
		{
			float delayTime = 1f;
			
			// Pans to x -960, the story view, with the same one-second wall.
			csMoveDraggingPanel.SetMoveDraggingPanelToX(-960f, delayTime, GameObject.FindGameObjectWithTag("DragPanel") );

			StartCoroutine(delayCloseUIWall(delayTime));
		}
	}

	private void OnMiniGame()
	{
		// Replaces "@s" in the MG00001 text with the current character's name; Yes leads to
		// evMinigamePlay.
		csPopup.showPopupYESNO( string.Empty, string.Empty, csGameManager.GetString("MG00001").Replace("@s", csGameManager.GetCurrentCharName()), new csPopup.PopupActionYes( evMinigamePlay ), null);
	}

	private void evMinigamePlay( string key )
	{
		GM.MoveScene( csGameManager.SceneState.STORY_LOAD, (csSceneSwapData)new csLoadStorySwapData( csGameManager.SceneState.MYROOM, StoryType.MINI_GAME_STORY ) );
	}

	private void evUseCandy( string key )
	{
		// With candy in stock, one use is requested with the item id keyed by use_thisview_heal;
		// otherwise a purchase list filtered by that value opens.
		if( GM.GameInfo.HaveItemInfo.FullCandy > 0 )
		{
			string itemId = GM.StringManager.GetKeyItemFromXML("use_thisview_heal");
			
			sendUseCandy( itemId, "1" );
		}
		else
		{	
			string itemPrefix = GM.StringManager.GetKeyItemFromXML("use_thisview_heal");
			
			GameObject result = csBuySaleItems.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
			
			csBuySaleItems buyItem = result.GetComponent<csBuySaleItems>();

			buyItem.InitSaleItemList(itemPrefix);
		}
	}

	void OnButtonClick( string key )
	{
		MyDebug.Log( "OnClickButton : " + key );

		switch( key )
		{
			case MYROOM:
				OnMoveMyRoom();
				break;

			case STORY:

				// Needs objTutoMoveStory to hold the step-one tutorial, which Start creates under
				// the same check. The tutorial is marked done before step two spawns.
				if( GM.CheckTutorial( csGameManager.eTutorialType.MoveStory ) <= 0 )
				{
					Destroy( objTutoMoveStory.gameObject );

					GM.SetTutorial( csGameManager.eTutorialType.MoveStory );

					StartMoveStoryTutorial(2);
				}

				OnMoveStory();
				break;

			case EVENT:

				GM.MoveScene( csGameManager.SceneState.EVENT, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)0, (byte)0) );
				break;

			case FRIEND:

				GM.MoveScene (csGameManager.SceneState.FRIEND, new csSceneSwapData ( csGameManager.SceneState.MYROOM, (byte)0, (byte)0 ));
				break;

			case DATE:

				// Moves the date tutorial from 1 to 2, ending its chain on later Start calls.
				if( GM.CheckTutorial( csGameManager.eTutorialType.MoveDate ) == 1 )
				{
					GM.SetTutorial( csGameManager.eTutorialType.MoveDate, 2);
				}

				OnMiniGame();
			break;

			case SETTING:
				GM.MoveScene(csGameManager.SceneState.SETTING, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)0, (byte)0));
				break;

			case CLOSET:
				{
					// Swap data is cleared before the closet data is built. The avatars are moved
					// under GM.SwapComponent, and setAvatarParts reuses any existing PanelAvatarW
					// or PanelAvatarM object instead of creating a new one.
					GM.ClearSwapData();

					csSwapClosetData closetSwapData = new csSwapClosetData( csGameManager.SceneState.MYROOM, 0, 0, _avatarParts );
					objAvatarW.transform.parent = GM.SwapComponent.transform;
					objAvatarM.transform.parent = GM.SwapComponent.transform;
					GM.MoveScene ( csGameManager.SceneState.MYCLOTHES, closetSwapData );
				}
				break;
			case ITEM:
				GM.MoveScene(csGameManager.SceneState.MYITEMS, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)0, (byte)0));
				break;
			case RANKING:
				GM.MoveScene(csGameManager.SceneState.RANKING, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)0, (byte)0));
				break;
			case GACHA:
				GM.MoveScene( csGameManager.SceneState.GACHA, new csSceneSwapData( csGameManager.SceneState.MYROOM, (byte)0, (byte)0 ) );
				break;
			case COMMENT:
				PopMessageBoard();
				break;
			case ALBUM:
				OnAlbum();
				break;

			case PRESENT:
				OnPresentBox();
				break;

			case VISIT:
				OnVisit();
				break;
			
			case DIALOG:
				SetDialogText();
				break;

			case COLLECT:
				
				GM.MoveScene( csGameManager.SceneState.COLLECT, new csSceneSwapData( csGameManager.SceneState.MYROOM, (byte)0, (byte)0 ) );

				break;

			case FB:
			{
				string title = GM.GameInfo.LinkName;

				// Uses LinkName as the prompt; only Yes opens LinkUrl.
				csPopup.showPopupYESNO( string.Empty, string.Empty, title, new csPopup.PopupActionYes((string a) => 
				{
					Application.OpenURL( GM.GameInfo.LinkUrl );
				}), null);
			}
			break;

			case FC:
			{
				GM.PopFreeCharge( MAINPANEL );
			}
			break;

			case NOTICE:
				csNoticeListPop.getObjectFromPrefab( MAINPANEL );
				break;

			case CAFE:
				if (C.IsKatokMode)
				{
					Application.OpenURL(CAFE_URL_KAKAO);
				}
				else
				{
					Application.OpenURL(CAFE_URL);
				}
				break;
		}
	}

	private void evCompleteFreeCharge( string message )
	{
		MyDebug.Log("evCompleteFree");

		csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("ETC00011"), null );
	}

	/// <summary>
	/// Paired with evCompleteFree, which clears the same quit flag, stops the loading view and
	/// shows the ETC00011 popup.
	/// </summary>
	void evShowList()
	{
		GM.isQuitSafeMode = true;
		
		GM.DrawLoading( MAINPANEL );
	}
	
	void evCompleteFree()
	{
		GM.isQuitSafeMode = false;
		
		GM.StopLoading();
	
		evCompleteFreeCharge("");
	}

	void sendGetFriendUserInfo( string userId, string charNo, string partNo )
	{
		// Parameters alternate key and value; replies go to receiveData.
		string[] param = { "user_id", userId, "char_no", charNo, "part_no", partNo };
		
		GM.NetManager.SendPacket( param, csNetManager.Url_Type.MyRoomGetUserStats, this.gameObject, receiveData );
	}

	void sendGetAlarm()
	{
		string[] param = { };
		
		GM.NetManager.SendPacket( param, csNetManager.Url_Type.AlarmGetAlarmState, this.gameObject, receiveData );
	}

	void sendUseCandy( string itemId, string cnt )
	{
		// Sends the item and count with empty part, character, stage and scene values.
		string [] param = { "item_id", itemId, "cnt", cnt, "part_no", string.Empty, "char_no", string.Empty, "stage_no", string.Empty, "scene_no", string.Empty };
		
		GM.NetManager.SendPacket( param, csNetManager.Url_Type.ShopUseCandy, this.gameObject, receiveData );
	}

	void SendBonusLoginBonus()
	{
		string [] param = { };
		
		GM.NetManager.SendPacket( param, csNetManager.Url_Type.BonusLoginBonus, this.gameObject, receiveData );
	}

	bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// Returns false only for a null or empty body; other bodies return true whether or not the
		// result check passes.
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}

		JSONObject jso = new JSONObject(jsonStr);
		
		if (jsoUtil.jsoResultCheck(jso))
		{
			switch (type)
			{
				case csNetManager.Url_Type.ShopUseCandy:
				{
					string itemId = jsoUtil.jsoStringRead(jso, "res_data", "item_id");			// 획득 처리 아이템
					int useCnt = jsoUtil.jsoIntRead(jso, "res_data", "use_cnt");				// 사용 갯수
					int count = jsoUtil.jsoIntRead(jso, "res_data", "n_cnt");					// 사용 후 인벤에 있는 사탕 수량 
					int hp = jsoUtil.jsoIntRead(jso, "res_data", "hp");							// 캐릭터의 hp 양
					int addHp = jsoUtil.jsoIntRead(jso, "res_data", "add_hp");					// 회복 대상이 되는 hp
					
					// Stores n_cnt as the remaining candy and hp as the new HP, then refreshes the
					// status display. Closing the OK popup reopens the mini game prompt.
					GM.GameInfo.HaveItemInfo.FullCandy = count;
					GM.GameInfo.UserInfo.HP = hp;			// hp 변경 
					
					Status.refresh();
					
					csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("CM00013"), delegate(string str) {
						
						OnMiniGame();
					});
				}
				break;

				
				case csNetManager.Url_Type.BonusLoginBonus:
				{
					// Clears the login bonus flag once the server has accepted the request.
					GM.GameInfo.BonusInfo.LoginBonusCheck = false;
					
					string str = jsoUtil.jsoStringRead(jso, "res_data", "day_count");
				}
				break;
			}
		}
		
		return true;
	}
}
