/// <summary>
/// One comment on a fan club board, a board post or a room's message board. MessageType is -1
/// where the list has no message type; IsNice is cleared once a nice has been sent.
/// </summary>
public class csFanclubCommentInfo
{
	private string _comment_id = string.Empty;
	private string _user_id = string.Empty;
	private string _nickname = string.Empty;
	private string _comment = string.Empty;
	private string _regist_date = string.Empty;
	private bool _is_delete;
	private bool _is_mine;
	private string _url_avatar = string.Empty;
	private int _message_type;
	private bool _is_nice;

	public csFanclubCommentInfo(string comment_id, string user_id, string nickname, string comment, string regist_date, bool is_delete, bool is_mine, string url_avatar, int message_type, bool is_nice)
	{
		_comment_id = comment_id;
		_user_id = user_id;
		_nickname = nickname;
		_comment = comment;
		_regist_date = regist_date;
		_is_delete = is_delete;
		_is_mine = is_mine;
		_url_avatar = url_avatar;
		_message_type = message_type;
		_is_nice = is_nice;
	}

	public string CommentId { get { return _comment_id; } }
	public string UserId { get { return _user_id; } }
	public string Nickname { get { return _nickname; } }
	public string Comment { get { return _comment; } }
	public string RegistDate { get { return _regist_date; } }
	/// <summary>
	/// True when the comment was written by the player.
	/// </summary>
	public bool IsMine { get { return _is_mine; } }
	public string UrlAvatar { get { return _url_avatar; } }
	public int MessageType { get { return _message_type; } }

	public bool IsNice
	{
		get { return _is_nice; }
		set { _is_nice = value; }
	}
}
