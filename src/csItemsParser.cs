using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item table (Xml/t_items), one row per item id. It is filled after Awake, so callers should
/// test checkDic first.
/// </summary>
public class csItemsParser : MonoBehaviour {

	private Dictionary<string, Dictionary<string, string>> _dic;

	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserializeDual("Xml/t_items", new XMLManager.FinishedLoadDual(evFinishedLoad));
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
	/// Returns null for an unknown item id.
	/// </summary>
	public csItemInfo getItemInfo(string itemid)
	{
		if( !_dic.ContainsKey(itemid) )
			return null;
		Dictionary<string, string> dic = _dic[itemid];
		return new csItemInfo(itemid, dic["name"], string.Empty, string.Empty, dic["s_contents"], dic["contents"], string.Empty);
	}
}
