/*
 * Runs the fan club scene and picks its first panel from the swap data the scene was entered with.
 * Awake flags the club tutorial before Start runs. In Start, the first matching swap-data type
 * wins. Two of the types carry a fan club info that is handed straight to a main panel. The other
 * type, or no swap data at all, starts the event request. A successful reply is parsed into a fan
 * club info that builds the top panel. A failed request shows a popup whose confirmation sends the
 * player back to the my-room scene.
 */
using UnityEngine;

/**< 팬클럽 Scene class */
public class csFanClub : csSceneBase
{
    /// <summary>
    /// Set once in Awake, when the club tutorial check returns a non-empty string. It is read later
    /// in receiveData to attach the tutorial box.
    /// </summary>
    bool _isTutorial;

    public enum InitType
    {
        None = 0,
        MemberList
    }


    /** 멤버 접근 함수 */
    public bool IsTutorial { get { return _isTutorial; } }

    protected override void Awake()
    {
        base.Awake();

        // Any non-empty result turns tutorial mode on. Null or empty leaves the field at its
        // default of false.
        var strTutorial = csTutorialBox.checkTutorial(csTutorialBox.TutorialType.Club);
        if (!string.IsNullOrEmpty(strTutorial))
        {
            _isTutorial = true;
        }
    }

    protected override void Start() 
    {
        base.Start();
        // The checks run in this order, so scene swap data takes priority over animation data,
        // which takes priority over story-load data.
        if (GM.CheckSwapData<csSceneSwapData>() != null)
        {
            var swapData = GM.CheckSwapData<csSceneSwapData>();
            sendGetEvent();
        }
        else if(GM.CheckSwapData<csSwapFanclubAnimation>() != null)
        {
            var data = GM.CheckSwapData<csSwapFanclubAnimation>();

            // Both this branch and the story-load branch build the main panel under the object
            // tagged MainPanel and skip the network request entirely.
            var mTarget = csFanclubMain.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            var mTemp = mTarget.GetComponent<csFanclubMain>();
            mTemp.Init(this, data.FanclubInfo);
        }
        else if (GM.CheckSwapData<csLoadStorySwapData>() != null)
        {
            var data = GM.CheckSwapData<csLoadStorySwapData>();

            var mTarget = csFanclubMain.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
            var mTemp = mTarget.GetComponent<csFanclubMain>();
            mTemp.Init(this, data.FanclubInfo);
        }
        else
        {
            sendGetEvent();
        }
    }
    

    void OnDestroy()
    {
    }

    public void OnPrevView()
    {
        OnBack();
    }

    /// <summary>
    /// Used for both the OK and the close callback of the error popup. It empties the scene stack
    /// so no back step leads into this scene, then opens my room with swap data marking fan club as
    /// the origin.
    /// </summary>
    private void evErrorPopOK(string key)
    {
        GM.ClearSceneStack();
        GM.MoveScene(csGameManager.SceneState.MYROOM, new csSceneSwapData(csGameManager.SceneState.FANCLUB, 0, 0));
    }

#region Network
    public void sendGetEvent()
    {
        string[] stringParams = new string[] {};
        // Registers receiveData for a parsed reply and receiveError for a failure, both bound to
        // this game object.
        GM.NetManager.SendPacket(stringParams, csNetManager.Url_Type.FanClubGetEvent, gameObject,
                     new System.Func<csNetManager.Url_Type, string, bool>(receiveData),
                    new System.Func<csNetManager.Url_Type, string, bool>(receiveError));
    }

    bool receiveError(csNetManager.Url_Type type, string errorMessage)
    {
		// A type equal to the enum's zero value is treated as a raw message and shown as-is. Any
		// other type expects a JSON body carrying res_message.
		if (type == 0)
		{
			csPopup.showPopupOK(string.Empty, string.Empty, errorMessage, evErrorPopOK, evErrorPopOK);
		}
		else
		{
			// Returns false without any popup when the error body is null or empty.
			if(errorMessage == null || errorMessage.Equals(string.Empty))
				return false;
			var jsonData = new JSONObject(errorMessage);
			csPopup.showPopupOK(string.Empty, string.Empty, jsoUtil.jsoStringRead(jsonData, "res_message"), evErrorPopOK, evErrorPopOK);
		}
		return true;
    }
	bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty reply returns false. A reply that fails the result check still returns true and
		// builds nothing.
		if (jsonStr == null || jsonStr.Equals(string.Empty))
			return false;

