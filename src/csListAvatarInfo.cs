/// <summary>
/// One owned or on-sale avatar item in a closet or store list, as the server lists it: the
/// holder's row id, the item id, its ability, style and character, its kind and status, when it
/// was got, whether it is new, and its prices and collection count in the store.
/// </summary>
public class csListAvatarInfo
{
    private string _item_idx = string.Empty;
    private string _item_id = string.Empty;
    private int _ability;
    private string _style = string.Empty;
    private string _ski = string.Empty;
    private string _kind = string.Empty;
    private string _status = string.Empty;
    private string _regist_date = string.Empty;
    private bool _is_new;
    private string _coin = string.Empty;
    private string _sale_coin = string.Empty;
    private string _collection_cnt = string.Empty;

    public string ItemIdx { get { return _item_idx; } }
    public string ItemId { get { return _item_id; } }

    /// <summary>
    /// Parsed from the text given; text that is not a number counts as 0.
    /// </summary>
    public int Ability { get { return _ability; } }
    public string Style { get { return _style; } }
    public string Ski { get { return _ski; } }
    public string Kind { get { return _kind; } }
    public string Status { get { return _status; } }

    /// <summary>
    /// The registration date as the server sends it; lists sort by comparing it as text.
    /// </summary>
    public string RegistData { get { return _regist_date; } }
    public bool IsNew { get { return _is_new; } }
    public string Coin { get { return _coin; } }
    public string SaleCoin { get { return _sale_coin; } }
    public string CollectionCnt { get { return _collection_cnt; } }

    /// <summary>
    /// A closet item: no prices, collection count "0".
    /// </summary>
    public csListAvatarInfo(string item_idx, string item_id, string ability, string style, string ski, string kind,
        string status, string regist_date, bool is_new)
        : this(item_idx, item_id, ability, style, ski, kind, status, regist_date, is_new, string.Empty, string.Empty, "0")
    {
    }

    /// <summary>
    /// A store item with its price, sale price and collection count.
    /// </summary>
    public csListAvatarInfo(string item_idx, string item_id, string ability, string style, string ski, string kind,
        string status, string regist_date, bool is_new, string coin, string sale_coin, string collection_cnt)
    {
        _item_idx = item_idx;
        _item_id = item_id;
        _ability = csAssistFunc.getIntParser(ability);
        _style = style;
        _ski = ski;
        _kind = kind;
        _status = status;
        _regist_date = regist_date;
        _is_new = is_new;
        _coin = coin;
        _sale_coin = sale_coin;
        _collection_cnt = collection_cnt;
    }
}
