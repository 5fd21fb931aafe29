/*
 * A result popup that shows won items and the charm they add. The caller sets ItemList before
 * Start runs. With more than one item, rows fill a table; with one item, the single display is
 * used. Start sums each item's avatar Ability, adds the sum to the user's Charm, and shows both
 * numbers, so the charm change is applied as soon as the popup starts. With a single item that has
 * a scenario flag, the closet button raises evStory for that item's scenario id; with several
 * items, the flag changes only the help text.
 */
using UnityEngine;
using System.Collections.Generic;

public class csGachaGetItem : csPopupComponentBase
{
	//	ObjectFile
	[SerializeField] private csGachaGetListItem _oneItem;
	[SerializeField] private csTableItemManager _tableManager;
	[SerializeField] private UILabel labelHelp;
	[SerializeField] private UILabel labelCharm;
	[SerializeField] private UILabel labelCollect;

	/// <summary>
	/// Both counts are set by the caller. The collected label is shown only when both are above
	/// zero.
	/// </summary>
	private int total_collect_cnt;
	private int get_collect_cnt;
	public int TotalCollectCnt
	{
		set{total_collect_cnt = value;}
		get{return total_collect_cnt;}
	}
	public int GetCollectCnt
	{
		set{get_collect_cnt = value;}
		get{return get_collect_cnt;}
	}

	public delegate void CloseGetItemPop();
	public event CloseGetItemPop evClosePop;

	private bool isStoryMode;
	
	private List<PremiumItemInfo> _list;
	public List<PremiumItemInfo> ItemList{ 
		set{
			_list = value;
		}
	}

	public delegate void OnClickButton();
	public event OnClickButton evMoveToCloset;
	public delegate void OnClickButton2(int id);
	public event OnClickButton2 evStory;

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Gacha/GachaGetItem";
		GameObject obj = Instantiate(Resources.Load(path),new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if(obj == null) 
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		obj.transform.parent = parent.transform;
		// Opens at 0.1 scale with local Z -300, compared with -10 for the list view.
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		csAssistFunc.LocalTransformSetZ(obj.transform, -300);
		
		return obj;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		if(_list == null)
		{
			MyDebug.Log("_list is null");
		}
		else
		{
			MyDebug.Log("_list is not null");
		}

		MyDebug.Log("_list.length : " + _list.Count);
		int ability = 0;
		if(_list != null)
		{
			// With more than one item, rows go into the table and the single-item display is
			// hidden.
			if(_list.Count > 1)
			{
				MyDebug.Log("_list.length : " + _list.Count);
				_tableManager.StartUpdate();
				setGetItemLists(_list);
				_oneItem.gameObject.SetActive(false);
				foreach(PremiumItemInfo info in _list)
				{
					MyDebug.Log("info IsSceEvt : " + info.IsSceEvt);
					if(info.IsSceEvt)
					{
						isStoryMode = true;
						break;
					}
				}

				if(isStoryMode)
				{
					MyDebug.Log("isStoryMode : " + isStoryMode);
					MyDebug.Log("labelHelp : " + csGameManager.GetString("G000009"));
					labelHelp.text = csGameManager.GetString("G000009");
					// Reset right after the help text is chosen, so OnMoveCloset takes the closet
					// path for results with several items.
					isStoryMode = false;
				}
				else
				{
					MyDebug.Log("isStoryMode : " + isStoryMode);
					labelHelp.text = csGameManager.GetString("G000008");
				}

				foreach(PremiumItemInfo itemInfo in _list)
				{
					int itemId = itemInfo.ItemId;
					csAvatarItemInfo avatarInfo = csGameManager.GetAvatarInfo(itemId.ToString());
					// Each Ability string is parsed and added to the total; abilities "3" and "5"
					// give 8.
					ability = ability + csAssistFunc.getIntParser(avatarInfo.Ability);
				}
			}
			else
			{
				MyDebug.Log("_list.length : " + _list.Count);
				if(_list.Count > 0)
				{
					// ItemId receives the whole PremiumItemInfo, not only its number.
					_oneItem.ItemId = _list[0];
				}

				if(_list[0].IsSceEvt)
				{
					isStoryMode = true;
					labelHelp.text = csGameManager.GetString("G000010");
				}
				else
				{
					labelHelp.text = csGameManager.GetString("G000008");
				}

				csAvatarItemInfo avatarInfo = csGameManager.GetAvatarInfo(_list[0].ItemId.ToString());
				ability = ability + csAssistFunc.getIntParser(avatarInfo.Ability);
			}

			if(total_collect_cnt > 0 && get_collect_cnt > 0)
			{
				labelCollect.gameObject.SetActive(true);
				// The "@d1" and "@d2" placeholders in the localized string take the total count
				// and the obtained count.
				labelCollect.text = csGameManager.GetString("G000014").Replace("@d1", total_collect_cnt.ToString()).Replace("@d2", get_collect_cnt.ToString());
			}
			else
			{
				labelCollect.gameObject.SetActive(false);
			}
		}

		// Adds the summed ability to the stored Charm string and writes it back. For example, a
		// Charm of "100" plus 8 becomes "108", and the label shows 108 and 8.
		int totalAbility = csAssistFunc.getIntParser(GM.GameInfo.UserInfo.Charm) + ability;
		GM.GameInfo.UserInfo.Charm = totalAbility.ToString();
		labelCharm.text = csGameManager.GetString("G000011").Replace("@d1", totalAbility.ToString()).Replace("@d2", ability.ToString());
	}

	void OnDestroy()
	{
		// Removes the table rows when the popup is destroyed.
		_tableManager.removeAllItem();
	}
	
	protected override void Update()
	{
		base.Update();
	}

	private void OnMoveCloset()
	{
		// When both handlers are set, the story flag picks between them. When only the closet
		// handler is set, it is always used. When neither is set, the scene stack is cleared and
		// home is loaded.
		if( evMoveToCloset != null && evStory != null)
		{
			if(isStoryMode){
				evStory(_list[0].SceEvtId);
			}
			else{
				evMoveToCloset();
			}
		}
		else if(evMoveToCloset != null)
		{
			evMoveToCloset();
		}
		else
		{
			GM.ClearSceneStack();
			GM.MoveSceneHome();
		}
	}

	private void OnClosePop()
	{
		if(evClosePop != null)
		{
			evClosePop();
		}
		// The close listener runs before the popup closes itself.
		OnBack();
	}

	private void addItem(PremiumItemInfo itemid)
	{
		GameObject item = _tableManager.addItemFromPrefab(C.getPrefabPath() + "Gacha/GachaGetListItem");
		
		if (item != null)
		{
			csGachaGetListItem scrollItem = null;
			
			scrollItem = item.GetComponent<csGachaGetListItem>();
			scrollItem.ItemId = itemid;
		}
	}
	
	public void setGetItemLists(List<PremiumItemInfo> list)
	{
		foreach(PremiumItemInfo info in list)
		{
			addItem(info);
		}
	}
}
