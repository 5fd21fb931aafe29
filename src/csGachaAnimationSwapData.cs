using System.Collections.Generic;

/// <summary>
/// Swap data handed to the Animation scene after a gacha draw and back to the gacha or event scene:
/// the items drawn, the collection count and, for story gacha, the event id.
/// </summary>
public class csGachaAnimationSwapData : csSceneSwapData
{
    private List<PremiumItemInfo> _itemList;
    private int _collection_cnt;
    private string _story_id = string.Empty;

    public List<PremiumItemInfo> ItemList { get { return _itemList; } }
    public int CollectionCnt { get { return _collection_cnt; } set { _collection_cnt = value; } }

    /// <summary>
    /// The event id of a story gacha draw; the gacha and event scenes pass it on as EventId.
    /// </summary>
    public string StoryId { get { return _story_id; } }

    public csGachaAnimationSwapData(csGameManager.SceneState prev, byte initType, byte prevInitType, List<PremiumItemInfo> itemList)
        : base(prev, initType, prevInitType)
    {
        _itemList = itemList;
    }

    public csGachaAnimationSwapData(csGameManager.SceneState prev, byte initType, byte prevInitType, List<PremiumItemInfo> itemList, string storyId)
        : base(prev, initType, prevInitType)
    {
        _itemList = itemList;
        _story_id = storyId;
    }
}
