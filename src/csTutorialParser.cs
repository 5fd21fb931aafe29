/*
 * Loads Xml/t_tutorial through an XMLManager added in Awake and keeps the row-keyed column maps it
 * delivers. The load may finish later, so checkDic must be true before getDic is called. getDic
 * returns null for an unknown row key.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTutorialParser : MonoBehaviour {

	public const string kINDEX = "index";
	public const string kVIEW = "view";
	
	public const string kCONTENT = "content";
	public const string kCHAR = "char";
	public const string kBLACK = "black";

	public const string kPAGE = "page";

	private Dictionary<string, Dictionary<string, string>> _dic;

	public Dictionary<string, Dictionary<string, string>> Dic
	{
		get { return _dic; }
	}
	
	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserializeDual("Xml/t_tutorial", new XMLManager.FinishedLoadDual(evFinishedLoad));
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

	public Dictionary<string, string> getDic(string key)
	{
		if( _dic.ContainsKey(key) )
			return _dic[key];
		return null;
	}
}
