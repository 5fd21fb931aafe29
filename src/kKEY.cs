/// <summary>
/// Field names of the server's JSON replies.
/// </summary>
public class kKEY
{
	/// <summary>
	/// Each value is the exact key text in the reply's JSON, so it must match the server's field
	/// name character for character. Renaming a constant changes nothing about what is read.
	/// </summary>
	public const string RES_MESSAGE = "res_message";
	public const string RES_DATA = "res_data";
	public const string TOTAL_CNT = "total_cnt";
	public const string BOARD_CNT = "board_cnt";
	public const string B_IDX = "b_idx";
	public const string B_TYPE = "b_type";
	/// <summary>
	/// Unlike the others, these two constants are named in lowercase, the same as their values.
	/// </summary>
	public const string user_id = "user_id";
	public const string nickname = "nickname";
	public const string AVATAR_B = "avatar_b";
	public const string AVATAR = "avatar";
	public const string TITLE = "title";
	public const string CONTENTS = "contents";
	public const string READ_CNT = "read_cnt";
	public const string BOOKMARK_CNT = "bookmark_cnt";
	public const string COMMENT_CNT = "comment_cnt";
	public const string REGISTDATE = "registdate";
}
