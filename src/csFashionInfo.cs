/// <summary>
/// One outfit shown in a fashion list row: whose it is, its thumbnail, how many comments it has and
/// when it was registered.
/// </summary>
public class csFashionInfo
{
    private string _idx = string.Empty;
    private string _user_id = string.Empty;
    private string _nickname = string.Empty;
    private string _thumbnail = string.Empty;
    private string _charm = string.Empty;
    private string _nice_cnt = string.Empty;
    private string _comment_cnt = string.Empty;
    private string _regist_date = string.Empty;

    public string UserId { get { return _user_id; } }
    public string Thumbnail { get { return _thumbnail; } }
    public string CommentCnt { get { return _comment_cnt; } }
    public string RegistDate { get { return _regist_date; } }

    public csFashionInfo(string idx, string user_id, string nickname, string thumbnail, string charm, string nice_cnt, string comment_cnt, string regist_date)
    {
        _idx = idx;
        _user_id = user_id;
        _nickname = nickname;
        _thumbnail = thumbnail;
        _charm = charm;
        _nice_cnt = nice_cnt;
        _comment_cnt = comment_cnt;
        _regist_date = regist_date;
    }
}
