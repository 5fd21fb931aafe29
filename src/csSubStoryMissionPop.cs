/*
 * Full-screen popup that offers a sub-story mission's reward item for sale. Init must pass the
 * mission info before Start, which loads the item thumbnail and fills the name, price and speech
 * text from it. OnBuy picks a sale id with getSaleId from the scenario type, character number and
 * two clear flags, then opens a csBuySaleItems view. After a purchase it asks whether to move on
 * or return to the previous scene, and a slot overflow leads to an offer to buy more slots.
 * GetClearItem builds a csBuyFHItemGet view whose buttons lead to the mailbox, the mission
 * animation or back.
 */
using UnityEngine;

public class csSubStoryMissionPop : csFullSCComponentBase {
	[SerializeField]
	private UITexture textureThumbnail;
	[SerializeField]
	private UILabel labelPrice;			// 금액
	[SerializeField]
	private UILabel labelItemName;		// 샵 아이템 명
	[SerializeField]
	private UILabel labelText;			// 말풍선 텍스트

	private csMission.SubStoryMissionInfo _smi;

	public static GameObject getObjectFromPrefab(GameObject parent) {
		string path = C.getPrefabPath() + "Mission/SubStoryMissionPop";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (item == null) {
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		item.transform.parent = parent.transform;
		// Unlike the closet popups, which use a 0.1 scale and z -300, this screen keeps unit scale
		// and local z 0.
		item.transform.localScale = new Vector3(1f, 1f, 1f);
		csAssistFunc.LocalTransformSetZ(item.transform, 0f);

		return item;
	}

	protected override void Awake() {
		base.Awake();
	}

	protected override void Start() {
		base.Start();

		// Thumbnail key is the folder plus the clear item id; an id of 1203 gives
		// "AvatarItem/1203".
		string ImgUrl = "AvatarItem/" + _smi.ClearItemId;

		if(C.IsLoadResource) {
			textureThumbnail.mainTexture = ResourcesLoadFromLocal.Load(ImgUrl);
		} else {
			// The asset-bundle path splits the key into a file name and a folder, and the loader
			// receives the UITexture directly instead of a callback.
			string createFileName = csAssistFunc.ConvertAssetBundleImageToFilename(ImgUrl);
			string createFilePath = csAssistFunc.ConvertAssetBundleImageToPath(ImgUrl);

			ResourcesLoadFromLocal loader = gameObject.AddComponent<ResourcesLoadFromLocal>();
			loader.LoadFromAssetbundleSingleImage(ResourcesLoadFromLocal.pathForDocumentsFile(createFilePath), createFileName, textureThumbnail);			
		}

		// 말풍선 텍스트
		labelText.text = csGameManager.GetString("E000028");
		// 아이템 이름
		labelItemName.text = GM.StringManager.getAvatarItem(_smi.ClearItemId.ToString()).Name;

		// 아이템 가격
		labelPrice.text = GM.StringManager.getAvatarItem(_smi.ClearItemId.ToString()).SaleCoin;
	}

	/// <summary>
	/// Must be called before Start, because Start and OnBuy read the stored mission info.
	/// </summary>
	public void Init(csMission.SubStoryMissionInfo smi) {
		_smi = smi;
	}

	/// <summary>
	/// 특정 캐릭터의 해금 세일 아이디를 구한다.
	/// </summary>
	/// <param name="type">시나리오 종류, 각각 해금 아이템이 어떤 타입의 시나리오를 해금했는지에 사용된다.</param>
	/// <param name="char_no">캐릭터별로 구분한다, 지우,히나,슈우.</param>
	/// <param name="isCleared1st">상점 아이템 구할 때 사용된다. 에피B --> 에피B_중요사건1_클리어아이템</param>
	/// <param name="isCleared2nd">상점 아이템 구할 때 사용된다. 에피A_중요사건2_슈우보석 --> 에피A_중요사건2_슈우보석_추가</param>
	private string getSaleId(ScenarioType type, int char_no, bool isCleared1st, bool isCleared2nd) {
		// 본편
		if (type == ScenarioType.Main1) {
			// For Main1 the clear flags are ignored; char_no 1 to 3 select the three main
			// constants, and any other number ends at string.Empty.
			if (char_no == 1) {
				return C.SUBSTORY_MISSION_MAIN_CHAR01();

			} else if (char_no == 2) {
				return C.SUBSTORY_MISSION_MAIN_CHAR02();

			} else if (char_no == 3) {
				return C.SUBSTORY_MISSION_MAIN_CHAR03();

			}

		}

		// 에피소드A
		if (type == ScenarioType._EpisodeA) {
			// Before any clear the EPIA constants apply, and after only the first clear the EPIA2
			// ones; for example, isCleared1st true, isCleared2nd false and char_no 2 give
			// SUBSTORY_MISSION_EPIA2_CHAR02. Both flags set, or only the second, logs and returns
			// empty.
			if (!isCleared1st && !isCleared2nd) {
				if (char_no == 1) {
					return C.SUBSTORY_MISSION_EPIA_CHAR01();
				} else if (char_no == 2) {
					return C.SUBSTORY_MISSION_EPIA_CHAR02();
				} else if (char_no == 3) {
					return C.SUBSTORY_MISSION_EPIA_CHAR03();
				}
			} else if (isCleared1st && !isCleared2nd) {
				if (char_no == 1) {
					return C.SUBSTORY_MISSION_EPIA2_CHAR01();
				} else if (char_no == 2) {
					return C.SUBSTORY_MISSION_EPIA2_CHAR02();
				} else if (char_no == 3) {
					return C.SUBSTORY_MISSION_EPIA2_CHAR03();
				}
			} else {
				Debug.Log("OnBuy Epi A, mission1st, mission2nd error.");
			}
		}

		// 에피소드B
		if (type == ScenarioType._EpisodeB) {
			// Episode B follows the same flag rules as episode A, using the EPIB and EPIB2
			// constants.
			if (!isCleared1st && !isCleared2nd) {
				if (char_no == 1) {
					return C.SUBSTORY_MISSION_EPIB_CHAR01();
				} else if (char_no == 2) {
					return C.SUBSTORY_MISSION_EPIB_CHAR02();
				} else if (char_no == 3) {
					return C.SUBSTORY_MISSION_EPIB_CHAR03();
				}

			} else if (isCleared1st && !isCleared2nd) {
				if (char_no == 1) {
					return C.SUBSTORY_MISSION_EPIB2_CHAR01();
				} else if (char_no == 2) {
					return C.SUBSTORY_MISSION_EPIB2_CHAR02();
				} else if (char_no == 3) {
					return C.SUBSTORY_MISSION_EPIB2_CHAR03();
				}

			} else {
				Debug.Log("OnBuy Epi B, mission1st, mission2nd error.");
			}
		}

		// Reached for unknown types, character numbers outside 1 to 3 and unsupported flag pairs.
		return string.Empty;
	}

	private void OnBuy() {
		string mission_clear_item_id = _smi.ClearItemId.ToString();
		// The stored scenario type is cast to ScenarioType so getSaleId can compare it with the
		// enum members.
		ScenarioType type = (ScenarioType)_smi.SceType;
		int char_no = _smi.CharNo;
		bool isCleared1st = _smi.IsCleared1st;
		bool isCleared2nd = _smi.IsCleared2nd;

		string saleId = getSaleId(type, char_no, isCleared1st, isCleared2nd);
		csSalesInfo sale = GM.StringManager.getSales(saleId);

		// Nothing opens unless a sale exists for the chosen id, including the empty id returned
		// for unmatched cases.
		if (sale != null) {
			GameObject obj = csBuySaleItems.getObjectFromPrefab(MAINPANEL);
			csBuySaleItems newObject = obj.GetComponent<csBuySaleItems>();

			newObject.InitSaleItem(2, saleId, _smi);
			newObject.IsUseThisView = true;

			// After a completed purchase a YES/NO popup appears: YES moves to MYCLOTHES with swap
			// data leading on to EVENT for this mission's event id, and NO calls OnHome.
			newObject.evFinishedBuy += (csSalesInfo sale_info) => {
				csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("E000021"), (yesKey) => {
					// 플레이맵 이동
					csSceneSwapData NextSwapData = new csSceneSwapData(csGameManager.SceneState.EVENT);
					NextSwapData.PrevInitSwapData = new csEventSwapData(csGameManager.SceneState.MYROOM, (byte)1, 0, _smi.EventId.ToString());
					GM.MoveScene(csGameManager.SceneState.MYCLOTHES, NextSwapData);
				}, (noKey) => {
					// 서브스토리 미션화면으로.
					OnHome();
				});
			};

			// When the purchase view reports that item slots are full, showPopOverFlow offers to
			// buy more.
			newObject.evAddSlot += this.showPopOverFlow;

		}		
	}

