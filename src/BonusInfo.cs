using System;
using UnityEngine;

/// <summary>
/// Whether the login bonus is still to be asked for; the top page asks once and clears it, and
/// clearInfo sets it again for the next login.
/// </summary>
[Serializable]
public class BonusInfo
{
    public BonusInfo() { }
    [SerializeField] private bool _login_bonus_check = true;

    public bool LoginBonusCheck { get { return _login_bonus_check; } set { _login_bonus_check = value; } }

    public void clearInfo()
    {
        _login_bonus_check = true;
    }
}
