using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The table of paid products other than coins (Xml/t_coin_new), such as the new character's
/// stories, in the coin table's form. It is filled after Awake, so callers should test checkDic
/// first.
/// </summary>
public class csCoinNewParser : MonoBehaviour {

	private Dictionary<string, Dictionary<string, string>> _dic;

	public Dictionary<string, Dictionary<string, string>> Dic
	{
		get { return _dic; }
	}
	
	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserializeDual("Xml/t_coin_new", new XMLManager.FinishedLoadDual(evFinishedLoad));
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

	/// <summary>
	/// The row whose product id for any market (a_, i_, n_ or t_payment_id) is paymentId; null
	/// when there is none.
	/// </summary>
	public Dictionary<string, string> getDicWithPaymentId(string paymentId)
	{
		foreach( Dictionary<string, string> dic in _dic.Values )
		{
			if( dic["a_payment_id"].Equals(paymentId) || dic["i_payment_id"].Equals(paymentId) ||
			    dic["n_payment_id"].Equals(paymentId) || dic["t_payment_id"].Equals(paymentId) )
				return dic;
		}
		return null;
	}
}
