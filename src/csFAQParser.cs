using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The FAQ table (Xml/t_faq), one row per question index. It is filled after Awake.
/// </summary>
public class csFAQParser : MonoBehaviour {

	private Dictionary<string, Dictionary<string, string>> _dic;

	public Dictionary<string, Dictionary<string, string>> Dic
	{
		get { return _dic; }
	}
	
	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserializeDual("Xml/t_faq", new XMLManager.FinishedLoadDual(evFinishedLoad));
	}
	
	void OnDestroy()
	{
		if( null != _dic )
			_dic.Clear();
	}

	void evFinishedLoad(Dictionary<string, Dictionary<string, string>> dic)
	{
		_dic = dic;
	}

	/// <summary>
	/// Returns null for an unknown key.
	/// </summary>
	public Dictionary<string, string> getDic(string key)
	{
		if( _dic.ContainsKey(key) )
			return _dic[key];
		return null;
	}
}
