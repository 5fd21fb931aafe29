// Steps for job 22: a new player logged in (StartSteps), the fan club reached by the top page's fan club button as the
// game leads there, and a club made or found from the club's top page. A second phone is a second Game on the first
// one's server (new Game(leader)).
public static class FanclubSteps
{
    public const string Top = "FanClubTop(Clone)";
    public const string Main = "PanelFanClubMain(Clone)";
    public const string Message = "Popup(Clone)/lbMessage";
    public const string ClubRow = "FanclubClubListItem(Clone)";
    public const string MemberRow = "FanclubMemListItem(Clone)";

    public static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    /// <summary>Start → a new guest with that nickname on the top page, its login bonus closed, then the top page's
    /// fan club button: the club's top page.</summary>
    public static Screen ToFanClub(Game game, string nickname)
    {
        StartSteps.NewGuest(game, nickname);
        return FromTopPage(game);
    }

    /// <summary>The app relaunched and the guest logged in again, then the fan club as before (the fan club reads the
    /// player's club afresh when it is entered).</summary>
    public static Screen Relaunch(Game game)
    {
        game.Restart();
        game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
        StartSteps.GuestLogIn(game);
        return FromTopPage(game);
    }

    static Screen FromTopPage(Game game)
    {
        game.RunUntil(s => s.Has("LoginBonus(Clone)"), 10f, "the login bonus");
        game.Do("tap LoginBonus(Clone) OnOK");
        game.Do("wait 0.5");
        game.Do("tap TopPage OnFanClub");
        game.RunUntilScene("FanClub", 10f);
        return game.RunUntil(s => !string.IsNullOrEmpty(s.Label(Top + "/_labelBtnNext")), 5f, "the fan club's top page");
    }

    /// <summary>The top page's enter button: the entry menu, for a player in no club.</summary>
    public static Screen Menu(Game game)
    {
        game.Do("tap " + Top + " OnEnter");
        return game.RunUntil(s => !string.IsNullOrEmpty(s.Label("FanclubEnterMenu(Clone)/_labelBtn01")), 5f, "the entry menu");
    }

    /// <summary>The entry menu's first button (create a club): the create screen.</summary>
    public static void ToCreate(Game game)
    {
        Menu(game);
        game.Do("tap FanclubEnterMenu(Clone) OnButtonAction01");
        game.RunUntil(s => s.Has("FanClubCreateNSearch(Clone)/_inputSearchWord"), 5f, "the create screen");
    }

    /// <summary>On the create screen: the name typed, the join rule tapped ("OnAuto": anyone joins, "OnManual": the
    /// leader approves), create pressed: the confirmation.</summary>
    public static Screen TypeAndConfirm(Game game, string name, string joinRule)
    {
        game.Do("type _inputSearchWord " + name);
        game.Do("tap FanClubCreateNSearch(Clone) " + joinRule);
        game.Do("tap FanClubCreateNSearch(Clone) OnCreate");
        return game.RunUntil(s => s.Label("FanclubCreateConfirm(Clone)/_labelTeamName") != null, 5f, "the confirmation");
    }

    /// <summary>From the club's top page: a club made with that name and join rule: the club's main page.</summary>
    public static Screen Create(Game game, string name, string joinRule)
    {
        ToCreate(game);
        TypeAndConfirm(game, name, joinRule);
        game.Do("tap FanclubCreateConfirm(Clone) OnOK");
        return game.RunUntil(s => s.Label(Main + "/_labelClubName") == name && s.Label(Main + "/_labelBtnSetting") != null, 5f, "the club's main page");
    }

    /// <summary>From the club's top page: the entry menu's find button, the word typed and searched: the clubs found.</summary>
    public static Screen Search(Game game, string word)
    {
        Menu(game);
        game.Do("tap FanclubEnterMenu(Clone) OnButtonAction02");
        game.RunUntil(s => s.Has("FanClubCreateNSearch(Clone)/_inputSearchWord"), 5f, "the search screen");
        game.Do("type _inputSearchWord " + word);
        game.Do("tap FanClubCreateNSearch(Clone) OnSearch");
        return game.RunUntil(s => s.Has("FanClubClubList(Clone)") && !s.Has("FanClubCreateNSearch(Clone)"), 5f, "the clubs found");
    }

    /// <summary>The answer popup's text, once it shows.</summary>
    public static string Answer(Game game)
    {
        return game.RunUntil(s => s.Label(Message) != null, 5f, "the answer").Label(Message);
    }

    /// <summary>From the club's main page: the member list's tab (0 the donation ranking, 1 the members, 2 the join
    /// requests) and its rows' names once they came.</summary>
    public static Screen Members(Game game, int tab, int rows)
    {
        if (!game.Show().Has("FanclubMemberList(Clone)"))
        {
            game.Do("tap " + Main + " OnMember");
            game.RunUntil(s => s.Has("FanclubMemberList(Clone)/_tabController"), 5f, "the member list");
            game.Do("wait 0.5");
        }
        game.Do("tap _tabController OnChange " + tab);
        game.Do("wait 0.5");
        return game.RunUntil(s => FriendSteps.Labels(s, "label_name").Length == rows, 5f, rows + " rows");
    }
}
