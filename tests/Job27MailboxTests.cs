// Job 27: the mailbox — the presents a new player is given listed from the server, one taken with its row's button
// (the coins then held), all taken at once (the tickets then held, the box empty and kept so), and the claim's checks.
using Xunit;

/// <summary>
/// Each test opens its own Game in a using block, so every test starts from a fresh player and
/// disposes the game afterwards; all three reach the mailbox through StartSteps.ToMyRoom and
/// MiscSteps.ToMailbox.
/// </summary>
public class Job27MailboxTests
{
    /// <summary>
    /// A "#n" suffix picks the nth present row, so "#1" is "Welcome gift" and "#2" is "100 coins",
    /// in the order the labels are asserted below.
    /// </summary>
    const string Present = MiscSteps.Present;

    /// <summary>
    /// Expected popup texts are read from the "text" column of t_string by key, so the asserts
    /// follow the table rather than fixed wording.
    /// </summary>
    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    [Fact]
    public void APresentTakenWithItsButtonLeavesTheBoxAndItsCoinsAreHeld()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            // The new-presents mark is checked before the mailbox opens, and again after returning
            // with one present left.
            game.RunUntil(s => s.Has("MyRoom/MyRoom/_objPresentBoxNew"), 5f, "the new presents' mark");
            Screen screen = MiscSteps.ToMailbox(game);
            Assert.Equal(new[] { "Welcome gift", "100 coins" }, FriendSteps.Labels(screen, "label_title"));
            Assert.Equal(new[] { "2", "100" }, FriendSteps.Labels(screen, "label_count"));
            Assert.Equal(new[] { StartSteps.ItemName("300017") }, FriendSteps.Labels(screen, "label_name"));

            // Row 2 is the 100-coin present; its button asks P000004 (answered yes), then reports
            // P000006, and the list drops from two rows to one.
            game.Do("tap " + Present + "#2 OnGet");
            Assert.Equal(Text("P000004"), MiscSteps.Answer(game, "OnYes"));
            Assert.Equal(Text("P000006"), MiscSteps.Answer(game, "OnOk"));
            screen = game.RunUntil(s => FriendSteps.Labels(s, "label_title").Length == 1, 5f, "the list again");
            Assert.Equal(new[] { "Welcome gift" }, FriendSteps.Labels(screen, "label_title"));

            // back in my room the present left still marks the box as new
            game.Do("tap MailBox OnHome");
            screen = game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom/_objPresentBoxNew"), 10f, "my room");
            // The coin label reads 200 once the 100-coin present is held.
            Assert.Equal("200", screen.Label("MyRoom/MyRoom/Status/LabelCoin"));
        }
    }

    [Fact]
    public void AllTakenAtOnceEmptyTheBoxForGoodAndTheTicketsAreHeld()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            MiscSteps.ToMailbox(game);
            // OnAllGet asks P000001 rather than the single present's P000004; afterwards the
            // empty-list object replaces every present row.
            game.Do("tap MailBox OnAllGet");
            Assert.Equal(Text("P000001"), MiscSteps.Answer(game, "OnYes"));
            Assert.Equal(Text("P000006"), MiscSteps.Answer(game, "OnOk"));
            Screen screen = game.RunUntil(s => s.Has("MailBox/_objNoList"), 5f, "the empty box");
            Assert.False(screen.Has(Present));

            game.Do("tap MailBox OnHome");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom/Status"), 10f, "my room");
            // The screen is read a second after arriving, so the missing mark is not just one that
            // has yet to appear.
            game.Do("wait 1");
            screen = game.Show();
            Assert.Equal("200", screen.Label("MyRoom/MyRoom/Status/LabelCoin"));
            Assert.False(screen.Has("MyRoom/MyRoom/_objPresentBoxNew"));
            // The tickets taken are seen through the story gacha's ticket count, which reads 3
            // after all presents are taken.
            game.Do("tap MyRoom/MyRoom OnButtonClick Gacha");
            game.RunUntil(s => s.Has("GachaTop(Clone)"), 10f, "the gacha");
            game.Do("tap GachaTop(Clone) OnStoryGacha");
            screen = game.RunUntil(s => s.Label("GachaStoryList(Clone)/_labelGachaTicketNum") != null, 10f, "the story gacha");
            Assert.Equal("3", screen.Label("GachaStoryList(Clone)/_labelGachaTicketNum"));

            // relaunched, the returning player's box is still empty
            game.Restart();
            // Unlike the relaunch after logging out, no terms step comes before this guest log-in.
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            StartSteps.TopPageToMyRoom(game);
            screen = MiscSteps.ToMailbox(game);
            Assert.True(screen.Has("MailBox/_objNoList"));
            Assert.False(screen.Has(Present));
        }
    }

    [Fact]
    public void NothingIsClaimedUnchosenOrRefusedAndAChosenPresentAloneIsTaken()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            MiscSteps.ToMailbox(game);
            // With no present chosen, OnSelectedGet still asks P000002, but answering yes only
            // brings P000007.
            game.Do("tap MailBox OnSelectedGet");
            Assert.Equal(Text("P000002"), MiscSteps.Answer(game, "OnYes"));
            Assert.Equal(Text("P000007"), MiscSteps.Answer(game, "OnOk"));

            // a row's button answered no: the present stays, but it is now the chosen one
            game.Do("tap " + Present + "#1 OnGet");
            Assert.Equal(Text("P000004"), MiscSteps.Answer(game, "OnNo"));
            Assert.Equal(2, FriendSteps.Labels(game.Show(), "label_title").Length);
            // No receivePresents request is logged, so neither refused claim reached the server.
            Assert.DoesNotContain("[net] /apiPresent/receivePresents", game.Log.ToString());

            game.Do("tap MailBox OnSelectedGet");
            Assert.Equal(Text("P000002"), MiscSteps.Answer(game, "OnYes"));
            Assert.Equal(Text("P000006"), MiscSteps.Answer(game, "OnOk"));
            Screen screen = game.RunUntil(s => FriendSteps.Labels(s, "label_title").Length == 1, 5f, "the list again");
            // The chosen row 1, "Welcome gift", is the one taken, leaving "100 coins".
            Assert.Equal(new[] { "100 coins" }, FriendSteps.Labels(screen, "label_title"));
        }
    }
}
