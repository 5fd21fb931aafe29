/// <summary>
/// Swap data for the fan club unlock animation: which character's animation to play, the club and
/// the story to load once it has played.
/// </summary>
public class csSwapFanclubAnimation : csSceneSwapData
{
    private int _char_no;
    private csFanclubInfo _fanclub_info;
    private string _sce_id = string.Empty;

    /// <summary>
    /// The 1-based character number as text; the Animation scene appends it to the prefab name.
    /// </summary>
    public string AnimationName { get { return _char_no.ToString(); } }
    public csFanclubInfo FanclubInfo { get { return _fanclub_info; } }
    public string SceId { get { return _sce_id; } }

    public csSwapFanclubAnimation(csGameManager.SceneState prev, byte initType, int char_no, csFanclubInfo info, string sce_id)
        : base(prev, initType, 0)
    {
        _char_no = char_no;
        _fanclub_info = info;
        _sce_id = sce_id;
    }
}
