/*
 * Shows a paged list of new-activity alarms in a popup and routes a tapped alarm either to another
 * scene or to the owner's callbacks. Start requests page 1 with ten alarms per page. ReceiveData
 * works out the page count from total_cnt and builds one csNewInfo per alarm. addItem turns each
 * csNewInfo into a list item and wires that item's click to MoveScene. evAddAction loads another
 * page only when it lies within 1..mMaxPage and differs from currentPage.
 */
using System;
using P31RestKit;
using UnityEngine;

public class csMyRoomNewInfo : csPopupComponentBase
{
	#region delegate 
	public delegate void OnCallback();
	#endregion

	#region event
	/// <summary>
	/// Raised from MoveScene for Message alarms; it is invoked directly, so a subscriber must be
	/// attached before such an item is tapped.
	/// </summary>
	public event OnCallback evMessageBoard = null;
	/// <summary>
	/// Raised from MoveScene for MissionClear alarms, invoked the same direct way.
	/// </summary>
	public event OnCallback evLoveData = null;
	#endregion

	#region Constant, Readonly
	#endregion

	#region SerializedField (Inspector)
	[SerializeField]
	private csTableItemManager _tableManager = null;
	#endregion

	#region Normal member, Property
	private string _user_id = string.Empty;
	/// <summary>
	/// -1 until Start sets page 1; evAddAction compares against it so the page already shown is not
	/// requested again.
	/// </summary>
	private int currentPage = -1;
	/// <summary>
	/// Last valid page, set from total_cnt in ReceiveData; it stays 0 until the first response, so
	/// evAddAction rejects every page before then.
	/// </summary>
	private int mMaxPage	= 0;

	#endregion

	#region Static Method (Make Instance)
	/// <summary>
	/// Loads the popup prefab from Resources, instantiates it at the origin under parent, scales it
	/// to 0.1 and moves it to local z -300.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "MyRoom/MyRoomNewInfo";	
		
		GameObject obj = Resources.Load(path) as GameObject;
		GameObject item = UnityEngine.Object.Instantiate(obj,new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if( item == null )
		{
			Debug.Log ("ERROR !!!! createInstance !!!!!!!!! item is null");	
		}
		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(0.1f,0.1f,1f);
		
		csAssistFunc.LocalTransformSetZ(item.transform, -300);
		return item;
	}

	#endregion