		var jsonData = new JSONObject(jsonStr);

		if (jsoUtil.jsoResultCheck(jsonData) == true)
		{
			switch (type)
			{
			case csNetManager.Url_Type.FanClubGetEvent:
			{
				// 콘텐츠 Event 정보 취득.
				var eventID = jsoUtil.jsoStringRead(jsonData, "res_data", "evt_id");
				var eventTitle = jsoUtil.jsoStringRead(jsonData, "res_data", "evt_title");
				var eventDetail = jsoUtil.jsoStringRead(jsonData, "res_data", "evt_detail");
				var banner = jsoUtil.jsoStringRead(jsonData, "res_data", "banner");
				var poster = jsoUtil.jsoStringRead(jsonData, "res_data", "poster");
				var thumbnail = jsoUtil.jsoStringRead(jsonData, "res_data", "thumbnail");
				var title = jsoUtil.jsoStringRead(jsonData, "res_data", "title");
				var opened = jsoUtil.jsoStringRead(jsonData, "res_data", "opened");
				var opendate = jsoUtil.jsoStringRead(jsonData, "res_data", "opendate");
				var sceneopendate = jsoUtil.jsoStringRead(jsonData, "res_data", "sce_opendate");
				var closedate = jsoUtil.jsoStringRead(jsonData, "res_data", "closedate");
				var joined = jsoUtil.jsoStringRead(jsonData, "res_data", "joined");
				var club_id = jsoUtil.jsoStringRead(jsonData, "res_data", "club_id");
				var club_name = jsoUtil.jsoStringRead(jsonData, "res_data", "club_name");
				var alert_join = jsoUtil.jsoStringRead(jsonData, "res_data", "alert_join");
				var alert_club = jsoUtil.jsoStringRead(jsonData, "res_data", "alert_club");
				var masterID = jsoUtil.jsoStringRead(jsonData, "res_data", "master_avatar");
				var reward_item_id = jsoUtil.jsoStringRead(jsonData, "res_data", "reward_item_id");
				var btn_char1_on = jsoUtil.jsoStringRead(jsonData, "res_data", "btn_char1_on");
				var btn_char2_on = jsoUtil.jsoStringRead(jsonData, "res_data", "btn_char2_on");
				var btn_char3_on = jsoUtil.jsoStringRead(jsonData, "res_data", "btn_char3_on");
				var btn_char1_off = jsoUtil.jsoStringRead(jsonData, "res_data", "btn_char1_off");
				var btn_char2_off = jsoUtil.jsoStringRead(jsonData, "res_data", "btn_char2_off");
				var btn_char3_off = jsoUtil.jsoStringRead(jsonData, "res_data", "btn_char3_off");
				
				// Index 0 to 2 match characters 1 to 3 in both arrays, so the on and off image for
				// a character share an index.
				string[] images = new string[3] {btn_char1_on, btn_char2_on, btn_char3_on};
				string[] loadingImages = new string[3] {btn_char1_off, btn_char2_off, btn_char3_off};
				
				var mTarget = csFanclubTop.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
				var mTemp = mTarget.GetComponent<csFanclubTop>();
				// Flags are string compares on "1". The joined field is tested twice. For example,
				// "1" gives true then false, "2" gives false then true, and "0" gives false for
				// both.
				mTemp.Init(this, new csFanclubInfo(eventID, eventTitle, eventDetail, banner, poster, thumbnail, title
			                                       , opened.Equals("1"), opendate, sceneopendate, closedate, joined.Equals("1"), club_id, club_name
			                                       , alert_join.Equals("1"), alert_club.Equals("1"), joined.Equals("2"), masterID, reward_item_id, images, loadingImages));
				
				if (_isTutorial == true)
				{
					csTutorialBox mTutorial = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000060");
					// The handler ignores the tutorial index it receives and calls OnEnter on the
					// top panel each time the event fires.
					mTutorial.evNextProc += (string currentTutoIdx) =>
					{
						mTemp.OnEnter();
					};
				}
				
				break;
			}
			}
		}
		return true;
	}
#endregion
}
