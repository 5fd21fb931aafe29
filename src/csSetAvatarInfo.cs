using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item worn in one avatar slot: the holder's row id (ItemIdx) and the item id.
/// </summary>
[Serializable]
public class csSetAvatarInfo
{
    [SerializeField] private string _item_idx = string.Empty;
    [SerializeField] private string _item_id = string.Empty;

    public csSetAvatarInfo(string itemIdx, string itemId)
    {
        _item_idx = itemIdx;
        _item_id = itemId;
    }

    public string ItemIdx { get { return _item_idx; } }
    public string ItemId { get { return _item_id; } }

    /// <summary>
    /// Slot kind to item id, as the avatar images are loaded by.
    /// </summary>
    public static Dictionary<string, string> convertStringDic(Dictionary<string, csSetAvatarInfo> dic)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        foreach (string key in dic.Keys)
        {
            result.Add(key, dic[key].ItemId);
        }
        return result;
    }
}