	#region MonoBehaviour Method

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		
		_tableManager.StartUpdate();
		this.currentPage = 1;
		// sendGetAlarmList receives _user_id but packs only page and max_list into the request.
		sendGetAlarmList(this.currentPage, 10, this._user_id);
	}
	
	private void OnDestroy()
	{
		// Removes the list items that addItem created.
		_tableManager.removeAllItem();
	}
	#endregion

	#region Private Method

	private void OnClose()
	{
		OnBack();
	}

	private void addItem(csNewInfo info)
	{
		// Each alarm gets its own list item; subscribing MoveScene means a tap closes this popup
		// and then routes by alarm type.
		GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "MyRoom/MyRoomNewInfoListItem", -1);
		csMyRoomNewInfoListItem com = item.GetComponent<csMyRoomNewInfoListItem>();

		com.Init(info);
		com.evClickButton += MoveScene;
	}
	
	private void evAddAction(int page)
	{
		// Rejects non-positive pages and the current page, then pages past mMaxPage, and sends
		// nothing while GM.NetManager.isConnect is true.
		if( page <= 0 || currentPage == page) return;
		if( page > mMaxPage ) return;
		
		if( GM.NetManager.isConnect ) return;
		
		currentPage = page;
		sendGetAlarmList(this.currentPage, 10, this._user_id);
	}
	
	private void MoveScene(csNewInfo info)
	{
		// The popup closes before routing. Types with no action here, such as Nice, System and
		// Error, therefore only close it.
		OnBack();
		
		switch(info._type)
		{
		case csNewInfo.Type.FriendCommit:
		case csNewInfo.Type.FriendInvite:
			// Friend alarms open the friend scene with MYROOM as the scene to return to.
			GM.MoveScene(csGameManager.SceneState.FRIEND, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)0, (byte)0));
			break;
		case csNewInfo.Type.Message:
			evMessageBoard();
			break;
		case csNewInfo.Type.Nice:
			break;
		case csNewInfo.Type.FanclubMemberAdd:
		case csNewInfo.Type.FanclubMessage:
		case csNewInfo.Type.FanclubGetStory:
			GM.MoveScene(csGameManager.SceneState.FANCLUB, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)0, (byte)0));
			break;
		case csNewInfo.Type.BoardUpdate:
			GM.MoveScene(csGameManager.SceneState.BOARD, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)0, (byte)0));
			break;
		case csNewInfo.Type.GetItem:
		case csNewInfo.Type.GetAvatar:
			GM.MoveScene(csGameManager.SceneState.MAILBOX, new csSceneSwapData(csGameManager.SceneState.MYROOM, (byte)0, (byte)0));
			break;

		case csNewInfo.Type.MissionClear:
			evLoveData();
			break;
		}
	}

	#region Packet Send
	/// <summary>
	/// 전체 정보 가져오기
	/// </summary>
	private void sendGetAlarmList(int page, int maxList, string userId)
	{
		base.Start();
		string[] p = { 	"page", page.ToString(),
						"max_list", maxList.ToString()};
		
		// ReceiveData handles the response to this request.
		GM.NetManager.SendPacket(p, csNetManager.Url_Type.AlarmGetAlarmList, base.gameObject, 
		                         new Func<csNetManager.Url_Type, string, bool>(ReceiveData));
	}
	
	#endregion

	/// <summary>
	/// 서버 에러 메시지 받았을때 처리
	/// </summary>
	private bool receiveError(csNetManager.Url_Type type, string errorMessage)
	{
		// A transport-level Error shows the raw message; any other type parses the message as JSON
		// and shows its res_message. An empty non-Error message returns false without closing;
		// every other path closes the popup through OnBack.
		if(type == csNetManager.Url_Type.Error)
		{
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, errorMessage);
		}
		else
		{
			if(errorMessage == null || errorMessage.Equals(string.Empty))
			{
				return false;
			}
			JSONObject json = new JSONObject(errorMessage);
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, jsoUtil.jsoStringRead(json, "res_message"));
		}
		OnBack();
		return true;
	}
	
	/// <summary>
	/// 서버에 데이터 받았을 때 처리
	/// </summary>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty response returns false. Any non-empty response returns true, even when
		// jsoResultCheck fails and nothing is added.
		if(jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		JSONObject json = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(json))
		{
			switch (type)
			{
			case csNetManager.Url_Type.AlarmGetAlarmList:
				int total = jsoUtil.jsoIntRead(json, "res_data", "total_cnt");
				// Ten alarms per page, rounded up: total 25 gives 25/10+1 = 3. Total 30 gives 4,
				// reduced to 3 because it divides evenly. Total 0 gives 1.
				this.mMaxPage = (total / 10) +1;
				if(total >= 10 && (total % 10 == 0))
				{
					mMaxPage -= 1;
				}
				
				int alarmCnt = jsoUtil.jsoIntRead(json, "res_data", "alarm_cnt");
				// 현재 페이지에..
				for(int i = 0; i < alarmCnt; ++i)
				{
					csNewInfo info = new csNewInfo();

					string type2 = jsoUtil.jsoStringRead(json, "res_data", "alarms", i, "alarm_type");
					string content = jsoUtil.jsoStringRead(json, "res_data", "alarms", i, "alarm_content");
					string state = jsoUtil.jsoStringRead(json, "res_data", "alarms", i, "new_state");

					// A missing alarm_type becomes 100, which is Type.Error, and MoveScene only
					// closes the popup for it. A non-numeric value makes int.Parse throw.
					if(string.IsNullOrEmpty(type2)) type2 = "100";
					info._type = (csNewInfo.Type)int.Parse(type2);
					info.Content = content;
					// A new_state of "1" marks the alarm as new, and the list item then shows the
					// New icon.
					info.SetNewState(state.Equals("1"));
					
					addItem(info);
				}
				break;
			default :break;
			}
		}
		return true;
	}
	#endregion

	#region Callback Function
	#endregion

	#region Coroutine Method
	#endregion
}
