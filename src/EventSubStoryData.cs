/// <summary>
/// One chapter of an event's side story (prologue, a character's main chapter or episode) as the
/// event detail reply gives it. isUseSetitem is set once the chapter's outfit set is bought.
/// </summary>
public class EventSubStoryData
{
	public string sce_id = string.Empty;
	public byte sce_type;
	public byte char_no;
	public string clear_item_id = string.Empty;
	public bool isOpen;
	public bool isNeedTicket;
	public bool isUseSetitem;
	public byte open_stage_no;
	public byte open_scene_no;
	/// <summary>
	/// Avatar item ids of the outfit set; the reply lists them joined by ':'.
	/// </summary>
	public string[] mission_items;
	/// <summary>
	/// Number of missions; above 0 the chapter opens through the mission scene.
	/// </summary>
	public byte mission;
	public string mission_item_id = string.Empty;
	public bool is_clear;

	public EventSubStoryData(string sce_id, byte sce_type, byte char_no, string clear_item_id, bool isOpen, bool isNeedTicket, bool isUseSetitem
	                         , byte open_stage_no, byte open_scene_no, string mission_items, byte mission, string mission_item_id, bool is_clear)
	{
		this.sce_id = sce_id;
		this.sce_type = sce_type;
		this.char_no = char_no;
		this.clear_item_id = clear_item_id;
		this.isOpen = isOpen;
		this.isNeedTicket = isNeedTicket;
		this.isUseSetitem = isUseSetitem;
		this.open_stage_no = open_stage_no;
		this.open_scene_no = open_scene_no;
		this.mission_items = mission_items.Split(':');
		this.mission = mission;
		this.mission_item_id = mission_item_id;
		this.is_clear = is_clear;
	}
}
