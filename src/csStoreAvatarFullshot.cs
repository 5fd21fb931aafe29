/*
 * Shows the avatar's style grade and charm value on two labels. Start fills the charm label, then
 * passes the user's equipped parts to setAvatarItems, which picks one of two grading paths by
 * C.IsKorVer. The Korean path compares the style codes of the DR, MO and SH slots through
 * GetCurrentAvatarStyle. The other path counts MD, LO and CH codes across all parts in
 * setStatusFromStyleList. Both end in setStyleLabel, and each style code comes from
 * csGameManager.GetAvatarInfo for the part's item id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class csStoreAvatarFullshot : csStoreContentBase
{
    [SerializeField] UILabel _labelStyle;
    [SerializeField] UILabel _labelBeauty;
    //---------------------------------------------

    protected override void Start()
    {
        base.Start();

		// In the Korean version the style label is left for setAvatarItems to fill; in the others
		// it gets its localized prefix first.
		if ( C.IsKorVer ) {
		} else {
			_labelStyle.text = csGameManager.GetString( "C000024" ) + ":";
		}

		if ( C.IsKorVer ) {
			// The Korean string carries an @d placeholder that is replaced with the charm value;
			// the other versions append the value after a colon.
			_labelBeauty.text = csGameManager.GetString("C000011").Replace("@d", _store.GM.GameInfo.UserInfo.Charm.ToString());
		} else {
			_labelBeauty.text = csGameManager.GetString( "C000025" ) + ":" + _store.GM.GameInfo.UserInfo.Charm.ToString();
		}
        setAvatarItems(_store.GM.GameInfo.UserInfo.AvatarParts);
    }
    void OnDestroy()
    {
    }

    public void setAvatarItems(Dictionary<string, csSetAvatarInfo> dic)
    {
        List<string> styles = new List<string>();
        csAvatarItemInfo info = null;
        
        // Styles are gathered for every part, but only the non-Korean branch below uses them; the
        // Korean branch grades from the slots instead.
        foreach (string key in dic.Keys)
        {
            info = csGameManager.GetAvatarInfo(dic[key].ItemId);
            styles.Add(info.Style);
        }

        if (C.IsKorVer)
        {
            setStyleLabel(GetCurrentAvatarStyle(dic));
        }
        else
        {
            setStatusFromStyleList(styles);
        }
    }

    /// <summary>
    /// Grades the same way as the overload above, but for a map from slot to item id.
    /// </summary>
    public void setAvatarItems(Dictionary<string, string> dic)
    {
        List<string> styles = new List<string>();
        csAvatarItemInfo info = null;

        foreach (string key in dic.Keys)
        {
            info = csGameManager.GetAvatarInfo(dic[key]);
            styles.Add(info.Style);
        }

        if (C.IsKorVer)
        {
            setStyleLabel(GetCurrentAvatarStyle(dic));
        }
        else
        {
            setStatusFromStyleList(styles);
        }
    }

    /// <summary>
    /// Counts only the MD, LO and CH codes; any other code adds nothing to the grade.
    /// </summary>
    private void setStatusFromStyleList(List<string> styles)
    {
        int lolitas = 0;
        int modesuites = 0;
        int chinaCos = 0;

        foreach (string style in styles)
        {
            if (style.Equals("MD"))
            {
                modesuites++;
            }
            else if (style.Equals("LO"))
            {
                lolitas++;
            }
            else if (style.Equals("CH"))
            {
                chinaCos++;
            }
        }

        string styleString = csGameManager.GetString("C000035");
        // When at least two of the three codes occur, a code seen two or more times picks its key,
        // checked in LO, MD, CH order. For example, LO, LO, MD gives C000026, while LO, MD, CH
        // gives C000035.
        if ((lolitas > 0 && modesuites > 0) || (chinaCos > 0 && modesuites > 0) || (lolitas > 0 && chinaCos > 0))
        {
            if (lolitas >= 2)
            {
                styleString = csGameManager.GetString("C000026");
            }
            else if (modesuites >= 2)
            {
                styleString = csGameManager.GetString("C000027");
            }
            else if (chinaCos >= 2)
            {
                styleString = csGameManager.GetString("C000028");
            }
            else
            {
                styleString = csGameManager.GetString("C000035");
            }
        }
        else if (lolitas == 1)
        {
            styleString = csGameManager.GetString("C000035");
        }
        else if (modesuites == 1)
        {
            styleString = csGameManager.GetString("C000035");
        }
        else if (chinaCos == 1)
        {
            styleString = csGameManager.GetString("C000035");
        }
        else if (lolitas == 2)
        {
            styleString = csGameManager.GetString("C000026");
        }
        else if (modesuites == 2)
        {
            styleString = csGameManager.GetString("C000027");
        }
        else if (chinaCos == 2)
        {
            styleString = csGameManager.GetString("C000028");
        }
        else if (lolitas == 3)
        {
            styleString = csGameManager.GetString("C000029");
        }
        else if (modesuites == 3)
        {
            styleString = csGameManager.GetString("C000030");
        }
        else if (chinaCos == 3)
        {
            styleString = csGameManager.GetString("C000031");
        }
        else
        {
            // This branch is reached with four or more of a single code, or with no counted code
            // at all, for example an empty part list.
            styleString = csGameManager.GetString("C000035");
        }

        // Worked cases for a single code: LO gives C000035, LO, LO gives C000026, LO, LO, LO gives
        // C000029, and four LO give C000035.
        setStyleLabel(styleString);
    }

    /// <summary>
    /// Outside the Korean version the grade is placed after a localized prefix and a colon; the
    /// Korean version shows the grade alone.
    /// </summary>
    private void setStyleLabel(string styleGrade)
    {
		if(C.IsKorVer )
		{
                _labelStyle.text= styleGrade;
		} else {
			_labelStyle.text = csGameManager.GetString("C000024") + ":" + styleGrade;
		}
    }

    public string GetCurrentAvatarStyle(Dictionary<string, csSetAvatarInfo> _dic)
    {
        // Copies slot to item id so that both overloads share one comparison.
        Dictionary<string, string> dic = new Dictionary<string, string>();

        foreach (string key in _dic.Keys)
        {
            dic.Add(key, _dic[key].ItemId);
        }

        return GetCurrentAvatarStyle(dic);
    }
    
    public string GetCurrentAvatarStyle(Dictionary<string, string> dic)
    {
        // Each slot yields its item's style code, or NO when the slot is empty; the three codes
        // are then compared.
        string drStyle = getStyle(dic, "DR");
        string moStyle = getStyle(dic, "MO");
        string styleString = getStyle(dic, "SH");

        // When all three codes match, the shared code picks the key. For CH, LO and MD, a
        // CurrentChar value of 1, 2 and 3 respectively selects a second key; for example, three LO
        // with CurrentChar 2 give CM00019, otherwise CM00015. NO and unknown codes give CM00014.
        if (drStyle.Equals(moStyle) && drStyle.Equals(styleString))
        {
            csGameManager GameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<csGameManager>();
            switch (drStyle)
            {
                case "NO":
                    return csGameManager.GetString("CM00014");
                case "CH":
                    if( GameManager.GameInfo.CurrentStoryInfo.CurrentChar == 1 )
                    {
                        return csGameManager.GetString( "CM00023" );
                    }
                    return csGameManager.GetString( "CM00017" );
                case "LO":
                    if( GameManager.GameInfo.CurrentStoryInfo.CurrentChar == 2 )
                    {
                        return csGameManager.GetString( "CM00019" );
                    }
                    return csGameManager.GetString( "CM00015" );
                case "MD":
                    if( GameManager.GameInfo.CurrentStoryInfo.CurrentChar == 3 )
                    {
                        return csGameManager.GetString( "CM00021" );
                    }
                    return csGameManager.GetString( "CM00016" );
                default:
                    return csGameManager.GetString("CM00014");
            }
        }
        else if (drStyle.Equals(moStyle))
        {            
            // When two slots match, the pair's code is passed first and the odd one second; for
            // example, DR=LO, MO=LO, SH=CH gives CM00018.
            return getStyleStringFromDoubleEqual(drStyle, styleString);
        }
        else if (drStyle.Equals(styleString))
        {            
            return getStyleStringFromDoubleEqual(drStyle, moStyle);
        }

        else if (moStyle.Equals(drStyle))
        {            
            return getStyleStringFromDoubleEqual(moStyle, styleString);
        }
        else if (moStyle.Equals(styleString))
        {            
            return getStyleStringFromDoubleEqual(moStyle, drStyle);
        }

        else if (styleString.Equals(drStyle))
        {            
            return getStyleStringFromDoubleEqual(styleString, moStyle);
        }
        else if (styleString.Equals(moStyle))
        {            
            return getStyleStringFromDoubleEqual(styleString, drStyle);
        }
        else
        {
            // Reached when all three codes differ, for example DR=LO, MO=MD, SH=CH.
            return csGameManager.GetString("CM00014");  
        }
    }
    
    private string getStyle( Dictionary<string,string> dic, string kind )
    {
        // A missing slot counts as NO, so two empty slots form a matching pair.
        if (!dic.ContainsKey(kind))
        {
            return "NO";
        }

        string itemId = dic[kind];
        
        Debug.Log("item_id : " + itemId);
        
        csAvatarItemInfo info = csGameManager.GetAvatarInfo( itemId );

        string s_style = info.Style;

        return s_style;
    }

    /// <summary>
    /// A pair of CH, LO or MD decides the key alone. A NO pair defers to the odd slot's code: for
    /// example, NO, NO, CH gives CM00022, and the result falls back to CM00014 when the odd code is
    /// none of CH, LO or MD.
    /// </summary>
    private string getStyleStringFromDoubleEqual(string style, string etc_style)
    {
       switch( style )
        {
            case "NO":
                if(etc_style.Equals("CH"))
                {
                    return csGameManager.GetString("CM00022");
                }
                else if(etc_style.Equals("LO"))
                {
                    return csGameManager.GetString("CM00018");
                }
                else if(etc_style.Equals("MD"))
                {
                    return csGameManager.GetString("CM00020");
                }
                return csGameManager.GetString("CM00014");
            case "CH":
                return csGameManager.GetString("CM00022");
            case "LO":
                return csGameManager.GetString("CM00018");
            case "MD":
                return csGameManager.GetString("CM00020");
            default:
                return csGameManager.GetString("CM00014");
        }
    }
}
