using System.Collections.Generic;

/// <summary>
/// One saved outfit of the album's fashion history: part, character and stage, the thumbnail, the
/// charm value, the avatar parts by kind, the rating and the date it was saved.
/// </summary>
public class csAlbumFashionInfo
{
    private string _part_no = string.Empty;
    private string _char_no = string.Empty;
    private string _stage_no = string.Empty;
    private string _thumbnail = string.Empty;
    private string _charm = string.Empty;
    private Dictionary<string, string> _avatarParts;
    private csAlbumFashionRecord.FashionType _type;
    private string _regist_date = string.Empty;

    public string Thumbnail { get { return _thumbnail; } }
    public string StageNo { get { return _stage_no; } }
    public Dictionary<string, string> AvatarParts { get { return _avatarParts; } }
    public csAlbumFashionRecord.FashionType Type { get { return _type; } }

    public csAlbumFashionInfo(string part_no, string char_no, string stage_no, string thumbnail, string charm,
        Dictionary<string, string> avatarParts, csAlbumFashionRecord.FashionType type, string regist_date)
    {
        _part_no = part_no;
        _char_no = char_no;
        _stage_no = stage_no;
        _thumbnail = thumbnail;
        _charm = charm;
        _avatarParts = avatarParts;
        _type = type;
        _regist_date = regist_date;
    }
}
