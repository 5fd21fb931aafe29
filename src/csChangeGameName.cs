/*
 * Popup for editing the player's first and last name. getObjectFromPrefab loads the prefab under a
 * parent, and Start fills both inputs from GM.GameInfo.UserInfo. OnChange rejects an unchanged or
 * invalid name with an OK popup; otherwise sendName posts both parts as MemberUpdateTalkName.
 * receivData copies the input texts into UserInfo only after the server result passes, then shows
 * a confirmation whose OK closes the popup through OnClosePop.
 */
using UnityEngine;
using kr.axe;
using KakaoForPlatform;
using CodeStage;
using p31.widget;
using p31.api.rest.services;

public class csChangeGameName : csPopupComponentBase 
{
	public delegate void ClosePop();
	/// <summary>
	/// Raised by OnClosePop just before OnBack.
	/// </summary>
	public event ClosePop evClose				= null;

	#region Extend Variable
	[SerializeField]
	private UIInput				_inputFirstName = null;
	
	[SerializeField]
	private UIInput				_inputLastName	= null;
	#endregion



	#region Static Function
	static public GameObject getObjectFromPrefab(GameObject parent)
	{
		string strName = C.getPrefabPath() + "Setting/ChangeGameName";

		GameObject obj = Instantiate(Resources.Load(strName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		if(obj == null) Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");

		obj.transform.parent			= parent.transform;
		obj.transform.localScale	= new Vector3(0.1f, 0.1f, 1) ;
		csAssistFunc.LocalTransformSetZ(obj.transform, -375);

		return obj;
	}

	#endregion


	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();

		_inputFirstName.text = GM.GameInfo.UserInfo.FirstName;
		_inputLastName.text  = GM.GameInfo.UserInfo.LastName;
	}

	void OnDestroy () 
	{
	
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}

	void OnClosePop()
	{
		if(evClose != null)
		{
			evClose();
		}

		OnBack();
	}

	void OnChange()
	{
		string firstname	= _inputFirstName.text;;
		string lastname		= _inputLastName.text;;

		// A name is rejected here only when both parts match; changing just one part moves on to
		// validation.
		if(firstname.Equals(GM.GameInfo.UserInfo.FirstName) && lastname.Equals(GM.GameInfo.UserInfo.LastName))
		{
			// !~!+@ 기존이름과 같은 이름
			csPopup.showPopup(ePOPUP_TYPE.OK, "", csGameManager.GetString("CM00025"));
			return;
		}

		if(!csLogin.checkName(firstname, lastname))
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, "", csGameManager.GetString("CM00024"));
			return;
		}

		// sendName takes the last name first, which is the reverse of the order used in this
		// method.
		sendName(lastname, firstname);
	}

	private void sendName(string lastname, string firstname)
	{
		// Flat key/value pairs: even slots hold parameter names and odd slots hold their values.
		string[] paramType = { "last_name", lastname, "first_name", firstname };

		GM.NetManager.SendPacket(paramType, csNetManager.Url_Type.MemberUpdateTalkName, gameObject, receivData);
	}

	private bool receivData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty reply returns false without touching UserInfo. Every non-empty reply returns
		// true, even when the result check fails.
		if(jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}

		JSONObject jso = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(jso))
		{
			switch (type)
			{
				case csNetManager.Url_Type.MemberUpdateTalkName:
				{
					// UserInfo changes only here, after the server accepts the change, so a
					// rejected request leaves the stored name as it was.
					GM.GameInfo.UserInfo.FirstName = _inputFirstName.text;
					GM.GameInfo.UserInfo.LastName  = _inputLastName.text;

					csPopup.showPopupOK("", "", csGameManager.GetString("CM00023"), (key)=>{
						OnClosePop();
					});
					break;
				}
			}
		}

		return true;
	}		
}
