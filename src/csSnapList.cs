/*
 * Shows the saved outfit (snap) slots for the current user's room or, after InitOtherUserId, for
 * another user's room. Start requests the list. receiveData rebuilds the table with one filled
 * item per saved snap plus empty items up to MaxCnt, then updates the count label and the
 * csMyClothes owner. Touching an item goes to evTouchItem, which saves the current avatar into a
 * slot or sends a nice. Each of those responses requests the list again. Closing during the snap
 * tutorial finishes the tutorial or hands control back to csMyClothes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csSnapList : csPopupComponentBase
{
	#region delegate 
	#endregion

	#region event
	#endregion

	#region Constant, Readonly
	#endregion

	#region SerializedField (Inspector)
	[SerializeField]
	private csTableItemManager _tableManager = null;
	
	[SerializeField]
	private csDownloadManager _downloadManager = null;
	
	[SerializeField]
	private UILabel _labelSnapCnt = null;
	#endregion

	#region Normal member, Property
	/// <summary>
	/// Total slot count. It must be set through MaxCnt before the list response arrives, because
	/// empty slots are added only up to this value.
	/// </summary>
	private int _maxCnt = 0;
	private int _snapItemCnt = 0;
	/// <summary>
	/// Set only by InitOtherUserId; it selects which list request is sent and is passed to every
	/// item as isOtherSlot.
	/// </summary>
	private bool _isOtherRoom = false;
	private string _otherUserId = null;
	
	/// <summary>
	/// May be null. Start, receiveData and OnClose check it, and the tutorial handlers run only
	/// from the OnClose branch where it is set.
	/// </summary>
	private csMyClothes _clothes = null;

	public int MaxCnt
	{
		set{ _maxCnt = value; }
		get{ return _maxCnt; }
	}

	public int SnapItemCnt
	{
		set{ _snapItemCnt = value; }
		get{ return _snapItemCnt; }
	}
	
	public csMyClothes Clothes
	{
		set{ _clothes = value; }
		get{ return _clothes; }
	}
	#endregion

	#region Static Method (Make Instance)

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "MyClothes/SnapList";	
		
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
	
	/// <summary>
	/// Returns the component of the new instance, so callers can set MaxCnt, Clothes or
	/// InitOtherUserId before its Start runs.
	/// </summary>
	public static csSnapList getComponentFromPrefab(GameObject parent)
	{
		GameObject obj = getObjectFromPrefab(parent);
		return obj.GetComponent<csSnapList>();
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
		// Requests this user's list or another user's, depending on whether InitOtherUserId was
		// called before Start.
		sendGetListByType();
		
		string snapTutorialId = csTutorialBox.checkTutorial(csTutorialBox.TutorialType.Snap);
		// The tutorial box appears only when tutorial mode is on, the owner is in the snap
		// tutorial, and checkTutorial returns an id.
		if ((!C.IsTutorialOffMode) && (_clothes != null) && _clothes.IsTutorialSnap && !string.IsNullOrEmpty(snapTutorialId))
		{
			csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), snapTutorialId);
		}
	}
	
	/// <summary>
	/// Must be called before Start so that the first request targets this user.
	/// </summary>
	public void InitOtherUserId(string userId)
	{
		this._otherUserId = userId;
		this._isOtherRoom = true;
	}
	
	private void OnDestroy()
	{
		_tableManager.removeAllItem();
	}
	#endregion

	#region Private Method
	
	private void addItem(string snapId, string snapImg, string recomCnt, string registDate, bool isOtherSlot, bool isEnableNice)
	{
		// The null check skips a failed prefab load. Each item gets the shared download manager
		// and reports touches to evTouchItem.
		GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "MyClothes/SnapListItem", -1);
		if(item != null)
		{
			csSnapListItem com = item.GetComponent<csSnapListItem>();
			com.Init(snapId, snapImg, recomCnt, registDate, isOtherSlot, isEnableNice);
			com.setDownloadmanager(this._downloadManager);
			com._evAction += new csSnapListItem.ItemAction(evTouchItem);
		}
	}
	
	private void evTouchItem(csSnapListItem item)
	{
		switch(item.Type)
		{
		case csSnapListItem.SlotType.Regist:
			{
				// Converts the current avatar parts into the string that the save request sends as
				// idxs.
				Dictionary<string, string> avatarDic = csSetAvatarInfo.convertStringDic(GM.GameInfo.UserInfo.AvatarParts);
				// Regist sends an empty snap_id, while Change sends the touched item's SnapId;
				// both save the current avatar.
				sendRegist(string.Empty, csAvatarBase.ConvertAvatarToString(avatarDic));
			}
			break;
		case csSnapListItem.SlotType.Change:
			{
				// Overwriting an existing snap needs confirmation; declining sends nothing.
				csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("C000004"), new csPopup.PopupActionYes((string key) =>
				                       {
												Dictionary<string, string> avatarDic = csSetAvatarInfo.convertStringDic(GM.GameInfo.UserInfo.AvatarParts);
												sendRegist(item.SnapId, csAvatarBase.ConvertAvatarToString(avatarDic));
											}), null);
			}
			break;
		case csSnapListItem.SlotType.Nice:
			{
				// A nice goes from the current user to _otherUserId, which only InitOtherUserId
				// sets. When the item does not allow a nice, a message is shown instead.
				if(item.IsEnableNice)
				{
					sendNice(GM.GameInfo.UserInfo.UserID, this._otherUserId, item.SnapId);	
				}
				else
				{
					csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("M000008"));
				}
					
			}
			break;
		}
	}

	#endregion

	#region Packet Send
	/// <summary>
	/// Slot 타입에 따라 리스트 요청 
	/// </summary>
	private void sendGetListByType()
	{
		// The request for the user's own list has no parameters; another user's list adds user_id.
		if( _isOtherRoom == false )
		{
			sendGetSnapList();
		}
		else
		{
			sendGetUserSnapList(_otherUserId);
		}		
	}

	/// <summary>
	/// 자신 저장된 코디(SNAP) 정보 보내기
	/// </summary>
	private void sendGetSnapList()
	{
		string[] p = {};
		GM.NetManager.SendPacket(p, csNetManager.Url_Type.ClosetGetSnapInfo, base.gameObject, 
		                         new Func<csNetManager.Url_Type, string, bool>(receiveData));
	}
	
	/// <summary>
	/// 타 유저의 저장된 코디(SNAP) 정보 보내기
	/// </summary>
	/// <param name="userId">User identifier.</param>
	private void sendGetUserSnapList(string userId)
	{
		string[] p = {"user_id", userId};
		GM.NetManager.SendPacket(p, csNetManager.Url_Type.ClosetGetSnapInfo, base.gameObject, 
		                         new Func<csNetManager.Url_Type, string, bool>(receiveData));
	}
	
	/// <summary>
	/// 코디(SNAP) 정보 등록하기
	/// </summary>
	/// <param name="snapId">Snap identifier.</param>
	/// <param name="itemIds">Item identifiers.</param>
	private void sendRegist(string snapId, string itemIds)
	{
		string[] p = {"snap_id", snapId, "idxs", itemIds};
		GM.NetManager.SendPacket(p, csNetManager.Url_Type.ClosetSaveSnap, base.gameObject, 
		                         new Func<csNetManager.Url_Type, string, bool>(receiveData));
	}
	
	/// <summary>
	/// 타유저에게 하트 보내기
	/// </summary>
	/// <param name="snapIndex">Snap index.</param>
	private void sendNice(string fromId, string toId, string snapIndex)
	{
		// The snap id is sent as nice_type.
		string[] p = {"from_id", fromId, "to_id", toId, "nice_type", snapIndex};
		GM.NetManager.SendPacket(p, csNetManager.Url_Type.NiceSetNiceSend, base.gameObject, 
		                         new Func<csNetManager.Url_Type, string, bool>(receiveData));
	}
	
	private void sendFinishSnap()
	{
		_clothes.sendFinishSnapTutorial();
	}
	
	#endregion

	#region Callback Function
	
	/// <summary>
	/// 서버에 데이터 받았을 때 처리
	/// </summary>
	private bool receiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if(jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		JSONObject json = new JSONObject(jsonStr);
		if(jsoUtil.jsoResultCheck(json))
		{
			switch (type)
			{
			case csNetManager.Url_Type.ClosetSaveSnap:
			{
				// The table is emptied at once and rebuilt when the re-requested list arrives.
				_tableManager.removeAllItem();
				_tableManager.StartUpdate();
				
				sendGetListByType();
				
				csPopup.showPopup(ePOPUP_TYPE.OK, String.Empty, csGameManager.GetString("C000005"));
			}
				break;
			case csNetManager.Url_Type.ClosetGetSnapInfo:
			{
				_tableManager.removeAllItem();
				_tableManager.StartUpdate();
				
				int snapCnt = jsoUtil.jsoIntRead(json, "res_data", "snap_cnt");

				// Filled slots come first, then empty slots fill up to _maxCnt. Two snaps with
				// _maxCnt 5 give 2 filled and 3 empty items; with more snaps than _maxCnt, no
				// empty item is added.
				for(int i =0; i < snapCnt; ++i)
				{
					String snapId = jsoUtil.jsoStringRead(json, "res_data", "snaps", i, "snap_id");
					String snapImg = jsoUtil.jsoStringRead(json, "res_data", "snaps", i, "snap_img");
					String recomCnt = jsoUtil.jsoStringRead(json, "res_data", "snaps", i, "recom_cnt");
					String registDate = jsoUtil.jsoStringRead(json, "res_data", "snaps", i, "registdate");
					String ableNice = jsoUtil.jsoStringRead(json, "res_data", "snaps", i, "able_nice");
					// An able_nice of "1" allows a nice on that snap; any other value makes
					// evTouchItem show a message instead.
					addItem(snapId, snapImg, recomCnt, registDate,_isOtherRoom, ableNice.Equals("1"));
				}
				for(int i = snapCnt; i < this._maxCnt; ++i)
				{
					addItem(null, null, null, null, _isOtherRoom, false);
				}
				
				this.SnapItemCnt = snapCnt;

				if(_clothes != null)
				{
					_clothes.setSnapCnt(snapCnt);
				}
				
				// C000045 is a template: with 2 snaps and _maxCnt 5, @d1 becomes 2 and @d2 becomes
				// 5.
				string snapInfo = csGameManager.GetString("C000045").Replace("@d1", snapCnt.ToString());
				snapInfo = snapInfo.Replace("@d2", this._maxCnt.ToString());
				this._labelSnapCnt.text = snapInfo;
			}
				break;
			case csNetManager.Url_Type.NiceSetNiceSend:
			{
				String Dia = jsoUtil.jsoStringRead(json, "res_data", "dia");
				String before = GM.GameInfo.UserInfo.Dia;
				string winDa =  csGameManager.GetString("M000007");
				
				csPopup.showPopup(ePOPUP_TYPE.OK, String.Empty, winDa);
				// The user's Dia is replaced by the server's dia value before the list is
				// requested again.
				GM.GameInfo.UserInfo.Dia = Dia;
				
				sendGetListByType();
				
				
				int colItemNo = jsoUtil.jsoIntRead(json, "res_data", "collection_cnt");
				// collection_cnt is handed to GM.DrawGetColletionItem along with the object tagged
				// MainPanel.
				GM.DrawGetColletionItem(colItemNo, GameObject.FindGameObjectWithTag("MainPanel"));

			}
				break;
				
			case csNetManager.Url_Type.TutorialFinishSnap:
			{
				
				
			}
				break;
				
			default :break;
			}
		}
		return true;
	}

	private void OnClose()
	{
		
		// This applies only while the owner runs the snap tutorial. If any of the three steps is
		// not cleared, a yes/no popup keyed TU0000057 is shown; otherwise the tutorial finishes at
		// once.
		if(_clothes != null && _clothes.IsTutorialSnap)
		{
			if(C.CheckTutorialClearToIndex("TU0000052") == false ||
			   C.CheckTutorialClearToIndex("TU0000053") == false ||
			   C.CheckTutorialClearToIndex("TU0000054") == false)
			{
				string codyKey = "TU0000057";
				string codyPopup = string.Empty;
				GameObject popup = csPopup.showPopupYESNO(codyKey, string.Empty, codyPopup
					, new csPopup.PopupActionYes(OnTutorialSkipYes), new csPopup.PopupActionNo(OnTutorialSkipNo));
				csPopup p = popup.GetComponent<csPopup>();
				// Backing out of the popup is handled the same as answering No.
				p.evActionBack += new csPopup.PopupActionBack(OnTutorialSkipNo);
				
				// TU0000057 is marked finished as soon as the popup is shown, whatever the answer.
				C.SetTutorialFinishedToIndex(codyKey);
			}
			else
			{
				sendFinishSnap();
			}
		}
		
		// The close animation runs on every path, after any tutorial popup has been opened.
		csAssistFunc.ScaleAnimationClose(this.gameObject, "close");
	}
	
	private void OnTutorialSkipYes(string key)
	{
		// Yes finishes the snap tutorial through the owner.
		sendFinishSnap();
	}
	
	private void OnTutorialSkipNo(string key)
	{
		// No, or backing out, calls the owner's OnSnap.
		_clothes.OnSnap();
	}
	
	#endregion

	#region Coroutine Method
	#endregion	
}
