/// <summary>
/// Swap data for the ChangeRoot scene: the route to choose from.
/// </summary>
public class csChangeRootSwapData : csSceneSwapData
{
    private int _select_root;

    public int SelectRoot { get { return _select_root; } }

    public csChangeRootSwapData(int select_root)
        : base()
    {
        _select_root = select_root;
    }
}
