/*
 * Story-mission screen. For a talk goal, a dia goal or both, it shows current/max progress and
 * lets the player buy clears with coins. Init must supply the type and the mission info before
 * Start, which lays out the panels, fills the counters, marks cleared parts and picks the Clear or
 * Complete button. A purchase goes through a yes/no popup into ClearMission, which sends a shop
 * packet when coins suffice and otherwise opens coin purchase. ReceiveData copies the server's
 * progress back into the mission info and reruns SetClear. The result popup then calls
 * CheckMissionClear with kClearPop, which closes an open swap panel and refreshes the buttons.
 */
using UnityEngine;

public class csStoryMissionPop
	: csFullSCComponentBase
{
	/// <summary>
	/// NONE only logs in Start; DOUBLE shows both the talk and dia blocks; TALK and DIA show one
	/// block.
	/// </summary>
	public enum StoryMissionType
	{
		NONE,
		TALK,
		DIA,
		DOUBLE,
	}
	/// <summary>
	/// Popup key passed to CheckMissionClear by the result popup; it tells that method to close an
	/// open swap panel.
	/// </summary>
	const string kClearPop = "ClearPop";

	[SerializeField]
	GameObject _objTalk;
	[SerializeField]
	GameObject _objDia;
	[SerializeField]
	GameObject _objButtonClear;
	[SerializeField]
	GameObject _objButtonComplete;
	[SerializeField]
	UILabel _labelText;
	[SerializeField]
	UILabel _labelTalk;
	[SerializeField]
	UILabel _labelTalk2;
	[SerializeField]
	UILabel _labelDia;
	[SerializeField]
	UILabel _labelDia2;
	StoryMissionType _type;

	[SerializeField] UISprite _spriteTalkClear;
	[SerializeField] UISprite _spriteDiaClear;
	[SerializeField] csSwapPanel _spDia;
	[SerializeField] csSwapPanel _spTalk;

	int _turn;
	csMission.StoryMissionInfo _mi;

	public static GameObject getObjectFromPrefab( GameObject parent )
	{
		string path = C.getPrefabPath() + "Mission/StoryMissionPop";

		GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

		if( ((Object)item) == null )
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(item.transform, 0f);

		return item;
	}

	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override	void	Start()
	{
		base.Start();

		switch( _type )
		{
		case StoryMissionType.NONE:
			Debug.Log("StoryMissionType.NONE !!!!!!!");
			break;
		case StoryMissionType.DOUBLE:
			_objTalk.SetActive(true);
			_objDia.SetActive(true);
			_labelText.text = csGameManager.GetString("SC00056");
			break;
		// With a single block shown, it is moved to local y -37 (and z 0), and the text's "@s" is
		// replaced with the current character name.
		case StoryMissionType.TALK:
			{
				_objTalk.SetActive(true);
				_objDia.SetActive(false);
				_labelText.text = csGameManager.GetString("SC00057").Replace("@s", csGameManager.GetCurrentCharName());
				Vector3 pos = _objTalk.transform.localPosition;
				_objTalk.transform.localPosition = new Vector3(pos.x, -37, 0);
			}
			break;
		case StoryMissionType.DIA:
			{
				_objTalk.SetActive(false);
				_objDia.SetActive(true);
				_labelText.text = csGameManager.GetString("SC00057").Replace("@s", csGameManager.GetCurrentCharName());
				Vector3 pos = _objDia.transform.localPosition;
				_objDia.transform.localPosition = new Vector3(pos.x, -37, 0);
			}
			break;
		}

		if( _mi == null )
		{
			Debug.Log("_mi is null");
		}

		// Both label pairs show "current/max", e.g. CurDia 3 and MaxDia 10 give "3/10". SetClear
		// then replaces this with "max/max" for cleared parts.
		string num = string.Empty;
		{
			num = _mi.CurDia + "/" + _mi.MaxDia;
			_labelDia2.text = num;
			_labelDia.text = num;
		}

		{
			num = _mi.CurTalkPt + "/" + _mi.MaxTalkPt;
			_labelTalk2.text = num;
			_labelTalk.text = num;
		}

		SetClear();

		// クリア状態チェック
		CheckMissionClear(string.Empty);

		// この章クリアの支援切れチェックポイント処理
		if( PlayerPrefs.GetInt("MISSION" + GM.GameInfo.CurrentStoryInfo.CurrentChar + _mi.MissionId) <= 0 )
		{
			GM.GameInfo.bOpenMissionCoin = true;
			GM.BuyCoin( string.Empty, evBuySuccess );
		}
	}

	void	evBuySuccess()
	{
		PlayerPrefs.SetInt("MISSION" + GM.GameInfo.CurrentStoryInfo.CurrentChar + _mi.MissionId, (int)1);
	}

	public void Init(StoryMissionType type, csMission.StoryMissionInfo mi)
	{
		_type = type;
		_mi = mi;
	}

	/// <summary>
	/// Returns how many parts are cleared: 0, 1 or 2. For example, ClearTalk 1 and ClearDia 0 give
	/// 1. A cleared part shows its clear sprite, fills its labels with max/max and disables the
	/// BoxCollider on the sprite's parent so it can no longer be tapped.
	/// </summary>
	public int SetClear()
	{
		if( _mi.ClearTalk > 0	)
		{
			_spriteTalkClear.gameObject.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
			_spriteTalkClear.gameObject.SetActive(true);
			string num = _mi.MaxTalkPt + "/" + _mi.MaxTalkPt;
			_labelTalk2.text = num;
			_labelTalk.text = num;
		}
		else
		{
			_spriteTalkClear.gameObject.SetActive(false);
		}

		if( _mi.ClearDia > 0	)
		{
			_spriteDiaClear.gameObject.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
			_spriteDiaClear.gameObject.SetActive(true);
			string num = _mi.MaxDia + "/" + _mi.MaxDia;
			_labelDia2.text = num;
			_labelDia.text = num;
		}
		else
		{
			_spriteDiaClear.gameObject.SetActive(false);
		}

		if( _mi.ClearTalk > 0 && _mi.ClearDia > 0 )
		{
			return 2;
		}
		else if( _mi.ClearTalk <= 0 && _mi.ClearDia <= 0 )
		{
			return 0;
		}
		
		return 1;
	}

	/// <summary>
	/// With key kClearPop, this closes the dia panel if shown, otherwise the talk panel. The
	/// Complete button replaces Clear only when both parts are cleared.
	/// </summary>
	void CheckMissionClear(string key)
	{
		if( key.Equals(kClearPop) == true )
		{
			if( _spDia.isShow )
			{
				_spDia.OnBack();
			}
			else if( _spTalk.isShow )
			{
				_spTalk.OnBack();
			}
		}

		if( _mi.ClearTalk > 0 && _mi.ClearDia > 0 )
		{
			_objButtonClear.SetActive(false);
			_objButtonComplete.SetActive(true);
		}
		else
		{
			_objButtonClear.SetActive(true);
			_objButtonComplete.SetActive(false);
		}
	}

	/// <summary>
	/// key is the sale id passed back by the yes/no popup. If the user's coin is at least the
	/// sale's SaleCoin, the talk or dia sale id picks its own packet type and any other id sends
	/// ShopMisClr. Otherwise coin purchase opens.
	/// </summary>
	void ClearMission(string key)
	{
		csSalesInfo sale_info = GM.StringManager.getSales(key);

		if( GM.GameInfo.UserInfo.getCoin() >= csAssistFunc.getIntParser(sale_info.SaleCoin) )
		{
			csNetManager.Url_Type packet_type = csNetManager.Url_Type.Error;
			if( key.Equals(C.MISSION_CLEAR_TALK_SALE_ID()) == true )
			{
				packet_type = csNetManager.Url_Type.ShopMisClrTalk;
			}
			else if( key.Equals(C.MISSION_CLEAR_DIA_SALE_ID()) == true )
			{
				packet_type = csNetManager.Url_Type.ShopMisClrDia;
			}
			else
			{
				packet_type = csNetManager.Url_Type.ShopMisClr;
			}
			// Post values alternate name and value.
			string[] strPostVal = { "sale_id", key, "mission_id", _mi.MissionId.ToString() };
			GM.NetManager.SendPacket(strPostVal, packet_type, gameObject, ReceiveData);
		}
		else
		{
			BuyCoin();
		}
	}

	void	BuyCoin()
	{
		GM.BuyCoin();
	}

	void OnHome()
	{
		GM.MoveSceneLoveData();
	}

	void OnMoveFriend()
	{
		csSceneSwapData sceneSwapData = new csSceneSwapData(csGameManager.SceneState.MISSION, (byte)0, (byte)0);
		sceneSwapData.PrevInitSwapData = new csMissionSwapData(csMission.Type.Main, _mi.MissionId);
		GM.MoveScene(csGameManager.SceneState.FRIEND, sceneSwapData);
	}

	void OnMoveMiniGame()
	{
		csSceneSwapData sceneSwapData = new csLoadStorySwapData(csGameManager.SceneState.MISSION, StoryType.MINI_GAME_STORY);
		sceneSwapData.PrevInitSwapData = new csMissionSwapData(csMission.Type.Main, _mi.MissionId);
		GM.MoveScene(csGameManager.SceneState.STORY_LOAD, sceneSwapData);
	}

	void OnTalkClear()
	{
		if( _mi.ClearTalk > 0 )
		{
			return;
		}
		csPopup.showPopupYESNO(C.MISSION_CLEAR_TALK_SALE_ID(), string.Empty, csGameManager.GetString("SC00020").Replace("@d", GM.StringManager.getSales(C.MISSION_CLEAR_TALK_SALE_ID()).SaleCoin), ClearMission, null);
	}

	void OnDiaClear()
	{
		if( _mi.ClearDia > 0 )
		{
			return;
		}
		csPopup.showPopupYESNO(C.MISSION_CLEAR_DIA_SALE_ID(), string.Empty, csGameManager.GetString("SC00020").Replace("@d", GM.StringManager.getSales(C.MISSION_CLEAR_DIA_SALE_ID()).SaleCoin), ClearMission, null);
	}

	/// <summary>
	/// Turns 1 to 4 choose the full-clear sale id; any other turn leaves sale_id empty.
	/// </summary>
	void OnClear()
	{
		string sale_id = string.Empty;
		switch( _mi.Turn )
		{
		case 1:
			sale_id = C.MISSION_CLEAR_ALL_SALE_ID1();
			break;
		case 2:
			sale_id = C.MISSION_CLEAR_ALL_SALE_ID2();
			break;
		case 3:
			sale_id = C.MISSION_CLEAR_ALL_SALE_ID3();
			break;
		case 4:
			sale_id = C.MISSION_CLEAR_ALL_SALE_ID4();
			break;
		}
		csPopup.showPopupYESNO(sale_id, string.Empty, csGameManager.GetString("SC00020").Replace("@d", GM.StringManager.getSales(sale_id).SaleCoin), ClearMission, null);
	}

	void OnComplete()
	{
		csSceneSwapData sceneSwapData = new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)7, (byte)1);
		GM.MoveScene(csGameManager.SceneState.ANIMATION, sceneSwapData);
	}

	void OnReadAhead()
	{
		csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString(string.Empty));
	}

	/// <summary>
	/// Returns false only for a null or empty response; every other response returns true, even
	/// when the result check fails.
	/// </summary>
	bool ReceiveData( csNetManager.Url_Type type, string jsonStr )
	{
		if( jsonStr == null || jsonStr.Equals(string.Empty) )
		{
			return false;
		}

		JSONObject jsoRes = new JSONObject(jsonStr);

		if( jsoUtil.jsoResultCheck(jsoRes) )
		{
			switch( type )
			{
			case csNetManager.Url_Type.ShopMisClrTalk:
			case csNetManager.Url_Type.ShopMisClrDia:
			case csNetManager.Url_Type.ShopMisClr:
				int current_coin = int.Parse(GM.GameInfo.UserInfo.Coin);
				int use_coin = jsoUtil.jsoIntRead(jsoRes, "res_data", "use_coin");
				int coin = jsoUtil.jsoIntRead(jsoRes, "res_data", "coin");
				// Local coin is replaced only when the server's coin equals local minus use_coin.
				// For example, local 100 and use_coin 30 need a server coin of 70; any other value
				// leaves the local coin unchanged.
				if( coin == (current_coin - use_coin) )
				{
					GM.GameInfo.UserInfo.Coin = coin.ToString();
					csGameManager.SendEvent("EC_refresh");
				}

				// The turn is only compared for logging; _mi.Turn is not updated.
				int turn = jsoUtil.jsoIntRead(jsoRes, "res_data", "turn");
				if( _mi.Turn == turn )
				{
					MyDebug.Log("mi.Turn == turn");
				}
				else
				{
					MyDebug.Log("mi.Turn != turn");
				}
				_mi.CurTalkPt = jsoUtil.jsoIntRead(jsoRes, "res_data", "cur_talk_pt");
				_mi.CurDia = jsoUtil.jsoIntRead(jsoRes, "res_data", "cur_dia");
				_mi.MaxTalkPt = jsoUtil.jsoIntRead(jsoRes, "res_data", "max_talk_pt");
				_mi.MaxDia = jsoUtil.jsoIntRead(jsoRes, "res_data", "max_dia");
				_mi.ClearTalk = jsoUtil.jsoIntRead(jsoRes, "res_data", "clear_talk");
				_mi.ClearDia = jsoUtil.jsoIntRead(jsoRes, "res_data", "clear_dia");
				// Results 1 and 2 show the same popup, with CheckMissionClear as both callbacks so
				// that closing it refreshes panels and buttons. A result of 0 after a purchase is
				// logged as an error.
				int type_clear = SetClear();
				if( type_clear == 1 )
				{
					csPopup.showPopupOK(kClearPop, string.Empty, csGameManager.GetString("SC00021"), CheckMissionClear, CheckMissionClear);
				}
				else if( type_clear == 2 )
				{
					csPopup.showPopupOK(kClearPop, string.Empty, csGameManager.GetString("SC00021"), CheckMissionClear, CheckMissionClear);
				}
				else
				{
					Debug.LogError("Error Mission");
				}
				break;
			}
		}
		return true;
	}
}
