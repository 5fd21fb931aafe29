/*
 * Drives the closet scene, where the player previews outfits on the avatars hosted by
 * csMyClothesWomen and saves them to the server. Awake either adopts the avatar objects and parts
 * handed over through csSwapClosetData or builds fresh avatars from the user's saved parts. It
 * also records which tutorial, if any, is active. The navigation buttons first compare the
 * previewed outfit with the saved one through checkChanged. If the outfit changed, they show a
 * Yes/No popup whose Yes saves the outfit and whose No makes the move. Server replies arrive in
 * ReceiveData, which commits the previewed parts to both _women and the user info and then starts
 * the save animation or the fashion-check flow.
 */
using System;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csMyClothes : csSceneBase
{
	/// <summary>
	/// only a Value in Popup
	/// </summary>
	private const string kPOP_REMOVE_NOTSELECTEDITEM = "N";
	/// <summary>
	/// Each key is passed to a popup and returned to its Yes or No callback, and evPopupYes and
	/// evPopupNo dispatch on it with Equals.
	/// </summary>
	private const string kPOP_REMOVE_CONFIRM = "R";
	private const string kPOP_RESET_CONFIRM = "C";
	private const string kPOP_NOSAVE_MOVE_GACHA = "G";
	private const string kPOP_NOSAVE_MOVE_SHOP = "S";
	private const string kPOP_NOSAVE_MOVE_INTERIA = "I";
	private const string kPOP_NOSAVE_MOVE_ITEM = "T";
	private const string kPOP_NOSAVE_MOVE_REMAKE = "M";
	private const string kPOP_NOSAVE_MOVE_DELETE = "D";

	enum ButtonType
	{
		Gacha = 0,
		Shop,
		Interior,
		Item,
		Snap,

		Remake,
		Delete,
	}

	enum Type
	{
		None = 0,
		FashionChange,
	}
	/// <summary>
	/// Set from csSwapClosetData.SceneInitType in Awake. When it is FashionChange, a successful
	/// save leads to the fashion check instead of the save animation.
	/// </summary>
	private Type _type = Type.None;

	[SerializeField]
	private csMyClothesWomen _women = null;

	[SerializeField]
	private GameObject _objDontTouch = null;

	[SerializeField]
	private csMyClothesSnap _snap = null;

	/// <summary>
	/// The max snap count.
	/// it will be given from SERVER, when needed to increse
	/// </summary>
	private int _snapMaxCnt = 5;

	/// <summary>
	/// The snap cnt.
	/// it will be given from SERVER
	/// </summary>
	private int _snapCnt = 0;
	public int SnapCnt
	{
		get{ return this._snapCnt; }
	}

	public int SnapMaxCnt
	{
		get{ return this._snapMaxCnt; }
	}

	public bool IsCanRegistSnap
	{
		// A strict comparison, so with a count of 4 and a maximum of 5 a snap can be registered,
		// while at 5 of 5 it cannot.
		get{ return (this._snapCnt < this._snapMaxCnt); }
	}

	private bool _isTutorial = false;
	public bool IsTutorial
	{
		get{ return this._isTutorial; }
	}

	private bool _isTutorialSnap = false;
	public bool IsTutorialSnap
	{
		get{ return this._isTutorialSnap; }
	}

	/// <summary>
	/// Every avatar scale and x offset in Awake is multiplied by this value. At 1.0 the scale stays
	/// the same and the x offset is minus half the avatar width.
	/// </summary>
	private float kAVATAR_SCALE = 1.0f;

    protected override void Awake()
    {
		base.Awake();

		this._objDontTouch.SetActive(false);
		// 초기화
		if (GM.CheckSwapData<csSwapClosetData>() != null)
		{
			csSwapClosetData preData = GM.CheckSwapData<csSwapClosetData>();

			this._type = (Type)preData.SceneInitType;

			// The copy constructor gives _women its own dictionary, so adding or removing keys
			// does not touch the swap data's dictionary. The csSetAvatarInfo values themselves are
			// shared.
			_women.AvatarParts = new Dictionary<string, csSetAvatarInfo>(preData.AvatarParts);
			foreach(string key in _women.AvatarParts.Keys)
			{
				csSetAvatarInfo a = _women.AvatarParts[key];
			}

			// 아바타 세팅.
			csAvatarW existAvatarW = GM.ResetData<csAvatarW>();
			csAvatarM existAvatarM = GM.ResetData<csAvatarM>();

			if (existAvatarW != null)
			{
				// 부모 보모에서 아바타를 설정한 여자패널 자식으로 이동. 
				existAvatarW.gameObject.transform.parent = this._women.AvatarPanel.transform;
				// 기존 스케일 사이즈 props
				csAssistFunc.ScaleformSetXAndY(existAvatarW.gameObject.transform, existAvatarW.gameObject.transform.localScale.x * kAVATAR_SCALE, existAvatarW.gameObject.transform.localScale.y * kAVATAR_SCALE);
				// Centres the avatar horizontally inside AvatarPanel. For example, a
				// vecAvatarSize.x of 400 gives a local x of -200.
				existAvatarW.gameObject.transform.localPosition = new Vector3(existAvatarW.vecAvatarSize.x * kAVATAR_SCALE * -0.5f, -20.0f, -10.0f);
				// 옷장 화면에 설정안된 아바타가 나오는 현상 반영.
				_women.Avatar = existAvatarW;
			}

			if (existAvatarM != null)
			{
				// 부모 보모에서 아바타를 설정한 여자패널 자식으로 이동. 
				existAvatarM.gameObject.transform.parent = this._women.AvatarPanel.transform;
				// 기존 스케일 사이즈 props
				csAssistFunc.ScaleformSetXAndY(existAvatarM.gameObject.transform, existAvatarM.gameObject.transform.localScale.x * kAVATAR_SCALE, existAvatarM.gameObject.transform.localScale.y * kAVATAR_SCALE);
				existAvatarM.gameObject.transform.localPosition = new Vector3(existAvatarM.vecAvatarSize.x * kAVATAR_SCALE * -0.5f, -20.0f, -10.0f);
				// 옷장 화면에 설정안된 아바타가 나오는 현상 반영.
				_women.AvatarM = existAvatarM;
			}
		}
		else if (GM.CheckSwapData<csSceneSwapData>() != null)
		{

		}

		// Without closet swap data, _women uses the user's own dictionary object rather than a
		// copy.
		if (_women.AvatarParts == null)
		{
			_women.AvatarParts = GM.GameInfo.UserInfo.AvatarParts;
		}

		// 여캐
		if (this._women.Avatar == null)
		{
			// A fresh avatar is dressed from the user's saved parts,
			// GM.GameInfo.UserInfo.AvatarParts, not from _women.AvatarParts.
			csAvatarW avatarWomen = csAvatarW.getObjectFromPrefab(_women.AvatarPanel.gameObject).GetComponent<csAvatarW>();
			csAssistFunc.ScaleformSetXAndY(avatarWomen.gameObject.transform, avatarWomen.gameObject.transform.localScale.x * kAVATAR_SCALE, avatarWomen.gameObject.transform.localScale.y * kAVATAR_SCALE);
			avatarWomen.GetComponent<csAvatarW>().setAvatarImagesFromDic(GM.GameInfo.UserInfo.AvatarParts);
			avatarWomen.gameObject.transform.localPosition = new Vector3(avatarWomen.vecAvatarSize.x * kAVATAR_SCALE * -0.5f, -20.0f, -10.0f);
			_women.Avatar = avatarWomen;
		}
		
		// 남캐
		if (this._women.AvatarM == null)
		{
			csAvatarM avatarMen = csAvatarM.getObjectFromPrefab(_women.AvatarPanel.gameObject).GetComponent<csAvatarM>();
			csAssistFunc.ScaleformSetXAndY(avatarMen.gameObject.transform, avatarMen.gameObject.transform.localScale.x * kAVATAR_SCALE, avatarMen.gameObject.transform.localScale.y * kAVATAR_SCALE);
			avatarMen.GetComponent<csAvatarM>().setAvatarImagesFromDic(GM.GameInfo.UserInfo.AvatarParts);
			avatarMen.gameObject.transform.localPosition = new Vector3(avatarMen.vecAvatarSize.x * kAVATAR_SCALE * -0.5f, -20.0f, -10.0f);
			_women.AvatarM = avatarMen;
		}

		// 튜토리얼 체크
		string sceneInfo = csTutorialBox.checkTutorial(csTutorialBox.TutorialType.MoveClothes);
		// 만족되는 조건이 있을 경우
		if (!string.IsNullOrEmpty(sceneInfo))
		{
			// When the clothes tutorial applies, it takes priority and the snap tutorial is not
			// checked. Advancing popup TU0000023 saves the outfit.
			this._isTutorial = true;

			csTutorialBox tutoClothes =	csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000023");
			tutoClothes.evNextProc += (string currentTuto23) => {
				OnSave();
			};
		}
		else
		{
			// 튜토리얼 체크
			sceneInfo = csTutorialBox.checkTutorial(csTutorialBox.TutorialType.Snap);
			// 만족되는 조건이 있을 경우
			if (!string.IsNullOrEmpty(sceneInfo))
			{
				this._isTutorialSnap = true;
			}
		}
    }
    
    protected override void Start()
    {
		base.Start();

		// Shows the closet tutorial only while its progress value is zero or below. Closing it
		// records it through SetTutorial, so it is not shown again.
		if (GM.CheckTutorial(csGameManager.eTutorialType.Closet) <= 0)
		{
			csTutorial tuto = csFullSCComponentBase.getComponentFromPrefab(C.getPrefabPath() + "Tutorial/TutorialCloset", base.MAINPANEL, -500).GetComponent<csTutorial>();
			tuto.evClosed += delegate {
				GM.SetTutorial(csGameManager.eTutorialType.Closet);
			};
		}

		this.setViews();
	}


	// Up Data Views
	private void setViews()
	{
		this._women.InitView();
	}
	
	private void OnDestroy()
	{
	}

	private void OnGUI()
	{
		if(GM.bDebugMode)
		{
		}
	}

	/// <summary>
	/// Sets the snap cnt, maximum cnt.
	/// </summary>
	/// <param name="snapCnt">Snap cnt.</param>
	public void setSnapCnt( int snapCnt)
	{
		// Updates only the current count and leaves the maximum as it was.
		this._snapCnt = snapCnt;
	}

	public void setSnapCnt( int snapCnt, int snapCntMax)
	{
		this._snapCnt = snapCnt;
		this._snapMaxCnt = snapCntMax;
	}

	#region Floater Button
	public void OnSnap()
	{
		this._snap.showSnapShotPage();
	}
	#endregion

	#region Buttons
	private void OnHome()
	{
		GM.MoveSceneHome();
	}

	private void OnPrevView()
	{
		OnBack();
	}

	private void OnReset()
	{
		this._women.OnReset();
	}

	private void OnSave()
	{
		this._women.OnSave();
	}

	private void OnGacha()
	{
		if (this.checkChanged())
		{
			// Yes saves, and No goes to evPopupNo with the gacha key, which moves to the gacha
			// scene without saving. When nothing changed, evPopupNo is called directly to make the
			// same move.
			this.showSaveCheck(kPOP_NOSAVE_MOVE_GACHA, this.evPopupNo);
		}
		else
		{
			this.evPopupNo(kPOP_NOSAVE_MOVE_GACHA);
		}
	}

	private void OnStore()
	{
		if (this.checkChanged())
		{
			this.showSaveCheck(kPOP_NOSAVE_MOVE_SHOP, this.evPopupNo);
		}
		else
		{
			this.moveShopView();
		}
	}

	private void OnInteria()
	{
		// In sample mode the interior button does nothing at all, not even the save check.
		if (C.IsGameShowSample)
		{
			return;
		}
		if (this.checkChanged())
		{
			this.showSaveCheck(kPOP_NOSAVE_MOVE_INTERIA, this.evPopupNo);
		}
		else
		{
			this.moveInteriaView();
		}
	}

	private void OnItem()
	{
		if (this.checkChanged())
		{
			this.showSaveCheck(kPOP_NOSAVE_MOVE_ITEM, this.evPopupNo);
		}
		else
		{
			this.moveItemView();
		}
	}

	private void OnRemake()
	{
		if (this.checkChanged())
		{
			this.showSaveCheck(kPOP_NOSAVE_MOVE_REMAKE, this.evPopupNo);
		}
		else
		{
			this.moveRemakeView();
		}
	}
	
	private void OnSwitch()
	{
		this.setViews();
	}
	#endregion

	#region Delegates

	private void evSave(string key)
	{
		this.OnSave();
	}

	private void evPopupYes(string key)
	{
		// On the remove key, the index chosen in _women is sent to the server for deletion, and
		// the reply rebuilds the view in ReceiveData.
		if (key.Equals(kPOP_REMOVE_CONFIRM))
		{
			string deletedIdx = this._women.getRemoveAvatar();
			this.sendRemoveAvatarItem(deletedIdx);
		}
		else if (key.Equals(kPOP_RESET_CONFIRM))
		{
			this._women.OnReset();
		}
	}

	private void evPopupNo(string key)
	{
		if (key.Equals(kPOP_NOSAVE_MOVE_DELETE))
		{
			this.moveRemoveMode();
		}
		else if (key.Equals(kPOP_NOSAVE_MOVE_GACHA))
		{
			this.moveGachaView();
		}
		else if (key.Equals(kPOP_NOSAVE_MOVE_REMAKE))
		{
			this.moveRemakeView();
		}
		else if (key.Equals(kPOP_NOSAVE_MOVE_INTERIA))
		{
			this.moveInteriaView();
		}
		else if (key.Equals(kPOP_NOSAVE_MOVE_ITEM))
		{
			this.moveItemView();
		}
		else if (key.Equals(kPOP_NOSAVE_MOVE_SHOP))
		{
			// In sample mode the shop move is skipped, so choosing No leaves the player in the
			// closet.
			if (C.IsGameShowSample)
			{
				// 하지 않음.
			}
			else
			{
				this.moveShopView();
			}
		}
	}

	private void evDirectMoveSnap(string key)
	{
		// Takes the snapshot from the user's saved parts, which ReceiveData has already replaced
		// with the newly saved outfit.
		this._snap.saveSnapShot(csSetAvatarInfo.convertStringDic(GM.GameInfo.UserInfo.AvatarParts));
	}

	#endregion

	#region Actions
	private void StartAvatarSaveAnimation()
	{
		// _objDontTouch stays active from the start of the animation until delayAskSnap finishes
		// its one-second wait.
		this._objDontTouch.SetActive(true);
		this._women.StartSaveAnimation();

		StartCoroutine(delayAskSnap());
	}

	private IEnumerator delayAskSnap()
	{
		yield return new WaitForSeconds(1.0F);
		// During the clothes tutorial, popup TU0000024 replaces the snap question and its next
		// step goes home. Otherwise a Yes/No popup offers a snapshot, and No does nothing.
		if (this._isTutorial)
		{
			csTutorialBox csTutorial24 = csTutorialBox.getComponentFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"), "TU0000024");
			csTutorial24.evNextProc += (string currentTutoIdx) => {
				OnHome();
			};
		}
		else
		{
			csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("C000003"), this.evDirectMoveSnap, null);
		}
		this._objDontTouch.SetActive(false);
	}


	public string getAvatarPartAtKey(string key)
	{
		// The dictionary indexer throws KeyNotFoundException when the key is not among the current
		// parts.
		return this._women.AvatarParts[key].ItemId;
	}

	public void copyAvatarParts(out Dictionary<string, csSetAvatarInfo> dic)
	{
		// Gives the caller a new dictionary, so the caller can add or remove keys without
		// affecting _women. The part objects inside are shared.
		dic = new Dictionary<string, csSetAvatarInfo>(this._women.AvatarParts);
	}

	/// <summary>
	/// Checks the changed.
	/// if the avatar is changed for preview
	/// </summary>
	/// <returns><c>true</c>, if changed was checked, <c>false</c> otherwise.</returns>
	private bool checkChanged()
	{
		bool isChanged = false;
		// The outfit counts as changed when the key sets or any ItemIdx differ. For example, saved
		// {HAIR:10, TOP:20} against previewed {HAIR:10, TOP:21} has equal counts, HAIR matches,
		// and TOP differs, so the result is true.
		if (this._women.getChangedAvatarItems().Keys.Count != GM.GameInfo.UserInfo.AvatarParts.Keys.Count)
		{
			isChanged = true;
		}
		else
		{
			foreach (string key in GM.GameInfo.UserInfo.AvatarParts.Keys)
			{
				if (!this._women.getChangedAvatarItems().ContainsKey(key))
				{
					isChanged = true;
					break;
				}

				if (!GM.GameInfo.UserInfo.AvatarParts[key].ItemIdx.Equals(this._women.getChangedAvatarItems()[key].ItemIdx))
				{
					isChanged = true;
					break;
				}
			}
		}

		return isChanged;
	}

	private void showSaveCheck(string key, csPopup.PopupActionNo evFunction)
	{
		// Yes saves the outfit; No makes the requested move through evFunction.
		csPopup.showPopupYESNO(key, string.Empty, csGameManager.GetString("C000002"), this.evSave, evFunction);
	}

	private void moveRemoveMode()
	{
		this._women.setRemoveMode();
	}

	private void moveGachaView()
	{
		GM.MoveScene(csGameManager.SceneState.GACHA, new csSceneSwapData(csGameManager.SceneState.MYCLOTHES, 0, 0));
	}
	
	private void moveRemakeView()
	{
		GM.MoveScene(csGameManager.SceneState.REMAKE, new csSceneSwapData(csGameManager.SceneState.MYCLOTHES, 0, 0));
	}
	
	/// <summary>
	/// Only writes a log line. No scene change happens.
	/// </summary>
	private void moveInteriaView()
	{
		Debug.Log("NONO INTERIA");
	}
	
	private void moveItemView()
	{
		GM.MoveScene(csGameManager.SceneState.MYITEMS, new csSceneSwapData(csGameManager.SceneState.MYCLOTHES, 0, 0));
	}
	
	private void moveShopView()
	{
		GM.MoveScene(csGameManager.SceneState.STORE, new csSceneSwapData(csGameManager.SceneState.MYCLOTHES, 0, 0));
	}
	#endregion

	#region NetCommunication
	public void sendUseAvatarItem(string itemid)
	{
		// The item ids go to the server as the value of the single idxs pair.
		string[] startKey = new string[2] { "idxs", itemid };
		GM.NetManager.SendPacket (startKey, csNetManager.Url_Type.ClosetUseAvatarItem, base.gameObject, ReceiveData);
	}
	
	public void sendRemoveAvatarItem(string itemid)
	{
		string[] startKey = new string[2] { "idxs", itemid };
		GM.NetManager.SendPacket (startKey, csNetManager.Url_Type.ClosetDeleteAvatarItem, base.gameObject, ReceiveData);
	}
	
	public void sendSetAvatarTutorial(string itemid)
	{
		string[] startKey = new string[2] { "idxs", itemid };
		GM.NetManager.SendPacket (startKey, csNetManager.Url_Type.TutorialSetAvatar, base.gameObject, ReceiveData);
	}

	public void sendFinishSnapTutorial()
	{
		// An empty array means the request carries no key/value pairs.
		string[] startKey = new string[0];
		GM.NetManager.SendPacket (startKey, csNetManager.Url_Type.TutorialFinishSnap, base.gameObject, ReceiveData);
	}
	
	/// <summary>
	/// Recieves the data. for all Network
	/// ** receive data connect to networks **
	/// </summary>
	/// <returns><c>true</c>, if data was received, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	/// <param name="jsonStr">Json string.</param>
	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		// An empty reply returns false. Any other reply returns true, even when jsoResultCheck
		// fails.
		if (jsonStr == null || jsonStr.Equals(string.Empty)) { return false; }
		
		JSONObject json = new JSONObject(jsonStr);
		if (jsoUtil.jsoResultCheck(json))
		{
			switch (type)
			{
			case csNetManager.Url_Type.ClosetUseAvatarItem:
				if (this._type == Type.FashionChange)
				{
					// The Yes handler runs later, after the parts below have already been
					// committed. It moves to the fashion check for the next story stage without
					// pushing a scene stack entry.
					csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("C000014"), delegate(string key) {
						int nextStageNo = GM.GameInfo.CurrentStoryInfo.NextStage;
						csFashionCheckSwapData swapdata = new csFashionCheckSwapData(nextStageNo);
						swapdata.ScenePrevInitType = 0;
						swapdata.PrevScene = csGameManager.SceneState.MYROOM;
						GM.MoveSceneNoStack(csGameManager.SceneState.FASHIONCHECK, swapdata);
					}, null);
				}
				else
				{
					this.StartAvatarSaveAnimation();
				}

				GM.GameInfo.UserInfo.ProfileImg = jsoUtil.jsoStringRead(json, "res_data", "k_profile_img");

				// 변경된 유저의 의상을 셋팅함. EXP) HAIR <- hair04
				this._women.AvatarParts = this._women.getChangedAvatarItems();
				if(this._women.AvatarParts.ContainsKey("MA"))
				{
					// The character item id is refreshed only when the saved outfit has an MA
					// entry. Otherwise the old value stays.
					GM.GameInfo.UserInfo.CharItemId = this._women.AvatarParts["MA"].ItemId;
				}
				GM.GameInfo.UserInfo.AvatarParts = this._women.AvatarParts;
				break;
				
			case csNetManager.Url_Type.ClosetDeleteAvatarItem:
				csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("C000038"));

				// The view is cleared before InitView so that it is rebuilt from the current data.
				this._women.ViewClear();
				this._women.InitView();
				break;
				
			case csNetManager.Url_Type.TutorialSetAvatar:
				GM.GameInfo.UserInfo.Tutorial.setFinishedSetAvatar();
				// The tutorial save plays the same save animation as the normal save and then
				// commits the previewed parts in the same way.
				this.StartAvatarSaveAnimation();
				
				// 변경된 유저의 의상을 셋팅함. EXP) HAIR <- hair04
				this._women.AvatarParts = this._women.getChangedAvatarItems();
				GM.GameInfo.UserInfo.AvatarParts = this._women.AvatarParts;
				break;

			case csNetManager.Url_Type.TutorialFinishSnap:
				GM.GameInfo.UserInfo.Tutorial.setFinishedSnap();
				// Marks each tutorial step from TU0000052 to TU0000057 as finished once the server
				// confirms that the snap tutorial is done.
				C.SetTutorialFinishedToIndex("TU0000052");
				C.SetTutorialFinishedToIndex("TU0000053");
				C.SetTutorialFinishedToIndex("TU0000054");
				C.SetTutorialFinishedToIndex("TU0000055");
				C.SetTutorialFinishedToIndex("TU0000056");
				C.SetTutorialFinishedToIndex("TU0000057");
				break;
			}
		}
		
		return true;
	}
	#endregion


	private void acc(string currentTuto23)
	{
		// Does the same thing as the TU0000023 handler in Awake: it saves the outfit.
		OnSave();
	}
}
