/*
 * Drives a login panel: a prefab factory builds it under a parent, and Start clears the ID and
 * password boxes. Button handlers store the typed credentials in shared game state and pass them
 * to the login component on the MainPanel-tagged object. The class also has its own request path:
 * sendLogin posts the credentials and gives receivData as the callback. On a successful reply,
 * receivData copies user stats, story progress, scene records, item and gacha counts, story events
 * and banner paths into GM.GameInfo. It then opens either the initial avatar screen or the top
 * page.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class csLoginLogin : csFullSCComponentBase {

	/// <summary>
	/// Text box for the login ID; Start empties it so the placeholder text shows, and OnLogin reads
	/// it.
	/// </summary>
	[SerializeField]
	UIInput inputID;

	/// <summary>
	/// Password box; resetPW empties it and keeps it masked after each login attempt and each popup
	/// Yes.
	/// </summary>
	[SerializeField]
	UIInput inputPW;

	const string POPKEY_SIMPLELOGIN = "S";
	/// <summary>
	/// Keys compared with the key passed to evPopOk; only "L" makes that callback leave the screen.
	/// </summary>
	const string POPKEY_LOGINCOMP = "L";

	#region for init
	/// <summary>
	/// Loads the LoginLogin prefab from Resources and instantiates it at the origin. It parents the
	/// copy to parent, sets unit local scale and local z of -300, then returns the new object.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() +"Login/LoginLogin";

		GameObject premium01 = UnityEngine.Object.Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(premium01 == null)
			Debug.Log( "ERROR !!!! createInstance !!!!!!!!! item is null");
		// Setting transform.parent keeps the world transform, so scale and z are set afterwards to
		// place the panel in the parent's local space.
		premium01.transform.parent = parent.transform;
		premium01.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(premium01.transform, -300f);
		return premium01;
	}

	protected override void Awake ()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () {
		// The base Start runs first, before the inputs are filled.
		base.Start();
	
		inputID.text = string.Empty;
		// The placeholder comes from the string table, so it shows in the current language while
		// the text is empty.
		inputID.defaultText = csGameManager.GetString("S000008");

		resetPW();
	}

	/// <summary>
	/// Brings the password box back to an empty, masked state with its placeholder; Start, OnLogin
	/// and evPopupYes all call it.
	/// </summary>
	void resetPW()
	{
		inputPW.text = string.Empty;
		inputPW.defaultText = csGameManager.GetString("S000010");
		inputPW.isPassword = true;
		
		// The input becomes UICamera's selected object only while the OnDisable message is sent to
		// it. The selection is then cleared, so no input keeps focus afterwards.
		UICamera.selectedObject = inputPW.gameObject;
		inputPW.SendMessage("OnDisable");
		UICamera.selectedObject = null;
	}
	#endregion

	#region for finalize
	void OnDestroy()
	{
	}
	#endregion

	#region evMethod_Item
	void OnGUI()
	{
	}

	/// <summary>
	/// The log-in screen sends it and reads the whole reply; the typed ID and password are kept in
	/// GameInfo first, since the reply saves them from there.
	/// </summary>
	void OnLogin()
	{
		// Written before sending because resetPW empties both boxes right after the call, and
		// receivData passes LoginID and LoginPW to SaveUserData from UserInfo.
		GM.GameInfo.UserInfo.LoginID = inputID.text;
		GM.GameInfo.UserInfo.LoginPW = inputPW.text;
		GameObject.FindGameObjectWithTag("MainPanel").GetComponent<csLogin>().sendLogin(inputID.text, inputPW.text);
		resetPW();
	}

	void OnMoveAccountInfoSearch()
	{
		// OnBack from the base class runs first, then the account-search screen's prefab is built
		// under the MainPanel-tagged object; OnBackCreateName follows the same order.
		OnBack();
		csLoginAccountInfoSearch.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
	}
	#endregion

	#region callBackFunc

	void OnBackCreateName()
	{
		OnBack();
		csLoginCreateName.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
	}

	void evPopOk(string key)
	{
		// Only the login-complete key acts here; any other key, including "S", does nothing.
		if(key.Equals(POPKEY_LOGINCOMP))
		{
			OnBack();
			GM.MoveSceneDrawLoading(csGameManager.SceneState.TOPPAGE, GameObject.FindGameObjectWithTag("MainPanel"));
		}
	}

	/// <summary>
	/// The key is not checked, so every Yes clears and re-masks the password.
	/// </summary>
	void evPopupYes(string key) {
		resetPW();
	}
	#endregion
	void sendLogin(string email, string pwd)
	{
		// A flat list of alternating names and values: "loginid" followed by the email argument,
		// then "pwd" followed by the password.
		string[] mParamList = {"loginid", email,
			"pwd", pwd 
		};
		// receivData is handed over as the callback and gets back the URL type and the raw JSON
		// text.
		GM.NetManager.SendPacket(mParamList, csNetManager.Url_Type.UserLogin, gameObject, receivData);
	}

	
	/// <summary>
	/// Returns false only when the body is null or empty. Any other body returns true, even when
	/// the type is not UserLogin or the result check fails; in those cases no game state changes.
	/// </summary>
	bool receivData(csNetManager.Url_Type type, string jsonStr)
	{	
		if(jsonStr == null || jsonStr.Equals(string.Empty))
			return false;
		
		// Parsed only after the empty check; the switch below handles only UserLogin.
		JSONObject json = new JSONObject(jsonStr);
		
		switch(type)
		{
			case csNetManager.Url_Type.UserLogin :
			// Everything in this block runs only when jsoResultCheck accepts the reply.
			if(jsoUtil.jsoResultCheck(json)) 
			{	
				///////////////////////
				//// User 정보
				///////////////////////
				string userId = jsoUtil.jsoStringRead(json, "res_data", "user_id");
				string nickName = jsoUtil.jsoStringRead(json, "res_data", "nickname");
				string fName = jsoUtil.jsoStringRead(json, "res_data", "firstname");
				string lName = jsoUtil.jsoStringRead(json, "res_data", "lastname");
				// Stores the server's user id together with the ID and password that OnLogin put
				// in UserInfo.
				GM.SaveUserData(userId, GM.GameInfo.UserInfo.LoginID, GM.GameInfo.UserInfo.LoginPW);	

				int hp = jsoUtil.jsoIntRead(json, "res_data", "hp");
				string hpTime = jsoUtil.jsoStringRead(json, "res_data", "hp_charge_time");
				string talkPoint = jsoUtil.jsoStringRead(json, "res_data", "talk_pt");
				string gachaPoint = jsoUtil.jsoStringRead(json, "res_data", "gacha_pt");
				string dia = jsoUtil.jsoStringRead(json, "res_data", "dia");
				string loveTicket = jsoUtil.jsoStringRead(json, "res_data", "love_ticket");
				string loveTicketTime = jsoUtil.jsoStringRead(json, "res_data", "love_ticket_charge_time");
				string nice = jsoUtil.jsoStringRead(json, "res_data", "nice");
				string charm = jsoUtil.jsoStringRead(json, "res_data", "charm");
				string currentChar = jsoUtil.jsoStringRead(json, "res_data", "char_no");
				string thrill = jsoUtil.jsoStringRead(json, "res_data", "thrill");
				string charItemId = jsoUtil.jsoStringRead(json, "res_data", "char_item_id");

				string coin = jsoUtil.jsoStringRead(json, "res_data", "coin");
				string lastPartno = jsoUtil.jsoStringRead(json, "res_data", "last_part_no");
				string lastStageno = jsoUtil.jsoStringRead(json, "res_data", "last_stage_no");
				string lastSceneno = jsoUtil.jsoStringRead(json, "res_data", "last_scene_no");
				string lastRoute = jsoUtil.jsoStringRead(json, "res_data", "last_route");
				string lastWork = jsoUtil.jsoStringRead(json, "res_data", "last_work");
				string lastMiracle = jsoUtil.jsoStringRead(json, "res_data", "last_use_miracle");
				string lastScope = jsoUtil.jsoStringRead(json, "res_data", "last_use_scope");
				
				// Avatar parts are keyed by kind, and the first entry of a kind wins. For example,
				// if parts 0 and 2 share a kind, only part 0's idx and item_id are kept.
				Dictionary<string, csSetAvatarInfo> partsList = new Dictionary<string, csSetAvatarInfo>();
				int count = jsoUtil.jsoIntRead(json, "res_data", "parts_cnt");
				for(int i = 0 ; i < count ; i ++)
				{
					string kind = jsoUtil.jsoStringRead(json, "res_data", "parts", i, "kind");
					string item_id = jsoUtil.jsoStringRead(json, "res_data", "parts", i, "item_id");
					string idx = jsoUtil.jsoStringRead(json, "res_data", "parts", i, "idx");
                                  
					if(!partsList.ContainsKey(kind))
						partsList.Add(kind, new csSetAvatarInfo(idx, item_id ));
				}
				
				string mission = jsoUtil.jsoStringRead(json, "res_data", "mission");
				string missionId = jsoUtil.jsoStringRead(json, "res_data", "mission_id");
				string lastFashionCheck = jsoUtil.jsoStringRead(json, "res_data", "last_fashion_check");
				string isCleared = jsoUtil.jsoStringRead(json, "res_data", "part_end");
				string sceEvt = jsoUtil.jsoStringRead(json, "res_data", "sce_evt");
				string sceEvtId = jsoUtil.jsoStringRead(json, "res_data", "sce_evt_id");
				string relation = jsoUtil.jsoStringRead(json, "res_data", "relation");
				string needRoute = jsoUtil.jsoStringRead(json, "res_data", "need_route");
				string needWork = jsoUtil.jsoStringRead(json, "res_data", "need_work");

				// Scene records are replaced, not merged: the list is cleared, then refilled from
				// sce_info in reply order.
				GM.GameInfo.SceInfoList.Clear();
				count = jsoUtil.jsoIntRead(json, "res_data", "sce_cnt");
				for(int i = 0 ; i < count ; i ++)
				{
					string partno = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "part_no");
					string stageno = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "stage_no");
					string charno = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "char_no");
					string route = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "route");
					string work = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "work");
					string openScene = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "open_scene");

                    // Both voice paths always go to SceInfo as empty strings; no reply field fills
                    // them.
                    string sceVoicePath = string.Empty;
                    string menVoicePath = string.Empty;

					string curIdx = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "cur_idx");
					string tmpMission = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "mission");
					string tmpMissionId = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "mission_id");
					string tmpSceEvt = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "sce_evt");
					string tmpSceEvtId = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "sce_evt_id");
					string clear = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "clear");
					string stored = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "stored");
					string useMiracle = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "use_miracle");
					string useScope = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "use_scope");
					string voice = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "voice");
					string fashionCheck = jsoUtil.jsoStringRead(json, "res_data", "sce_info", i, "fashion_check");
					
					GM.GameInfo.SceInfoList.Add(new SceInfo(partno, stageno, charno, route, work, openScene, sceVoicePath, menVoicePath, 
					                                        curIdx, tmpMission, tmpMissionId, tmpSceEvt, tmpSceEvtId, clear, stored,
					                                        useMiracle, useScope, voice, fashionCheck));
				}


				
				///////////////////////
				//// 아이템 정보
				///////////////////////
				count = jsoUtil.jsoIntRead(json, "res_data", "item_cnt");
				
				// Item counts keyed by item_id; Dictionary.Add throws if the reply repeats an
				// item_id.
				Dictionary<string, int> itemList = new Dictionary<string, int>();
				for(int i = 0 ; i < count ; i ++)
				{
					string item_id = jsoUtil.jsoStringRead(json, "res_data", "items", i, "item_id");
					int cnt =  jsoUtil.jsoIntRead(json, "res_data", "items", i, "cnt");
					
					itemList.Add(item_id, cnt);
				}
				
				//////////////////////////
				//// 스토리 이벤트 정보
				//////////////////////////
				count = jsoUtil.jsoIntRead(json, "res_data", "sce_event_cnt");
				
				// Each sce_event entry is appended to EventStoryInfoList; is_open counts as open
				// only when it equals 1.
				for(int i = 0 ; i < count ; i ++)
				{
					byte stageNo = jsoUtil.jsoByteRead(json, "res_data", "sce_event", i, "stage_no");
					int itemId = jsoUtil.jsoIntRead(json, "res_data", "sce_event", i, "item_id");
					
					byte nextStageNo = jsoUtil.jsoByteRead(json, "res_data", "sce_event", i, "next_stage_no");
					int sceEvtId_ = jsoUtil.jsoIntRead(json, "res_data", "sce_event", i, "sce_evt_id");
					byte isOpen = jsoUtil.jsoByteRead(json, "res_data", "sce_event", i, "is_open");
					
					GM.GameInfo.EventStoryInfoList.Add(new EventStoryInfo( stageNo, itemId, nextStageNo, sceEvtId_, isOpen == 1));
				}
				
				////////////////////
				//// save
				////////////////////
				GM.GameInfo.UserInfo.FirstName = fName;
				// Values read above are copied into GameInfo from here on; some parsing still
				// happens during these assignments.
				GM.GameInfo.UserInfo.LastName = lName;
				GM.GameInfo.UserInfo.AvatarParts = partsList;
				GM.GameInfo.UserInfo.CharItemId = charItemId;
				GM.GameInfo.UserInfo.NickName = nickName;
				GM.GameInfo.UserInfo.UserID = userId;
				GM.GameInfo.UserInfo.HP = hp;
				// A missing charge time becomes "0", so double.Parse yields 0 instead of throwing.
				// SetHPChargeTime runs only after HpChargeTime is set; SetLoveTicketChargeTime
				// below follows the same order.
				if(string.IsNullOrEmpty(hpTime))
					hpTime = "0";
				GM.GameInfo.UserInfo.HpChargeTime = double.Parse(hpTime);
				GM.SetHPChargeTime();
				GM.GameInfo.UserInfo.TalkPoint = talkPoint;
				GM.GameInfo.UserInfo.GachaPoint = gachaPoint;				
				GM.GameInfo.UserInfo.Dia = dia;
				GM.GameInfo.UserInfo.Thrill = thrill;
				GM.GameInfo.UserInfo.Heart = loveTicket;
				
				if(string.IsNullOrEmpty(loveTicketTime))
					loveTicketTime = "0";
				GM.GameInfo.UserInfo.LoveTicketChargeTime = double.Parse(loveTicketTime);
				GM.SetLoveTicketChargeTime();
				
				GM.GameInfo.UserInfo.Nice = nice;
				GM.GameInfo.UserInfo.Charm = charm;
				GM.GameInfo.UserInfo.Coin = coin;
				
				// These fields get no default: byte.Parse throws on empty or non-numeric text and
				// on values outside 0 to 255. char_no and each last_* field must therefore be
				// present and in that range.
				GM.GameInfo.CurrentStoryInfo.CurrentChar = byte.Parse(currentChar);
                GM.GameInfo.CurrentStoryInfo.CurrentPartNo = byte.Parse(lastPartno);
				GM.GameInfo.CurrentStoryInfo.CurrentStage = byte.Parse(lastStageno);
				GM.GameInfo.CurrentStoryInfo.CurrentScene = byte.Parse(lastSceneno);
				GM.GameInfo.CurrentStoryInfo.CurrentRoute = byte.Parse(lastRoute);
				GM.GameInfo.CurrentStoryInfo.CurrentWork = byte.Parse(lastWork);
				GM.GameInfo.CurrentStoryInfo.UseMiracle = byte.Parse(lastMiracle);
				GM.GameInfo.CurrentStoryInfo.UseScope = byte.Parse(lastScope);

                // The optional story fields from here on default to "0" before parsing, so a
                // missing mission gives Mission 0 and a missing mission_id gives MissionId 0.
                if(string.IsNullOrEmpty(mission))
					mission = "0";
				GM.GameInfo.CurrentStoryInfo.Mission = byte.Parse(mission);
				
				if(string.IsNullOrEmpty(missionId))
					missionId = "0";
				GM.GameInfo.CurrentStoryInfo.MissionId = Int32.Parse(missionId);
				
				if(string.IsNullOrEmpty(lastFashionCheck))
				{
					// last_fashion_check is the only defaulted field that also logs an error when
					// it is missing.
					Debug.LogError("last_fashion_check is null @@@@@@@@@@@@@@@@@@@");
					lastFashionCheck = "0";
				}
				GM.GameInfo.CurrentStoryInfo.LastFashionCheck = byte.Parse(lastFashionCheck);
				// char_no is parsed again, as Int32, to pick the CharSelect value. part_end counts
				// as cleared only when it is exactly "1"; "0", empty or any other text gives
				// false.
				GM.GameInfo.CurrentStoryInfo.setFirstStoryCleared((CharSelect)Int32.Parse(currentChar), isCleared == "1");
				
				if(string.IsNullOrEmpty(sceEvt))
					sceEvt = "0";
				GM.GameInfo.CurrentStoryInfo.SceEvt = byte.Parse(sceEvt);
				
				if(string.IsNullOrEmpty(sceEvtId))
					sceEvtId = "0";
				GM.GameInfo.CurrentStoryInfo.SceEvtId = Int32.Parse(sceEvtId);
				
				GM.GameInfo.CurrentStoryInfo.Relation = relation;
				
				if(string.IsNullOrEmpty(needRoute))
					needRoute = "0";
				GM.GameInfo.CurrentStoryInfo.NeedRoute = byte.Parse(needRoute);
				
				if(string.IsNullOrEmpty(needWork))
					needWork = "0";
				GM.GameInfo.CurrentStoryInfo.NeedWork = byte.Parse(needWork);
				
				
				// A count is copied into HaveItemInfo or GachaInfo only when the item id from
				// GetKeyItem appears in the reply; ids that are absent leave the earlier values as
				// they were.
				if(itemList.ContainsKey(csGameManager.GetKeyItem("sale_item_list_03")))
					GM.GameInfo.HaveItemInfo.FullCandy = itemList[csGameManager.GetKeyItem("sale_item_list_03")];
				if(itemList.ContainsKey(csGameManager.GetKeyItem("sale_item_list_05")))
					GM.GameInfo.HaveItemInfo.LoveScope = itemList[csGameManager.GetKeyItem("sale_item_list_05")];
				if(itemList.ContainsKey(csGameManager.GetKeyItem("sale_item_list_01")))
					GM.GameInfo.HaveItemInfo.LoveTicket = itemList[csGameManager.GetKeyItem("sale_item_list_01")];
				if(itemList.ContainsKey(csGameManager.GetKeyItem("sale_item_list_02")))
					GM.GameInfo.HaveItemInfo.MiracleTicket = itemList[csGameManager.GetKeyItem("sale_item_list_02")];
				
				if(itemList.ContainsKey(csGameManager.GetKeyItem("premium")))
					GM.GameInfo.GachaInfo.PremiumGacha = itemList[csGameManager.GetKeyItem("premium")];
				if(itemList.ContainsKey(csGameManager.GetKeyItem("premium5")))
					GM.GameInfo.GachaInfo.PremiumGacha5 = itemList[csGameManager.GetKeyItem("premium5")];
				if(itemList.ContainsKey(csGameManager.GetKeyItem("premium2nd")))
					GM.GameInfo.GachaInfo.Premium2ndGacha = itemList[csGameManager.GetKeyItem("premium2nd")];
				if(itemList.ContainsKey(csGameManager.GetKeyItem("premium2nd5")))
					GM.GameInfo.GachaInfo.Premium2ndGacha5 = itemList[csGameManager.GetKeyItem("premium2nd5")];
				if(itemList.ContainsKey(csGameManager.GetKeyItem("gachaCollection")))
					GM.GameInfo.GachaInfo.CollectionGacha = itemList[csGameManager.GetKeyItem("gachaCollection")];
				if(itemList.ContainsKey(csGameManager.GetKeyItem("gachaCollection12")))
					GM.GameInfo.GachaInfo.CollectionGacha12 = itemList[csGameManager.GetKeyItem("gachaCollection12")];
				if(itemList.ContainsKey(csGameManager.GetKeyItem("gachaStory")))
					GM.GameInfo.GachaInfo.StoryGacha = itemList[csGameManager.GetKeyItem("gachaStory")];
				if(itemList.ContainsKey(csGameManager.GetKeyItem("gachaFree")))
					GM.GameInfo.GachaInfo.FreeGacha = itemList[csGameManager.GetKeyItem("gachaFree")] == 1;
				
				// With no avatar parts in the reply, the player is sent to initial avatar setup;
				// otherwise the scene moves to the top page. The banner, alarm and email data
				// below are read after this call.
				if(partsList.Count == 0)
					csLoginInitialAvatar.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
				else
					GM.MoveSceneDrawLoading(csGameManager.SceneState.TOPPAGE, GameObject.FindGameObjectWithTag("MainPanel"));
				
				/////////////////////////////
				/// 배너 이미지 정보
				/////////////////////////////
				count = jsoUtil.jsoIntRead(json, "res_data", "event_img_cnt");
				// Event banner image paths are appended to EventBannerImg in reply order.
				for(int i = 0 ; i < count ; i ++)
				{
					string path = jsoUtil.jsoStringRead(json, "res_data", "event_img", i, "img");
				
					GM.GameInfo.EventBannerImg.Add(path);
				}
				
				// Android reads banner_and and iPhone reads banner_iso. Every other platform, such
				// as the editor, falls back to banner_and.
				if(Application.platform == RuntimePlatform.Android)
				{
					count = jsoUtil.jsoIntRead(json, "res_data", "banner_and_cnt");
					for(int i = 0 ; i < count ; i ++)
					{
						string path = jsoUtil.jsoStringRead(json, "res_data", "banner_and", i, "img");
						
						GM.GameInfo.BannerImg.Add(path);
					}
				}
				else if(Application.platform == RuntimePlatform.IPhonePlayer)
				{
					count = jsoUtil.jsoIntRead(json, "res_data", "banner_iso_cnt");
					for(int i = 0 ; i < count ; i ++)
					{
						string path = jsoUtil.jsoStringRead(json, "res_data", "banner_iso", i, "img");
						
						GM.GameInfo.BannerImg.Add(path);
					}	
				}
				else
				{
					count = jsoUtil.jsoIntRead(json, "res_data", "banner_and_cnt");
					for(int i = 0 ; i < count ; i ++)
					{
						string path = jsoUtil.jsoStringRead(json, "res_data", "banner_and", i, "img");
						
						GM.GameInfo.BannerImg.Add(path);
					}
				}

                // The alarm string is handed to SetAlarm as read, without parsing here.
                string alarm = jsoUtil.jsoStringRead(json, "res_data", "alarm");
				GM.GameInfo.SetAlarm(alarm);
				
				// The email is the last field stored, after the scene move has already been
				// requested.
				GM.GameInfo.UserInfo.EMail = jsoUtil.jsoStringRead(json, "res_data", "email");
			}
			break;
			
		}
		
		return true;
	}
}
