/// <summary>
/// A character's side story in an event: the character and its scenario id.
/// </summary>
public class EventCharInfo
{
	private byte _char_no;
	private int _sce_id;

	public byte CharNo
	{
		get{ return _char_no; }
		set{ _char_no = value; }
	}

	public int SceId
	{
		get{ return _sce_id; }
		set{ _sce_id = value; }
	}
}
