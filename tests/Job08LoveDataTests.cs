// Job 8: love data — the character's story progress on MyRoom's love data page, its pendants leading into the story,
// the character changed (ChangeChara) and kept by the server; the new character's love data (EventLoveData, from
// the event list) with a stage opened for coins, and its intro (EventIntro).
using Xunit;

/// <summary>
/// Drives a Game through scripted taps to check MyRoom's love data page, changing the character,
/// and the new character's event love data. Each test opens its own Game in a using block and
/// reaches its screen through HomeSteps or StartSteps. It then sends text commands with Do and
/// waits with RunUntil or RunUntilScene under a time limit. Assertions read labels, popups (through
/// HomeSteps) and the Game's network log. Two tests call Restart and log in again to check what the
/// server kept, and the event test calls ToNewCharacter twice, once per run of the app.
/// </summary>
public class Job08LoveDataTests
{
    [Fact]
    public void TheLoveDataShowsTheProgressAndTheOpenPendantLeadsIntoTheStory()
    {
        using (Game game = new Game())
        {
            Screen screen = HomeSteps.ToLoveData(game);
            // The labels are read from the screen ToLoveData returns, so they are checked as the
            // page first shows: Stage 1, Scene 0 and relation state 0.
            Assert.Equal("Yuna", screen.Label(HomeSteps.Love + "/labelFirstName"));
            Assert.Equal("Stage 1", screen.Label(HomeSteps.Love + "/labelStage"));
            Assert.Equal("Scene 0", screen.Label(HomeSteps.Love + "/labelScene"));
            Assert.Equal("0", screen.Label(HomeSteps.Love + "/labelRelationState"));

            // Pendant 1 is open, so it asks the L000010 question; answering yes leads to the
            // ReadyStory scene.
            game.Do("tap LoveData OnPendant 1");
            Assert.Equal(HomeSteps.Text("L000010"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            game.RunUntilScene("ReadyStory", 10f);

            // back from the story's door to the room
            game.Do("tap ReadyStory OnBack");
            // The wait needs both the scene name and the page's stage label, so it ends only once
            // the love data page is shown again, not at the bare scene change.
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has(HomeSteps.Love + "/labelStage"), 10f, "back in my room");
        }
    }

    [Fact]
    public void ALockedPendantDoesNothingAndTheStoryButtonGoesToTheStory()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToLoveData(game);
            // Neither pendant 2 nor pendant 141 may open a popup; the one-second wait gives a
            // popup time to appear before its absence is checked.
            game.Do("tap LoveData OnPendant 2");
            game.Do("tap LoveData OnPendant 141");
            game.Do("wait 1");
            Assert.False(game.Show().Has("Popup(Clone)"));
            Assert.Equal("MyRoom", game.Scene);

            game.Do("tap LoveData OnStory");
            game.RunUntilScene("ReadyStory", 10f);
        }
    }

    [Fact]
    public void AnotherCharacterIsChosenAndKeptForTheNextLogIn()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMyRoom(game, 1);
            game.Do("tap " + HomeSteps.Room + " OnChangeChar");
            game.RunUntil(s => s.Has("LoginSelectChar(Clone)/SelectChar02"), 10f, "the characters");
            game.Do("tap SelectChar02 OnClick");
            game.RunUntil(s => s.Has("LoginCharInfoChangeMode(Clone)"), 5f, "the character's info");
            game.Do("tap LoginCharInfoChangeMode(Clone) OnSet");
            // Confirming the choice with OnSet shows the L000004 message, which must be closed
            // with OK before the room comes back.
            Assert.Equal(HomeSteps.Text("L000004"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");
            Screen screen = game.RunUntil(s => game.Scene == "MyRoom" && s.Has(HomeSteps.Room + "/_labelDialog"), 10f, "my room");
            // The room's talk now matches HomeSteps.Line("2"), the line of the character just
            // chosen.
            Assert.Equal(HomeSteps.Line("2"), screen.Label(HomeSteps.Room + "/_labelDialog"));

            // the app started again: the guest logs in with the character chosen
            game.Restart();
            // The limit is 30 seconds here because the restarted app must start up again before
            // its log-in buttons show.
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            screen = StartSteps.TopPageToMyRoom(game);
            screen = game.RunUntil(s => s.Has(HomeSteps.Room + "/_labelDialog"), 5f, "the room's talk");
            // After a fresh log-in the talk still matches Line("2"), so the choice was kept by the
            // server and not only on screen.
            Assert.Equal(HomeSteps.Line("2"), screen.Label(HomeSteps.Room + "/_labelDialog"));
        }
    }

    [Fact]
    public void LeavingTheCharacterChoiceWithoutChoosingSendsNothing()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMyRoom(game, 3);
            game.Do("tap " + HomeSteps.Room + " OnChangeChar");
            game.RunUntil(s => s.Has("LoginSelectChar(Clone)/SelectChar02"), 10f, "the characters");
            game.Do("tap LoginSelectChar(Clone) OnHome");
            Screen screen = game.RunUntil(s => game.Scene == "MyRoom" && s.Has(HomeSteps.Room + "/_labelDialog"), 10f, "my room");
            // The talk still matches Line("3"), the one ToMyRoom was given, and no updateCharPart
            // request appears in the log, so leaving by OnHome changed nothing.
            Assert.Equal(HomeSteps.Line("3"), screen.Label(HomeSteps.Room + "/_labelDialog"));
            Assert.DoesNotContain("/apiMember/updateCharPart", game.Log.ToString());
        }
    }

    [Fact]
    public void TheNewCharactersLoveDataOpensTheNextStageForCoinsAndShowsItsIntro()
    {
        using (Game game = new Game())
        {
            // the first visit plays the new character's prologue; the app is closed during it
            HomeSteps.ToMyRoom(game);
            ToNewCharacter(game);
            game.RunUntilScene("Story", 10f);
            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            StartSteps.TopPageToMyRoom(game);

            // The second visit skips the prologue and ends on EventLoveData, with its labels
            // filled in.
            Screen screen = ToNewCharacter(game);
            Assert.Equal("Stage 1", screen.Label("EventLoveData/labelStage"));
            Assert.Equal("100", screen.Label("EventLoveData/labelCoin"));

            // a stage two ahead of the last one open cannot be bought yet
            game.Do("tap EventLoveData OnPendant 3");
            Assert.Equal(HomeSteps.Text("E000055"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");
            game.Do("wait 0.5");

            game.Do("tap EventLoveData OnPendant 2");
            // Pendant 2 is the next stage, so it offers to buy it, with E000051's @d filled with
            // 2; yes pays and the coins fall from 100 to 90.
            Assert.Equal(HomeSteps.Text("E000051").Replace("@d", "2"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            game.RunUntil(s => s.Label("EventLoveData/labelCoin") == "90", 5f, "the coins paid");
            Assert.Contains("[net] /apiPayment/chargeNewCharacter -> HTTP 200, res_code 200", game.Log.ToString());
            game.Do("wait 0.5");
            // now open, but ahead of the current stage
            game.Do("tap EventLoveData OnPendant 2");
            Assert.Equal(HomeSteps.Text("E000054"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");

            game.Do("tap EventLoveData OnIntro");
            game.RunUntilScene("EventIntro", 10f);
            game.Do("tap EventIntro OnBack");
            game.RunUntil(s => game.Scene == "EventLoveData" && s.Has("EventLoveData/labelStage"), 10f, "back from the intro");
        }
    }

    // MyRoom's event button, then the new character's event in the list (the fourth row)
    static Screen ToNewCharacter(Game game)
    {
        game.Do("tap LBM OnClickButton Event");
        // Splitting the screen text on "EventListItem(Clone) [" gives one more piece than there
        // are rows, so Length - 1 == 4 waits until exactly four rows are listed.
        game.RunUntil(s => s.Text.Split("EventListItem(Clone) [").Length - 1 == 4, 10f, "the event list");
        game.Do("tap EventListItem(Clone)#4");
        // The wait ends once the scene leaves Event. On EventLoveData it also needs labelDetail to
        // be set, but any other scene, such as Story on the first visit, ends it at once.
        return game.RunUntil(s => game.Scene != "Event" && (game.Scene != "EventLoveData" || s.Label("EventLoveData/labelDetail") != null), 10f, "the new character");
    }
}
