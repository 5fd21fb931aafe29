/*
 * Runs the character-select step of login, and also re-selecting a character from inside the game
 * when change mode is set. Start places the selection marker and subscribes to each character
 * texture's touch event. A touch, or a preset character number, opens a csLoginCharInfo panel
 * whose confirm event sends either MemberSetChar (new account) or MemberUpdateCharPart (change
 * mode). receiveData writes the response into the shared GM.GameInfo state. After MemberSetChar it
 * chains into the login request for whichever platform mode C reports, and the login response ends
 * in evPopOk. In change mode evPopOk leaves for the love-data scene instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class csLoginSelectChar : csFullSCComponentBase
{
	private const string kPOPUP_SENDCOMP = "S";

	[SerializeField]
	private List<csSelectCharTexture> _charList;

	[SerializeField]
	private GameObject spriteSelected;

	[SerializeField]
	private GameObject _objBtnHome;

	/// <summary>
	/// Character number to open automatically in Start. Zero, the default, opens nothing.
	/// </summary>
	private int _char_no;

	/// <summary>
	/// Only settable from outside. It must be assigned before Unity runs Start, because Start,
	/// OnHome and every response handler branch on it.
	/// </summary>
	private bool _isChangeMode;

	public bool IsChangeMode
	{
		set
		{
			this._isChangeMode = value;
		}
	}

	/// <summary>
	/// Loads the LoginSelectChar prefab from Resources under C.getPrefabPath(), parents it to the
	/// given object, resets its local scale to 1 and pushes its local z to -50 so it layers in
	/// front of the parent.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string prefabPath = C.getPrefabPath();
		prefabPath += "Login/LoginSelectChar";
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(prefabPath), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (gameObject == null)
		{
			UnityEngine.Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		gameObject.transform.parent = parent.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(gameObject.transform, -50f);
		return gameObject;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		// The home button exists only in change mode; on first selection there is nothing to go
		// back to.
		this._objBtnHome.SetActive(this._isChangeMode);
		if (this._isChangeMode)
		{
			GameObject gameObject = null;
			float d = 0f;
			// Maps CHAR1, CHAR2 and CHAR3 to _charList entries 0, 1 and 2. For example, CHAR2
			// moves the marker to _charList[1]'s local x. Any other value leaves gameObject null,
			// so the marker keeps its prefab position.
			switch ((CharSelect)GM.GameInfo.CurrentStoryInfo.CurrentChar)
			{
			case CharSelect.CHAR1:
				gameObject = this._charList[0].gameObject;
				break;
			case CharSelect.CHAR2:
				gameObject = this._charList[1].gameObject;
				break;
			case CharSelect.CHAR3:
				gameObject = this._charList[2].gameObject;
				break;
			}
			if (gameObject != null)
			{
				d = gameObject.transform.localPosition.x;
				csAssistFunc.LocalTransformSetX(this.spriteSelected.transform, d);
			}
		}
		else
		{
			this.spriteSelected.SetActive(false);
		}
		// Every texture routes its touch to evTouchChar, so each character opens the same info
		// panel path with its own number string.
		foreach (csSelectCharTexture current in this._charList)
		{
			current.evTouchChar += new csSelectCharTexture.TouchChar(this.evTouchChar);
		}
		// A number given through SetChar before Start skips the touch and opens that character's
		// info panel immediately.
		if (this._char_no > 0)
		{
			this.OnChar(this._char_no.ToString());
		}
	}

	/// <summary>
	/// Has an effect only if called before Start, which is the only place _char_no is read.
	/// </summary>
	public void SetChar(int char_no)
	{
		this._char_no = char_no;
	}

	private void OnDestroy()
	{
	}

	private void OnGUI()
	{
	}

	private void OnHome()
	{
		if (this._isChangeMode)
		{
			GM.MoveSceneLoveData();
		}
		else
		{
			this.OnBack();
		}
	}

	/// <summary>
	/// Opens a fresh csLoginCharInfo under the object tagged MainPanel. It copies this screen's
	/// mode and the character number, and listens for its confirmation so the choice comes back
	/// through evSelectChar.
	/// </summary>
	private void OnChar(string charNo)
	{
		UnityEngine.Debug.Log("charNo" + charNo);
		GameObject mainPanel = GameObject.FindGameObjectWithTag("MainPanel");
		GameObject gameObject = csLoginCharInfo.getObjectFromPrefab(mainPanel);
		csLoginCharInfo component = gameObject.GetComponent<csLoginCharInfo>();
		component.IsChangeMode = this._isChangeMode;
		component.setCharNo(charNo);
		component.evSelectOk += new csLoginCharInfo.SelectOK(this.evSelectChar);
	}

	private void evTouchChar(string charNo)
	{
		this.OnChar(charNo);
	}

	/// <summary>
	/// In change mode the part number sent is fixed at "1"; otherwise only the character number is
	/// sent.
	/// </summary>
	private void evSelectChar(string charNo)
	{
		if (this._isChangeMode)
		{
			this.sendUpdateChar(charNo, "1");
		}
		else
		{
			this.sendSetChar(charNo);
		}
	}

	/// <summary>
	/// Final step after a success popup or a completed login. The key "S" is the one this class
	/// passes to showPopupOK and to its direct call after login. In change mode any key leads to
	/// the love-data scene. Otherwise this screen closes, and the next step is either the top page
	/// (Korean build) or the nickname sign-up screen under MainPanel.
	/// </summary>
	private void evPopOk(string key)
	{
		if (this._isChangeMode)
		{
			GM.MoveSceneLoveData();
		}
		else if (key.Equals("S"))
		{
			this.OnBack();
			if (C.IsKorVer)
			{
				GM.MoveScene(csGameManager.SceneState.TOPPAGE, new csSceneSwapData(csGameManager.SceneState.LOGIN, 0));
			}
			else
			{
				GameObject mainPanel = GameObject.FindGameObjectWithTag("MainPanel");
				csLoginSignIDNICK.getObjectFromPrefab(mainPanel);
			}
		}
	}

	private void GetFBUserInfo()
	{
		Facebook.instance.getMe(new Action<string, FacebookMeResult>(this.getFacebookMyInfo));
	}

	/// <summary>
	/// On error it logs and requests the profile again, with no retry limit. On success it stores
	/// the profile id and name in GM.GameInfo.UserInfo, then logs in with that name and empty image
	/// and friends values.
	/// </summary>
	private void getFacebookMyInfo(string error, FacebookMeResult result)
	{
		if (error != null)
		{
			MyDebug.Log("getFacebookMyInfo result.Error : " + error);
			this.GetFBUserInfo();
		}
		else
		{
			MyDebug.Log("getFacebookMyInfo@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			MyDebug.Log("id : " + result.id);
			MyDebug.Log("email : " + result.email);
			MyDebug.Log("name : " + result.name);
			MyDebug.Log("username : " + result.username);
			MyDebug.Log("link : " + result.link);
			GM.GameInfo.UserInfo.UserID = result.id;
			GM.GameInfo.UserInfo.NickName = result.name;
			this.sendFBLogin(result.name, string.Empty, string.Empty);
		}
	}

	private void sendSetChar(string charno)
	{
		string[] body = new string[]
		{
			"char_no",
			charno
		};
		GM.NetManager.SendPacket(body, csNetManager.Url_Type.MemberSetChar, base.gameObject, new Func<csNetManager.Url_Type, string, bool>(this.receiveData));
	}

	private void sendUpdateChar(string charno, string partno)
	{
		string[] body = new string[]
		{
			"char_no",
			charno,
			"part_no",
			partno
		};
		GM.NetManager.SendPacket(body, csNetManager.Url_Type.MemberUpdateCharPart, base.gameObject, new Func<csNetManager.Url_Type, string, bool>(this.receiveData));
	}

	/// <summary>
	/// The request keys are fixed as "k_…" field names. on_katok_push is "1" when the local user
	/// has not blocked messages, otherwise "0".
	/// </summary>
	private void sendKakaoLogin()
	{
		string[] body = new string[]
		{
			"k_nickname",
			KakaoLocalUser.Instance.nickName,
			"k_profile_img",
			KakaoLocalUser.Instance.profileImageUrl,
			"k_friends",
			KakaoFriends.Instance.appFriendsJSON,
			"on_katok_push",
			(!KakaoLocalUser.Instance.messageBlocked) ? "1" : "0"
		};
		GM.NetManager.SendPacket(body, csNetManager.Url_Type.UserKatokLogin, base.gameObject, new Func<csNetManager.Url_Type, string, bool>(this.receiveData));
	}

	/// <summary>
	/// Used both for the Facebook path and as the fallback when no platform mode is set. In the
	/// fallback the stored nickname is sent with an empty image URL and friends list. The access
	/// token always comes from Facebook.instance.
	/// </summary>
	private void sendFBLogin(string name, string url, string friends)
	{
		string[] body = new string[]
		{
			"k_nickname",
			name,
			"k_profile_img",
			url,
			"k_friends",
			friends,
			"on_katok_push",
			"0",
			"access_token",
			Facebook.instance.accessToken
		};
		GM.NetManager.SendPacket(body, csNetManager.Url_Type.FacebookLogin, base.gameObject, new Func<csNetManager.Url_Type, string, bool>(this.receiveData));
	}

	/// <summary>
	/// Sends under the FacebookLogin URL type with an empty access token, so its response is
	/// handled by the same case as a Facebook login.
	/// </summary>
	private void sendGPLogin(string name)
	{
		string[] body = new string[]
		{
			"k_nickname",
			name,
			"k_profile_img",
			string.Empty,
			"k_friends",
			string.Empty,
			"on_katok_push",
			"0",
			"access_token",
			string.Empty
		};
		GM.NetManager.SendPacket(body, csNetManager.Url_Type.FacebookLogin, base.gameObject, new Func<csNetManager.Url_Type, string, bool>(this.receiveData));
	}

	/// <summary>
	/// Returns false only for a null or empty response body. Any parsable body returns true even
	/// when jsoResultCheck fails, and in that case no state is changed.
	/// </summary>
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		JSONObject jSONObject = new JSONObject(jsonStr);
		if (jsoUtil.jsoResultCheck(jSONObject))
		{
			csNetManager.Url_Type url_Type = type;
			switch (url_Type)
			{
			case csNetManager.Url_Type.MemberSetChar:
			{
				// Each kind keeps only its first entry. If parts 0 and 2 report the same kind,
				// part 2 is dropped, which also avoids the exception Add would throw on a
				// duplicate key.
				Dictionary<string, csSetAvatarInfo> dictionary = new Dictionary<string, csSetAvatarInfo>();
				int count = jsoUtil.jsoIntRead(jSONObject, "res_data", "parts_cnt");
				for (int i = 0; i < count; i++)
				{
					string kind = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"parts",
						i,
						"kind"
					});
					string itemid = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"parts",
						i,
						"item_id"
					});
					string partidx = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"parts",
						i,
						"idx"
					});
					if (!dictionary.ContainsKey(kind))
					{
						dictionary.Add(kind, new csSetAvatarInfo(partidx, itemid));
					}
				}
				GM.GameInfo.UserInfo.AvatarParts = dictionary;
				string charItemId = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"char_item_id"
				});
				GM.GameInfo.UserInfo.CharItemId = charItemId;
				// Character choice is stored, so the account now logs in through the first
				// matching mode, checked in order: Kakao, Facebook, then Google Play via
				// Social.localUser. If none is set, the stored nickname is sent through
				// sendFBLogin.
				if (C.IsKatokMode)
				{
					this.sendKakaoLogin();
				}
				else if (C.IsFBMode)
				{
					this.GetFBUserInfo();
				}
				else if (C.IsGPMode)
				{
					GM.GameInfo.UserInfo.UserID = Social.localUser.id;
					this.sendGPLogin(Social.localUser.userName);
				}
				else
				{
					this.sendFBLogin(GM.GameInfo.UserInfo.NickName, string.Empty, string.Empty);
				}
				break;
			}
			// Both login kinds share one parser, and this screen then finishes through
			// evPopOk("S") without showing a popup.
			case csNetManager.Url_Type.UserKatokLogin:
			case csNetManager.Url_Type.FacebookLogin:
				csLogin.ParseLogin(jSONObject);
				this.evPopOk("S");
				break;
			// Change-mode response: rebuilds avatar parts the same way as MemberSetChar, then
			// replaces the story progress held in GM.GameInfo. That covers current story position,
			// the per-scenario list, event stories, mission and event fields, and the free-pass
			// map.
			case csNetManager.Url_Type.MemberUpdateCharPart:
			{
				string talkPoint = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"talk_pt"
				});
				Dictionary<string, csSetAvatarInfo> dictionary2 = new Dictionary<string, csSetAvatarInfo>();
				int count = jsoUtil.jsoIntRead(jSONObject, new object[]
				{
					"res_data",
					"parts_cnt"
				});
				for (int j = 0; j < count; j++)
				{
					string kind2 = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"parts",
						j,
						"kind"
					});
					string itemid2 = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"parts",
						j,
						"item_id"
					});
					string partidx2 = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"parts",
						j,
						"idx"
					});
					if (!dictionary2.ContainsKey(kind2))
					{
						dictionary2.Add(kind2, new csSetAvatarInfo(partidx2, itemid2));
					}
				}
				GM.GameInfo.UserInfo.AvatarParts = dictionary2;
				string charItemId2 = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"char_item_id"
				});
				GM.GameInfo.UserInfo.CharItemId = charItemId2;
				string currentChar = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"char_no"
				});
				string thrill = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"thrill"
				});
				string currentPartNo = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"last_part_no"
				});
				string currentStage = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"last_stage_no"
				});
				string currentViewScene = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"last_v_scene"
				});
				string currentScene = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"last_scene_no"
				});
				string currentRoute = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"last_route"
				});
				string currentWork = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"last_work"
				});
				string useMiracle = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"last_use_miracle"
				});
				string useScope = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"last_use_scope"
				});
				string useVoice = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"last_voice"
				});
				string lastMission = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"mission"
				});
				string missionId = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"mission_id"
				});
				string lastFashionCheck = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"last_fashion_check"
				});
				string partEnd = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"part_end"
				});
				string sceEvt = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"sce_evt"
				});
				string sceEvtId = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"sce_evt_id"
				});
				string relation = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"relation"
				});
				string needRoute = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"need_route"
				});
				string needWork = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"need_work"
				});
				// The scenario list is cleared before refilling, so it mirrors sce_cnt entries
				// from this response rather than accumulating.
				GM.GameInfo.SceInfoList.Clear();
				count = jsoUtil.jsoIntRead(jSONObject, new object[]
				{
					"res_data",
					"sce_cnt"
				});
				for (int k = 0; k < count; k++)
				{
					string partNo = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"part_no"
					});
					string stage = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"stage_no"
					});
					string charNo = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"char_no"
					});
					string route = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"route"
					});
					string work = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"work"
					});
					string openScene = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"open_scene"
					});
					// View scene and text hint are not in this response; each SceInfo gets empty
					// strings for them.
					string viewScene = string.Empty;
					string textHint = string.Empty;
					string curIdx = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"cur_idx"
					});
					string mission = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"mission"
					});
					string missionId2 = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"mission_id"
					});
					string sceEvt2 = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"sce_evt"
					});
					string sceEvtId2 = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"sce_evt_id"
					});
					string clear = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"clear"
					});
					string stored = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"stored"
					});
					string useMiracle2 = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"use_miracle"
					});
					string useScope2 = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"use_scope"
					});
					string useVoice2 = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"voice"
					});
					string lastFashion = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"sce_info",
						k,
						"fashion_check"
					});
					GM.GameInfo.SceInfoList.Add(new SceInfo(partNo, stage, charNo, route, work, openScene, viewScene, textHint, curIdx, mission, missionId2, sceEvt2, sceEvtId2, clear, stored, useMiracle2, useScope2, useVoice2, lastFashion));
				}
				GM.GameInfo.UserInfo.TalkPoint = talkPoint;
				GM.GameInfo.UserInfo.Thrill = thrill;
				GM.GameInfo.CurrentStoryInfo.CurrentChar = csAssistFunc.getByteParser(currentChar);
				GM.GameInfo.CurrentStoryInfo.CurrentPartNo = csAssistFunc.getByteParser(currentPartNo);
				GM.GameInfo.CurrentStoryInfo.CurrentStage = csAssistFunc.getByteParser(currentStage);
				GM.GameInfo.CurrentStoryInfo.CurrentViewScene = csAssistFunc.getByteParser(currentViewScene);
				GM.GameInfo.CurrentStoryInfo.CurrentScene = csAssistFunc.getByteParser(currentScene);
				GM.GameInfo.CurrentStoryInfo.CurrentRoute = csAssistFunc.getByteParser(currentRoute);
				GM.GameInfo.CurrentStoryInfo.CurrentWork = csAssistFunc.getByteParser(currentWork);
				GM.GameInfo.CurrentStoryInfo.UseMiracle = csAssistFunc.getByteParser(useMiracle);
				GM.GameInfo.CurrentStoryInfo.UseScope = csAssistFunc.getByteParser(useScope);
				GM.GameInfo.CurrentStoryInfo.UseVoice = csAssistFunc.getByteParser(useVoice);
				count = jsoUtil.jsoIntRead(jSONObject, new object[]
				{
					"res_data",
					"sce_event_cnt"
				});
				GM.GameInfo.EventStoryInfoList.Clear();
				for (int l = 0; l < count; l++)
				{
					byte stage2 = jsoUtil.jsoByteRead(jSONObject, new object[]
					{
						"res_data",
						"sce_event",
						l,
						"stage_no"
					});
					int itemID = jsoUtil.jsoIntRead(jSONObject, new object[]
					{
						"res_data",
						"sce_event",
						l,
						"item_id"
					});
					byte nextStage = jsoUtil.jsoByteRead(jSONObject, new object[]
					{
						"res_data",
						"sce_event",
						l,
						"next_stage_no"
					});
					int sceEvtId3 = jsoUtil.jsoIntRead(jSONObject, new object[]
					{
						"res_data",
						"sce_event",
						l,
						"sce_evt_id"
					});
					byte isOpen = jsoUtil.jsoByteRead(jSONObject, new object[]
					{
						"res_data",
						"sce_event",
						l,
						"is_open"
					});
					// is_open becomes true only for the byte 1; any other value, including 0, is
					// stored as closed.
					GM.GameInfo.EventStoryInfoList.Add(new EventStoryInfo(stage2, itemID, nextStage, sceEvtId3, isOpen == 1));
				}
				// Empty or missing mission, event and need fields default to "0" before byte.Parse
				// or int.Parse. A non-numeric value, or one out of byte range such as "300", would
				// still throw here.
				if (string.IsNullOrEmpty(lastMission))
				{
					lastMission = "0";
				}
				GM.GameInfo.CurrentStoryInfo.Mission = byte.Parse(lastMission);
				if (string.IsNullOrEmpty(missionId))
				{
					missionId = "0";
				}
				GM.GameInfo.CurrentStoryInfo.MissionId = int.Parse(missionId);
				if (string.IsNullOrEmpty(sceEvt))
				{
					sceEvt = "0";
				}
				GM.GameInfo.CurrentStoryInfo.SceEvt = byte.Parse(sceEvt);
				if (string.IsNullOrEmpty(sceEvtId))
				{
					sceEvtId = "0";
				}
				GM.GameInfo.CurrentStoryInfo.SceEvtId = int.Parse(sceEvtId);
				GM.GameInfo.CurrentStoryInfo.Relation = relation;
				if (string.IsNullOrEmpty(needRoute))
				{
					needRoute = "0";
				}
				GM.GameInfo.CurrentStoryInfo.NeedRoute = byte.Parse(needRoute);
				if (string.IsNullOrEmpty(needWork))
				{
					needWork = "0";
				}
				GM.GameInfo.CurrentStoryInfo.NeedWork = byte.Parse(needWork);
				if (string.IsNullOrEmpty(lastFashionCheck))
				{
					lastFashionCheck = "0";
				}
				GM.GameInfo.CurrentStoryInfo.LastFashionCheck = byte.Parse(lastFashionCheck);
				// currentChar is parsed with no empty-string default, so the response must carry a
				// numeric char_no. A part_end of exactly "1" marks that character's first story as
				// cleared.
				GM.GameInfo.CurrentStoryInfo.setFirstStoryCleared((CharSelect)int.Parse(currentChar), partEnd == "1");
				string alarm = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"alarm"
				});
				// DicFreePass is cleared and then filled by exactly three reads of happy_nomal,
				// indexes 0 to 2; happyNormalCount is not consulted. Because Add is used, two
				// entries with the same char_no would throw.
				GM.GameInfo.UserInfo.DicFreePass.Clear();
				int happyNormalCount = jsoUtil.jsoIntRead(jSONObject, new object[]
				{
					"res_data",
					"happy_nomal_cnt"
				});
				for (int m = 0; m < 3; m++)
				{
					byte key = jsoUtil.jsoByteRead(jSONObject, new object[]
					{
						"res_data",
						"happy_nomal",
						m,
						"char_no"
					});
					string value = jsoUtil.jsoStringRead(jSONObject, new object[]
					{
						"res_data",
						"happy_nomal",
						m,
						"item_type"
					});
					GM.GameInfo.UserInfo.DicFreePass.Add(key, value);
				}
				GM.GameInfo.SetAlarm(alarm);
				// The success popup uses key "S" for both OK and back, so either closes it through
				// evPopOk. In change mode that moves to the love-data scene.
				csPopup.showPopupOK("S", string.Empty, csGameManager.GetString("L000004"), new csPopup.PopupActionOk(this.evPopOk), new csPopup.PopupActionBack(this.evPopOk));
				string present_new = jsoUtil.jsoStringRead(jSONObject, new object[]
				{
					"res_data",
					"present_new"
				});
				// Only the exact string "Y" marks new presents; any other value clears the flag.
				GM.GameInfo.bPresentNew = present_new.Equals("Y");
				break;
			}
			}
		}
		return true;
	}
}
