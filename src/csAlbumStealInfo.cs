/// <summary>
/// One illustration of the album's steal images: its id, part, character, stage and event, the
/// thumbnail and the image path.
/// </summary>
public class csAlbumStealInfo
{
    private string _illust_id = string.Empty;
    private string _part = string.Empty;
    private string _char_no = string.Empty;
    private string _stage = string.Empty;
    private string _event_id = string.Empty;
    private string _thumbnail = string.Empty;
    private string _illust_url = string.Empty;

    public string IllustId { get { return _illust_id; } }
    public string Thumbnail { get { return _thumbnail; } }

    /// <summary>
    /// The image path or address; the viewer keeps its last segment as the bundle file name.
    /// </summary>
    public string IllustImageFilename { get { return _illust_url; } }

    public csAlbumStealInfo(string illust_id, string part, string char_no, string stage, string event_id, string thumbnail, string illust_url)
    {
        _illust_id = illust_id;
        _part = part;
        _char_no = char_no;
        _stage = stage;
        _event_id = event_id;
        _thumbnail = thumbnail;
        _illust_url = illust_url;
    }
}
