/// <summary>
/// Kind of an event side-story scenario, as the server's sce_type numbers it: main chapters below
/// 3, episodes from 3.
/// </summary>
public enum ScenarioType
{
	Main1 = 1,
	_EpisodeA = 3,
	_EpisodeB = 4
}
