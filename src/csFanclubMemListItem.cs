/*
 * Renders one row of the fan-club list. Init or InitStart store the member info and list type, and
 * Start then sets the background stripe, labels, avatar download and which of two button groups is
 * visible. OnVisit, OnAccept and OnReject raise events that csFanclubMemListBase subscribes to,
 * each passing this row's member info.
 */
using System;
using UnityEngine;

public class csFanclubMemListItem : csTableItemBase
{
	public delegate void FanclubListItemVisit(csFanclubMemberInfo info);
	public delegate void FanclubListItemAccept(csFanclubMemberInfo info);
	public delegate void FanclubListItemReject(csFanclubMemberInfo info);
	/// <summary>
	/// Indices into the inherited ObjList, so this order must match how the prefab fills that list.
	/// </summary>
	private enum kObjectType
	{
        obj_btnOne      = 0,
        obj_btnTwo      = 1,
        
        sprite_btnMulti = 2,
        
		label_date		= 3,
		label_name		= 4,
        label_redDiaNum    = 5,
        label_yellowDiaNum = 6,

        sprite_redDia      = 7,
        sprite_yellowDia   = 8,

        sprite_back     = 9,

		texture_pic     = 10,
        btn_multi       = 11,
	}

    csFanclubMemListBase.ListType _type;
    csFanclubMemberInfo _memberInfo;

    /// <summary>
    /// The events start with empty delegates, so raising one with no subscriber does not throw.
    /// </summary>
    public event FanclubListItemVisit evVisit = delegate { };
    public event FanclubListItemAccept evAccept = delegate { };
    public event FanclubListItemReject evReject = delegate { };

    public csFanclubMemberInfo MemberInfo
    {
        get { return _memberInfo; }
    }

    public csFanclubMemListBase.ListType Type
    {
        get { return _type; }
    }

	#region 
    protected override void Start()
    {
        base.Start();
        // Rows with an odd index get a different background sprite, which stripes the table; even
        // rows keep the prefab's sprite.
        if (Index % 2 == 1)
        {
            ObjList[(int)kObjectType.sprite_back].GetComponent<UISprite>().spriteName = "bd_117";
        }

        string strListName = string.Empty;
        string strListDate = string.Empty;
        switch (_type)
        {
            case csFanclubMemListBase.ListType.Rank:
            {
                // Rank and Member rows hide the second button group, and Request rows hide the
                // first. setChildOnActive applies the same rule.
                ObjList[(int)kObjectType.obj_btnTwo].SetActive(false);
                strListDate = csGameManager.GetString("FA000052");

                if (MemberInfo != null)
                {
                    // @d1 is replaced by Point, and the name gets the rank in front, for example
                    // "3. nickname".
                    strListDate = strListDate.Replace("@d1", MemberInfo.Point);
                    strListName = MemberInfo.Rank + ". " + MemberInfo.Nickname;
                }
            }
            break;
            case csFanclubMemListBase.ListType.Member:
            {
                ObjList[(int)kObjectType.obj_btnTwo].SetActive(false);

                if (MemberInfo != null)
                {
                    if (_memberInfo.IsLeader)
                    {
                        // In Member lists only the leader's row gets text in the date label; other
                        // rows leave it empty.
                        strListDate = csGameManager.GetString("FA000063");
                    }
                    strListName = MemberInfo.Nickname;
                }
            }
            break;
            case csFanclubMemListBase.ListType.Request:
            {
                strListDate = csGameManager.GetString("FA000064");
                ObjList[(int)kObjectType.obj_btnOne].SetActive(false);
                if (MemberInfo != null)
                {
                    // Keeps the first ten characters of RegistDate, so it needs that string to be
                    // at least ten characters long, or Substring throws.
                    strListDate = strListDate.Replace("@s1", MemberInfo.RegistDate.Substring(0,10));
                    strListName = MemberInfo.Nickname;
                }
            }
            break;
        }

        if (MemberInfo != null)
        {
            ObjList[(int)kObjectType.label_name].GetComponent<UILabel>().text = strListName;
            ObjList[(int)kObjectType.label_redDiaNum].GetComponent<UILabel>().text = ": " + MemberInfo.Charm;
            ObjList[(int)kObjectType.label_yellowDiaNum].GetComponent<UILabel>().text = ": " + MemberInfo.Nice;
            ObjList[(int)kObjectType.label_date].GetComponent<UILabel>().text = strListDate;

            Texture texture = ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>().mainTexture;
            // Downloads the avatar into the picture texture, with a file name taken from the
            // avatar URL.
            _downloadManager.addDownloadTexture(MemberInfo.UrlAvatar, csAssistFunc.ConvertUrlImageToFilename(MemberInfo.UrlAvatar), ObjList[(int)kObjectType.texture_pic].GetComponent<UITexture>());
        }

        csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        // The current user's own row also hides the first button group.
        if (MemberInfo != null && MemberInfo.UserId.Equals(gm.GameInfo.UserInfo.UserID))
        {
            ObjList[(int)kObjectType.obj_btnOne].SetActive(false);
        }
    }

    public void Init(csFanclubMemberInfo info, csFanclubMemListBase.ListType type)
    {
        _memberInfo = info;
        _type = type;
    }

    public void InitStart(csFanclubMemberInfo info, csFanclubMemListBase.ListType type)
    {
        _memberInfo = info;
        _type = type;

        // Calls Start directly so a row that has already started, such as the own-rank row, draws
        // again with the new data.
        Start();
    }

    protected override void Update()
    {
        base.Update();
    }
    #endregion

	#region virtual Fuction
	protected override void setChildNonActive()
	{

	}

	/// <summary>
	/// Runs the same button-hiding rule by type whenever the row becomes active.
	/// </summary>
	protected override void setChildOnActive()
	{
        switch (_type)
        {
            case csFanclubMemListBase.ListType.Rank:
            {
                ObjList[(int)kObjectType.obj_btnTwo].SetActive(false);
            }
                break;
            case csFanclubMemListBase.ListType.Member:
            {
                ObjList[(int)kObjectType.obj_btnTwo].SetActive(false);
            }
                break;
            case csFanclubMemListBase.ListType.Request:
            {
                ObjList[(int)kObjectType.obj_btnOne].SetActive(false);
            }
                break;
        }
	}
	#endregion

    #region Event
    void OnVisit()
    {
        evVisit(MemberInfo);
    }

    void OnAccept()
    {
        evAccept(MemberInfo);
    }

    void OnReject()
    {
        evReject(MemberInfo);
    }
    #endregion
}
