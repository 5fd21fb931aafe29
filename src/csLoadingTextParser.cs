using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The texts shown before the main tables are loaded (Xml/t_loading_text): loading, sign-in and
/// network error texts, key to text. They are shown before and during the resource download, so
/// they always come from Resources/. It is filled in Awake, so callers should test checkDic
/// before using getString.
/// </summary>
public class csLoadingTextParser : MonoBehaviour {

	private Dictionary<string, string> _dic;

	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserialize("Xml/t_loading_text", out _dic, true);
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
