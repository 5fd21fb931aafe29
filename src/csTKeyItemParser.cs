using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The key item table (Xml/t_key_item): a name the code uses to the item or sale id it stands
/// for. It is filled after Awake, so callers should test checkDic before using getString.
/// </summary>
public class csTKeyItemParser : MonoBehaviour {

	private Dictionary<string, string> _dic;

	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserializeAsync("Xml/t_key_item", new XMLManager.FinishedLoad(evFinishedLoad));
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
	
	void evFinishedLoad(Dictionary<string, string> dic)
	{
		_dic = dic;
	}

	/// <summary>
	/// Returns the empty string for an unknown key.
	/// </summary>
	public string getString(string key)
	{
		if( _dic.ContainsKey(key) )
			return _dic[key];
		return string.Empty;
	}
}
