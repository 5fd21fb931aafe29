/// <summary>
/// The fan club event and the player's place in it: the event's texts, images and dates, whether
/// it is open, and the club the player joined or asked to join. Passed from screen to screen of
/// the FanClub scene; setClubInfo and setLeaderId fill in what later replies tell.
/// </summary>
public class csFanclubInfo
{
	private string _event_id = string.Empty;
	private string _event_name = string.Empty;
	private string _event_detail = string.Empty;
	private string _img_banner_id = string.Empty;
	private string _img_poster_id = string.Empty;
	private string _img_thumbnail_id = string.Empty;
	private string _img_title_id = string.Empty;
	private bool _is_opened;
	private string _open_date = string.Empty;
	private string _sce_open_date = string.Empty;
	private string _close_date = string.Empty;
	private bool _is_joined;
	private string _club_id = string.Empty;
	private string _club_name = string.Empty;
	private bool _is_alert_join;
	private bool _is_alert_club;
	private bool _is_requested;
	private string _master_avatar = string.Empty;
	private string _leader_id = string.Empty;
	private string _reward_item_id = string.Empty;
	private string[] _image_btn_on;
	private string[] _image_btn_off;

	public csFanclubInfo(string event_id, string event_name, string event_detail, string img_banner_id, string img_poster_id, string img_thumbnail_id, string img_title_id
	                     , bool is_opened, string open_date, string sce_open_date, string close_date, bool is_joined, string club_id, string club_name
	                     , bool is_alert_join, bool is_alert_club, bool is_requested, string master_avatar, string reward_item_id, string[] image_btn_on, string[] image_btn_off)
	{
		_event_id = event_id;
		_event_name = event_name;
		_event_detail = event_detail;
		_img_banner_id = img_banner_id;
		_img_poster_id = img_poster_id;
		_img_thumbnail_id = img_thumbnail_id;
		_img_title_id = img_title_id;
		_is_opened = is_opened;
		_open_date = open_date;
		_sce_open_date = sce_open_date;
		_close_date = close_date;
		_is_joined = is_joined;
		_club_id = club_id;
		_club_name = club_name;
		_is_alert_join = is_alert_join;
		_is_alert_club = is_alert_club;
		_is_requested = is_requested;
		_master_avatar = master_avatar;
		_reward_item_id = reward_item_id;
		_image_btn_on = image_btn_on;
		_image_btn_off = image_btn_off;
	}

	public string EventId { get { return _event_id; } }
	public string EventName { get { return _event_name; } }
	public string EventDetail { get { return _event_detail; } }
	public string ImgBannerId { get { return _img_banner_id; } }
	public string ImgPosterId { get { return _img_poster_id; } }
	public string ImgTitleId { get { return _img_title_id; } }
	public bool IsOpened { get { return _is_opened; } }
	public string OpenDate { get { return _open_date; } }
	public string SceOpenDate { get { return _sce_open_date; } }
	public string CloseDate { get { return _close_date; } }
	public bool IsJoined { get { return _is_joined; } }
	public string ClubId { get { return _club_id; } }
	public string ClubName { get { return _club_name; } }
	public bool IsAlertJoin { get { return _is_alert_join; } }
	public bool IsAlertClub { get { return _is_alert_club; } }
	/// <summary>
	/// True while the player's request to join a club waits for the leader.
	/// </summary>
	public bool IsRequested { get { return _is_requested; } }
	/// <summary>
	/// User id of the club's leader; empty until setLeaderId is called.
	/// </summary>
	public string LeaderId { get { return _leader_id; } }
	public string RewardItemId { get { return _reward_item_id; } }
	/// <summary>
	/// Character button images, index 0 to 2 for characters 1 to 3.
	/// </summary>
	public string[] ImageBtnOn { get { return _image_btn_on; } }
	public string[] ImageBtnOff { get { return _image_btn_off; } }

	public void setClubInfo(string club_id, string club_name)
	{
		_club_id = club_id;
		_club_name = club_name;
	}

	public void setLeaderId(string leader_id)
	{
		_leader_id = leader_id;
	}
}
