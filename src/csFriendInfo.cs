using System.Collections.Generic;

/// <summary>
/// One user in the friend, follower, recommend and invite lists, or the owner of a visited room.
/// AbleCandy and IsFriend change when candy is sent or a friend request is made.
/// </summary>
public class csFriendInfo
{
	private string _user_id = string.Empty;
	private string _nickname = string.Empty;
	private string _avatar = string.Empty;
	private string _introduce = string.Empty;
	private string _rank = string.Empty;
	private string _charm = string.Empty;
	private string _nice = string.Empty;
	private string _last_date = string.Empty;
	private bool _able_candy;
	private bool _is_friend;
	private Dictionary<string, string> _avatar_items;
	private bool _is_not_friend;

	public csFriendInfo(string user_id, string nickname, string avatar, string introduce, string rank, string charm, string nice, string last_date, bool able_candy, bool is_friend, Dictionary<string, string> avatar_items, bool is_not_friend)
	{
		_user_id = user_id;
		_nickname = nickname;
		_avatar = avatar;
		_introduce = introduce;
		_rank = rank;
		_charm = charm;
		_nice = nice;
		_last_date = last_date;
		_able_candy = able_candy;
		_is_friend = is_friend;
		_avatar_items = avatar_items;
		_is_not_friend = is_not_friend;
	}

	public string UserId { get { return _user_id; } }
	public string Nickname { get { return _nickname; } }
	/// <summary>
	/// Address of the avatar image.
	/// </summary>
	public string Avatar { get { return _avatar; } }
	public string Introduce { get { return _introduce; } }
	public string Charm { get { return _charm; } }
	public string Nice { get { return _nice; } }
	public string LastDate { get { return _last_date; } }

	/// <summary>
	/// True while candy can still be sent to this friend.
	/// </summary>
	public bool AbleCandy
	{
		get { return _able_candy; }
		set { _able_candy = value; }
	}

	public bool IsFriend
	{
		get { return _is_friend; }
		set { _is_friend = value; }
	}
}
