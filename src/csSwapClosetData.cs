using System.Collections.Generic;

/// <summary>
/// Swap data for the MyClothes scene: the avatar parts to start from.
/// </summary>
public class csSwapClosetData : csSceneSwapData
{
    private Dictionary<string, csSetAvatarInfo> _avatarParts;

    public Dictionary<string, csSetAvatarInfo> AvatarParts { get { return _avatarParts; } }

    public csSwapClosetData(csGameManager.SceneState prev, byte initType, byte prevInitType, Dictionary<string, csSetAvatarInfo> avatarParts)
        : base(prev, initType, prevInitType)
    {
        _avatarParts = avatarParts;
    }
}
