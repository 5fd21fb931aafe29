/// <summary>
/// One fan club member in the member, join-request and donation-rank lists.
/// </summary>
public class csFanclubMemberInfo
{
	private string _user_id = string.Empty;
	private string _nickname = string.Empty;
	private string _url_avatar = string.Empty;
	private string _regist_date = string.Empty;
	private string _charm = string.Empty;
	private string _nice = string.Empty;
	private string _user_level = string.Empty;
	private string _point = string.Empty;
	private bool _is_leader;
	private string _rank = string.Empty;

	public csFanclubMemberInfo(string user_id, string nickname, string url_avatar, string regist_date, string charm, string nice, string user_level, string point, bool is_leader, string rank)
	{
		_user_id = user_id;
		_nickname = nickname;
		_url_avatar = url_avatar;
		_regist_date = regist_date;
		_charm = charm;
		_nice = nice;
		_user_level = user_level;
		_point = point;
		_is_leader = is_leader;
		_rank = rank;
	}

	public string UserId { get { return _user_id; } }
	public string Nickname { get { return _nickname; } }
	public string UrlAvatar { get { return _url_avatar; } }
	/// <summary>
	/// Join date; empty in donation-rank rows.
	/// </summary>
	public string RegistDate { get { return _regist_date; } }
	public string Charm { get { return _charm; } }
	public string Nice { get { return _nice; } }
	/// <summary>
	/// Donation points.
	/// </summary>
	public string Point { get { return _point; } }
	public bool IsLeader { get { return _is_leader; } }
	/// <summary>
	/// Donation rank; empty outside the rank list.
	/// </summary>
	public string Rank { get { return _rank; } }
}
