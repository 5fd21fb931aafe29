using UnityEngine;

/// <summary>
/// One avatar item as a closet, store or remake list shows it: the holder's row id, the item id,
/// its catalogue fields (category, kind, name, style, ability, prices) and the holder's count and
/// new mark. Every field is text, as the table and the server give it.
/// </summary>
public class csAvatarItemInfo {

    // Style codes and the string keys of their names.
    private const string kNormal = "NO";
    private const string kCute = "LO";
    private const string kBeauty = "MD";
    private const string kCarrier = "CH";

    private string _itemIdx = string.Empty;
    private string _itemId = string.Empty;
    private string _category = string.Empty;
    private string _kind = string.Empty;
    private string _cnt = string.Empty;
    private string _name = string.Empty;
    private string _style = string.Empty;
    private string _footUp = string.Empty;
    private string _ability = string.Empty;
    private string _bangs = string.Empty;
    private string _coin = string.Empty;
    private string _saleCoin = string.Empty;
    private bool _isNew = false;
    private string _collectionCnt = string.Empty;

    /// <summary>
    /// The arguments follow the avatar item table's columns; status, ski, mix_item, body, eyebrow
    /// and content are taken but not kept, as nothing reads them from here.
    /// </summary>
    public csAvatarItemInfo(string itemIdx, string itemId, string category, string kind, string cnt,
        string status, string name, string style, string footUp, string ski, string ability,
        string mixItem, string bangs, string body, string eyebrow, string content,
        string coin, string saleCoin, bool isNew, string collectionCnt)
    {
        this._itemIdx = itemIdx;
        this._itemId = itemId;
        this._category = category;
        this._kind = kind;
        this._cnt = cnt;
        this._name = name;
        this._style = style;
        this._footUp = footUp;
        this._ability = ability;
        this._bangs = bangs;
        this._coin = coin;
        this._saleCoin = saleCoin;
        this._isNew = isNew;
        this._collectionCnt = collectionCnt;
    }

    public string ItemIdx { get { return _itemIdx; } set { _itemIdx = value; } }
    public string ItemID { get { return _itemId; } }
    public string Category { get { return _category; } }
    public string Kind { get { return _kind; } }
    public string Cnt { get { return _cnt; } }
    public string Name { get { return _name; } }
    public string Style { get { return _style; } }
    /// <summary>
    /// How far the part is drawn raised, as text.
    /// </summary>
    public string Footup { get { return _footUp; } }
    public string Ability { get { return _ability; } }

    /// <summary>
    /// The fringe item this item brings with it; "0" or empty for none.
    /// </summary>
    public string Bangs { get { return _bangs; } }
    public string Coin { get { return _coin; } }
    public string SaleCoin { get { return _saleCoin; } }
    public bool IsNew { get { return _isNew; } }
    public string CollectionCnt { get { return _collectionCnt; } }

    /// <summary>
    /// The remake list the item is shown in: its own kind for HM, FA, DR, SH and MO, and AC for
    /// every other kind.
    /// </summary>
    public string ReformKind
    {
        get
        {
            if (_kind.Equals("HM") || _kind.Equals("FA") || _kind.Equals("DR") || _kind.Equals("SH") || _kind.Equals("MO"))
                return _kind;
            return "AC";
        }
    }

    /// <summary>
    /// The style's name from the string table; an unknown style code gives the empty string.
    /// </summary>
    public string getStyleString()
    {
        string str = string.Empty;
        switch (_style)
        {
        case kNormal: str = csGameManager.GetString("CM00014"); break;
        case kCute: str = csGameManager.GetString("CM00015"); break;
        case kBeauty: str = csGameManager.GetString("CM00016"); break;
        case kCarrier: str = csGameManager.GetString("CM00017"); break;
        }
        return str;
    }
}
