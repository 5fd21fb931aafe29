/*
 * Two-button popup that routes the player into the fan club screens, depending on whether the club
 * info is marked as requested. Init picks First or Requested mode from info.IsRequested, and Start
 * labels the buttons for that mode. Each button opens the next screen under the MainPanel object:
 * create, search or the requested-club list. It then destroys the csFanclubTop screen that opened
 * this popup and closes itself. Init must run before Start.
 */
using UnityEngine;

public class csFanclubEnterMenu : csPopupComponentBase
{
	#region DELEGATE
	#endregion

	#region CONST
	/// <summary>
	/// None is the value before Init runs; Start closes the popup in that case.
	/// </summary>
	private enum MenuType { None, First, Requested }
	#endregion

	#region PUBLIC_VARIABLE
	#endregion

	#region PRIVATE_VARIABLE
	
	[SerializeField] UILabel _labelBtn01;
	[SerializeField] UILabel _labelBtn02;
	
	private MenuType _menuType;
	private csFanclubInfo _info;
	private csFanclubTop _fanclubTop;
	#endregion

	#region MonoBehaviour function
	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		string btn01 = string.Empty;
		string btn02 = string.Empty;
		// String FA000023 labels button 2 in First mode and button 1 in Requested mode, and in
		// both places the button opens the Search view.
		switch(_menuType)
		{
			case MenuType.First:
				btn01 = csGameManager.GetString("FA000022");
				btn02 = csGameManager.GetString("FA000023");
				break;
			case MenuType.Requested:
				btn01 = csGameManager.GetString("FA000023");
				btn02 = csGameManager.GetString("FA000024");
				break;
			// Without a mode, the popup closes and both labels are set empty.
			default:
				OnBack();
				break;
		}
		
		_labelBtn01.text = btn01;
		_labelBtn02.text = btn02;
	}
	
	public void Init(csFanclubTop top, csFanclubInfo info)
	{
		_fanclubTop = top;
		_info = info;
		
		if(_info.IsRequested)	_menuType = MenuType.Requested;
		else 					_menuType = MenuType.First;
	}
	
	void OnDestroy()
	{
	}
	
	/// <summary>
	/// Overriding with an empty body keeps the base class's Update from running for this popup.
	/// </summary>
	protected override void Update()
	{
	}
	#endregion

	#region UI_EVENT
	private void OnButtonAction01()
	{
		// In First mode, button 1 opens the Create view; in Requested mode it opens Search.
		if(_menuType == MenuType.First)		// create
		{
			GameObject g = csFanclubCreateNSearch.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
			csFanclubCreateNSearch cs = g.GetComponent<csFanclubCreateNSearch>();
			cs.Init(_fanclubTop.Fanclub, _info, csFanclubCreateNSearch.ViewType.Create);
		}
		else
		{
			GameObject g = csFanclubCreateNSearch.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
			csFanclubCreateNSearch cs = g.GetComponent<csFanclubCreateNSearch>();
			cs.Init(_fanclubTop.Fanclub, _info, csFanclubCreateNSearch.ViewType.Search);
		}
		
		// The new screen's Init reads _fanclubTop.Fanclub, so that must happen before the top
		// screen is destroyed; the reference is then cleared.
		Destroy( _fanclubTop.gameObject );
		_fanclubTop = null;
		
		OnBack();
	}
	
	private void OnButtonAction02()
	{
		// In First mode, button 2 opens Search; in Requested mode it opens the list of requested
		// clubs.
		if(_menuType == MenuType.First) // search
		{
			GameObject g = csFanclubCreateNSearch.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
			csFanclubCreateNSearch cs = g.GetComponent<csFanclubCreateNSearch>();
			cs.Init(_fanclubTop.Fanclub, _info, csFanclubCreateNSearch.ViewType.Search);
		}
		else
		{
			GameObject g = csFanclubClubList.getObjectFromPrefab( GameObject.FindGameObjectWithTag("MainPanel") );
			csFanclubClubList cs = g.GetComponent<csFanclubClubList>();
			cs.Init(_fanclubTop.Fanclub, _info, csFanclubClubList.ListType.Requested);
		}
		
		Destroy( _fanclubTop.gameObject );
		_fanclubTop = null;
		
		OnBack();
	}
	#endregion
	
	#region RESPONSE_DATA
	#endregion

	#region PUBLIC_FUNC
	#endregion

	#region PRIVATE_FUNC
	#endregion

	#region STATIC_FUNC
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "FanClub/" + "FanclubEnterMenu";
		GameObject obj = Instantiate( Resources.Load(path), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity ) as GameObject;
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ(obj.transform, -300.0f);
		
		return obj;
	}
	#endregion

	#region COROUTINE
	#endregion 
}
