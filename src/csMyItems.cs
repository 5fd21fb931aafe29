/*
 * Sorts owned items into categories by looking up each item id in colon-separated id lists read
 * through the game manager's StringManager. It then sends the player to the scene where a given
 * kind of item is used. getType walks the lists in a fixed order and returns on the first match.
 * CantUseItem calls getType and picks the scene change from the result. Both methods are static
 * and find the game manager singleton themselves, doing nothing when there is none.
 */
using System;

using UnityEngine;

public class csMyItems : csSceneBase
{
	public enum ItemType
	{
		None = 0,
		LoveTicket,
		MiracleLoveTicket,
		FullHeal,
		Recommand,
		LoveScope,
		PremiumGacha,
		PremiumGacha5,
		StoryGacha,
		Heal,
		AddCloset,
	}
	
    protected override void Awake()
    {
		base.Awake();
    }

    protected override void Start()
    {
		base.Start();
	}


	private void OnDestroy()
	{
	}

	public static ItemType getType(csItemInfo itemInfo)
	{
		// When the singleton is missing, the result is None, which CantUseItem treats as a case
		// with no move.
		csGameManager GM_inst = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
		if (GM_inst == null)
		{
			return ItemType.None;
		}
		string itemidxs = string.Empty;
		string[] strArr = new string[] { };
		
		// 인기아가씨 포인트 회복
		itemidxs = GM_inst.StringManager.GetKeyItemFromXML("use_thisview_heal");
		// Each list is split on ':' and compared by exact string equality with ItemId. The order
		// of the checks matters: an id found in both the heal list and a ticket list is reported
		// as FullHeal.
		strArr = itemidxs.Split(':');
		foreach(string value in strArr)
		{
			if (itemInfo.ItemId.Equals(value))
			{
				return ItemType.FullHeal;
			}
		}

		
		//	‘러브 티켓’ 획득
		itemidxs = GM_inst.StringManager.GetKeyItemFromXML("sale_item_list_01");
		strArr = itemidxs.Split(':');
		foreach(string value in strArr)
		{
			if (itemInfo.ItemId.Equals(value))
			{
				return ItemType.LoveTicket;
			}
		}
		
		//	‘오로지 러브 스코프’ 획득
		itemidxs = GM_inst.StringManager.GetKeyItemFromXML("sale_item_list_05");
		strArr = itemidxs.Split(':');
		foreach(string value in strArr)
		{
			if (itemInfo.ItemId.Equals(value))
			{
				return ItemType.LoveScope;
			}
		}
		
		//	‘러브 미라클 티켓’ 획득
		itemidxs = GM_inst.StringManager.GetKeyItemFromXML("sale_item_list_02");
		strArr = itemidxs.Split(':');
		foreach (string value in strArr)
		{
			if (itemInfo.ItemId.Equals(value))
			{
				return ItemType.MiracleLoveTicket;
			}
		}
		
		//	‘프리미엄 보석상자’ 획득
		itemidxs = GM_inst.StringManager.GetKeyItemFromXML("use_move_gacha");
		strArr = itemidxs.Split(':');
		foreach (string value in strArr)
		{
			if (itemInfo.ItemId.Equals(value))
			{
				return ItemType.PremiumGacha;
			}
		}
		
		itemidxs = GM_inst.StringManager.GetKeyItemFromXML("use_move_collection");
		strArr = itemidxs.Split(':');
		foreach (string value in strArr)
		{
			if (itemInfo.ItemId.Equals(value))
			{
			}
		}
		
		//	‘보석상자’ 획득
		itemidxs = GM_inst.StringManager.GetKeyItemFromXML("use_move_story");
		strArr = itemidxs.Split(':');
		foreach (string value in strArr)
		{
			if (itemInfo.ItemId.Equals(value))
			{
				return ItemType.StoryGacha;
			}
		}
		
		// Any id found in none of the checked lists falls through to Recommand. getType therefore
		// returns one of None, FullHeal, LoveTicket, LoveScope, MiracleLoveTicket, PremiumGacha,
		// StoryGacha or Recommand.
		return ItemType.Recommand;
	}
	
	public static void CantUseItem(csItemInfo itemInfo)
	{
		csGameManager GM_inst = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
		if (GM_inst == null)
		{
			return ;
		}
		
		switch (getType(itemInfo))
		{
		case ItemType.LoveTicket:
		case ItemType.MiracleLoveTicket:
		case ItemType.LoveScope:
			// The scene stack is cleared first. For tickets and the scope the move to MYROOM is
			// also made without a stack entry, while the gacha move uses MoveScene.
			GM_inst.ClearSceneStack();
			GM_inst.MoveSceneNoStack(csGameManager.SceneState.MYROOM, new csSceneSwapData(csGameManager.SceneState.MYITEMS, 1, 0));
			break;
		case ItemType.PremiumGacha:
		case ItemType.PremiumGacha5:
		case ItemType.StoryGacha:
			GM_inst.ClearSceneStack();
			GM_inst.MoveScene(csGameManager.SceneState.GACHA, new csSceneSwapData(csGameManager.SceneState.MYITEMS, 0, 0));
			break;
		// For these types the player stays on the current screen.
		case ItemType.None:
		case ItemType.FullHeal:
		case ItemType.Recommand:
		case ItemType.Heal:
			break;
		default:
			Debug.LogError("@@@@@ AAAAAAAAA OH MY GOD!!!");
			break;
		}
	}
}
