using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sales table (Xml/t_sales), one row per sale id: what is sold (item id and count), for which
/// character, event and story type, and at which price. It is filled after Awake, so callers
/// should test checkDic first.
/// </summary>
public class csSalesParser : MonoBehaviour {

	private Dictionary<string, Dictionary<string, string>> _dic;

	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserializeDual("Xml/t_sales", new XMLManager.FinishedLoadDual(evFinishedLoad));
	}
	
	void OnDestroy()
	{
		if( null != _dic )
			_dic.Clear();
	}

	public bool checkDic()
	{
		if( null == _dic )
			return false;
		return true;
	}
	
	void evFinishedLoad(Dictionary<string, Dictionary<string, string>> dic)
	{
		_dic = dic;
	}

	/// <summary>
	/// Returns null for an unknown sale id.
	/// </summary>
	public csSalesInfo getSaleInfo(string saleid)
	{
		if( !_dic.ContainsKey(saleid) )
			return null;
		return makeSaleInfo(_dic[saleid]);
	}

	/// <summary>
	/// Every sale of this item, in table order; empty when there is none.
	/// </summary>
	public List<csSalesInfo> searchRelationItem(string itemId)
	{
		List<csSalesInfo> list = new List<csSalesInfo>();
		foreach( Dictionary<string, string> dic in _dic.Values )
		{
			if( dic["item_id"].Equals(itemId) )
				list.Add(makeSaleInfo(dic));
		}
		return list;
	}

	/// <summary>
	/// The first sale for this character, event and story type; null when there is none.
	/// </summary>
	public csSalesInfo searchSetItem(string char_no, string evt_id, string sce_type)
	{
		foreach( Dictionary<string, string> dic in _dic.Values )
		{
			if( dic["char_no"].Equals(char_no) && dic["evt_id"].Equals(evt_id) && dic["sce_type"].Equals(sce_type) )
				return makeSaleInfo(dic);
		}
		return null;
	}

	private csSalesInfo makeSaleInfo(Dictionary<string, string> dic)
	{
		return new csSalesInfo(dic["sale_id"], dic["name"], dic["item_id"], dic["cnt"], dic["char_no"], dic["contents"],
			dic["coin"], dic["sale_coin"], dic["state"]);
	}
}
