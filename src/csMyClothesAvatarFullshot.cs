/*
 * Shows the player's charm value and a style grade for the outfit on the full-shot avatar panel.
 * setAvatarItems looks up each part's item id through csGameManager.GetAvatarInfo to get its
 * style. When C.IsKorVer is not set, it grades by counting LO, MD and CH styles; when it is set,
 * it compares the DR, MO and SH slot styles in GetCurrentAvatarStyle. Start grades the user's
 * saved AvatarParts, and csMyClothesMan calls setAvatarItems again each time a part changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class csMyClothesAvatarFullshot : csMyClothesContentBase 
{
	[SerializeField]
	private UILabel _labelStyle;
	
	[SerializeField]
	private UILabel	_labelBeauty;
	
	
	protected override void Start () 
	{
		base.Start();

		if( C.IsKorVer )
		{

		}else
		{
			_labelStyle.text 	= 	csGameManager.GetString("C000024") + ":";
		}

		if( C.IsKorVer )
		{
							//魅力値 @d
			_labelBeauty.text = csGameManager.GetString("C000011").Replace("@d", _clothes.GM.GameInfo.UserInfo.Charm.ToString());
		}else
		{
			_labelBeauty.text	= 	csGameManager.GetString("C000025") + ":" + _clothes.GM.GameInfo.UserInfo.Charm.ToString();
		}
		setAvatarItems( _clothes.GM.GameInfo.UserInfo.AvatarParts );
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Every item id must resolve to a non-null info, because Style is read from it directly; the
	/// style list is built even on the C.IsKorVer path, which uses only the dictionary.
	/// </summary>
	public void setAvatarItems(Dictionary<string, csSetAvatarInfo> dic)
	{
		List<string> stlyes = new List<string>();
		csAvatarItemInfo info = null;

		foreach(string it in dic.Keys)
		{
			info = csGameManager.GetAvatarInfo(dic[it].ItemId);
			stlyes.Add(info.Style);
		}

		if( C.IsKorVer )
		{
			setStyleLabel(this.GetCurrentAvatarStyle(dic));
		}else
		{
			setStatusFromStyleList(stlyes);
		}
	}

	/// <summary>
	/// Same as the overload above, but this dictionary maps each kind directly to an item id.
	/// </summary>
	public void setAvatarItems(Dictionary<string, string> dic)
	{
		List<string> stlyes = new List<string>();
		csAvatarItemInfo info = null;

		foreach(string it in dic.Keys)
		{
			info = csGameManager.GetAvatarInfo(dic[it]);
			stlyes.Add(info.Style);
		}

		if( C.IsKorVer == true )
		{
			setStyleLabel(this.GetCurrentAvatarStyle(dic));
		}else
		{
			setStatusFromStyleList(stlyes);
		}
	}

	/// <summary>
	/// Styles other than MD, LO and CH are not counted. If at least two different styles appear,
	/// the first style with two or more items, checked as LO, MD, CH, sets the grade; for example
	/// LO, LO, MD gives C000026. If only one style appears, its count sets the grade: 2 gives
	/// C000026/27/28 and 3 gives C000029/30/31. A count of 0, 1 or more than 3, or a mix with no
	/// repeated style, gives C000035.
	/// </summary>
	private void setStatusFromStyleList(List<string> styles)
	{
		int lo = 0;
		int md = 0;
		int ch = 0;

		foreach( string it in styles )
		{
			if( it.Equals("MD") )
			{
				++md;
			}else if( it.Equals("LO") )
			{
				++lo;
			}else if( it.Equals("CH") )
			{
				++ch;
			}
		}

		string result = csGameManager.GetString("C000035");
		if( (lo > 0 && md > 0) ||
			(ch > 0 && md > 0) ||
			(lo > 0 && ch > 0))
		{
			if( lo >= 2 )
			{
				result = csGameManager.GetString("C000026");
			}else if( md >= 2 )
			{
				result = csGameManager.GetString("C000027");
			}else if( ch >= 2 )
			{
				result = csGameManager.GetString("C000028");
			}else{
				result = csGameManager.GetString("C000035");
			}
		}else if( lo == 1 )
		{
			result = csGameManager.GetString("C000035");
		}else if( md == 1 )
		{
			result =  csGameManager.GetString("C000035");
		}else if( ch == 1 )
		{
			result = csGameManager.GetString("C000035");
		}else if( lo == 2 )
		{
			result = csGameManager.GetString("C000026");
		}else if( md == 2 )
		{
			result = csGameManager.GetString("C000027");
		}else if( ch == 2 )
		{
			result = csGameManager.GetString("C000028");
		}else if( lo == 3 )
		{
			result = csGameManager.GetString("C000029");
		}else if( md == 3 )
		{
			result = csGameManager.GetString("C000030");
		}else if( ch == 3 )
		{
			result = csGameManager.GetString("C000031");
		}else{
			result = csGameManager.GetString("C000035");
		}

		setStyleLabel(result);
	}

	/// <summary>
	/// With C.IsKorVer set the grade is shown alone; otherwise the C000024 string and a colon come
	/// before it.
	/// </summary>
	private void setStyleLabel(string styleGrade)
	{
		if( C.IsKorVer )
		{
			_labelStyle.text = styleGrade;
		}else
		{
			_labelStyle.text = csGameManager.GetString ("C000024") + ":" + styleGrade;
		}
	}



	/// <summary>
	/// Copies each entry's ItemId into a plain kind-to-id map, so both overloads share one grading
	/// path.
	/// </summary>
	public string GetCurrentAvatarStyle(Dictionary<string, csSetAvatarInfo> _dic)
	{
		Dictionary<string, string> tempDic = new Dictionary<string, string>();
		foreach(string key in _dic.Keys)
			tempDic.Add(key, _dic[key].ItemId);
		
		return GetCurrentAvatarStyle(tempDic);
	}

	/// <summary>
	/// Grades only the DR, MO and SH slots, and a missing slot counts as style NO. When all three
	/// match, NO gives CM00014, and CH, LO or MD give a key that depends on whether the current
	/// character is SERERI, RIRICO or KARIA. When exactly two match, the shared style and the odd
	/// one go to getStyleStringFromDoubleEqual; for example DR=LO, MO=LO, SH=CH gives CM00018. When
	/// all three differ, or all match on some other style, the result is CM00014.
	/// </summary>
	public string GetCurrentAvatarStyle(Dictionary<string, string> dic)
	{
		string	dr = getStyle(dic, "DR");
		string	mo = getStyle(dic, "MO");
		string	sh = getStyle(dic, "SH");
		
		if(dr.Equals(mo) && dr.Equals(sh))
		{
			// '동일하고 코디 타입이 지정된 경우
			csGameManager	gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<csGameManager>();
			switch (dr)
			{
			case "NO":
				return csGameManager.GetString ("CM00014");

			case "CH":
				if(gm.GameInfo.CurrentStoryInfo.CurrentChar == csCommon.eCHARACTER.SERERI)
				{
					return csGameManager.GetString ("CM00023");
				}
				else
				{
					return csGameManager.GetString ("CM00017");
				}
				
			case "LO":
				if(gm.GameInfo.CurrentStoryInfo.CurrentChar == csCommon.eCHARACTER.RIRICO)
				{
					return csGameManager.GetString ("CM00019");
				}
				else
				{
					return csGameManager.GetString ("CM00015");
				}
				
			case "MD":
				if(gm.GameInfo.CurrentStoryInfo.CurrentChar == csCommon.eCHARACTER.KARIA)
				{
					return csGameManager.GetString ("CM00021");
				}
				else
				{
					return csGameManager.GetString ("CM00016");
				}
			}
		}
		else
		{
			if(dr.Equals(mo))
			{
				return getStyleStringFromDoubleEqual(dr, sh);
			}
			else if(dr.Equals(sh))
			{
				return getStyleStringFromDoubleEqual(dr, mo);
			}
			else if(mo.Equals(dr))
			{
				return getStyleStringFromDoubleEqual(mo, sh);
			}
			else if(mo.Equals(sh))
			{
				return getStyleStringFromDoubleEqual(mo, dr);
			}
			else if(sh.Equals(dr))
			{
				return getStyleStringFromDoubleEqual(sh, mo);
			}
			else if(sh.Equals(mo))
			{
				return getStyleStringFromDoubleEqual(sh, dr);
			}
		}
		
		return  csGameManager.GetString ("CM00014");
	}
	
	/// <summary>
	/// Returns NO when the slot is missing; otherwise the item's info must exist.
	/// </summary>
	private string getStyle(Dictionary<string, string> dic, string kind)
	{
		
		if (!dic.ContainsKey(kind))
		{
			return "NO";
		}
		
		string	itemId = dic[kind];

		Debug.Log("item_id : " + itemId);

		csAvatarItemInfo	info  = csGameManager.GetAvatarInfo(itemId);
		
		return info.Style;
	}

	/// <summary>
	/// The shared style decides the result when it is CH, LO or MD. When the shared style is NO,
	/// meaning two empty slots, the remaining style decides; for example (NO, MD) gives CM00020.
	/// Any other case gives CM00014.
	/// </summary>
	private string getStyleStringFromDoubleEqual( string style, string etc_style )
	{
		switch (style)
		{
		case "NO":
			if (etc_style.Equals("CH"))
			{
				return  csGameManager.GetString ("CM00022");
			}
			else if (etc_style.Equals("LO"))
			{
				return  csGameManager.GetString ("CM00018");
			}
			else if (etc_style.Equals("MD"))
			{
				return csGameManager.GetString ("CM00020");
			}
			else
			{
				return csGameManager.GetString ("CM00014");
			}
		case "CH":
			return csGameManager.GetString ("CM00022");
		case "LO":
			return csGameManager.GetString ("CM00018");
		case "MD":
			return csGameManager.GetString ("CM00020");
		}
		return csGameManager.GetString ("CM00014");
	}
}
