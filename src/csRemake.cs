/*
 * Runs the clothes remake screen. The player moves items between an owned-item list and a material
 * list, then asks the server to remake the chosen materials. OnAdd and OnSubtract move the
 * selected entry between _itemTable and _materialTable. OnRemake validates and confirms before
 * sendReformItem posts the material index string, and ReceiveData applies the result. In tutorial
 * mode OnRemake sends a tutorial-finish request instead; _isTutorial is set false in Awake and
 * nothing in this class changes it.
 */
using System;
using UnityEngine;

public class csRemake : csSceneBase
{
	private const string kPOP_REMAKE_YES = "Y";

	public const byte bMaterialCountMax = 10;

	public const byte bMaterialCountMin = 2;

	[SerializeField]
	private UILabel _labelHelp;

	[SerializeField]
	private csMyClothesCategory _category;

	[SerializeField]
	private csRemakeItemList _itemTable;

	[SerializeField]
	private csRemakeMaterialList _materialTable;

	private csTutorialBox tempTutorialBox;

	private bool _isTutorial;

	private bool isMoving;

	public csRemakeMaterialList MaterialTable
	{
		get
		{
			return _materialTable;
		}
	}

	public bool IsTutorial
	{
		get
		{
			return _isTutorial;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		// Category changes are wired in Awake and list events in Start. evChangeCategory passes
		// the chosen kind to _itemTable.
		_category.evChange += evChangeCategory;
		_isTutorial = false;
	}

	protected override void Start()
	{
		base.Start();
		_itemTable.evTouchAvatarItem += evTouchAvatarItem;
		_itemTable.evFinishedCount += evFinishedItemLoad;
		_materialTable.evTouchAvatarItem += evTouchAvatarItem;
		// Korean builds keep a fixed help text. Other builds start blank, and evTouchAvatarItem
		// fills the label with the touched item's name and beauty.
		if (C.IsKorVer)
		{
			_labelHelp.text = csGameManager.GetString("C000010");
		}
		else
		{
			_labelHelp.text = string.Empty;
		}
		setNumberLabels();
		// The Reform tutorial is marked done only when it is closed, and closing it also opens the
		// reform tip.
		if (GM.CheckTutorial(csGameManager.eTutorialType.Reform) <= 0)
		{
			Component componentFromPrefab = csFullSCComponentBase.getComponentFromPrefab(C.getPrefabPath() + "Tutorial/TutorialReform", MAINPANEL, -500f);
			csTutorial component = componentFromPrefab.GetComponent<csTutorial>();
			component.evClosed += delegate
			{
				GM.SetTutorial(csGameManager.eTutorialType.Reform);
				csTipAll.getObjectFromPrefab(MAINPANEL).GetComponent<csTipAll>().SetMode(csTipAll.Mode.Tip_Reform);
			};
		}
	}

	private void OnDestroy()
	{
	}

	private void OnGUI()
	{
		if (GM.bDebugMode)
		{
		}
	}

	public string getMaterialListString()
	{
		return _materialTable.getMaterialListString();
	}

	private void OnRemake()
	{
		if (IsTutorial)
		{
			sendTutorialFinishReforml();
		}
		else if (!_materialTable.checkCanRemake())
		{
			// A failed checkCanRemake shows the C000008 message. Otherwise the confirmation uses
			// key "Y", which evPopYes checks.
			csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("C000008"));
		}
		else
		{
			csPopup.showPopupYESNO("Y", string.Empty, csGameManager.GetString("C000007"), evPopYes, null);
		}
	}

	private void OnStore()
	{
		GM.MoveScene(csGameManager.SceneState.STORE, new csSceneSwapData(csGameManager.SceneState.REMAKE, 0, 0));
	}

	private void OnClothes()
	{
		GM.MoveScene(csGameManager.SceneState.MYCLOTHES, new csSceneSwapData(csGameManager.SceneState.REMAKE, 0, 0));
	}

