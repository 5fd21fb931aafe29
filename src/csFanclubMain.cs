/*
 * Full-screen fan club page that requests club data in Start and fills the display from the
 * server's reply in receiveData. The reply fills the club name, the leader's nickname and picture,
 * the latest comment, the member count, the settings text and three character point panels.
 * setDonatePoint marks a character cleared once its points reach its goal, then swaps the goal
 * label for a clear sprite and changes the button image. Tapping a character that is not cleared
 * opens the donation popup, which later calls setDonatePoint back. Tapping a cleared one plays an
 * animation the first time for the event and a story after that. Init must be called before Start,
 * because Start sends the club id from _info.
 */
using UnityEngine;
using System;

public class csFanclubMain : csFullSCComponentBase
{
	#region DELEGATE
	#endregion

	#region CONST
	#endregion

	#region PUBLIC_VARIABLE
	/// <summary>
	/// Lets the screens opened from here reuse the same csFanClub object.
	/// </summary>
	public csFanClub Fanclub { get { return _fanclub; } }
	#endregion

	#region PRIVATE_VARIABLE
	[SerializeField] UILabel _labelClubName;
	[SerializeField] UILabel _labelLeaderNickName;
	[SerializeField] UILabel _labelLastComment;
	[SerializeField] UILabel _labelSettingType;
	[SerializeField] UILabel _labelMemberCount;
	[SerializeField] UILabel _labelBtnSetting;
	[SerializeField] UILabel[] _labelCurPoint = new UILabel[3];
	[SerializeField] UILabel[] _labelTargerPoint = new UILabel[3];
	[SerializeField] UILabel[] _labelTargetPointTitle = new UILabel[3];
	
	[SerializeField] UISprite[] _spriteClear = new UISprite[3];
	
	[SerializeField] UITexture _textureLeaderPic;
	[SerializeField] UITexture[] _textureCharImg = new UITexture[3];
	
	private csFanClub _fanclub;
	private csFanclubCreateNSearch.BtnAcceptType _acceptType;
	private csFanclubCreateNSearch.BtnActivityType _activityType;
	private csFanclubInfo _info;
	private string _evt_id = string.Empty;
	private bool _isLeader;
	/// <summary>
	/// True when the reply's cur_member_cnt is 1; it is passed to the settings screen.
	/// </summary>
	private bool _isMemberAlone;
	
	/// <summary>
	/// Index 0 to 2 stands for character 1 to 3; these arrays are filled by receiveData and read by
	/// setDonatePoint and the OnChar handlers.
	/// </summary>
	private bool[] _isCleared = new bool[3];
	private float[] _curPoint = new float[3];
	private float[] _maxPoint = new float[3];
	
	/// <summary>
	/// Per-character scene ids from the reply, used when a cleared character is tapped; they stay
	/// empty until the reply arrives.
	/// </summary>
	private string[] _sceIds = new string[] { string.Empty, string.Empty, string.Empty };
	#endregion

	#region MonoBehaviour function
	protected override void Awake()
	{
		base.Awake();
		
		// The top bar's back button rebuilds the fan club top screen through OnPrevView.
		TOPBAR.evBack += () => { OnPrevView(); };
		
		// The club tutorial box appears only when a club tutorial is active and step TU0000062 is
		// not yet cleared.
		if(csTutorialBox.checkTutorial(csTutorialBox.TutorialType.Club) != null)
		{
			if(!C.CheckTutorialClearToIndex("TU0000062"))
			{
				csTutorialBox.getComponentFromPrefab( GameObject.FindGameObjectWithTag("MainPanel"), "TU0000062");
			}
		}
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		sendGetClubInfo(_info.ClubId);
	}
	
	public void Init(csFanClub fanclub, csFanclubInfo info)
	{
		_fanclub = fanclub;
		_info = info;
	}
	
	void OnDestroy()
	{
	}
	
	void Update()
	{
	}
	#endregion

	#region UI_EVENT
	private void OnPrevView()
	{
		// Reopens the top screen with the same fanclub and info objects, then closes this page.
		GameObject g = csFanclubTop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csFanclubTop cs = g.GetComponent<csFanclubTop>();
		cs.Init(_fanclub, _info);

		OnBack();
	}
	
	private void OnHelp()
	{
		csHelp.showHelp(csHelp.MenuType.FANCLUB);
	}
	
	private void OnMember()
	{
		GameObject g = csFanclubMemberList.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
		csFanclubMemberList cs = g.GetComponent<csFanclubMemberList>();
		cs.Init(_fanclub, _info);
		
		OnBack();
	}
	
