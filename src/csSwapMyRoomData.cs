using System.Collections.Generic;

/// <summary>
/// Swap data for the MyRoom scene: the avatar parts to show in place of the player's own.
/// </summary>
public class csSwapMyRoomData : csSceneSwapData
{
    private Dictionary<string, csSetAvatarInfo> _avatarParts;

    public Dictionary<string, csSetAvatarInfo> AvatarParts { get { return _avatarParts; } }

    public csSwapMyRoomData(csGameManager.SceneState prev, byte initType, byte prevInitType, Dictionary<string, csSetAvatarInfo> avatarParts)
        : base(prev, initType, prevInitType)
    {
        _avatarParts = avatarParts;
    }
}
