using System;
using UnityEngine;

/// <summary>
/// How far the player is through the tutorials. The first tutorial is one line of steps (first
/// story, gacha ticket, mailbox, changing clothes, nice, end), kept as a step number; the later
/// tutorials (fashion, mini game, reform, snap, club, board) are each done or not.
/// </summary>
[Serializable]
public class TutorialInfo
{
    // Steps of the first tutorial, in the order they are played.
    private const int kSTEP_DEFAULT = 1;
    private const int kSTEP_USE_GACHA_TICKET = 2;
    private const int kSTEP_MAILBOX = 3;
    private const int kSTEP_SET_AVATAR = 4;
    private const int kSTEP_NICE = 5;
    private const int kSTEP_END = 99;

    public TutorialInfo() { }

    [SerializeField] private int _step;
    [SerializeField] private bool _fashion;
    [SerializeField] private bool _game;
    [SerializeField] private bool _reform;
    [SerializeField] private bool _snap;
    [SerializeField] private bool _club;
    [SerializeField] private bool _board;
    [SerializeField] private bool _need_get_gacha_ticket;

    public bool IsDefault { get { return _step >= kSTEP_DEFAULT; } }
    public bool IsUseGachaTicket { get { return _step >= kSTEP_USE_GACHA_TICKET; } }
    public bool IsMailBox { get { return _step >= kSTEP_MAILBOX; } }
    public bool IsMoveClothes { get { return _step >= kSTEP_SET_AVATAR; } }
    public bool IsNice { get { return _step >= kSTEP_NICE; } }
    public bool IsEndTutorial { get { return _step >= kSTEP_END; } }

    public bool IsFashion { get { return _fashion; } }
    public bool IsGame { get { return _game; } }
    public bool IsReform { get { return _reform; } }
    public bool IsSnap { get { return _snap; } }
    public bool IsClub { get { return _club; } }
    public bool IsBoard { get { return _board; } }

    public bool IsNeedGetGachaTicket { get { return _need_get_gacha_ticket; } set { _need_get_gacha_ticket = value; } }

    /// <summary>
    /// From the login reply: the first tutorial's step as text (not a number counts as 0), and the
    /// other tutorials done or not.
    /// </summary>
    public void setInfos(string tutorial, bool fashion, bool game, bool reform, bool snap, bool club, bool board)
    {
        _step = csAssistFunc.getIntParser(tutorial);
        _fashion = fashion;
        _game = game;
        _reform = reform;
        _snap = snap;
        _club = club;
        _board = board;
    }

    // A finished step never moves the first tutorial back.
    private void setStep(int step)
    {
        if (_step < step)
            _step = step;
    }

    public void setFinishedDefault() { setStep(kSTEP_DEFAULT); }
    public void setFinishedUseGachaTicket() { setStep(kSTEP_USE_GACHA_TICKET); }
    public void setFinishedMailBox() { setStep(kSTEP_MAILBOX); }
    public void setFinishedSetAvatar() { setStep(kSTEP_SET_AVATAR); }
    public void setFinishedSetNice() { setStep(kSTEP_NICE); }
    public void setFinishedSetEndTutorial() { setStep(kSTEP_END); }

    public void setFinishedFashion() { _fashion = true; }
    public void setFinishedGame() { _game = true; }
    public void setFinishedSnap() { _snap = true; }
    public void setFinishedClub() { _club = true; }
    public void setFinishedBatch() { _board = true; }

    public void resetInfo()
    {
        _step = 0;
        _fashion = false;
        _game = false;
        _reform = false;
        _snap = false;
        _club = false;
        _board = false;
        _need_get_gacha_ticket = false;
    }
}
