/// <summary>
/// Swap data for the FashionCheck scene: the stage to check.
/// </summary>
public class csFashionCheckSwapData : csSceneSwapData
{
    private int _stage;

    public int Stage { get { return _stage; } set { _stage = value; } }

    public csFashionCheckSwapData(int stage)
        : base()
    {
        _stage = stage;
    }
}
