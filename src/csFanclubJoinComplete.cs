/*
 * Popup that shows the team name passed to Init; OK closes it and then invokes any handlers
 * registered on evClose.
 */
using UnityEngine;

public class csFanclubJoinComplete : csPopupComponentBase
{
	#region DELEGATE
	#endregion

	#region CONST
	#endregion

	#region PUBLIC_VARIABLE
	#endregion

	#region PRIVATE_VARIABLE
	
	[SerializeField] UILabel _labelHelp;
	
	private string _strTeamName;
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
		
		// Init must be called before Start, because the label is filled only here.
		_labelHelp.text = _strTeamName;
	}
	
	public void Init(string teamName)
	{
		_strTeamName = teamName;
	}
	
	void OnDestroy()
	{
	}
	
	protected override void Update()
	{
		base.Update();
	}
	#endregion

	#region UI_EVENT
	private void OnOK()
	{
		OnBack();
		// ts is null when no handler is registered, hence the check.
		if(ts != null) ts();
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
		string path = C.getPrefabPath() + "FanClub/" + "FanclubJoinComplete";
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

	#region EVENT_DELEGATE
	public delegate void CloseAction();
	/// <summary>
	/// The explicit accessors keep the handlers in the private ts field, so outside code can only
	/// subscribe or unsubscribe, and only OnOK invokes them.
	/// </summary>
	public event CloseAction evClose { add { ts += value; } remove { ts -= value; } }
	private CloseAction ts;
	#endregion
}
