// Steps for jobs 20 and 21: a logged-in player on MyRoom, the friend screen reached by MyRoom's friend button, its
// tabs, and a user's room reached from a row of the friend screen.
using System.Collections.Generic;

public static class FriendSteps
{
    public const string Row = "FriendListItem(Clone)";

    /// <summary>From MyRoom's friend button to the friend screen's first tab, the list of friends.</summary>
    public static Screen ToFriends(Game game, string nickname = "Mia")
    {
        StartSteps.ToMyRoom(game, nickname);
        game.Do("tap MyRoom/MyRoom OnButtonClick Friend");
        game.RunUntilScene("Friend", 10f);
        return game.RunUntil(s => !string.IsNullOrEmpty(s.Label("csFriend/_tab/FriendList/_labelFriendNum")), 5f, "the friend list");
    }

    /// <summary>A tab of the friend screen (0 friends, 2 followers, 3 recommended users, 4 invite) and its rows.</summary>
    public static Screen Tab(Game game, int index, string content)
    {
        game.Do("tap _tab OnChange " + index);
        game.Do("wait 0.5");
        return game.RunUntil(s => s.Has("csFriend/_tab/" + content), 5f, content);
    }

    /// <summary>The row's button for the method tapped, then yes to the question it asks.</summary>
    public static void TapAndConfirm(Game game, string target, string method)
    {
        game.Do("tap " + target + " " + method);
        game.RunUntil(s => s.Has("Popup(Clone)/imgbtnYes"), 5f, "the question");
        game.Do("tap Popup(Clone) OnYes");
        game.Do("wait 0.5");
    }

    /// <summary>From the recommended users' tab, the room of the Nth user listed.</summary>
    public static Screen VisitRecommended(Game game, int n)
    {
        Tab(game, 3, "RecommandList");
        return Visit(game, Row + "#" + n);
    }

    /// <summary>A row's visit button, yes to its question: the user's room, once it shows their nickname.</summary>
    public static Screen Visit(Game game, string row)
    {
        TapAndConfirm(game, row, "OnVisit");
        game.RunUntilScene("FriendRoom", 10f);
        return game.RunUntil(s => !string.IsNullOrEmpty(s.Label("FriendRoom/_labelNickname")), 5f, "the room");
    }

    /// <summary>On the invite tab, the code popup: the code typed and sent; it ends on the server's answer.</summary>
    public static Screen AddByInviteCode(Game game, string code)
    {
        Tab(game, 4, "InviteList");
        game.Do("tap InviteList OnRecommandPresent");
        game.RunUntil(s => s.Has("FriendInvitePopup(Clone)/_inputCode"), 5f, "the code popup");
        game.Do("type _inputCode " + code);
        game.Do("tap FriendInvitePopup(Clone) OnOk");
        return game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the answer");
    }

    /// <summary>The texts shown under the objects of that name, in the order `show` lists them (the rows' names).</summary>
    public static string[] Labels(Screen screen, string name)
    {
        List<string> found = new List<string>();
        foreach (string line in screen.Text.Split('\n'))
        {
            string text = line.Trim();
            if (!text.StartsWith(name + " \"")) continue;
            int end = text.IndexOf("\" [", name.Length + 2);
            found.Add(text.Substring(name.Length + 2, end - name.Length - 2));
        }
        return found.ToArray();
    }
}
