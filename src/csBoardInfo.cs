/*
 * Holds one board post's fields as read from server replies, for the bookmark list items. Values
 * are set through the constructor or the property setters. Only CommentCnt does more: it copies
 * the new count into an attached UILabel when one is set.
 */
using UnityEngine;
using csPacket;


public class csBoardInfo {
	/// <summary>
	/// Board categories and post editing modes; neither is read by this class.
	/// </summary>
	public enum ListType {New = 0, RecruitFriend = 1, RecruitMember = 2, Information = 3, Free = 4, None = 5};
	public enum BoardType {Write = 0, Edit = 1};
    private byte _type;
    private int _user_id;
    private UILabel labelCommentNum;
	/// <summary>
	/// String fields start empty rather than null when the parameterless constructor is used.
	/// </summary>
	private string _idx = string.Empty;
	private string _nickname = string.Empty;
	private string _avatar_b = string.Empty;
	private string _avatar = string.Empty;
	private string _title = string.Empty;
	private string _contents = string.Empty;
	private int _read_cnt = 0;
	private int _bookmark_cnt = 0;
	private int _comment_cnt = 0;
	private string _registdate = string.Empty;
    /// <summary>
    /// The bookmark list passes 1 here for its entries.
    /// </summary>
    private byte _bookmark_flag = 0;

    /// <summary>
    /// Leaves every field at its default, so callers fill it through the setters.
    /// </summary>
    public csBoardInfo() { }

    public csBoardInfo(string idx, byte type, int user_id, string nickname, string avatar_b, string avatar, string title, string contents, int read_cnt, int bookmark_cnt, int comment_cnt, string registdate, byte bookmark_flag)
    {
        _idx = idx;
        _type = type;
        _user_id = user_id;
        _nickname = nickname;
        _avatar_b = avatar_b;
        _avatar = avatar;
        _title = title;
        _contents = contents;
        _read_cnt = read_cnt;
        _bookmark_cnt = bookmark_cnt;
        _comment_cnt = comment_cnt;
        _registdate = registdate;
        _bookmark_flag = bookmark_flag;
    }

	public string Avatar {
		get { return _avatar; }
		set { _avatar = value; }
	}

	public string AvatarB {
		get { return _avatar_b; }
		set { _avatar_b  = value; }
	}

	public int BookmarkCnt {
		get { return _bookmark_cnt; } 
		set { _bookmark_cnt = value; }
	}

	public byte BookmarkFlag {
		get { return _bookmark_flag; } 
		set { _bookmark_flag = value; }
	}

	public int CommentCnt {
		get { return _comment_cnt; } 
		// Keeps the attached label in step with the count; with no label set, only the field
		// changes.
		set { 
			_comment_cnt = value;
            if (labelCommentNum != null)
            {
                labelCommentNum.text = _comment_cnt.ToString();
            }
		}
	}

	public string Contents {
		get { return _contents; } 
		set { _contents = value; }
	}

	public string Idx {
		get { return _idx; } 
		set { _idx = value; }
	}

	public string Nickname {
		get { return _nickname; } 
		set { _nickname = value; }
	}

	public int ReadCnt {
		get { return _read_cnt; } 
		set { _read_cnt = value; }
	}

	public string Registdate {
		get { return _registdate; } 
		set { _registdate = value; }
	}

	public string Title {
		get { return _title; } 
		set { _title = value; }
	}

    public byte Type
    {
        get { return _type; }
        set { _type = value; }
    }

    public int UserId
    {
        get { return _user_id; } 
        set { _user_id = value; }
    }

    /// <summary>
    /// LabelCommentNum and setLabel both set the label that CommentCnt updates.
    /// </summary>
    public UILabel LabelCommentNum
    {
        get { return labelCommentNum; }
        set { labelCommentNum = value; }
    }

    public void setLabel(UILabel label)
    {
        labelCommentNum = label;
    }
 }
