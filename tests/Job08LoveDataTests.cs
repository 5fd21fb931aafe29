// Job 8: love data — the character's story progress on MyRoom's love data page, its pendants leading into the story,
// the character changed (ChangeChara) and kept by the server.
using Xunit;

public class Job08LoveDataTests
{
    [Fact]
    public void TheLoveDataShowsTheProgressAndTheOpenPendantLeadsIntoTheStory()
    {
        using (Game game = new Game())
        {
            Screen screen = HomeSteps.ToLoveData(game);
            Assert.Equal("Yuna", screen.Label(HomeSteps.Love + "/labelFirstName"));
            Assert.Equal("Stage 1", screen.Label(HomeSteps.Love + "/labelStage"));
            Assert.Equal("Scene 0", screen.Label(HomeSteps.Love + "/labelScene"));
            Assert.Equal("0", screen.Label(HomeSteps.Love + "/labelRelationState"));

            game.Do("tap LoveData OnPendant 1");
            Assert.Equal(HomeSteps.Text("L000010"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            game.RunUntilScene("ReadyStory", 10f);

            // back from the story's door to the room
            game.Do("tap ReadyStory OnBack");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has(HomeSteps.Love + "/labelStage"), 10f, "back in my room");
        }
    }

    [Fact]
    public void ALockedPendantDoesNothingAndTheStoryButtonGoesToTheStory()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToLoveData(game);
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
            Assert.Equal(HomeSteps.Text("L000004"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");
            Screen screen = game.RunUntil(s => game.Scene == "MyRoom" && s.Has(HomeSteps.Room + "/_labelDialog"), 10f, "my room");
            Assert.Equal(HomeSteps.Line("2"), screen.Label(HomeSteps.Room + "/_labelDialog"));

            // the app started again: the guest logs in with the character chosen
            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            screen = StartSteps.TopPageToMyRoom(game);
            screen = game.RunUntil(s => s.Has(HomeSteps.Room + "/_labelDialog"), 5f, "the room's talk");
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
            Assert.Equal(HomeSteps.Line("3"), screen.Label(HomeSteps.Room + "/_labelDialog"));
            Assert.DoesNotContain("/apiMember/updateCharPart", game.Log.ToString());
        }
    }
}