	private void showPopOverFlow() {
		// Only YES has a handler; it opens the slot sale list.
		csPopup.showPopupYESNO(string.Empty, string.Empty, csGameManager.GetString("E000034"), this.evAddItemSlot, null);
	}

	private void evAddItemSlot(string key) {
		// Opens a second csBuySaleItems view, parented to the MainPanel-tagged object, with the
		// list fetched by the "sale_item_list_10" key.
		GameObject obj = csBuySaleItems.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
		csBuySaleItems newObject = obj.GetComponent<csBuySaleItems>();

		newObject.InitSaleItemList(csGameManager.GetKeyItem("sale_item_list_10"));
	}

	private void OnHome() {
		GM.MovePrevScene();
	}

	/// <summary>
	/// Builds the reward view for this mission with the FairyHeart button type and four localized
	/// texts, then wires its four events.
	/// </summary>
	private void GetClearItem(string clear_item_id, string sale_id) {
		GameObject obj = csBuyFHItemGet.getObjectFromPrefab(MAINPANEL);
		csBuyFHItemGet newObject = obj.GetComponent<csBuyFHItemGet>();

		newObject.InitItemIds(_smi, (byte)SwapMissionAnimationButton.FairyHeart, sale_id, csGameManager.GetString("F000023"), csGameManager.GetString("E000032"), csGameManager.GetString("C000019"), csGameManager.GetString("SC00011"));

		newObject.evClickButton01 += () => {
			// 우편함으로 이동.
			GM.ClearSwapData();
			// Earlier swap data is cleared before the new EVENT swap data is stored, and then the
			// mailbox scene loads.
			GM.SwapData = new csSceneSwapData(csGameManager.SceneState.EVENT);
			GM.MoveSceneDrawLoading(csGameManager.SceneState.MAILBOX);
		};

		newObject.evClickButton02 += () => {
			// 미션 스토리 애니메이션으로 이동.
			csSwapMissionAnimation NextSwapData = new csSwapMissionAnimation(csGameManager.SceneState.EVENT, (byte)SwapMissionAnimationButton.SubStoryClear
				, csMission.Type.SubStory, _smi.EventId, _smi.CharNo, _smi.SceId, (int)_smi.SceneNo, (int)_smi.StageNo, _smi.IsCleared1st, _smi.IsCleared2nd, (int)_smi.NextSceneNo, _smi.ImgThumbnail);
			// Carries the mission's event, character, scenario, scene, stage, clear flags, next
			// scene and thumbnail into the animation scene.
			GM.MoveScene(csGameManager.SceneState.ANIMATION, NextSwapData);
		};

		newObject.evCompleteBuyItem += () => {
			// Refreshes the coin display once the item purchase completes.
			TOPBAR.setCoinLabel();
		};

		newObject.evClose += () => {
			// Closing the reward view leaves this screen for the previous scene.
			GM.MovePrevScene();
		};
	}
}
