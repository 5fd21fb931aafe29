using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The avatar item table (Xml/t_avatar_item), one row per item id. It is filled after Awake, so
/// callers should test checkDic first.
/// </summary>
public class csAvatarItemParser : MonoBehaviour {

	private Dictionary<string, Dictionary<string, string>> _dic;

	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserializeDual("Xml/t_avatar_item", new XMLManager.FinishedLoadDual(evFinishedLoad));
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
	/// Returns null for an unknown key or none.
	/// </summary>
	public Dictionary<string, string> getDic(string key)
	{
		if( key != null && _dic.ContainsKey(key) )
			return _dic[key];
		return null;
	}

	/// <summary>
	/// The item as a list entry with no holder. An id the table lacks, or none (an avatar slot nothing was put on
	/// yet, which csAvatarBase.setAvatarImage and csAvatarW's default parts look up), gives an entry with every
	/// field empty.
	/// </summary>
	public csAvatarItemInfo getAvatarItemInfo(string itemid)
	{
		Dictionary<string, string> dic = getDic(itemid);
		if( null == dic )
			return new csAvatarItemInfo(string.Empty, itemid, string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, "0");
		return new csAvatarItemInfo(string.Empty, itemid, dic["category"], dic["kind"], string.Empty, dic["status"],
			dic["name"], dic["style"], dic["foot_up"], dic["ski"], dic["ability"], dic["mix_item"], dic["bangs"],
			dic["body"], dic["eyebrow"], dic["content"], dic["coin"], dic["sale_coin"], false, "0");
	}

	/// <summary>
	/// The item as a store list entry with its prices; null for an unknown item id.
	/// </summary>
	public csListAvatarInfo getListAvatarItemInfo(string itemid)
	{
		Dictionary<string, string> dic = getDic(itemid);
		if( null == dic )
			return null;
		return new csListAvatarInfo(string.Empty, itemid, dic["ability"], dic["style"], dic["ski"], dic["kind"],
			dic["status"], string.Empty, false, dic["coin"], dic["sale_coin"], "0");
	}
}
