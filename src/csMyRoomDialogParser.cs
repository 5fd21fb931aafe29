using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The my room talk table (Xml/t_myroom_dialog), one row per line: character, stage, hour,
/// message and voice. It is filled after Awake, so callers should test checkDic first.
/// </summary>
public class csMyRoomDialogParser : MonoBehaviour {

	private Dictionary<string, Dictionary<string, string>> _dic;

	public Dictionary<string, Dictionary<string, string>> Dic
	{
		get { return _dic; }
	}
	
	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserializeDual("Xml/t_myroom_dialog", new XMLManager.FinishedLoadDual(evFinishedLoad));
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
	/// Returns null for an unknown key.
	/// </summary>
	public Dictionary<string, string> getDic(string key)
	{
		if( _dic.ContainsKey(key) )
			return _dic[key];
		return null;
	}
}
