/// <summary>
/// One club in the fan club search and request lists.
/// </summary>
public class csFanclubClubInfo
{
	private string _club_id = string.Empty;
	private string _club_name = string.Empty;
	private string _leader_id = string.Empty;
	private string _leader_name = string.Empty;
	private string _cur_user_cnt = string.Empty;
	private string _max_user_cnt = string.Empty;
	private bool _is_joined;
	private bool _is_requested;
	private string _thumbnail_avatar = string.Empty;

	public csFanclubClubInfo(string club_id, string club_name, string leader_id, string leader_name, string cur_user_cnt, string max_user_cnt, bool is_joined, bool is_requested, string thumbnail_avatar)
	{
		_club_id = club_id;
		_club_name = club_name;
		_leader_id = leader_id;
		_leader_name = leader_name;
		_cur_user_cnt = cur_user_cnt;
		_max_user_cnt = max_user_cnt;
		_is_joined = is_joined;
		_is_requested = is_requested;
		_thumbnail_avatar = thumbnail_avatar;
	}

	public string ClubId { get { return _club_id; } }
	public string ClubName { get { return _club_name; } }
	public string CurUserCnt { get { return _cur_user_cnt; } }
	public string MaxUserCnt { get { return _max_user_cnt; } }
	public string ThumbnailAvatar { get { return _thumbnail_avatar; } }

	/// <summary>
	/// True when the club is full: its member count has reached the maximum.
	/// </summary>
	public bool checkMaxCount()
	{
		return csAssistFunc.getIntParser(_cur_user_cnt) >= csAssistFunc.getIntParser(_max_user_cnt);
	}
}
