/// <summary>
/// One present in the mailbox. The server's item_type "A" is an avatar item; any other type is
/// an item from the item table.
/// </summary>
public class csMailBoxInfo
{
	public enum MailBoxItemType
	{
		Avatar,
		Item
	}

	private string _present_id = string.Empty;
	private string _from_user_id = string.Empty;
	private string _nickname = string.Empty;
	private MailBoxItemType _item_type;
	private string _item_id = string.Empty;
	private string _title = string.Empty;
	private string _contents = string.Empty;
	private string _cnt = string.Empty;
	private string _regist_date = string.Empty;
	private string _state = string.Empty;

	public csMailBoxInfo(string present_id, string from_user_id, string nickname, string item_type, string item_id, string title, string contents, string cnt, string regist_date, string state)
	{
		_present_id = present_id;
		_from_user_id = from_user_id;
		_nickname = nickname;
		_item_type = item_type.Equals("A") ? MailBoxItemType.Avatar : MailBoxItemType.Item;
		_item_id = item_id;
		_title = title;
		_contents = contents;
		_cnt = cnt;
		_regist_date = regist_date;
		_state = state;
	}

	public string PresentId { get { return _present_id; } }
	public MailBoxItemType ItemType { get { return _item_type; } }
	public string ItemId { get { return _item_id; } }
	public string Title { get { return _title; } }
	public string Contents { get { return _contents; } }
	public string Cnt { get { return _cnt; } }
	/// <summary>
	/// Date the present arrived, "yyyy-MM-dd ..." as the server sends it.
	/// </summary>
	public string RregistDate { get { return _regist_date; } }
}
