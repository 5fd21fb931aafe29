/*
 * Full-screen view that holds the list tabs. It keeps the club and its info, which the tabs read
 * through Info. Init must run before Start, since Start reads _info.LeaderId to show the accept
 * button.
 */
using UnityEngine;

public class csFanclubMemberList : csFullSCComponentBase
{
    [SerializeField]
    private GameObject _objAcceptBtn;

    [SerializeField]
    private UILabel _labelMemberCount;

    [SerializeField]
    private csTabControllerA _tabController;

    csFanClub _fanclub = null;
    csFanclubInfo _info = null;

    public csFanClub Fanclub
    {
        get { return _fanclub; }
    }

    public csFanclubInfo Info
    {
        get { return _info; }
    }

	/// <summary>
	/// Loads the prefab, parents it to the given object at unit scale and sets its local z to -10.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
        string path = C.getPrefabPath() + "FanClub/FanclubMemberList";

        GameObject obj = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if (obj == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1);
		csAssistFunc.LocalTransformSetZ(obj.transform, -10.0f);

		return obj;
	}

	#region
	protected override void Awake()
	{
		base.Awake();
		// The top bar's back button leads to OnPrevView.
		TOPBAR.evBack += () => { OnPrevView(); };
	}

	protected override void Start()
	{
		base.Start();
        // The accept button is visible only when the current user is the club leader.
        _objAcceptBtn.SetActive(_info.LeaderId.Equals(GM.GameInfo.UserInfo.UserID));
	}

    public void Init(csFanClub fanclub, csFanclubInfo info)
    {
        _fanclub = fanclub;
        _info = info;
    }

    void OnDestroy()
    {

    }
    #endregion

    #region Event
    void OnPrevView()
    {
        // Builds the fan-club main view again under the object tagged MainPanel, passes it the
        // same club and info, then closes this view.
        GameObject obj = csFanclubMain.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
        csFanclubMain fanclub = obj.GetComponent<csFanclubMain>();

        fanclub.Init(_fanclub, _info);
        OnBack();
    }

    void OnHelp()
    {
        csHelp.showHelp(csHelp.MenuType.FANCLUB);
    }
    #endregion

    public void setMemberCount(string curCount, string maxCount)
    {
        // Shows the count as current/max, for example "12/30".
        _labelMemberCount.text = curCount + "/" + maxCount;
    }
}
