/// <summary>
/// One event as the event list or an event detail reply gives it. The list fills it through the
/// properties; a detail reply uses one of the constructors.
/// </summary>
public class EventData
{
	private string _id = string.Empty;
	private byte _type;
	private string _title = string.Empty;
	private string _detail = string.Empty;
	private string _summary1 = string.Empty;
	private string _summary2 = string.Empty;
	private string _summary3 = string.Empty;
	private string _img_banner = string.Empty;
	private string _img_thumbnail = string.Empty;
	private string _img_poster = string.Empty;
	private string _img_title = string.Empty;
	private string _open_date = string.Empty;
	private string _close_date = string.Empty;
	private string _reserve1 = string.Empty;
	private string _reserve2 = string.Empty;
	private bool _isClear;
	private byte _c_stage_no;
	private byte _c_scene_no;
	private byte _v_scene_no;
	private int _sce_id;
	private byte _char_no;
	private byte _stage_no;
	private byte _scene_no;

	public EventData()
	{
	}

	/// <summary>
	/// From an event detail reply. The last two texts are passed empty by every caller.
	/// </summary>
	public EventData(string id, byte type, string title, string detail, string summary1, string summary2, string summary3
	                 , string img_banner, string img_thumbnail, string img_poster, string img_title, string open_date, string close_date
	                 , string reserve1, string reserve2)
	{
		_id = id;
		_type = type;
		_title = title;
		_detail = detail;
		_summary1 = summary1;
		_summary2 = summary2;
		_summary3 = summary3;
		_img_banner = img_banner;
		_img_thumbnail = img_thumbnail;
		_img_poster = img_poster;
		_img_title = img_title;
		_open_date = open_date;
		_close_date = close_date;
		_reserve1 = reserve1;
		_reserve2 = reserve2;
	}

	/// <summary>
	/// From a new-character event's detail reply, with the player's current stage and scene.
	/// </summary>
	public EventData(string id, byte type, string title, string detail, byte c_stage_no, byte c_scene_no, byte v_scene_no)
	{
		_id = id;
		_type = type;
		_title = title;
		_detail = detail;
		_c_stage_no = c_stage_no;
		_c_scene_no = c_scene_no;
		_v_scene_no = v_scene_no;
	}

	public string Id
	{
		get{ return _id; }
		set{ _id = value; }
	}

	/// <summary>
	/// Event type (evt_type).
	/// </summary>
	public byte Type
	{
		get{ return _type; }
		set{ _type = value; }
	}

	public string Title
	{
		get{ return _title; }
		set{ _title = value; }
	}

	public string Detail
	{
		get{ return _detail; }
		set{ _detail = value; }
	}

	public string ImgBanner
	{
		get{ return _img_banner; }
		set{ _img_banner = value; }
	}

	public string ImgPoster
	{
		get{ return _img_poster; }
		set{ _img_poster = value; }
	}

	public bool IsClear
	{
		get{ return _isClear; }
		set{ _isClear = value; }
	}

	/// <summary>
	/// The stage the player has reached.
	/// </summary>
	public byte C_StageNo
	{
		get{ return _c_stage_no; }
		set{ _c_stage_no = value; }
	}

	/// <summary>
	/// The scene the player has reached in that stage.
	/// </summary>
	public byte C_SceneNo
	{
		get{ return _c_scene_no; }
		set{ _c_scene_no = value; }
	}

	public int SceId
	{
		get{ return _sce_id; }
		set{ _sce_id = value; }
	}

	public byte CharNo
	{
		get{ return _char_no; }
		set{ _char_no = value; }
	}

	public byte StageNo
	{
		get{ return _stage_no; }
		set{ _stage_no = value; }
	}

	public byte SceneNo
	{
		get{ return _scene_no; }
		set{ _scene_no = value; }
	}
}
