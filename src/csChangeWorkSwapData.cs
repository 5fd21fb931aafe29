/// <summary>
/// Swap data for the ChangeWork scene: the work to choose from.
/// </summary>
public class csChangeWorkSwapData : csSceneSwapData
{
    private int _select_work;

    public int SelectWork { get { return _select_work; } }

    public csChangeWorkSwapData(int select_work)
        : base()
    {
        _select_work = select_work;
    }
}
