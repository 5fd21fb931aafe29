// Job 11: the fashion check — the avatar scored against the next stage's theme, its story read, the result, and the
// check skipped before the stage.
using Xunit;

/// <summary>
/// Drives the fashion check with an untouched outfit through its story and result, then the skip
/// question on the ready screen: declined, accepted, and still in force after a restart and guest
/// log-in. Each step taps and then waits on a screen predicate, so the steps only work in the order
/// given.
/// </summary>
public class Job11FashionCheckTests
{
    static string Text(string key) { return StorySteps.Text(key); }

    [Fact]
    public void AnOutfitNeverChangedMissesTheThemeAndItsStoryFollows()
    {
        using (Game game = new Game())
        {
            StorySteps.ToRouteStage(game);
            StorySteps.ToFashionCheck(game);
            game.Do("tap FashionCheckPop(Clone) OnYes");
            Assert.Equal(Text("FC00002"), StorySteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            // Only the failing animation may appear, because an outfit that was never changed does
            // not match the theme.
            game.RunUntil(s => game.Scene == "FashionCheckStory" && s.Has("AniFHCheckBad(Clone)"), 10f, "the check's story");
            Assert.False(game.Show().Has("AniFHCheckGood(Clone)"));
            // The story is read first up to the unchanged-look line and then up to the text of the
            // second scene in the checkFashion data, so both lines must appear in that order.
            StorySteps.ReadTo(game, StorySteps.Unchanged("look_line"), "FashionCheckStory", "UpdateStory");
            StorySteps.ReadTo(game, StorySteps.Data("checkFashion")["res_data"]["scenes"][1]["content"].GetValue<string>(), "FashionCheckStory", "UpdateStory");
            game.Do("tap FashionCheckStory UpdateStory");
            Screen screen = game.RunUntil(s => s.Has("FashionCheckComplete(Clone)"), 5f, "the check's result");
            Assert.Equal(StorySteps.Unchanged("look_message"), screen.Label("FashionCheckComplete(Clone)/labelMessage"));
            game.Do("tap FashionCheckComplete(Clone) OnOk");
            game.RunUntilScene("ReadyStory", 10f);

            // the check is done: the stage starts without asking to skip it
            game.Do("wait 1");
            game.Do("tap ReadyStory OnStory");
            game.RunUntil(s => s.Has("StoryUseTicketPop(Clone)"), 5f, "the heart's popup");
            // With no popup here, the finished check is not offered for skipping again.
            Assert.False(game.Show().Has("Popup(Clone)"));
        }
    }

    [Fact]
    public void TheCheckIsAskedForBeforeTheStageAndOnceSkippedIsGoneAfterTheNextLogIn()
    {
        using (Game game = new Game())
        {
            StorySteps.ToRouteStage(game);
            game.Do("tap ReadyStory OnStory");
            Assert.Equal(Text("SC00009"), StorySteps.Popup(game));
            game.Do("tap Popup(Clone) OnNo");
            game.Do("wait 0.5");
            // Answering No neither opens the heart's popup nor sends the skip request.
            Assert.False(game.Show().Has("StoryUseTicketPop(Clone)"));
            Assert.DoesNotContain("/apiScenario/skipFashion", game.Log.ToString());

            game.Do("tap ReadyStory OnStory");
            Assert.Equal(Text("SC00009"), StorySteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            game.RunUntil(s => s.Has("StoryUseTicketPop(Clone)"), 5f, "the heart's popup");

            // the app started again: the server kept the check skipped
            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            StartSteps.TopPageToMyRoom(game);
            game.Do("tap LBM OnClickButton Story");
            // Waits until the stage label equals the SC00001 text with its @d placeholder set to
            // 14, which shows that the love data has loaded.
            game.RunUntil(s => s.Label(HomeSteps.Love + "/labelStage") == Text("SC00001").Replace("@d", "14"), 10f, "the love data");
            game.Do("tap LoveData OnStory");
            game.RunUntilScene("ReadyStory", 10f);
            game.Do("wait 1");
            game.Do("tap ReadyStory OnStory");
            game.RunUntil(s => s.Has("StoryUseTicketPop(Clone)"), 5f, "the heart's popup");
            // Because no message popup comes before the heart's popup, the skip chosen before the
            // restart still holds.
            Assert.False(game.Show().Has("Popup(Clone)/lbMessage"));
        }
    }
}
