/// <summary>
/// Swap data for the scene-event animation; the stage is passed on to the EventStory scene.
/// </summary>
public class csSwapSceEventAnimation : csSceneSwapData
{
    private byte _stage;

    public byte Stage { get { return _stage; } }

    public csSwapSceEventAnimation(csGameManager.SceneState prev, byte initType, byte prevInitType, byte stage)
        : base(prev, initType, prevInitType)
    {
        _stage = stage;
    }
}
