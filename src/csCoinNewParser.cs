using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The table of paid products other than coins (Xml/t_coin_new), such as the new character's
/// stories, in the coin table's form. It is filled after Awake, so callers should test checkDic
/// first.
/// </summary>
public class csCoinNewParser : csCoinParser {

	protected override string TablePath
	{
		get { return "Xml/t_coin_new"; }
	}
}
