/*
 * Two plain data records for items, each built from string values. csItemInfo keeps an item's ID,
 * names, short and long descriptions and acquisition type, and only the short description can
 * change after construction. csItemInfoOld carries a wider record of string fields plus a new-item
 * flag, all read-only once built. Neither class parses or validates its values.
 */
using UnityEngine;

/// <summary>
/// Every field defaults to an empty string, so an instance made with the parameterless constructor
/// returns empty text, not null, from every getter.
/// </summary>
public class csItemInfo {
    
    public csItemInfo()
    {
        this._itemId = string.Empty;
        this._name = string.Empty;
        this._nameKey = string.Empty;
        this._nameJp = string.Empty;
        this._s_contents = string.Empty;
        this._contents = string.Empty;
        this._getItemType = string.Empty;
    }

    /// <summary>
    /// Stores the arguments as given, so a null argument makes the matching getter return null. The
    /// argument contests is the value behind Contents, and getType is the one behind GetItemType.
    /// </summary>
    public csItemInfo(string itemId, string name, string nameKey,string nameJp, string s_contents, string contests, string getType)
    {
        this._itemId = itemId;
        this._name = name;
        this._nameKey = nameKey;
        this._nameJp = nameJp;
        this._s_contents = s_contents;
        this._contents = contests;
        this._getItemType = getType;
    }

    private string _itemId = string.Empty;
    private string _name = string.Empty;
    private string _nameKey = string.Empty;
    private string _nameJp = string.Empty;
    private string _s_contents = string.Empty;
    private string _contents = string.Empty;
    private string _getItemType = string.Empty;

    /// <summary>
    /// SContents is the only settable property, so the short description can be replaced after
    /// construction.
    /// </summary>
    public string SContents { get { return _s_contents; } set { _s_contents = value; } }
    public string Contents { get { return _contents; } }
    public string GetItemType { get { return _getItemType; } }
    public string ItemId { get { return _itemId; } }
    public string Name { get { return _name; } }
    public string NameJp { get { return _nameJp; } }
    public string NameKey { get { return _nameKey; } }
}


/// <summary>
/// Read-only item record in which numeric values such as count, level and coin are kept as text,
/// like every other field.
/// </summary>
public class csItemInfoOld {

    private bool _isNew = false;

    private string _item_idx = string.Empty;
    private string _item_id = string.Empty;
    private string _category = string.Empty;
    private string _kind = string.Empty;
    private string _cnt = string.Empty;
    private string _name = string.Empty;
    private string _style = string.Empty;
    private string _ski = string.Empty;
    private string _ability = string.Empty;
    private string _effect = string.Empty;
    private string _level = string.Empty;
    private string _limit_item = string.Empty;
    private string _link_item = string.Empty;
    private string _mix_item = string.Empty;
    private string _content = string.Empty;
    private string _coin = string.Empty;
    private string _event_no = string.Empty;
	private string _get_type = string.Empty;
	public csItemInfoOld()
    {
        this._item_idx = string.Empty;
        this._item_id = string.Empty;
        this._category = string.Empty;
        this._kind = string.Empty;
        this._cnt = string.Empty;
        this._name = string.Empty;
        this._style = string.Empty;
        this._ski = string.Empty;
        this._ability = string.Empty;
        this._effect = string.Empty;
        this._level = string.Empty;
        this._limit_item = string.Empty;
        this._link_item = string.Empty;
        this._mix_item = string.Empty;
        this._content = string.Empty;
        this._coin = string.Empty;
        this._event_no = string.Empty;
        this._isNew = false;
    }

    /// <summary>
    /// Positional constructor: the seventeen string arguments map in order onto the fields, isNew
    /// sets IsNew, and a null argument is stored as null.
    /// </summary>
    public csItemInfoOld(string itemIdx, string itemId, string category, string kind,
        string cnt, string name, string style,
        string ski, string ability, string effect,
        string level, string limitItem, string linkItem,
        string mixItem, string content, string coin,
        string eventNo, bool isNew)
    {
        this._item_idx = itemIdx;
        this._item_id = itemId;
        this._category = category;
        this._kind = kind;
        this._cnt = cnt;
        this._name = name;
        this._style = style;
        this._ski = ski;
        this._ability = ability;
        this._effect = effect;
        this._level = level;
        this._limit_item = limitItem;
        this._link_item = linkItem;
        this._mix_item = mixItem;
        this._content = content;
        this._coin = coin;
        this._event_no = eventNo;
        this._isNew = isNew;
    }

    public string ItemIdx { get { return _item_idx; } }
    public string ItemID { get { return _item_id; } }
    public string Category { get { return _category; } }
    public string Kind { get { return _kind; } }
    public string Cnt { get { return _cnt; } }
    public string Name { get { return _name; } }
    public string Style { get { return _style ; } }
    public string Ski { get { return _ski; } }
    public string Ability { get { return _ability; } }
	public string Effect { get { return _effect; } }
    public string Level { get { return _level; } }
    public string LimitItem { get { return _limit_item; } }
    public string LinkItem { get { return _link_item; } }
    public string MixItem { get { return _mix_item; } }
    public string Content { get { return _content; } }
    public string Coin { get { return _coin; } }
    public string EventNo { get { return _event_no; } }
    public bool IsNew { get { return _isNew; } }
    public string GetItemType { get { return _get_type; } }
}
