/*
 * A plain serializable holder: the private fields carry SerializeField so Unity serializes them,
 * and each property reads or writes its own field directly with no range check, so any count
 * given, zero or negative, is kept exactly as set.
 */
using System;
using UnityEngine;

/// <summary>
/// Gacha tickets the player holds, per kind, and whether today's free draw is still open;
/// clearInfo resets them all.
/// </summary>
[Serializable]
public class GachaInfo
{
    public GachaInfo() { }
    /// <summary>
    /// A new instance starts with every ticket count at 0 and the free draw closed, the same state
    /// that clearInfo later leaves behind.
    /// </summary>
    [SerializeField] private int _premium_gacha;
    [SerializeField] private int _premium_gacha5;
    [SerializeField] private int _premium_2nd_gacha;
    [SerializeField] private int _premium_2nd_gacha5;
    [SerializeField] private int _collection_gacha;
    [SerializeField] private int _collection_gacha12;
    [SerializeField] private int _story_gacha;
    [SerializeField] private bool _free_gacha;

    public int PremiumGacha { get { return _premium_gacha; } set { _premium_gacha = value; } }
    public int PremiumGacha5 { get { return _premium_gacha5; } set { _premium_gacha5 = value; } }
    public int Premium2ndGacha { get { return _premium_2nd_gacha; } set { _premium_2nd_gacha = value; } }
    public int Premium2ndGacha5 { get { return _premium_2nd_gacha5; } set { _premium_2nd_gacha5 = value; } }
    public int CollectionGacha { get { return _collection_gacha; } set { _collection_gacha = value; } }
    public int CollectionGacha12 { get { return _collection_gacha12; } set { _collection_gacha12 = value; } }
    public int StoryGacha { get { return _story_gacha; } set { _story_gacha = value; } }
    public bool FreeGacha { get { return _free_gacha; } set { _free_gacha = value; } }

    /// <summary>
    /// Writes the fields themselves rather than the properties, giving the same all-zero, closed
    /// state that a fresh instance has.
    /// </summary>
    public void clearInfo()
    {
        _premium_gacha = 0;
        _premium_gacha5 = 0;
        _premium_2nd_gacha = 0;
        _premium_2nd_gacha5 = 0;
        _collection_gacha = 0;
        _collection_gacha12 = 0;
        _story_gacha = 0;
        _free_gacha = false;
    }
}
