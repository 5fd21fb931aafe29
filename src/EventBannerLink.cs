/// <summary>
/// Event types (evt_type) an event list banner leads to. The gacha screens ask the event list for
/// type 1 (story gacha events) and type 3 (collection events).
/// </summary>
public enum EventBannerLink
{
	STORY_GACHA = 1,
	SUB_STORY = 2,
	COLLECTION = 3,
	KOI_EVOLVE = 4
}