	private void OnAdd()
	{
		// isMoving is set and cleared within the same call, so it only blocks re-entry while
		// sendListItem is running.
		if (!isMoving)
		{
			isMoving = true;
			if (_materialTable.checkCanAdd())
			{
				csClothesListItem selectedTableItem = _itemTable.getSelectedTableItem();
				// EV items show the C000048 notice but are still sent to the material list by the
				// next block.
				if (selectedTableItem != null && selectedTableItem.AvatarItemInfo != null && selectedTableItem.AvatarItemInfo.Category.Equals("EV"))
				{
					csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("C000048"), null);
				}
				if (selectedTableItem != null && selectedTableItem.AvatarItemInfo != null)
				{
					_itemTable.sendListItem(selectedTableItem, _materialTable);
				}
			}
			isMoving = false;
		}
	}

	private void OnSubtract()
	{
		if (!isMoving)
		{
			isMoving = true;
			csRemakeListItem selectedItem = _materialTable.getSelectedItem();
			if (selectedItem != null)
			{
				_materialTable.sendListItem(selectedItem, _itemTable);
			}
			isMoving = false;
		}
	}

	private void evFinishedItemLoad(string count)
	{
		setNumberLabels();
	}

	private void evChangeCategory(string kind)
	{
		_itemTable.setKind(kind);
	}

	private void evTouchAvatarItem(string name, string beauty)
	{
		if (!C.IsKorVer)
		{
			_labelHelp.text = name + "\n" + csGameManager.GetString("C000025") + ":" + beauty;
		}
	}

	private void evPopYes(string key)
	{
		// Only the "Y" key from OnRemake's popup sends the request.
		if (key.Equals("Y"))
		{
			sendReformItem(getMaterialListString());
		}
	}

	private void setNumberLabels()
	{
	}

	public void sendReformItem(string itemidxs)
	{
		// itemidxs comes from getMaterialListString and is sent as the single idxs field.
		string[] jsoNames = new string[2]
		{
			"idxs",
			itemidxs
		};
		GM.NetManager.SendPacket(jsoNames, csNetManager.Url_Type.ClosetReformItem, base.gameObject, ReceiveData);
	}

	private void sendTutorialFinishReforml()
	{
		string[] jsoNames = new string[0];
		GM.NetManager.SendPacket(jsoNames, csNetManager.Url_Type.TutorialFinishReform, base.gameObject, ReceiveData);
	}

	private bool ReceiveData(csNetManager.Url_Type type, string jsonStr)
	{
		if (jsonStr == null || jsonStr.Equals(string.Empty))
		{
			return false;
		}
		JSONObject jSONObject = new JSONObject(jsonStr);
		if (jsoUtil.jsoResultCheck(jSONObject))
		{
			string aStr;
			string aStr2;
			string aStr3;
			string aStr4;
			string text;
			// Only ClosetReformItem has a case; a TutorialFinishReform reply changes nothing here
			// and returns true.
			switch (type)
			{
			case csNetManager.Url_Type.ClosetReformItem:
				// All fields are read as strings. item_cnt is later parsed with int.Parse, which
				// throws if it is not numeric.
				aStr = jsoUtil.jsoStringRead(jSONObject, "res_data", "item_id");
				aStr2 = jsoUtil.jsoStringRead(jSONObject, "res_data", "item_type");
				aStr3 = jsoUtil.jsoStringRead(jSONObject, "res_data", "item_cnt");
				aStr4 = jsoUtil.jsoStringRead(jSONObject, "res_data", "reform_result");
				text = jsoUtil.jsoStringRead(jSONObject, "res_data", "charm");
				GM.GameInfo.UserInfo.Charm = text;
				// Items of type "A" are not added to owned items, and Korean builds add no item
				// here. The popups get aStr2 == "A" as a flag.
				if (!aStr2.Equals("A") && !C.IsKorVer)
				{
					GM.addMyItem(aStr, int.Parse(aStr3));
				}
				// A reform_result of "Y" opens the success popup; any other value opens the
				// failure popup. Both receive the same item arguments.
				if (aStr4.Equals("Y"))
				{
					GameObject objectFromPrefab = csRemakePopComplete.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
					if (objectFromPrefab != null)
					{
						csRemakePopComplete component = objectFromPrefab.GetComponent<csRemakePopComplete>();
						if (component != null)
						{
							component.InitItem(aStr, aStr2.Equals("A"), int.Parse(aStr3));
						}
					}
				}
				else
				{
					GameObject objectFromPrefab2 = csRemakePopFail.getObjectFromPrefab(GameObject.FindGameObjectWithTag("MainPanel"));
					if (objectFromPrefab2 != null)
					{
						csRemakePopFail component2 = objectFromPrefab2.GetComponent<csRemakePopFail>();
						if (component2 != null)
						{
							component2.InitItem(aStr, aStr2.Equals("A"), int.Parse(aStr3));
						}
					}
				}
				// Both lists reset after every result, success or failure, before the collection
				// count is passed to DrawGetColletionItem.
				_materialTable.removeMaterials();
				_itemTable.reset();
				int num = jsoUtil.jsoIntRead(jSONObject, "res_data", "collection_cnt");
				GM.DrawGetColletionItem(num, MAINPANEL);
				break;
			}
		}
		return true;
	}
}
