// Job 20: friends — the friend list, recommended users, a request sent, a follower added back, candy sent, a friend
// removed, an invite code typed in and the invite code shared.
using Xunit;

public class Job20FriendTests
{
    /// <summary>
    /// Path of a list row taken from FriendSteps; a "#n" suffix picks the nth row, counting from 1.
    /// </summary>
    const string Row = FriendSteps.Row;

    /// <summary>
    /// Reads a text from the t_string table by its key.
    /// </summary>
    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    [Fact]
    public void ARecommendedUserAddedIsListedAndKeepsTheCandySent()
    {
        using (Game game = new Game())
        {
            Screen screen = FriendSteps.ToFriends(game);
            int exceptions = game.Exceptions.Count;
            // The count label reads friends held over a limit of 30; the list starts empty.
            Assert.Equal("Friends 0/30", screen.Label("csFriend/_tab/FriendList/_labelFriendNum"));
            Assert.Empty(FriendSteps.Labels(screen, "label_name"));

            // Tab takes the tab's index and its panel name; index 3 is the recommended users.
            screen = FriendSteps.Tab(game, 3, "RecommandList");
            Assert.Equal(new[] { "Mina", "Jun", "Sora" }, FriendSteps.Labels(screen, "label_name"));
            // Adds the second recommended user and confirms the popup that the add brings up.
            FriendSteps.TapAndConfirm(game, Row + "#2", "OnAddFriend");

            FriendSteps.Tab(game, 0, "FriendList");
            // The wait counts rows before the names are checked, since the friend list fills after
            // the tab opens.
            screen = game.RunUntil(s => FriendSteps.Labels(s, "label_name").Length == 1, 5f, "the friend added");
            Assert.Equal(new[] { "Jun" }, FriendSteps.Labels(screen, "label_name"));
            Assert.Equal("Friends 1/30", screen.Label("csFriend/_tab/FriendList/_labelFriendNum"));
            // The row shows the friend's charm and nice counts, and its date label is checked
            // below.
            Assert.Equal("Charm 80 / Nice 0", screen.Label(Row + "/label_info"));
            Assert.Equal("2015-03-02", screen.Label(Row + "/label_date"));
            Assert.True(screen.Has(Row + "/btn_sendCandy"));

            game.Do("tap " + Row + " OnSendCandy");
            // After sending, the send button gives way to the no-candy sprite.
            screen = game.RunUntil(s => s.Has(Row + "/sprite_noCandy"), 5f, "the candy sent");
            Assert.False(screen.Has(Row + "/btn_sendCandy"));

            // Switching to another tab and back reloads the friend list; the no-candy state must
            // return with it, so the candy sent is kept across the reload.
            FriendSteps.Tab(game, 3, "RecommandList");
            FriendSteps.Tab(game, 0, "FriendList");
            screen = game.RunUntil(s => FriendSteps.Labels(s, "label_name").Length == 1, 5f, "the friends again");
            Assert.True(screen.Has(Row + "/sprite_noCandy"));
            Assert.False(screen.Has(Row + "/btn_sendCandy"));
            Assert.Equal(exceptions, game.Exceptions.Count);
        }
    }

    [Fact]
    public void AFollowerAddedBackIsAFriendAndNoLongerOffered()
    {
        using (Game game = new Game())
        {
            FriendSteps.ToFriends(game);
            Screen screen = FriendSteps.Tab(game, 2, "FollowerList");
            // The screen from Tab may come before the follower row is loaded, so it is replaced by
            // a wait for exactly one row.
            screen = game.RunUntil(s => FriendSteps.Labels(s, "label_name").Length == 1, 5f, "the followers");
            Assert.Equal(new[] { "Sora" }, FriendSteps.Labels(screen, "label_name"));
            Assert.True(screen.Has(Row + "/btn_addFriend"));

            FriendSteps.TapAndConfirm(game, Row, "OnAddFriend");
            // Once added back, the follower's row swaps its add button for the no-active sprite.
            screen = game.RunUntil(s => s.Has(Row + "/sprite_noActive"), 5f, "the follower added");
            Assert.False(screen.Has(Row + "/btn_addFriend"));

            FriendSteps.Tab(game, 0, "FriendList");
            screen = game.RunUntil(s => FriendSteps.Labels(s, "label_name").Length == 1, 5f, "the friend list");
            Assert.Equal(new[] { "Sora" }, FriendSteps.Labels(screen, "label_name"));
            FriendSteps.Tab(game, 2, "FollowerList");
            // Reopening the follower tab still shows the sprite, so the follower is not offered
            // again.
            screen = game.RunUntil(s => s.Has(Row + "/sprite_noActive"), 5f, "the followers again");
            Assert.False(screen.Has(Row + "/btn_addFriend"));
        }
    }

