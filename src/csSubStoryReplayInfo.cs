/// <summary>
/// Holds two clear flags, one for episode A and one for episode B, with plain get and set.
/// </summary>
public class csSubStoryReplayInfo
{
	private bool _isClearEpiA;
	private bool _isClearEpiB;

	public bool IsClearEpiA
	{
		get { return _isClearEpiA; }
		set { _isClearEpiA = value; }
	}
	
	public bool IsClearEpiB
	{
		get { return _isClearEpiB; }
		set { _isClearEpiB = value; }
	}
}
