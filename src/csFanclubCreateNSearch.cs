/*
 * Full-screen view for creating or searching fan clubs within an event. Init sets the view type,
 * which Start uses to activate one of two groups, and Start also fills the event name and period
 * labels. Create checks the name and opens csFanclubCreateConfirm; when confirmed, it sends the
 * create request. The reply builds an updated csFanclubInfo for the new club and opens
 * csFanclubMain. Search and random open csFanclubClubList and back opens csFanclubTop, each
 * closing this view. Two pairs of highlight buttons act as radio groups for the join and activity
 * settings.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class csFanclubCreateNSearch : csFullSCComponentBase
{
	public enum ViewType
	{
		Create = 0,
		Search,
	}

    /// <summary>
    /// Max counts the real values and sizes _btnAcceptTypes; BtnActivityType.Max sizes
    /// _btnActivityTypes the same way.
    /// </summary>
    public enum BtnAcceptType
    {
        Auto = 0,
        Manual,
        Max,
    }

    public enum BtnActivityType
    {
        Activity = 0,
        Slowly,
        Max,
    }

	[SerializeField]
	private csHighlightButton[] _btnAcceptTypes = new csHighlightButton[(int)BtnAcceptType.Max]; 
	
	[SerializeField]
	private csHighlightButton[] _btnActivityTypes = new csHighlightButton[(int)BtnActivityType.Max];
	
	/// <summary>
	/// Indexed by ViewType: 0 is Create and 1 is Search.
	/// </summary>
	[SerializeField]
	private GameObject[] _objTypeGroup = new GameObject[2];
	
	[SerializeField]
	private UIInput _inputSearchWord;

	[SerializeField]
	private UILabel _labelEventName;

	[SerializeField]
	private UILabel _labelPeriod;

	private csFanClub _fanclub;

	public csFanClub Fanclub {
		get {return this._fanclub;}
	}
	
	//==================================

 	public static GameObject getObjectFromPrefab(GameObject parent) 
	{
		string strPrefabPath = C.getPrefabPath() + "FanClub/FanClubCreateNSearch";
		
		GameObject obj = Instantiate(Resources.Load(strPrefabPath), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -10f);
		
		return obj;
	}

    protected override void Awake()
    {
        base.Awake();

        // The top bar's back button returns to the fan club top view through OnPrevView.
        this.TOPBAR.evBack += () =>
        {
            this.OnPrevView();
        };
    }
    
	protected override void Start()
	{
		base.Start();

		this._labelEventName.text = _info.EventName;
		
		// Two localised strings are joined, then @d1 and @d2 are replaced by characters 5 to 9 of
		// the open and close dates. Both dates need at least 10 characters, or Substring throws.
		// For a date written as a four-digit year, month and day joined by hyphens, that slice is
		// month-day, and the next Replace turns every hyphen in the whole text into a slash.
		string strPeriod = csGameManager.GetString ("FA000009") +  csGameManager.GetString ("FA000050");
		strPeriod = strPeriod.Replace("@d1", _info.SceOpenDate.Substring(5, 5));
		strPeriod = strPeriod.Replace("@d2", _info.CloseDate.Substring(5, 5));
		strPeriod = strPeriod.Replace("-", "/");
		this._labelPeriod.text = strPeriod;
		
		// Needs Init first, because _viewType picks which group is shown.
		this._objTypeGroup[(int)this._viewType].SetActive(true);
	}

	//---------------------------------------------------

	private csFanclubCreateNSearch.ViewType	_viewType;

	private csFanclubInfo _info;

    public void Init(csFanClub fanclub, csFanclubInfo info, csFanclubCreateNSearch.ViewType type)
	{
		this._fanclub = fanclub;
		this._info = info;
		this._viewType = type;
	}
	
    void OnDestroy()
    {
    }

    void Update()
    {
    }
    
    /// <summary>
    /// Opens the top view with the same fanclub and info, then closes this view.
    /// </summary>
    void OnPrevView()
    {
		GameObject obj = csFanclubTop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csFanclubTop comp = obj.GetComponent<csFanclubTop>();
		
		comp.Init(this._fanclub, _info);
	    
        this.OnBack();        
    }
    
    void OnHelp()
    {
        csHelp.showHelp(csHelp.MenuType.FANCLUB);
    }
    
	void OnCreate()
	{
		string strTeamName = _inputSearchWord.text;
		
		// The choice is read only from the Auto and Activity buttons; when one of them is not
		// selected, the other option is taken.
		int acceptType = (this._btnAcceptTypes[(int)BtnAcceptType.Auto].IsSelected) ? (int)BtnAcceptType.Auto : (int)BtnAcceptType.Manual;
		int activityType = (this._btnActivityTypes[(int)BtnActivityType.Activity].IsSelected) ? (int)BtnActivityType.Activity : (int)BtnActivityType.Slowly;

		// Team names must be 1 to 10 characters. A valid name opens the confirm popup, whose OK
		// calls evCreateTeamOK.
		if(strTeamName.Length <= 0 || strTeamName.Length > 10)
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("FA000057"));
		}
		else
		{
			GameObject obj = csFanclubCreateConfirm.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csFanclubCreateConfirm comp = obj.GetComponent<csFanclubCreateConfirm>();
			
			comp.Init(this, _info, strTeamName, (BtnAcceptType)acceptType, (BtnActivityType)activityType);
		
		    comp.evCreateOk += evCreateTeamOK;
		}
	}
	
    void OnSearch()
    {
		// 패널을 띄운 다음 검색 요청
		string strSearchStr = _inputSearchWord.text;
		
    	int acceptType = (this._btnAcceptTypes[(int)BtnAcceptType.Auto].IsSelected) ? (int)BtnAcceptType.Auto : (int)BtnAcceptType.Manual;
		int activityType = (this._btnActivityTypes[(int)BtnActivityType.Activity].IsSelected) ? (int)BtnActivityType.Activity : (int)BtnActivityType.Slowly;

		// A search word may be empty but not over 10 characters.
		if(strSearchStr.Length > 10)
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("FA000058"));
		}
		else
		{
			GameObject obj = csFanclubClubList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
			csFanclubClubList comp = obj.GetComponent<csFanclubClubList>();
			
			// Init is called before InitSearch, and this view closes after handing over.
			comp.Init(this._fanclub, _info, csFanclubClubList.ListType.Search);
		
			comp.InitSearch(strSearchStr, (BtnAcceptType)acceptType, (BtnActivityType)activityType);

	        this.OnBack();
		}
    }
    
    void OnRandom()
    {
		GameObject obj = csFanclubClubList.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csFanclubClubList comp = obj.GetComponent<csFanclubClubList>();
		
		comp.Init(this._fanclub, _info, csFanclubClubList.ListType.SearchRandom);

        this.OnBack();
    }
    
    void OnAuto()
    {
        // A button that is already selected does nothing. Otherwise it is selected and its partner
        // is deselected, so each pair acts as a radio group.
        if(!_btnAcceptTypes[(int)BtnAcceptType.Auto].IsSelected)
        {
            _btnAcceptTypes[(int)BtnAcceptType.Auto].setSelected(true);
            _btnAcceptTypes[(int)BtnAcceptType.Manual].setSelected(false);
        }
    }
    
    void OnManual()
    {
        if(!_btnAcceptTypes[(int)BtnAcceptType.Manual].IsSelected)
        {
            _btnAcceptTypes[(int)BtnAcceptType.Manual].setSelected(true);
            _btnAcceptTypes[(int)BtnAcceptType.Auto].setSelected(false);
        }
    }
    
    void OnActivity()
    {
        if(!_btnActivityTypes[(int)BtnActivityType.Activity].IsSelected)
        {
            _btnActivityTypes[(int)BtnActivityType.Activity].setSelected(true);
            _btnActivityTypes[(int)BtnActivityType.Slowly].setSelected(false);
        }
    }
    
    void OnSlowly()
    {
        if(!_btnActivityTypes[(int)BtnActivityType.Slowly].IsSelected)
        {
            _btnActivityTypes[(int)BtnActivityType.Slowly].setSelected(true);
            _btnActivityTypes[(int)BtnActivityType.Activity].setSelected(false);
        }
    }
    
	void evCreateTeamOK(string teamName, BtnAcceptType acceptType, BtnActivityType activityType)
	{
		sendCreateTeam(this._info.EventId, teamName, acceptType, activityType);
	}
	
	//----------------------------------------------------------------------
		
	void sendCreateTeam(string eventId, string clubName, BtnAcceptType acceptType, BtnActivityType activityType)
	{
	    // The server codes are the enum value plus one: Auto sends "1" and Manual "2"; Activity
	    // sends "1" and Slowly "2".
	    string strAccept = (acceptType == BtnAcceptType.Auto) ? ((int)BtnAcceptType.Auto + 1).ToString() : ((int)BtnAcceptType.Manual + 1).ToString();
	    string strActivity = (activityType == BtnActivityType.Activity) ? ((int)BtnActivityType.Activity+1).ToString() : ((int)BtnActivityType.Slowly+1).ToString();
	    
		string[] param = 
		{
			"evt_id",  eventId,
			"club_name", clubName,
			"enter_type", strAccept,
			"club_type", strActivity
		};
		
		GM.NetManager.SendPacket (param, csNetManager.Url_Type.FanClubCreateClub, this.gameObject, receiveData);
	}

    bool receiveData(csNetManager.Url_Type type, String jsonStr)
    {
        if (jsonStr == null || jsonStr.Equals(string.Empty)) return false;

        JSONObject jsonRoot = new JSONObject(jsonStr);

        //json파싱의 메인 루틴
        if (jsoUtil.jsoResultCheck(jsonRoot))
        {
            switch (type)
            {
                case csNetManager.Url_Type.FanClubCreateClub:
					{
						string clubId = jsoUtil.jsoStringRead(jsonRoot, "res_data", "club_id");
						string clubName = jsoUtil.jsoStringRead(jsonRoot, "res_data", "club_name");
						string avatar = jsoUtil.jsoStringRead(jsonRoot, "res_data", "avatar");
                    
                        // Copies the event fields from the current info, passes true after
                        // CloseDate, and fills in the new club's id, name and avatar from the
                        // reply.
                        csFanclubInfo info = new csFanclubInfo(_info.EventId, 
												               _info.EventName, 
												               _info.EventDetail,
                                                               _info.ImgBannerId, 
							                                   _info.ImgPosterId, 
							                                   _info.ImgTitleId,
                                                               _info.ImgTitleId, 
                                                               _info.IsOpened,
                                                               _info.OpenDate, 
                                                               _info.SceOpenDate, 
                                                               _info.CloseDate,
							                                   true, 
							                                   clubId, 
							                                   clubName, 
							                                   _info.IsAlertJoin, 
							                                   _info.IsAlertClub,
							                                   _info.IsRequested,
							                                   avatar,
							                                   _info.RewardItemId,
												               _info.ImageBtnOn,
												               _info.ImageBtnOff);
					

                        // The new info replaces _info before csFanclubMain is opened with it and
                        // this view closes.
                        _info = info; 
                        GameObject obj = csFanclubMain.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
                        csFanclubMain comp = obj.GetComponent<csFanclubMain>();
						
						comp.Init(this._fanclub, _info);

						this.OnBack();
					}

                    break;
				default:
                    break;
            }
        }
        // Any non-empty reply returns true, whether or not the result check passed.
        return true;
    }
}