    [Fact]
    public void AFriendAddedTwiceIsRefusedWithTheServersMessage()
    {
        using (Game game = new Game())
        {
            FriendSteps.ToFriends(game);
            FriendSteps.Tab(game, 3, "RecommandList");
            FriendSteps.TapAndConfirm(game, Row + "#1", "OnAddFriend");
            // The second add waits for the recommended rows to be shown again, so it taps a row of
            // the list as it stands after the first add.
            game.RunUntil(s => s.Has("csFriend/_tab/RecommandList/_tableManager/_clippedView/" + Row), 5f, "the list again");
            FriendSteps.TapAndConfirm(game, Row + "#1", "OnAddFriend");
            Screen screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the answer");
            Assert.Equal("Mina is already your friend.", screen.Label("Popup(Clone)/lbMessage"));
            // The refusal comes back with HTTP 200 and res_code 400 in the body, and the popup
            // shows the server's own message.
            Assert.Contains("[net] /apiFriend2/addFriend -> HTTP 200, res_code 400", game.Log.ToString());
        }
    }

    [Fact]
    public void AFriendRemovedIsNoLongerListed()
    {
        using (Game game = new Game())
        {
            FriendSteps.ToFriends(game);
            FriendSteps.Tab(game, 3, "RecommandList");
            FriendSteps.TapAndConfirm(game, Row + "#1", "OnAddFriend");
            FriendSteps.Tab(game, 0, "FriendList");
            game.RunUntil(s => FriendSteps.Labels(s, "label_name").Length == 1, 5f, "the friend added");

            // Edit mode shows a delete button on the row in place of the candy button.
            game.Do("tap FriendList OnEdit");
            Screen screen = game.RunUntil(s => s.Has(Row + "/btn_delFriend"), 5f, "the delete button");
            Assert.False(screen.Has(Row + "/btn_sendCandy"));
            FriendSteps.TapAndConfirm(game, Row, "OnDelFriend");
            // The count label returning to 0/30 is the sign that the list was reloaded after the
            // delete.
            screen = game.RunUntil(s => s.Label("csFriend/_tab/FriendList/_labelFriendNum") == "Friends 0/30", 5f, "the list reloaded");
            Assert.Empty(FriendSteps.Labels(screen, "label_name"));
        }
    }

