/// <summary>
/// One row of a ranking list. Beauty and nice rankings carry charm and nice points; the tea time
/// and quiz rankings carry a score instead.
/// </summary>
public class RankingInfo
{
	private string _rank = string.Empty;
	private string _user_id = string.Empty;
	private string _nickname = string.Empty;
	private string _charm = string.Empty;
	private string _nice_pt = string.Empty;
	private string _score = string.Empty;
	private string _url_avatar = string.Empty;

	public RankingInfo(string rank, string user_id, string nickname, string charm, string nice_pt, string url_avatar)
	{
		_rank = rank;
		_user_id = user_id;
		_nickname = nickname;
		_charm = charm;
		_nice_pt = nice_pt;
		_url_avatar = url_avatar;
	}

	public RankingInfo(string rank, string user_id, string nickname, string score, string url_avatar)
	{
		_rank = rank;
		_user_id = user_id;
		_nickname = nickname;
		_score = score;
		_url_avatar = url_avatar;
	}

	/// <summary>
	/// Rank as the server sends it; "0" when the user is not ranked.
	/// </summary>
	public string Rank { get { return _rank; } }
	public string UserId { get { return _user_id; } }
	public string Nickname { get { return _nickname; } }
	public string Charm { get { return _charm; } }
	public string NicePt { get { return _nice_pt; } }
	public string Score { get { return _score; } }
	public string UrlAvatar { get { return _url_avatar; } }
}
