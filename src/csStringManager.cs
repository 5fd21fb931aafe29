/*
 * Gathers the game's text and item tables behind one Unity component. When it wakes, it attaches
 * fourteen parser components to its own GameObject and keeps a reference to each. Every public
 * method forwards a key to one of those parsers. The list methods walk a parser's Dic keys, fetch
 * each entry again through the matching single-key getter, and keep only non-null results in key
 * enumeration order. checkLoad reports whether the checked parsers are ready, so callers can poll
 * it before reading. All fields are set only in Awake, so a call made before Awake has run
 * dereferences null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csStringManager : MonoBehaviour {

	/// <summary>
	/// Parser components created in Awake. Each one answers lookups for one table, and nothing in
	/// this class reassigns them afterward.
	/// </summary>
	private csTStringParser _tstring;

	private csAvatarItemParser _tavataritem;

	private csItemsParser _tItems;
	
	private csTKeyItemParser _keyItem;

	private csSalesParser _sales;

	private csIllustParser _illust;

	private csCoinParser _coin;

	private csCoinNewParser _coin_new;

	private csPackageParser _package;

	private csHelpParser _help;

	private csFAQParser _faq;

	private csMyRoomDialogParser _dialog;

	private csCollectItemsParser _tCollectItems;

	private csTutorialParser _tutorial;

	/// <summary>
	/// Checks eleven of the fourteen parsers in a fixed order and returns false at the first one
	/// whose checkDic fails, logging that field's name. Only the earliest parser that is not ready
	/// is reported per call. _help, _faq and _tutorial are not part of the check. Returns true only
	/// when all eleven pass.
	/// </summary>
	public bool checkLoad()
	{
		bool result = false;

		if (!_tstring.checkDic()) { MyDebug.Log("_tstring"); return result; }

		if (!_tavataritem.checkDic()) { MyDebug.Log("_tavataritem"); return result; }

		if (!_tItems.checkDic()) { MyDebug.Log("_tItems"); return result; }

		if (!_keyItem.checkDic()) { MyDebug.Log("_keyItem"); return result; }

		if (!_sales.checkDic()) { MyDebug.Log("_sales"); return result; }

		if (!_illust.checkDic()) { MyDebug.Log("_illust"); return result; }

		if (!_coin.checkDic()) { MyDebug.Log("_coin"); return result; }

		if (!_coin_new.checkDic()) { MyDebug.Log("_coin_new"); return result; }

		if (!_package.checkDic()) { MyDebug.Log("_package"); return result; }

		if (!_dialog.checkDic()) { MyDebug.Log("_dialog"); return result; }

		if (!_tCollectItems.checkDic()) { MyDebug.Log("_tCollectItems"); return result; }

		return true;
	}

	/// <summary>
	/// Hands out the avatar item parser itself, so callers can reach members of it that this class
	/// does not forward.
	/// </summary>
	public csAvatarItemParser Tavataritem
	{
		get { return _tavataritem; }
	}

	/// <summary>
	/// Unity calls Awake once per instance. Each AddComponent attaches a new parser to this
	/// component's own GameObject, so the parsers live and are destroyed with that GameObject.
	/// </summary>
	private void Awake()
	{
		_tstring = gameObject.AddComponent<csTStringParser>();
		
		_tavataritem = gameObject.AddComponent<csAvatarItemParser>();
		
		_tItems = gameObject.AddComponent<csItemsParser>();
		
		_keyItem = gameObject.AddComponent<csTKeyItemParser>();
		
		_sales = gameObject.AddComponent<csSalesParser>();
		
		_illust = gameObject.AddComponent<csIllustParser>();
		
		_coin = gameObject.AddComponent<csCoinParser>();

		_coin_new = gameObject.AddComponent<csCoinNewParser>();

		_package = gameObject.AddComponent<csPackageParser>();

		_help = gameObject.AddComponent<csHelpParser>();

		_faq = gameObject.AddComponent<csFAQParser>();

		_tutorial = gameObject.AddComponent<csTutorialParser>();

		_dialog = gameObject.AddComponent<csMyRoomDialogParser>();
		_tCollectItems = gameObject.AddComponent<csCollectItemsParser>();
	}

	/// <summary>
	/// Passes the key unchanged to the string parser; what comes back for an unknown key is decided
	/// by getString.
	/// </summary>
	public string GetStringFromXML(string key)
	{
		return _tstring.getString(key);
	}

	public string GetStringFromXML(int index)
	{
		// Builds the key as "S" plus the index padded to six digits. 42 gives "S000042", 1234567
		// gives "S1234567" because the format only pads and never truncates, and -5 gives
		// "S-000005".
		string key = "S" + index.ToString("000000");
		return _tstring.getString(key);
	}

	/// <summary>
	/// Looks up key item text in its own parser, separate from the general string table read by
	/// GetStringFromXML.
	/// </summary>
	public string GetKeyItemFromXML(string key)
	{
		return _keyItem.getString(key);
	}

	/// <summary>
	/// Avatarアイテム
	/// </summary>
	/// <param name="itemid">Itemid.</param>
	public csAvatarItemInfo getAvatarItem(string itemid)
	{
		return _tavataritem.getAvatarItemInfo(itemid);
	}

	/// <summary>
	/// Avatarアイテム
	/// </summary>
	/// <param name="itemid">Itemid.</param>
	public Dictionary<String, String> getAvatarItemDic(string itemid)
	{
		return _tavataritem.getDic(itemid);
	}

	/// <summary>
	/// アイテム
	/// </summary>
	/// <param name="itemid">Itemid.</param>
	public csItemInfo getItem(string itemid)
	{
		return _tItems.getItemInfo(itemid);
	}

	/// <summary>
	/// コレクションアイテム
	/// </summary>
	/// <param name="itemid">Itemid.</param>
	public csCollectItemInfo getCollectItem(string itemid)
	{
		return _tCollectItems.getCollectItemInfo(itemid);
	}

	//Sale
	/// <summary>
	/// Sales.
	/// </summary>
	/// <param name="saleid">Saleid.</param>
	public csSalesInfo getSales(string saleid)
	{
		return _sales.getSaleInfo(saleid);
	}
	
	public List<csSalesInfo> searchRelationItem(string itemId)
	{
		// Returns the sales parser's list for the item id with no copying or filtering of its own.
		return _sales.searchRelationItem(itemId);
	}

	/// <summary>
	/// セットアイテム
	/// </summary>
	/// <returns>The set item.</returns>
	/// <param name="char_no">Char no.</param>
	/// <param name="evt_id">Evt identifier.</param>
	/// <param name="sce_type">Sce type.</param>
	public csSalesInfo searchSetItem(string char_no,string evt_id,string sce_type)
	{
		// The three arguments are forwarded in the same order to the sales parser's searchSetItem.
		return _sales.searchSetItem(char_no,evt_id,sce_type);
	}

	//イラスト
	/// <summary>
	/// 差分イラスト
	/// </summary>
	/// <param name="illustId">Illust identifier.</param>
	public csAlbumStealInfo getIllustInfo(string illustId)
	{
		return _illust.getIllustInfo(illustId);
	}
	
	/// <summary>
	/// コイン
	/// </summary>
	/// <returns>The coin dic.</returns>
	/// <param name="coinId">Coin identifier.</param>
	public Dictionary<String, String> getCoinDic(string coinId)
	{
		return _coin.getDic(coinId);
	}

	/// <summary>
	/// Get_coin_dicWithPaymentId
	/// </summary>
	/// <param name="paymentId">Payment identifier.</param>
	public Dictionary<String, String> getCoinDicWithPaymentId(string paymentId)
	{
		return _coin.getDicWithPaymentId(paymentId);
	}

	/// <summary>
	/// Get_coin_new_dicWithCoinId
	/// </summary>
	/// <param name="coinId">Coin identifier.</param>
	public Dictionary<String, String> getCoinNewDic(string coinId)
	{
		return _coin_new.getDic(coinId);
	}

	/// <summary>
	/// Get_coin_new_dicWithPaymentId
	/// </summary>
	/// <param name="paymentId">Payment identifier.</param>
	public Dictionary<String, String> getCoinNewDicWithPaymentId(string paymentId)
	{
		return _coin_new.getDicWithPaymentId(paymentId);
	}

	/// <summary>
	/// コイン
	/// </summary>
	/// <returns>The coin dics.</returns>
	public Dictionary<string,Dictionary<string,string>> getCoinDics()
	{
		// Builds a map from coin id to that coin's entry by walking _coin.Dic's keys and fetching
		// each one again through getCoinDic. Whatever getDic returns per key, including null,
		// decides what lands here. Add would throw only if Dic enumerated the same key twice.
		Dictionary<string,Dictionary<string,string>> dic = new Dictionary<string, Dictionary<string,string>>();

		foreach(string key in _coin.Dic.Keys)
		{
			Dictionary<string,string> info = getCoinDic(key);

			// Null entries are skipped, so the result can hold fewer entries than Dic. With an
			// empty Dic the result is an empty map, never null.
			if(info!=null)
			{
				dic.Add(key,info);
			}
		}

		return dic;
	}

	/// <summary>
	/// コイン
	/// </summary>
	/// <returns>The coin dics.</returns>
	public Dictionary<string,Dictionary<string,string>> getCoinNewDics()
	{
		// Same walk as getCoinDics, but over the new coin parser; the two coin tables are kept
		// apart and never merged.
		Dictionary<string,Dictionary<string,string>> dic = new Dictionary<string, Dictionary<string,string>>();
		
		foreach(string key in _coin_new.Dic.Keys)
		{
			Dictionary<string,string> info = getCoinNewDic(key);
			
			if(info!=null)
			{
				dic.Add(key,info);
			}
		}
		
		return dic;
	}
	
	/// <summary>
	/// コインリスト
	/// </summary>
	/// <returns>The coin dic list.</returns>
	public List<Dictionary<string,string>> getCoinDicLists()
	{
		// Like getCoinDics, but returns only the entries in Dic's key enumeration order and drops
		// the ids. An entry's position is all that ties it back to its key.
		List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();
		
		foreach(string key in _coin.Dic.Keys)
		{
			Dictionary<string,string> info = getCoinDic(key);
			
			if(info!=null)
			{
				list.Add(info);
			}
		}
		
		return list;
	}

	/// <summary>
	/// コインリスト
	/// </summary>
	/// <returns>The coin dic list.</returns>
	public List<Dictionary<string,string>> getCoinNewDicLists()
	{
		// New-coin counterpart of getCoinDicLists, reading _coin_new instead of _coin.
		List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();
		
		foreach(string key in _coin_new.Dic.Keys)
		{
			Dictionary<string,string> info = getCoinNewDic(key);
			
			if(info!=null)
			{
				list.Add(info);
			}
		}
		
		return list;
	}

	/// <summary>
	/// コインLink
	/// </summary>
	/// <returns>The package dic.</returns>
	/// <param name="coinId">Coin identifier.</param>
	public Dictionary<String, String> getPackageDic(string coinId)
	{
		return _package.getDic(coinId);
	}
	
	/// <summary>
	/// コインLinkリスト
	/// </summary>
	/// <returns>The package dic list.</returns>
	public List<Dictionary<string,string>> getPackageDicList()
	{
		// One pass over the package parser's keys: fetch each entry again and skip nulls. An empty
		// Dic yields an empty list.
		List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();
		
		foreach(string key in _package.Dic.Keys)
		{
			Dictionary<string,string> info = getPackageDic(key);
			
			if(info!=null)
			{
				list.Add(info);
			}
		}
		
		return list;
	}

	/// <summary>
	/// Help情報ロード
	/// </summary>
	/// <returns>The help dic.</returns>
	/// <param name="indexId">Index identifier.</param>
	public Dictionary<String, String> getHelpDic(string indexId)
	{
		return _help.getDic(indexId);
	}
	
	/// <summary>
	/// Help情報ロード用
	/// </summary>
	/// <returns>The help dic list.</returns>
	public List<Dictionary<string,string>> getHelpDicList()
	{
		// Same one-pass pattern for help entries: the keys come from _help.Dic, each entry is
		// fetched again through getHelpDic, and nulls are dropped.
		List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();
		
		foreach(string key in _help.Dic.Keys)
		{
			Dictionary<string,string> info = getHelpDic(key);
			
			if(info!=null)
			{
				list.Add(info);
			}
		}
		
		return list;
	}

	/// <summary>
	/// FAQ情報ロード
	/// </summary>
	/// <returns>The FAQ dic.</returns>
	/// <param name="indexId">Index identifier.</param>
	public Dictionary<String, String> getFAQDic(string indexId)
	{
		return _faq.getDic(indexId);
	}
	
	/// <summary>
	/// FAQ情報ロード用
	/// </summary>
	/// <returns>The FAQ dic list.</returns>
	public List<Dictionary<string,string>> getFAQDicList()
	{
		// Same one-pass pattern over the FAQ parser's keys, keeping non-null entries in key order.
		List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();
		
		foreach(string key in _faq.Dic.Keys)
		{
			Dictionary<string,string> info = getFAQDic(key);
			
			if(info!=null)
			{
				list.Add(info);
			}
		}
		
		return list;
	}

	/// <summary>
	/// マイルーム会話情報取得
	/// </summary>
	/// <param name="indexId">Index identifier.</param>
	public Dictionary<String, String> getDialogDic(string indexId)
	{
		return _dialog.getDic(indexId);
	}
	
	/// <summary>
	/// マイルーム会話情報ロード用
	/// </summary>
	/// <returns>The dialog dic list.</returns>
	public List<Dictionary<string,string>> getMyRoomDialogDicList()
	{
		// Same one-pass pattern over the My Room dialog parser's keys, keeping non-null entries in
		// key order.
		List<Dictionary<string,string>> list = new List<Dictionary<string,string>>();
		
		foreach(string key in _dialog.Dic.Keys)
		{
			Dictionary<string,string> info = getDialogDic(key);
			
			if(info!=null)
			{
				list.Add(info);
			}
		}
		
		return list;
	}

	/// <summary>
	/// Tutorial情報ロード
	/// </summary>
	/// <returns>The tutorial dic.</returns>
	/// <param name="index">Index.</param>
	public Dictionary<String, String> getTutorialDic(string index)
	{
		return _tutorial.getDic(index);
	}

	/// <summary>
	/// Collects the tutorial entries whose "view" value equals viewNo, in Dic's key order. An empty
	/// list means that no entry matched.
	/// </summary>
	public List<Dictionary<string,string>> getTutorialDicListAtViewNum(string viewNo)
	{
		List<Dictionary<string,string>> list = new List<Dictionary<string,string>> ();

		foreach (string key in _tutorial.Dic.Keys) {
			Dictionary<string,string> info = getTutorialDic (key);

			// The null test runs first, so a missing entry is skipped. An entry without a "view"
			// key makes the indexer throw KeyNotFoundException. Equals is an exact, case-sensitive
			// ordinal comparison, so "1" does not match "01".
			if (info != null && info ["view"].Equals (viewNo)) {
				list.Add (info);
			}
		}

		return list;
	}
}
