using UnityEngine;

/// <summary>
/// Shop listing with list price in Coin and discounted price in SaleCoin.
/// </summary>
public class csSalesInfo {

    /// <summary>
    /// Layout of the sale popup by how many entries it shows, one to three fixed slots or the
    /// table; free passes use the same table layout.
    /// </summary>
    public enum IndexType { JewelStore = 0, Coin = 1, SuperSale = 2, BigSale = 3, FreePass = 3 };

    /// <summary>
    /// Positions of the free-pass rows in the coin table list, which runs in coin_id order from
    /// 900000: happy and normal pass for characters 1 (A), 2 (B) and 3 (C).
    /// </summary>
    public enum IndexFreePass { FooterA1 = 32, FooterA2 = 33, FooterB1 = 34, FooterB2 = 35, FooterC1 = 36, FooterC2 = 37 };

    public csSalesInfo()
    {
        this._saleId = string.Empty;
        this._name = string.Empty;
        this._itemId = string.Empty;
        this._cnt = string.Empty;
        this._charNo = string.Empty;
        this._contents = string.Empty;
        this._coin = string.Empty;
        this._saleCoin = string.Empty;
        this._state = string.Empty;    
    }

    /// <summary>
    /// The ski argument is stored as CharNo.
    /// </summary>
    public csSalesInfo(string saleid, string name, string itemid, string cnt, string ski, string contents, string price, string saleprice, string state)
    {
        this._saleId = saleid;
        this._name = name;
        this._itemId = itemid;
        this._cnt = cnt;
        this._charNo = ski;
        this._contents = contents;
        this._coin = price;
        this._saleCoin = saleprice;
        this._state = state;
    }

    private string _saleId = string.Empty;
    private string _name = string.Empty;
    private string _itemId = string.Empty;
    private string _cnt = string.Empty;
    private string _charNo = string.Empty;
    private string _contents = string.Empty;
    private string _coin = string.Empty;
    private string _saleCoin = string.Empty;
    private string _state = string.Empty;

    public string SaleId { get { return _saleId; } }
    public string Name { get { return _name; } }
    public string ItemId { get { return _itemId; } }
    public string Cnt { get { return _cnt; } }
    public string CharNo { get { return _charNo; } }
    public string Contents { get { return _contents; } }
    public string Coin { get { return _coin; } set { _coin = value; } }
    public string SaleCoin { get { return _saleCoin;} set { _saleCoin = value; } }
    public string State { get { return _state; } }
    /// <summary>
    /// Returns the sale price whenever it differs from the list price, including when the sale
    /// price is empty.
    /// </summary>
    public string NowPrice { get { return !_coin.Equals(_saleCoin) ? _saleCoin : _coin; } }

    /// <summary>
    /// Falls back to the list price when no sale price is set, then to 99999 when both are empty,
    /// and writes the fallback into SaleCoin. A non-numeric value still throws.
    /// </summary>
    public int getCoin()
    {
		if (string.IsNullOrEmpty (_saleCoin)) 
		{
			_saleCoin = _coin;
		}
		if (string.IsNullOrEmpty (_saleCoin)) 
		{
			_saleCoin = "99999";
		}
        int c = int.Parse(_saleCoin);
        return c;
    }
}
