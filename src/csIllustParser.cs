using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The illustration table (Xml/t_illust), one row per illustration id: its thumbnail and image
/// path. It is filled after Awake, so callers should test checkDic first.
/// </summary>
public class csIllustParser : MonoBehaviour {

	private Dictionary<string, Dictionary<string, string>> _dic;

	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserializeDual("Xml/t_illust", new XMLManager.FinishedLoadDual(evFinishedLoad));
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
	/// Returns null for an unknown illustration id.
	/// </summary>
	public csAlbumStealInfo getIllustInfo(string illustId)
	{
		if( !_dic.ContainsKey(illustId) )
			return null;
		Dictionary<string, string> dic = _dic[illustId];
		return new csAlbumStealInfo(illustId, string.Empty, string.Empty, string.Empty, string.Empty, dic["thumbnail"], dic["illust_url"]);
	}
}
