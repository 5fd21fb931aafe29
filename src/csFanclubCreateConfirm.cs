/*
 * Confirmation popup shown before a fan club is created. It displays the team name, the player's
 * nickname as leader and the chosen join and activity settings. On OK it passes those choices back
 * through evCreateOk and closes. Init must run before Start, since Start builds the labels from
 * the stored values.
 */
using UnityEngine;
using SimpleJSON;

public class csFanclubCreateConfirm : csPopupComponentBase 
{
	#region EVENT 

    public delegate void CreateTeamOk(string teamName, 
										  csFanclubCreateNSearch.BtnAcceptType acceptType, 
										  csFanclubCreateNSearch.BtnActivityType activityType);

    public event CreateTeamOk evCreateOk;

	#endregion EVENT 

	/// <summary>
	/// Instantiates the prefab under parent at scale 0.1 and local z of -300.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent) 
	{
		string strPrefabPath = C.getPrefabPath() + "FanClub/FanclubCreateConfirm";
		
		GameObject obj = Instantiate(Resources.Load(strPrefabPath), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -300f);
		
		return obj;
	}

	protected override void Awake()
	{
		base.Awake();
	}
    
	protected override void Start()
	{
		base.Start();
		
		_labelTeamName.text = csGameManager.GetString("FA000016") + " : " + _strTeamName;
		_labelLeaderName.text = csGameManager.GetString("FA000017") + " : " + GM.GameInfo.UserInfo.NickName;
		
		// The template is filled in two steps: @s1 gets the join setting text and @s2 the activity
		// text. Any accept value other than Auto shows the second join text, and any activity
		// value other than Activity shows the second activity text.
		string strSettingType = "@s1 / @s2";

		if(_acceptType == csFanclubCreateNSearch.BtnAcceptType.Auto)
			strSettingType = strSettingType.Replace("@s1", csGameManager.GetString("FA000011"));
		else
			strSettingType = strSettingType.Replace("@s1", csGameManager.GetString("FA000012"));
		
		if(_activityType == csFanclubCreateNSearch.BtnActivityType.Activity)
			strSettingType = strSettingType.Replace("@s2", csGameManager.GetString("FA000013"));
		else
			strSettingType = strSettingType.Replace("@s2", csGameManager.GetString("FA000014"));
		
		_labelSettingType.text = strSettingType;
	}
	
	[SerializeField]
	private UILabel _labelTeamName;

	[SerializeField]
	private UILabel _labelLeaderName;
	
	[SerializeField]
	private UILabel _labelSettingType;


	//--------------------------------------
	private csFanclubInfo _info;
	
	private csFanclubCreateNSearch _fanclubCreateNSearch;
	
	private string _strTeamName = string.Empty;
	private csFanclubCreateNSearch.BtnAcceptType _acceptType;
	private csFanclubCreateNSearch.BtnActivityType _activityType;

    //---------------------------------------------------------
    public void Init(csFanclubCreateNSearch comp, csFanclubInfo info, string teamName,
													         csFanclubCreateNSearch.BtnAcceptType acceptType,
													         csFanclubCreateNSearch.BtnActivityType activityType)
    {
		_fanclubCreateNSearch = comp;
		
		_info = info;
		
		_strTeamName = teamName;
		
		_acceptType = acceptType;
		
		_activityType = activityType;
    }
	
	void OnDestroy()
	{
		
	}

	void OnOK()
	{
        // With no subscriber nothing is raised and the popup stays open. With one, the handler
        // runs before OnBack closes the popup.
        if (evCreateOk != null)
        {
            evCreateOk(this._strTeamName, this._acceptType, this._activityType);
			
			this.OnBack();
        }
	}
}
