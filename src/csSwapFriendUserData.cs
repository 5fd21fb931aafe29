/// <summary>
/// Swap data naming the user whose room is visited: FriendRoom reads UserId, MyRoom reads
/// FriendInfo.UserId when it is built from a friend list entry.
/// </summary>
public class csSwapFriendUserData : csSceneSwapData
{
    private string _user_id = string.Empty;
    private csFriendInfo _friendInfo;

    public string UserId { get { return _user_id; } }
    public csFriendInfo FriendInfo { get { return _friendInfo; } }

    public csSwapFriendUserData(csGameManager.SceneState prev, byte initType, byte prevInitType, string user_id)
        : base(prev, initType, prevInitType)
    {
        _user_id = user_id;
    }

    public csSwapFriendUserData(csFriendInfo info)
        : base()
    {
        _friendInfo = info;
        _user_id = info.UserId;
    }
}
