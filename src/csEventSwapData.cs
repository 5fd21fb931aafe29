/// <summary>
/// Swap data for the Event scene: the screen type to open (csEvent.eEventType as SceneInitType)
/// and the event it shows.
/// </summary>
public class csEventSwapData : csSceneSwapData
{
    private string _event_id = string.Empty;

    public string EventId { get { return _event_id; } }

    public csEventSwapData(csGameManager.SceneState prev, byte initType, byte prevInitType, string event_id)
        : base(prev, initType, prevInitType)
    {
        _event_id = event_id;
    }
}