	private void OnSetting()
	{
		// _isLeader comes from the last club info reply. A leader gets the settings screen with
		// the current accept and activity types. Anyone else gets a yes/no popup whose yes
		// handler, evSecession, leaves the club.
		if(_isLeader) // leader settings
		{
			GameObject g = csFanclubSetting.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
			csFanclubSetting cs = g.GetComponent<csFanclubSetting>();
			cs.Init(_info, _acceptType, _activityType, _fanclub, this, _isMemberAlone);
		}
		else
		{
			csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("FA000042"), evSecession, null);
		}
	}
	
	private void OnComment()
	{
		GameObject g = csFanclubCommentBoard.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
		csFanclubCommentBoard cs = g.GetComponent<csFanclubCommentBoard>();
		cs.Init(_info);
		// When the board closes, it reports the newest comment so the label updates without
		// another request.
		cs.evCloseBoard += evLastedComment;
	}
	
	/// <summary>
	/// The PlayerPrefs key joins the prefix with the event id, so each character is tracked once
	/// per event. The first tap sets the key and plays the animation; later taps load the story
	/// scene for the same scene id.
	/// </summary>
	private void MoveAnimationOrStory(string prefKey, int charNo)
	{
		string key = prefKey + _info.EventId;
		if ( PlayerPrefs.HasKey(key) )
		{
			csLoadStorySwapData swapData = new csLoadStorySwapData(csGameManager.SceneState.FANCLUB, StoryType.FANCLUB);
			swapData.FanclubStoryId = _sceIds[charNo];
			swapData.FanclubInfo = _info;
			GM.MoveScene(csGameManager.SceneState.STORY_LOAD, swapData);
		}
		else
		{
			PlayerPrefs.SetInt(key, 1 ); 
			// Saved before the scene change, so the flag persists even if the game stops during
			// the animation.
			PlayerPrefs.Save();
			
			// charNo + 1 converts the 0-based index to the 1-based character number.
			csSwapFanclubAnimation swapData = new csSwapFanclubAnimation(csGameManager.SceneState.FANCLUB, 8, charNo+1, _info, _sceIds[charNo]);
			GM.MoveScene(csGameManager.SceneState.ANIMATION, swapData);
		}
	}

	private void OnChar01()
	{
		if(_isCleared[0]) // play animation
		{
			MoveAnimationOrStory("kuserkeyFanclubSceneClear01_", 0);
		}
		else
		{
			GameObject g = csFanclubDonateMenu.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
			csFanclubDonateMenu cs = g.GetComponent<csFanclubDonateMenu>();
			// Character number and points go as strings; the donation flow parses them back and
			// returns the new total through setDonatePoint(0, ...).
			cs.Init(_info, this, "1", _curPoint[0].ToString(), _maxPoint[0].ToString());
		}
	}
	
	private void OnChar02()
	{
		if(_isCleared[1]) // play animation
		{
			MoveAnimationOrStory("kuserkeyFanclubSceneClear02_", 1);
		}
		else
		{
			GameObject g = csFanclubDonateMenu.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
			csFanclubDonateMenu cs = g.GetComponent<csFanclubDonateMenu>();
			cs.Init(_info, this, "2", _curPoint[1].ToString(), _maxPoint[1].ToString());
		}
	}
	
	private void OnChar03()
	{
		if(_isCleared[2]) // play animation
		{
			MoveAnimationOrStory("kuserkeyFanclubSceneClear03_", 2);
		}
		else
		{
			GameObject g = csFanclubDonateMenu.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
			csFanclubDonateMenu cs = g.GetComponent<csFanclubDonateMenu>();
			cs.Init(_info, this, "3", _curPoint[2].ToString(), _maxPoint[2].ToString());
		}
	}
	#endregion
	
	#region RESPONSE_DATA
	private void sendGetClubInfo(string clubId)
	{
		string[] contents = {
			"club_id", clubId
		};
		GM.NetManager.SendPacket(contents, csNetManager.Url_Type.FanClubGetClubInfo, gameObject, receiveData);
	}
	
	private void sendDestroyUser(string clubId)
	{
		string[] contents = {
			"club_id", clubId
		};
		GM.NetManager.SendPacket(contents, csNetManager.Url_Type.FanClubDestroyUser, gameObject, receiveData);
	}
	
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty reply returns false; any other reply returns true, even when the result check
		// fails and nothing is updated.
		if(jsonStr == null || jsonStr.Equals(string.Empty)) return false;
		JSONObject jso = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jso))
		{
			switch(type)
			{
				case csNetManager.Url_Type.FanClubDestroyUser:
				{
					// After leaving the club, csFanClub is asked to reload its event data, and
					// this page closes.
					_fanclub.sendGetEvent();
					OnBack();
				}
				break;
				case csNetManager.Url_Type.FanClubGetClubInfo:
				{
					string _clubName = jsoUtil.jsoStringRead(jso, "res_data", "club_name");
					string _joinType = jsoUtil.jsoStringRead(jso, "res_data", "join_type");
					string _clubType = jsoUtil.jsoStringRead(jso, "res_data", "club_type");
					string _masterId = jsoUtil.jsoStringRead(jso, "res_data", "master_id");
					string _nickname = jsoUtil.jsoStringRead(jso, "res_data", "nickname");
					string _avatar = jsoUtil.jsoStringRead(jso, "res_data", "avatar");
					string _cur_cnt = jsoUtil.jsoStringRead(jso, "res_data", "cur_member_cnt");
					string _max_cnt = jsoUtil.jsoStringRead(jso, "res_data", "max_member_cnt");
					
					string _comIndex = string.Empty;
					string _comments = string.Empty;
					// Only the first entry of the comments array is shown; a count of 0 leaves the
					// label empty.
					int _comment_cnt = jsoUtil.jsoIntRead(jso, "res_data", "comment_cnt");
					if(_comment_cnt == 0)
					{
						_comments = string.Empty;
					}
					else
					{
						int index = 0;	// 마지막 서버 주석 값만 표시
						_comIndex = jsoUtil.jsoStringRead(jso, "res_data", "comments", index, "comment_id");
						string strComment = jsoUtil.jsoStringRead(jso, "res_data", "comments", index, "comments");
						_comments = strComment;
					}
					
					string evtId = jsoUtil.jsoStringRead(jso, "res_data", "evt_id");
					
					string _s_1 = jsoUtil.jsoStringRead(jso, "res_data", "sce_id_1");
					int _c_1 = jsoUtil.jsoIntRead(jso, "res_data", "sce_cur_pt_1");
					int _m_1 = jsoUtil.jsoIntRead(jso, "res_data", "sce_max_pt_1");
					string _s_2 = jsoUtil.jsoStringRead(jso, "res_data", "sce_id_2");
					int _c_2 = jsoUtil.jsoIntRead(jso, "res_data", "sce_cur_pt_2");
					int _m_2 = jsoUtil.jsoIntRead(jso, "res_data", "sce_max_pt_2");
					string _s_3 = jsoUtil.jsoStringRead(jso, "res_data", "sce_id_3");
					int _c_3 = jsoUtil.jsoIntRead(jso, "res_data", "sce_cur_pt_3");
					int _m_3 = jsoUtil.jsoIntRead(jso, "res_data", "sce_max_pt_3");
					
					_evt_id = evtId;
					// Goals must be stored before the setDonatePoint calls below, because
					// setDonatePoint compares against _maxPoint.
					_curPoint[0] = _c_1; _curPoint[1] = _c_2; _curPoint[2] = _c_3;
					_maxPoint[0] = _m_1; _maxPoint[1] = _m_2; _maxPoint[2] = _m_3;
					
					_info.setLeaderId(_masterId); 
					// The user is the leader when master_id equals their user id; this decides the
					// settings button's text and what OnSetting does.
					_isLeader = _info.LeaderId.Equals(GM.GameInfo.UserInfo.UserID);
					_isMemberAlone = csAssistFunc.getIntParser(_cur_cnt) == 1;
					if(_isLeader)	_labelBtnSetting.text = csGameManager.GetString("FA000030");
		 			else			_labelBtnSetting.text = csGameManager.GetString("FA000031");
		 			
		 			_labelClubName.text = _clubName;
					// Each reply adds another csImageDownloader to the leader picture, and it
					// starts downloading the avatar URL into that texture.
					csImageDownloader devImgDown = _textureLeaderPic.gameObject.AddComponent<csImageDownloader>();
					devImgDown.IsAutoDownloadStart = true;
					devImgDown.setDownload(_avatar, csAssistFunc.ConvertUrlImageToFilename(_avatar), _textureLeaderPic, null);
					_labelLeaderNickName.text = _nickname;
					_labelLastComment.text = _comments;
					
					string msg1 = csGameManager.GetString("FA000049");
					// For example, counts "3" and "20" fill @d1 and @d2, with color tags around
					// the current count.
					msg1 = msg1.Replace("@d1", "[ea68a2]" + _cur_cnt + "[3d2007]");
					msg1 = msg1.Replace("@d2", _max_cnt);
					_labelMemberCount.text = msg1;
					
					setSettingType(_joinType, _clubType);
					setDonatePoint(0,_curPoint[0]);
					setDonatePoint(1,_curPoint[1]);
					setDonatePoint(2,_curPoint[2]);
					
					// Scene ids are needed only when a cleared character is tapped, so setting
					// them after the panels is enough.
					_sceIds[0] = _s_1; _sceIds[1] = _s_2; _sceIds[2] = _s_3;
				}
				break;
			}
		}
		return true;
	}
	#endregion
	
	#region PUBLIC_FUNC
	/// <summary>
	/// join "1" means Auto and any other value means Manual; acti "1" means Activity and any other
	/// value means Slowly. The chosen types are kept for the settings screen.
	/// </summary>
	public void setSettingType(string join, string acti)
	{
		string strType = "[ea68a2]@s1[3d2007] / [ea68a2]@s2";
		
		if(join.Equals("1"))
		{
			strType = strType.Replace("@s1", csGameManager.GetString("FA000011"));
			_acceptType = csFanclubCreateNSearch.BtnAcceptType.Auto;
		}
		else
		{
			strType = strType.Replace("@s1", csGameManager.GetString("FA000012"));
			_acceptType = csFanclubCreateNSearch.BtnAcceptType.Manual;
		}
		
		if(acti.Equals("1"))
		{
			strType = strType.Replace("@s2", csGameManager.GetString("FA000013"));
			_activityType = csFanclubCreateNSearch.BtnActivityType.Activity;
		}
		else
		{
			strType = strType.Replace("@s2", csGameManager.GetString("FA000014"));
			_activityType = csFanclubCreateNSearch.BtnActivityType.Slowly;
		}
		
		_labelSettingType.text = strType;
	}
	
	public void setDonatePoint(int charNo, float curPoint)
	{
		// The "0000" format pads to four digits, so 75 shows as "0075", while 12345 stays "12345".
		_labelCurPoint[charNo].text = curPoint.ToString("0000");
		_labelTargerPoint[charNo].text = _maxPoint[charNo].ToString("0000");
		
		// Cleared when the total reaches the goal; for example, 1000 of 1000 is cleared, and a
		// goal of 0 is cleared by any total that is not negative.
		_isCleared[charNo] = ( curPoint >= _maxPoint[charNo] );
		
		// Cleared characters hide the goal and its title and show the clear sprite instead.
		_labelTargerPoint[charNo].gameObject.SetActive( !_isCleared[charNo] );
		_labelTargetPointTitle[charNo].gameObject.SetActive( !_isCleared[charNo] );
		_spriteClear[charNo].gameObject.SetActive( _isCleared[charNo] );
		
		// Cleared characters use ImageBtnOn and others use ImageBtnOff, loaded the same way as the
		// donate menu's poster. Each asset-bundle load adds another ResourcesLoadFromLocal
		// component to this object.
		if(_isCleared[charNo])
		{
			if(C.IsLoadResource)
			{
				_textureCharImg[charNo].mainTexture = ResourcesLoadFromLocal.Load(_info.ImageBtnOn[charNo]);
			}
			else
			{
				string fname = csAssistFunc.ConvertAssetBundleImageToFilename(_info.ImageBtnOn[charNo]);
				string pustr = csAssistFunc.ConvertAssetBundleImageToPath(_info.ImageBtnOn[charNo]);
				ResourcesLoadFromLocal res = gameObject.AddComponent<ResourcesLoadFromLocal>();
				res.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(pustr), fname, _textureCharImg[charNo]);
			}
		}
		else
		{
			if(C.IsLoadResource)
			{
				_textureCharImg[charNo].mainTexture = ResourcesLoadFromLocal.Load(_info.ImageBtnOff[charNo]);
			}
			else
			{
				string fname = csAssistFunc.ConvertAssetBundleImageToFilename(_info.ImageBtnOff[charNo]);
				string pustr = csAssistFunc.ConvertAssetBundleImageToPath(_info.ImageBtnOff[charNo]);
				ResourcesLoadFromLocal res = gameObject.AddComponent<ResourcesLoadFromLocal>();
				res.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(pustr), fname, _textureCharImg[charNo]);
			}
		}
	}
	#endregion

	#region PRIVATE_FUNC
	private void evLastedComment(string comment)
	{
		_labelLastComment.text = comment;
	}
	
	/// <summary>
	/// Yes handler of the leave popup; the key argument is not used.
	/// </summary>
	private void evSecession(string key)
	{
		sendDestroyUser(_info.ClubId);
	}
	#endregion

	#region STATIC_FUNC
	/// <summary>
	/// Unlike the popups' 0.1 scale at z -300, this full-screen page keeps a scale of 1 and sits at
	/// local z -10.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "FanClub/" + "PanelFanClubMain";
		GameObject obj = Instantiate( Resources.Load(path), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity ) as GameObject;
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -10.0f);
		
		return obj;
	}
	#endregion

	#region COROUTINE
	#endregion
}