    [Fact]
    public void AnInviteCodeTypedInMakesItsOwnerAFriend()
    {
        using (Game game = new Game())
        {
            FriendSteps.ToFriends(game);
            Screen screen = FriendSteps.Tab(game, 4, "InviteList");
            // The player's own invite code is made of digits only.
            Assert.Matches("^[0-9]+$", screen.Label("csFriend/_tab/InviteList/_labelInviteCode"));
            // The invited-friend count, FR00029 with 0, must show before a code is entered.
            game.RunUntil(s => s.Label("csFriend/_tab/InviteList/_labelRecommandCnt") == Text("FR00029").Replace("@s", "0"), 5f, "the friend count");
            screen = FriendSteps.AddByInviteCode(game, "200003");
            Assert.Equal(Text("FR00033"), screen.Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnOk");
            // The invite popup closes after the success notice.
            screen = game.RunUntil(s => !s.Has("FriendInvitePopup(Clone)"), 5f, "the popup closed");

            FriendSteps.Tab(game, 0, "FriendList");
            screen = game.RunUntil(s => FriendSteps.Labels(s, "label_name").Length == 1, 5f, "the friend list");
            // Code 200003 belongs to the one user the friend list then shows.
            Assert.Equal(new[] { "Sora" }, FriendSteps.Labels(screen, "label_name"));
        }
    }

    [Fact]
    public void AnotherPhonesPlayerAddedByTheirInviteCodeIsAFriendWhoseRoomOpens()
    {
        using (Game first = new Game())
        using (Game second = new Game(first))
        {
            FriendSteps.ToFriends(first);
            string code = FriendSteps.Tab(first, 4, "InviteList").Label("csFriend/_tab/InviteList/_labelInviteCode");
            // The second player reaches the friend screen under a nickname of its own.
            FriendSteps.ToFriends(second, "Rin");
            Screen screen = FriendSteps.AddByInviteCode(second, code);
            Assert.Equal(Text("FR00033"), screen.Label("Popup(Clone)/lbMessage"));
            second.Do("tap Popup(Clone) OnOk");

            FriendSteps.Tab(second, 0, "FriendList");
            second.RunUntil(s => FriendSteps.Labels(s, "label_name").Length == 1, 5f, "the friend added");
            // Visiting the new friend's room shows the first player's nickname.
            Assert.Equal("Mia", FriendSteps.Visit(second, Row).Label("FriendRoom/_labelNickname"));
        }
    }

    [Fact]
    public void AnEmptyOrUnknownInviteCodeAddsNoOne()
    {
        using (Game game = new Game())
        {
            FriendSteps.ToFriends(game);
            FriendSteps.Tab(game, 4, "InviteList");
            game.Do("tap InviteList OnRecommandPresent");
            game.RunUntil(s => s.Has("FriendInvitePopup(Clone)/_inputCode"), 5f, "the code popup");
            // OK is tapped with nothing typed.
            game.Do("tap FriendInvitePopup(Clone) OnOk");
            Screen screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the answer");
            Assert.Equal(Text("FR00038"), screen.Label("Popup(Clone)/lbMessage"));
            // An empty code is refused by the client, and no request reaches the server.
            Assert.DoesNotContain("/apiFriend2/addFriendCode", game.Log.ToString());
            game.Do("tap Popup(Clone) OnOk");

            game.Do("type _inputCode 999999");
            game.Do("tap FriendInvitePopup(Clone) OnOk");
            screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the answer");
            // An unknown code does reach the server, whose message names the code; the invite
            // popup stays open for another try.
            Assert.Equal("The invite code 999999 was not found.", screen.Label("Popup(Clone)/lbMessage"));
            Assert.True(screen.Has("FriendInvitePopup(Clone)"));
            game.Do("tap Popup(Clone) OnOk");

            FriendSteps.Tab(game, 0, "FriendList");
            screen = game.RunUntil(s => s.Label("csFriend/_tab/FriendList/_labelFriendNum") == "Friends 0/30", 5f, "the friend list");
            // Neither attempt added a friend.
            Assert.Empty(FriendSteps.Labels(screen, "label_name"));
        }
    }

    [Fact]
    public void TheInviteCodeSharedByLineOpensLinesAddressWithTheCode()
    {
        using (Game game = new Game())
        {
            FriendSteps.ToFriends(game);
            Screen screen = FriendSteps.Tab(game, 4, "InviteList");
            string code = screen.Label("csFriend/_tab/InviteList/_labelInviteCode");
            game.Do("tap InviteList OnInvite");
            game.RunUntil(s => s.Has("SelectSNSPop"), 5f, "the share popup");
            game.Do("tap SelectSNSPop OnClick Line");
            screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the question");
            Assert.Equal(Text("FR00039"), screen.Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnYes");
            // The opened address ends in the FR00036 text with the code filled in and each space
            // turned into a plus, so a text "Code @s" with code 123 gives "Code+123". The trailing
            // newline makes the match end where the log line ends.
            Assert.Contains("[open] http://line.me/R/msg/text/?" + Text("FR00036").Replace("@s", code).Replace(" ", "+") + "\n", game.Log.ToString());
        }
    }
}
