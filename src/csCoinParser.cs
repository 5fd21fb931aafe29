using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The coin product table (Xml/t_coin), one row per coin id: name, coins given, price and each
/// market's product id. It is filled after Awake, so callers should test checkDic first.
/// </summary>
public class csCoinParser : MonoBehaviour {

	private Dictionary<string, Dictionary<string, string>> _dic;

	public Dictionary<string, Dictionary<string, string>> Dic
	{
		get { return _dic; }
	}
	
	/// <summary>
	/// The table this parser loads; csCoinNewParser reads another table of the same form.
	/// </summary>
	protected virtual string TablePath
	{
		get { return "Xml/t_coin"; }
	}

	void Awake()
	{
		XMLManager xmlManager = gameObject.AddComponent<XMLManager>();
		xmlManager.XMLDeserializeDual(TablePath, new XMLManager.FinishedLoadDual(evFinishedLoad));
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
