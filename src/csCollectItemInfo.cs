/// <summary>
/// A collection item from the collection item table: its name and the character whose story
/// thumbnail it shows.
/// </summary>
public class csCollectItemInfo {

    private string _name = string.Empty;
    private string _charNo = string.Empty;

    public csCollectItemInfo(string name, string charNo)
    {
        this._name = name;
        this._charNo = charNo;
    }

    public string Name { get { return _name; } }
    public string CharNo { get { return _charNo; } }
}
