/*
 * Runs the love-data screen. Start fills the name, stage, relation and ticket UI from the game
 * manager's state, has LoveDataManager rebuild pendant states from the scenario list, and places
 * objKira on the current stage. Pendant clicks arrive as string codes, which getStage, getRoute
 * and getWork decode. OnPendant then chooses between continuing the current story, replaying a
 * saved one, or buying a save through a server request. Replies return through ReceiveData, which
 * updates coins and pendants or jumps to the replay scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class csLoveData : MonoBehaviour
{
	/*
	 * private--------------------------------------------------------------------------------------------------
	 */
	[SerializeField]
	private LoveDataManager mLoveDataManager;
	[SerializeField]
	private UILabel labelLastName;
	[SerializeField]
	private UILabel labelFirstName;
	[SerializeField]
	private UILabel labelStage;
	[SerializeField]
	private UILabel labelScene;
	[SerializeField]
	private UILabel labelRelationState;
	[SerializeField]
	private UILabel labelLoveTicketChargeTime;
	[SerializeField]
	private UISprite spriteBtnStory;
	[SerializeField]
	private UISprite spriteHeartbit;
	[SerializeField]
	private UISprite spriteChar;

	/// <summary>
	/// Label showing the love ticket count; Heart shows the heart count, both refreshed by
	/// SetLoveTicket.
	/// </summary>
	[SerializeField]
	private UILabel	LoveTicket;
	[SerializeField]
	private csLoveTicket Heart;

	[SerializeField]
	private csMyRoom MR;

	[SerializeField]
	private UISprite	_spritePakage;

	/// <summary>
	/// Portrait sprite names for CHAR1, CHAR2 and CHAR3, chosen in Start.
	/// </summary>
	private string char01 = "etc_05";
	private string char02 = "etc_06";
	private string char03 = "etc_07";

	/*
	 * MonoBehaviour--------------------------------------------------------------------------------------------------
	 */
	void Awake()
	{
		
	}

	// Use this for initialization
	void Start()
	{
		// Handlers are passed as method-name strings rather than delegates, so renaming
		// SetLoveTicket or SetFreePassImage breaks these registrations without a compile error.
		// OnDestroy removes the same pairs.
		MR.GM.registEvent("ELH_refresh", this.gameObject, "SetLoveTicket");
		MR.GM.registEvent("FR_refresh", this.gameObject, "SetFreePassImage");
		this.SetFreePassImage();

		if (labelFirstName != null)
		{
			labelFirstName.text = MR.GM.GameInfo.UserInfo.FirstName;
		}
		if (labelLastName != null)
		{
			labelLastName.text = MR.GM.GameInfo.UserInfo.LastName;
		}

		// A CurrentChar outside CHAR1–CHAR3 leaves the portrait sprite unchanged.
		switch ((CharSelect)MR.GM.GameInfo.CurrentStoryInfo.CurrentChar)
		{
			case CharSelect.CHAR1:
				spriteChar.spriteName = this.char01;
				break;
			case CharSelect.CHAR2:
				spriteChar.spriteName = this.char02;
				break;
			case CharSelect.CHAR3:
				spriteChar.spriteName = this.char03;
				break;
		}

		this.SetLoveTicket();

		
		MyDebug.Log("MR.GM.GameInfo.UserInfo.Thrill : " + MR.GM.GameInfo.UserInfo.Thrill);
		MyDebug.Log("MR.GM.GameInfo.UserInfo.ThrillMax : " + MR.GM.GameInfo.UserInfo.ThrillMax);
		// Thrill values are stored as strings, and the gauge fill is their ratio; e.g. "30" of
		// "120" gives 0.25.
		spriteHeartbit.fillAmount = float.Parse(MR.GM.GameInfo.UserInfo.Thrill) / float.Parse(MR.GM.GameInfo.UserInfo.ThrillMax);

		// Stage and scene labels are filled only when C.IsKorVer is set; "@d" in each text is
		// replaced by the number.
		if(C.IsKorVer)
		{
			labelStage.text = csGameManager.GetString("SC00001").Replace("@d", MR.GM.GameInfo.CurrentStoryInfo.CurrentStage.ToString());
			labelScene.text = csGameManager.GetString("SC00043").Replace("@d", MR.GM.GameInfo.CurrentStoryInfo.CurrentViewScene.ToString());
		}

		if (labelRelationState != null)
		{
			labelRelationState.text = MR.GM.GameInfo.CurrentStoryInfo.Relation;
		}

		// Mission 0, 1 and 2 select the next-story, mission and clear captions; any other value
		// falls back to next-story and is logged.
		byte mission = MR.GM.GameInfo.CurrentStoryInfo.Mission;
		if (spriteBtnStory != null)
		{
			if (mission == 0)
			{
				spriteBtnStory.spriteName = "lovedata_txt_nextstory";
			}
			else if (mission == 1)
			{
				spriteBtnStory.spriteName = "lovedata_txt_mission";
			}
			else if (mission == 2)
			{
				spriteBtnStory.spriteName = "lovedata_txt_clear";
			}
			else
			{
				spriteBtnStory.spriteName = "lovedata_txt_nextstory";
				Debug.Log("@@@@@@@@@@mission is wrong : " + mission);
			}
		}

		// Pendant states are rebuilt first, and then objKira is placed from the current stage,
		// route and work.
		this.SetLoveDatas();

		mLoveDataManager.SetKira(MR.GM.GameInfo.CurrentStoryInfo.CurrentStage, MR.GM.GameInfo.CurrentStoryInfo.CurrentRoute, MR.GM.GameInfo.CurrentStoryInfo.CurrentWork);
	}

	

	/// <summary>
	/// Removes exactly the registrations made in Start, with the same event names and handler
	/// strings.
	/// </summary>
	void OnDestroy()
	{
		MR.GM.removeEvent("ELH_refresh", this.gameObject, "SetLoveTicket");
		MR.GM.removeEvent("FR_refresh", this.gameObject, "SetFreePassImage");
	}

	// Update is called once per frame
	void Update()
	{
		// The countdown shows only while fewer than 5 hearts are held. The charge time is read as
		// seconds; e.g. 3725 formats as 01:02:05.
		if (labelLoveTicketChargeTime != null && int.Parse(MR.GM.GameInfo.UserInfo.Heart) < 5)
		{
			TimeSpan ts = TimeSpan.FromSeconds(MR.GM.GetLoveTicketChargeTime());
			string timer = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
			labelLoveTicketChargeTime.text = csGameManager.GetString("L000011").Replace("@s", timer);
		}
		else if (labelLoveTicketChargeTime != null)
		{
			labelLoveTicketChargeTime.text = string.Empty;
		}
	}

	/// <summary>
	/// Shows the happy-route icon for "h" and the normal-route icon for "n", and hides it
	/// otherwise. The current character must have an entry in DicFreePass, or the dictionary lookup
	/// throws.
	/// </summary>
	private void SetFreePassImage()
	{
		MyDebug.Log("SetFreePassImage");

		MyDebug.Log("MR.GM.GameInfo.UserInfo.DicFreePass[" + MR.GM.GameInfo.CurrentStoryInfo.CurrentChar + "] : " + MR.GM.GameInfo.UserInfo.DicFreePass[MR.GM.GameInfo.CurrentStoryInfo.CurrentChar]);

		if(MR.GM.GameInfo.UserInfo.DicFreePass[MR.GM.GameInfo.CurrentStoryInfo.CurrentChar].Equals("h")) 
		{
			_spritePakage.gameObject.SetActive(true);
			_spritePakage.spriteName = "lovedata_icon_happy_route";
		}
		else if(MR.GM.GameInfo.UserInfo.DicFreePass[MR.GM.GameInfo.CurrentStoryInfo.CurrentChar].Equals("n"))
		{
			_spritePakage.gameObject.SetActive(true);
			_spritePakage.spriteName = "lovedata_icon_normal_route";
		}
		else{
			_spritePakage.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Init resets every pendant, and then each scenario record reapplies its state by stage.
	/// Stages 1–13 go by stage, 14–15 by route, and 16–17 by work together with the voice flag.
	/// With no records, only stage 1 is unlocked, unsaved.
	/// </summary>
	private void SetLoveDatas()
	{
		mLoveDataManager.Init(MR.GM.GameInfo.CurrentStoryInfo.CurrentPartNo, MR.GM.GameInfo.CurrentStoryInfo.CurrentChar);
		List<EventStoryInfo> tmpEStoryList = csGameManager.getEventStoryInfo();

		if (MR.GM.GameInfo.SceInfoList.Count > 0)
		{
			foreach (SceInfo sceInfo in MR.GM.GameInfo.SceInfoList)
			{
				if (sceInfo.StageNo < 14)
				{
					mLoveDataManager.SetImage(sceInfo.StageNo, sceInfo.IsSave);
				}
				else if (sceInfo.StageNo == 14 || sceInfo.StageNo == 15)
				{
					mLoveDataManager.SetImageWidthRoute(sceInfo.StageNo, sceInfo.Route, sceInfo.IsSave);
				}
				else if (sceInfo.StageNo == 16 || sceInfo.StageNo == 17)
				{
					mLoveDataManager.SetImageWidthWork(sceInfo.StageNo, sceInfo.Work, sceInfo.IsSave, sceInfo.UseVoice);
				}
			}
		}
		else
		{
			mLoveDataManager.SetImage(1, false);
		}
	}

	/// <summary>
	/// Called from Start and again whenever the ELH_refresh event fires; Heart is a string parsed
	/// to int.
	/// </summary>
	private void SetLoveTicket()
	{
		LoveTicket.text = MR.GM.GameInfo.HaveItemInfo.LoveTicket.ToString();
		Heart.SetLoveTicket(int.Parse(MR.GM.GameInfo.UserInfo.Heart));
	}

	/*
	 * Button--------------------------------------------------------------------------------------------------
	 */

	void OnEventStory()
	{
		csEventSwapData data = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)3, 1, string.Empty);
		MR.GM.MoveScene(csGameManager.SceneState.EVENT, data);
	}

	/// <summary>
	/// param is a pendant code such as "7", "142" or "163". A locked pendant only starts the story
	/// flow in two cases: the stage 14 pendant while a route choice is pending, or a stage 16
	/// pendant while a work choice is pending. Here &amp;&amp; binds tighter than ||.
	/// </summary>
	void OnPendant(string param)
	{
		MyDebug.Log("param : " + param);
		if (!mLoveDataManager.IsOpen(param))
		{
			MyDebug.Log("not open : " + param);
			if (MR.GM.GameInfo.CurrentStoryInfo.NeedRoute > 0 && this.getStage(param) == 14 || 
				MR.GM.GameInfo.CurrentStoryInfo.NeedWork > 0 && this.getStage(param) == 16
			)
			{
				this.OnStory();
			}
			return;
		}

		// stage, route, work, isSave 값을 얻어옴
		int stage = this.getStage(param);
		// Example: "163" gives stage 16, route 0, work 3; "142" gives stage 14, route 2, work 0;
		// "7" gives stage 7 with route and work 0.
		int route = this.getRoute(param);
		int work = this.getWork(param);
		bool isSave = mLoveDataManager.IsSave(param);
		MyDebug.Log("stage : " + stage);
		MyDebug.Log("route : " + route);
		MyDebug.Log("work : " + work);
		MyDebug.Log("isSave : " + isSave);

		// The current pendant is the one whose stage equals CurrentStage and, for stage 16, whose
		// work also equals CurrentWork; a stage 17 pendant never matches.
		if (isSave)
		{
			if (stage == MR.GM.GameInfo.CurrentStoryInfo.CurrentStage && (stage < 16 || (stage == 16 && work == MR.GM.GameInfo.CurrentStoryInfo.CurrentWork)))
			{
				// Offers continue, which calls OnStory, or restart, which loads this stage as a
				// replay.
				csSelectPlayStory selectPlayStory = csSelectPlayStory.getObjectFromPrefab(MR.MAINPANEL).GetComponent<csSelectPlayStory>();
				selectPlayStory.evStory += this.OnStory;
				selectPlayStory.evRestart += () =>
				{
					csLoadStorySwapData data = new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.REPLAY, stage, route, work);
					data.ScenePrevInitType = 1;
					MR.GM.MoveScene(csGameManager.SceneState.STORY_LOAD, data);
				};
				return;
			}
			
			// Any other saved pendant asks for confirmation with L000002 and then loads it as a
			// replay.
			MyDebug.Log("stage : " + param + " is Save");
			string message = string.Empty;
			message = csGameManager.GetString("L000002");
			csPopup.showPopupYESNO(string.Empty, string.Empty, message,
				(key) =>
				{
					csLoadStorySwapData data = new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.REPLAY, stage, route, work);
					data.ScenePrevInitType = 1;
					MR.GM.MoveScene(csGameManager.SceneState.STORY_LOAD, data);
				}
			);
		}
		else
		{
			// An unsaved but open pendant either offers to continue the current story or, for any
			// other pendant, must be bought as a save.
			bool isNeedCoin = false;
			if (stage == MR.GM.GameInfo.CurrentStoryInfo.CurrentStage && (stage < 16 || (stage == 16 && work == MR.GM.GameInfo.CurrentStoryInfo.CurrentWork)))
			{
				csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("L000010"),
					(key) =>
					{
						OnStory();
					}
				);
			}
			else // 일반 스토리 보기
			{
				// Stages below 16 use the stage save sale, and stage 16 uses the ending save sale.
				// Coin and SaleCoin are strings compared as integers. With too few coins BuyCoin
				// runs instead of the popup, and stages above 16 show nothing.
				if (stage < 16)
				{
					csSalesInfo salesInfo = MR.GM.StringManager.getSales(C.SCENARIO_SAVE_STAGE_SALE_ID());
					if (int.Parse(MR.GM.GameInfo.UserInfo.Coin) >= int.Parse(salesInfo.SaleCoin))
					{
						csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("L000001").Replace("@d1", salesInfo.SaleCoin).Replace("@d2", stage.ToString()),
							(key) =>
							{
								// Twelve strings form six key/value pairs; the server reply is
								// handled in ReceiveData under ShopSaveScenario.
								string[] param2 = new string[12] {	"part_no", MR.GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(),
																	"char_no", MR.GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(),
																	"route", route.ToString(), "work", work.ToString(),
																	"stage_no", stage.ToString(), "sale_id", C.SCENARIO_SAVE_STAGE_SALE_ID()	
																};
								MR.GM.NetManager.SendPacket(param2, csNetManager.Url_Type.ShopSaveScenario,
																this.gameObject, ReceiveData);
							}
						);
					}
					else
					{
						isNeedCoin = true;
					}
				}
				else if (stage == 16)
				{
					csSalesInfo salesInfo = MR.GM.StringManager.getSales(C.SCENARIO_SAVE_ENDING_SALE_ID());
					if (int.Parse(MR.GM.GameInfo.UserInfo.Coin) >= int.Parse(salesInfo.SaleCoin))
					{
						string message = string.Empty;
						message = csGameManager.GetString("L000008");

						string workString = csChangeWork.getStringFromType((csChangeWork.Work_Type)work);

						csPopup.showPopupYESNO(string.Empty, string.Empty, message.Replace("@d", salesInfo.SaleCoin).Replace("@s", workString),
							(key) =>
							{
								string[] param2 = new string[12] {	"part_no", MR.GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(),
																	"char_no", MR.GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString(),
																	"route", route.ToString(), "work", work.ToString(),
																	"stage_no", stage.ToString(), "sale_id", C.SCENARIO_SAVE_ENDING_SALE_ID()	
																};
								MR.GM.NetManager.SendPacket(param2, csNetManager.Url_Type.ShopSaveScenario,
																this.gameObject, ReceiveData);
							}
						);
					}
					else
					{
						isNeedCoin = true;
					}
				}

				if (isNeedCoin)
				{
					MR.GM.BuyCoin();
				}
			}
		}
	}

	/// <summary>
	/// Loads the prologue through the story loader, returning to MYROOM afterwards.
	/// </summary>
	void OnProlog()
	{
		csLoadStorySwapData data = new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.PROLOG);
		data.ScenePrevInitType = 1;
		MR.GM.MoveScene(csGameManager.SceneState.STORY_LOAD, data);
	}

	/// <summary>
	/// The code is reduced to a stage number by getStage and looked up in the main pendant array at
	/// stage - 1. An open event story loads by the id stored on that pendant. A closed one offers,
	/// on confirmation, to send OnButtonClick with "Gacha" to MR.
	/// </summary>
	void OnEventPendant(string param)
	{
		int stage = this.getStage(param);

		bool isOpen = mLoveDataManager.IsEventStoryOpen(stage);

		if (isOpen)
		{
			int event_id = mLoveDataManager.GetEventId(stage);

			
			csLoadStorySwapData data = new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.EVENT_STORY);
			data.ScenePrevInitType = 1;
			data.EventStoryId = event_id;
			MR.GM.MoveScene(csGameManager.SceneState.STORY_LOAD, data);
			return;
		}
		else
		{
			csPopup.showPopupYESNO(	string.Empty,
									string.Empty,
									csGameManager.GetString("L000009"),
									(a) =>
									{
										MR.SendMessage("OnButtonClick", "Gacha", SendMessageOptions.DontRequireReceiver);
									}
			);
		}
	}

	/// <summary>
	/// Maps a pendant code to its stage: 141/142 give 14, 151/152 give 15, and 161–164 give 16.
	/// Anything else, including unlisted codes above 100, is returned as parsed.
	/// </summary>
	private int getStage(string param)
	{
		int tmpStage = int.Parse(param);

		if (tmpStage > 100)
		{
			switch (tmpStage)
			{
				#region case
				case 141:
				case 142:
					return 14;
				case 151:
				case 152:
					return 15;
				case 161:
				case 162:
				case 163:
				case 164:
					return 16;
				#endregion
			}
		}
		return tmpStage;
	}

	/// <summary>
	/// Route is 1 or 2 for the stage 14 and 15 codes and 0 for every other code.
	/// </summary>
	private int getRoute(string param)
	{
		int tmpStage = int.Parse(param);

		if (tmpStage > 100)
		{
			switch (tmpStage)
			{
				#region case
				case 141:
				case 151:
					return 1;
				case 142:
				case 152:
					return 2;
				case 161:
				case 162:
				case 163:
				case 164:
					return 0;
				#endregion
			}
		}
		return 0;
	}

	/// <summary>
	/// Work is 1 to 4 for codes 161–164 and 0 for every other code.
	/// </summary>
	private int getWork(string param)
	{
		int tmpStage = int.Parse(param);

		if (tmpStage > 100)
		{
			switch (tmpStage)
			{
				#region case
				case 141:
				case 142:
				case 151:
				case 152:
					return 0;
				case 161:
					return 1;
				case 162:
					return 2;
				case 163:
					return 3;
				case 164:
					return 4;
				#endregion
			}
		}
		return 0;
	}

	/// <summary>
	/// Takes the first condition that holds. Tutorial mode on with a non-default tutorial state
	/// loads the main story. A cleared first story for the character goes to the ending. A pending
	/// route or work choice opens the matching change scene. Mission 1 or 2 plays its animation,
	/// and a pending scenario event plays the event animation. Otherwise it goes to the ready-story
	/// scene, but only with C.IsKorVer. Mission values above 2 move nowhere.
	/// </summary>
	public void OnStory()
	{
		if (!C.IsTutorialOffMode && !MR.GM.GameInfo.UserInfo.Tutorial.IsDefault)
		{
			NextStoryTutorial();
		}
		else if (MR.GM.GameInfo.CurrentStoryInfo.getFirstStoryCleared((CharSelect)MR.GM.GameInfo.CurrentStoryInfo.CurrentChar))
		{
			csSceneSwapData data = new csSceneSwapData();
			data.PrevScene = csGameManager.SceneState.MYROOM;
			data.ScenePrevInitType = 1;
			MR.GM.MoveScene(csGameManager.SceneState.ENDING, data);
		}
		else if (MR.GM.GameInfo.CurrentStoryInfo.NeedRoute > 0)
		{
			csChangeRootSwapData data = new csChangeRootSwapData(MR.GM.GameInfo.CurrentStoryInfo.NeedRoute);
			data.PrevScene = csGameManager.SceneState.MYROOM;
			data.ScenePrevInitType = 1;
			MR.GM.MoveScene(csGameManager.SceneState.CHANGE_ROOT, data);
		}
		else if (MR.GM.GameInfo.CurrentStoryInfo.NeedWork > 0)
		{
			csChangeWorkSwapData data = new csChangeWorkSwapData(MR.GM.GameInfo.CurrentStoryInfo.NeedWork);
			data.PrevScene = csGameManager.SceneState.MYROOM;
			data.ScenePrevInitType = 1;
			MR.GM.MoveScene(csGameManager.SceneState.CHANGE_WORK, data);
		}
		else if (MR.GM.GameInfo.CurrentStoryInfo.Mission > 0)
		{
			Debug.Log("MR.GM.GameInfo.CurrentStoryInfo.Mission : " + MR.GM.GameInfo.CurrentStoryInfo.Mission);
			if (MR.GM.GameInfo.CurrentStoryInfo.Mission == 1)
			{
				csSwapMissionAnimation data = new csSwapMissionAnimation(csGameManager.SceneState.MYROOM, 6, csMission.Type.Main, MR.GM.GameInfo.CurrentStoryInfo.MissionId);
				data.ScenePrevInitType = 1;
				MR.GM.MoveScene(csGameManager.SceneState.ANIMATION, data);
			}
			else if (MR.GM.GameInfo.CurrentStoryInfo.Mission == 2)
			{
				csSceneSwapData data = new csSceneSwapData(csGameManager.SceneState.MYROOM, 7, 1);
				MR.GM.MoveScene(csGameManager.SceneState.ANIMATION, data);
			}
		}
		else if (MR.GM.GameInfo.CurrentStoryInfo.SceEvt > 0)
		{
			csSwapSceEventAnimation data = new csSwapSceEventAnimation(csGameManager.SceneState.MYROOM, 1, 1, MR.GM.GameInfo.CurrentStoryInfo.CurrentStage);

			MR.GM.MoveScene(csGameManager.SceneState.ANIMATION, data);
		}
		else
		{
			if(C.IsKorVer)
			{
				MR.GM.MoveScene(csGameManager.SceneState.READY_STORY, new csSceneSwapData(csGameManager.SceneState.MYROOM, 0, 1));
			}
		}
	}

	/// <summary>
	/// Loads the main story directly; OnStory takes this path while the tutorial condition holds.
	/// </summary>
	private void NextStoryTutorial()
	{
		// 로딩
		csLoadStorySwapData data = new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.MAIN);
		data.ScenePrevInitType = 1;
		MR.GM.MoveScene(csGameManager.SceneState.STORY_LOAD, data);
	}

	
	#region snet

	/// <summary>
	/// Sends the voice purchase as six key/value pairs; the reply is handled in ReceiveData under
	/// ShopUseVoice.
	/// </summary>
	private void sendUseVoice(string key, string stage, string route, string work)
	{
		string[] param = new string[12] {	"sale_id", key,
											"stage_no", stage, "route", route, "work", work,
											"part_no", MR.GM.GameInfo.CurrentStoryInfo.CurrentPartNo.ToString(),
											"char_no", MR.GM.GameInfo.CurrentStoryInfo.CurrentChar.ToString()
											};
		MR.GM.NetManager.SendPacket(param, csNetManager.Url_Type.ShopUseVoice, this.gameObject, ReceiveData);
	}

	/// <summary>
	/// Returns false only for a null or empty reply and true otherwise, whether or not the result
	/// check passes; only a passing result changes any state.
	/// </summary>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}

		JSONObject json = new JSONObject(jsonStr);

		Debug.Log("story Receive type : " + type);

		if (jsoUtil.jsoResultCheck(json))
		{
			switch (type)
			{
				case csNetManager.Url_Type.ShopSaveScenario:
					{
						string sale_coin = jsoUtil.jsoStringRead(json, "res_data", "sale_coin");
						string now_coin = jsoUtil.jsoStringRead(json, "res_data", "now_coin");

						string stage_no = jsoUtil.jsoStringRead(json, "res_data", "stage_no");
						string route = jsoUtil.jsoStringRead(json, "res_data", "route");
						string work = jsoUtil.jsoStringRead(json, "res_data", "work"); ;


						// Deducts coins using the server's sale and remaining totals; a failed
						// deduction is only logged, and the save is still applied below.
						if (!MR.GM.useCoin(int.Parse(sale_coin), int.Parse(now_coin)))
						{
							Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@ coin error");
						}

						// The server echoes stage, route and work, which pick the pendant to
						// unlock and mark saved by the same stage ranges as SetLoveDatas; the
						// voice flag is passed as 0.
						byte stage = byte.Parse(stage_no);
						byte sub = byte.Parse(route);
						byte work2 = byte.Parse(work);

						if (stage < 14)
						{
							mLoveDataManager.SetImage(stage, true);
						}
						else if (stage == 14 || stage == 15)
						{
							mLoveDataManager.SetImageWidthRoute(stage, sub, true);
						}
						else if (stage == 16 || stage == 17)
						{
							mLoveDataManager.SetImageWidthWork(stage, work2, true, 0);
						}
						csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("L000003").Replace("@d", stage_no),
							null
						);
					}
					break;
				case csNetManager.Url_Type.ShopUseVoice:
					{
						int now_coin = jsoUtil.jsoIntRead(json, "res_data", "now_coin");

						int stage_no = jsoUtil.jsoIntRead(json, "res_data", "stage_no");
						int route = jsoUtil.jsoIntRead(json, "res_data", "route");
						int work = jsoUtil.jsoIntRead(json, "res_data", "work");

						// Coins are set from the server total, and the purchased stage is loaded
						// straight into replay.
						MR.GM.GameInfo.UserInfo.setCoin(now_coin);

						csLoadStorySwapData data = new csLoadStorySwapData(csGameManager.SceneState.MYROOM, StoryType.REPLAY, stage_no, route, work);
						data.ScenePrevInitType = 1;
						MR.GM.MoveScene(csGameManager.SceneState.STORY_LOAD, data);
					}
					break;
			}
		}

		return true;
	}
	
	#endregion
}
