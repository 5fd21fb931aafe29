using System.Collections.Generic;

/// <summary>
/// One item set (package) of the store: its ids, name and character, up to seven items with their
/// type and count, the description, the price and sale price, and whether it is new.
/// </summary>
public class csSetItemInfo
{
    /// <summary>
    /// One item of the set: its type ("A" avatar item, "U" use item), id and count.
    /// </summary>
    public class iteminfo
    {
        public string item_type;
        public string item_id;
        public int cnt;

        public iteminfo(string item_type, string item_id, int cnt)
        {
            this.item_type = item_type;
            this.item_id = item_id;
            this.cnt = cnt;
        }
    }

    private string _package_id = string.Empty;
    private string _item_id = string.Empty;
    private string _name = string.Empty;
    private byte _char_no;
    private List<iteminfo> _items = new List<iteminfo>();
    private string _contents = string.Empty;
    private int _coin;
    private int _sale_coin;
    private bool _is_new;

    public string PackageId { get { return _package_id; } }
    public string ItemId { get { return _item_id; } }
    public string Name { get { return _name; } }

    /// <summary>
    /// The filled slots in order; a slot with an empty item id is left out.
    /// </summary>
    public List<iteminfo> Items { get { return _items; } }
    public string Contents { get { return _contents; } }
    public int Coin { get { return _coin; } }
    public int SaleCoin { get { return _sale_coin; } }
    public bool IsNew { get { return _is_new; } }

    public csSetItemInfo(string package_id, string item_id, string name, byte char_no,
        string item_type_1, string item_id_1, int cnt_1, string item_type_2, string item_id_2, int cnt_2,
        string item_type_3, string item_id_3, int cnt_3, string item_type_4, string item_id_4, int cnt_4,
        string item_type_5, string item_id_5, int cnt_5, string item_type_6, string item_id_6, int cnt_6,
        string item_type_7, string item_id_7, int cnt_7, string contents, int coin, int sale_coin, bool is_new)
    {
        _package_id = package_id;
        _item_id = item_id;
        _name = name;
        _char_no = char_no;
        addItem(item_type_1, item_id_1, cnt_1);
        addItem(item_type_2, item_id_2, cnt_2);
        addItem(item_type_3, item_id_3, cnt_3);
        addItem(item_type_4, item_id_4, cnt_4);
        addItem(item_type_5, item_id_5, cnt_5);
        addItem(item_type_6, item_id_6, cnt_6);
        addItem(item_type_7, item_id_7, cnt_7);
        _contents = contents;
        _coin = coin;
        _sale_coin = sale_coin;
        _is_new = is_new;
    }

    private void addItem(string item_type, string item_id, int cnt)
    {
        if (!string.IsNullOrEmpty(item_id))
        {
            _items.Add(new iteminfo(item_type, item_id, cnt));
        }
    }
}
