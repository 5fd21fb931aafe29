/// <summary>
/// Swap data for the EventStory scene: the event story id and the stage it belongs to.
/// </summary>
public class csEventStorySwapData : csSceneSwapData
{
    private int _event_id;
    private byte _stage;

    public int EventId { get { return _event_id; } }
    public byte Stage { get { return _stage; } }

    public csEventStorySwapData(int event_id, byte stage)
        : base()
    {
        _event_id = event_id;
        _stage = stage;
    }
}
