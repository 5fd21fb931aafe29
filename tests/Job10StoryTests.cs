// Job 10: a story stage — ReadyStory, LoadStory and Story: a heart spent, the lines typed out, an answer chosen and
// sent, what follows as the answer leads (the stage cleared and the route choice, the scene read again, a mission),
// the hearts running out, a love ticket and a love scope used through their popups, the work choice and the ending.
using Xunit;

public class Job10StoryTests
{
    /// <summary>
    /// Shortcut for the story texts read through StorySteps.
    /// </summary>
    static string Text(string key) { return StorySteps.Text(key); }

    [Fact]
    public void TheGoodAnswerClearsTheStageAndOpensTheRouteChoice()
    {
        using (Game game = new Game())
        {
            Screen screen = StorySteps.ToReadyStory(game);
            // The stage label is two texts joined: SC00001 with @d as 1, then SC00043 with @d as
            // 0.
            Assert.Equal(Text("SC00001").Replace("@d", "1") + Text("SC00043").Replace("@d", "0"), screen.Label("ReadyStory/_labelStage"));
            game.Do("tap ReadyStory OnStory");
            screen = game.RunUntil(s => s.Has("StoryUseTicketPop(Clone)"), 5f, "the heart's popup");
            Assert.Equal(Text("SC00054"), screen.Label("StoryUseTicketPop(Clone)/_labelText"));
            game.Do("tap StoryUseTicketPop(Clone) OnStory");
            // the first line is typed out, then shown whole
            string first = StorySteps.Content(1);
            // The wait stops at the first non-empty text, so the line is caught while it is being
            // typed: shorter than the full line and its prefix. The caught text is passed as the
            // assert's message, so a failure shows it.
            screen = game.RunUntil(s => game.Scene == "Story" && !string.IsNullOrEmpty(s.Label(StorySteps.Line)), 10f, "the first line");
            Assert.True(screen.Label(StorySteps.Line).Length < first.Length && first.StartsWith(screen.Label(StorySteps.Line)), screen.Label(StorySteps.Line));
            StorySteps.ReadTo(game, first);

            screen = StorySteps.ToChoice(game);
            for (int i = 1; i <= 3; i++) Assert.Equal(StorySteps.Answer(i), screen.Label("Story/Choice" + i));
            // Without the scope, no butterfly marks an answer.
            Assert.False(screen.Has("Story/Butterfly1"));
            StorySteps.Choose(game, 1);
            StorySteps.ReadTo(game, StorySteps.Content(6));
            game.Do("tap Story UpdateToStory");
            screen = game.RunUntil(s => s.Has("StoryStageClear(Clone)"), 10f, "the stage clear");
            Assert.Equal(Text("SC00047").Replace("@d", "1"), screen.Label("StoryStageClear(Clone)/labelText"));

            game.Do("tap StoryStageClear(Clone) OnNextStory");
            screen = game.RunUntilScene("ChangeRoot", 10f);
            Assert.True(screen.Has("ChangeRoot/OpenNormal") && screen.Has("ChangeRoot/OpenHappy"), "both routes open");
            game.Do("tap ChangeRoot OnHappy");
            // The route's popup is SC00030 with @s filled by SC00034.
            Assert.Equal(Text("SC00030").Replace("@s", Text("SC00034")), StorySteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");
            screen = game.RunUntil(s => game.Scene == "ReadyStory" && s.Has("ReadyStory/_labelStage"), 10f, "the route's stage");
            Assert.Equal(Text("SC00001").Replace("@d", "14") + Text("SC00043").Replace("@d", "0"), screen.Label("ReadyStory/_labelStage"));
            // Only exceptions whose text names csStory, csReadyStory or csChangeRoot fail the
            // test; exceptions from other classes are not checked here.
            Assert.Empty(game.Exceptions.FindAll(e => e.Contains("csStory") || e.Contains("csReadyStory") || e.Contains("csChangeRoot")));
        }
    }

    [Fact]
    public void TheSecondAnswerReadsTheSceneAgainForAHeartAndTheThirdBringsAMission()
    {
        using (Game game = new Game())
        {
            StorySteps.ToReadyStory(game);
            StorySteps.StartStage(game);
            StorySteps.ToChoice(game);
            StorySteps.Choose(game, 2);
            game.Do("tap Story UpdateToStory");
            Screen screen = game.RunUntil(s => s.Has("StoryUseTicketPop(Clone)"), 10f, "the next scene's heart");
            Assert.Equal(Text("SC00010"), screen.Label("StoryUseTicketPop(Clone)/_labelText"));
            game.Do("tap StoryUseTicketPop(Clone) OnStory");
            StorySteps.ReadTo(game, StorySteps.Content(1));

            StorySteps.ToChoice(game);
            StorySteps.Choose(game, 3);
            StorySteps.ReadTo(game, StorySteps.Content(6));
            game.Do("tap Story UpdateToStory");
            game.RunUntil(s => s.Has("StoryStageClear(Clone)"), 10f, "the stage clear");
            game.Do("tap StoryStageClear(Clone) OnNextStory");
            // After answer 3, the stage clear leads to MyRoom and not to ChangeRoot. The love data
            // shows stage 2.
            screen = game.RunUntil(s => game.Scene == "MyRoom" && s.Label(HomeSteps.Love + "/labelStage") != null, 10f, "back in my room");
            Assert.Equal(Text("SC00001").Replace("@d", "2"), screen.Label(HomeSteps.Love + "/labelStage"));
            // the mission the answer brought comes before the next stage
            game.Do("tap LoveData OnStory");
            game.RunUntilScene("Animation", 10f);
        }
    }

    [Fact]
    public void WhenTheHeartsRunOutALoveTicketIsBoughtAndSpentThroughItsPopup()
    {
        using (Game game = new Game())
        {
            StorySteps.ToReadyStory(game);
            StorySteps.StartStage(game);
            // The loop runs with heart at 3, 2 and 1, so three hearts are spent before the fourth
            // answer 2.
            for (int heart = 3; heart > 0; heart--)
            {
                StorySteps.ToChoice(game);
                StorySteps.Choose(game, 2);
                game.Do("tap Story UpdateToStory");
                game.RunUntil(s => s.Has("StoryUseTicketPop(Clone)"), 10f, "the next scene's heart");
                game.Do("tap StoryUseTicketPop(Clone) OnStory");
                StorySteps.ReadTo(game, StorySteps.Content(1));
            }
            StorySteps.ToChoice(game);
            StorySteps.Choose(game, 2);
            game.Do("tap Story UpdateToStory");
            Assert.Equal(Text("SC00012"), StorySteps.Popup(game));
            game.Do("tap Popup(Clone) OnNo");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Label(HomeSteps.Love + "/labelStage") != null, 10f, "back in my room");

            // the app started again (the server kept the hearts spent): no heart and no love ticket left to start the
            // stage, so one is bought and spent
            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            StartSteps.TopPageToMyRoom(game);
            game.Do("tap LBM OnClickButton Story");
            game.RunUntil(s => s.Label(HomeSteps.Love + "/labelStage") != null, 10f, "the love data");
            game.Do("tap LoveData OnStory");
            game.RunUntilScene("ReadyStory", 10f);
            game.Do("tap ReadyStory OnStory");
            // Starting the stage now asks SC00012 at once, because no heart is left.
            Assert.Equal(Text("SC00012"), StorySteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            game.RunUntil(s => !string.IsNullOrEmpty(s.Label("BuySaleItems(Clone)/_labelDetail")), 5f, "the love ticket's sale");
            game.Do("tap BuySaleItems(Clone) OnBuy");
            game.RunUntil(s => s.Has("Popup(Clone)/imgbtnOk"), 5f, "the purchase");
            game.Do("tap Popup(Clone) OnOk");
            Screen screen = game.RunUntil(s => s.Has("StoryUseTicketPop(Clone)"), 5f, "the love ticket's popup");
            // The use popup now shows SC00055, where a heart gave SC00054, and the ticket is spent
            // from it.
            Assert.Equal(Text("SC00055"), screen.Label("StoryUseTicketPop(Clone)/_labelText"));
            game.Do("tap StoryUseTicketPop(Clone) OnStory");
            game.RunUntilScene("Story", 10f);
            screen = StorySteps.ReadTo(game, StorySteps.Content(1));
            // After the bought ticket is spent, the ticket label reads SC00002 with @d as 0.
            Assert.Equal(Text("SC00002").Replace("@d", "0"), screen.Label("Story/_labelTicket"));
        }
    }

    [Fact]
    public void AMiracleTicketAndALoveScopeAreBoughtWhenNoneIsLeftAndUsed()
    {
        using (Game game = new Game())
        {
            StorySteps.ToReadyStory(game);
            // Each item takes the same steps. With none owned, its button asks SC00008; Yes leads
            // to the sale, then the purchase is made. The button, tapped again, opens the use
            // popup: SC00007 for the miracle, SC00006 for the scope.
            foreach (string item in new[] { "Miracle", "Scope" })
            {
                game.Do("tap ReadyStory On" + item);
                Assert.Equal(Text("SC00008"), StorySteps.Popup(game));
                game.Do("tap Popup(Clone) OnYes");
                game.RunUntil(s => !string.IsNullOrEmpty(s.Label("BuySaleItems(Clone)/_labelDetail")), 5f, "the item's sale");
                game.Do("tap BuySaleItems(Clone) OnBuy");
                game.RunUntil(s => s.Has("Popup(Clone)/imgbtnOk"), 5f, "the purchase");
                game.Do("tap Popup(Clone) OnOk");
                game.Do("wait 0.5");
                game.Do("tap ReadyStory On" + item);
                Screen pop = game.RunUntil(s => s.Has("StoryUseItem(Clone)"), 5f, "the item's popup");
                Assert.Equal(Text(item == "Miracle" ? "SC00007" : "SC00006"), pop.Label("StoryUseItem(Clone)/_labelText"));
                game.Do("tap StoryUseItem(Clone) OnYes");
                // An item counts as in use once its button shows the effect object and the use
                // popup is gone.
                game.RunUntil(s => s.Has("ReadyStory/_btn" + item + "/_objEffect") && !s.Has("StoryUseItem(Clone)"), 5f, "the item in use");
            }

            // with the miracle the stage opens without a heart, the scope marks the best answer, and the scene is
            // read again without a heart
            game.Do("tap ReadyStory OnStory");
            game.RunUntilScene("Story", 10f);
            StorySteps.ReadTo(game, StorySteps.Content(1));
            Screen screen = StorySteps.ToChoice(game);
            // Butterfly1 appears alone, on the first answer.
            Assert.True(screen.Has("Story/Butterfly1"));
            Assert.False(screen.Has("Story/Butterfly2") || screen.Has("Story/Butterfly3"));
            StorySteps.Choose(game, 2);
            game.Do("tap Story UpdateToStory");
            screen = StorySteps.ReadTo(game, StorySteps.Content(1));
            Assert.False(screen.Has("StoryUseTicketPop(Clone)"));
        }
    }

    [Fact]
    public void TheRouteLeadsToTheWorkChoiceAndTheLastStageToTheEnding()
    {
        using (Game game = new Game())
        {
            StorySteps.ToRouteStage(game);
            game.Do("tap ReadyStory OnStory");
            Assert.Equal(Text("SC00009"), StorySteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            game.RunUntil(s => s.Has("StoryUseTicketPop(Clone)"), 5f, "the heart's popup");
            game.Do("tap StoryUseTicketPop(Clone) OnStory");
            game.RunUntilScene("Story", 10f);
            // ReadStage reads stage 1 of the route through to its clear popup.
            StorySteps.ReadStage(game, 1);
            game.Do("tap StoryStageClear(Clone) OnNextStory");
            // the one work the stage opened: the proposal; the wedding and the honeymoon stay closed
            Screen screen = game.RunUntil(s => game.Scene == "ChangeWork" && !s.Has("ChangeWork/OpenWedding"), 10f, "the work choice");
            Assert.True(screen.Has("ChangeWork/OpenPropose"));
            Assert.False(screen.Has("ChangeWork/OpenHoney"));
            // a closed ending costs more coins than the player has
            game.Do("tap ChangeWork OnWedding");
            // The price is the sale_coin of sale 400031 in t_sales, filled into @d of SC00032, and
            // @s is filled with SC00037.
            Assert.Equal(Text("SC00032").Replace("@d", GachaSteps.Column("t_sales", "sale_id", "400031", "sale_coin")).Replace("@s", Text("SC00037")), StorySteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            // Saying yes must end in the CM00033 popup, which is refused with No.
            game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == Text("CM00033"), 5f, "too few coins");
            game.Do("tap Popup(Clone) OnNo");
            game.Do("wait 0.5");
            game.Do("tap ChangeWork OnPropose");
            // The proposal's popup is SC00033 with SC00036 as @s. It has only an OK button.
            Assert.Equal(Text("SC00033").Replace("@s", Text("SC00036")), StorySteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");
            screen = game.RunUntil(s => game.Scene == "ReadyStory" && s.Has("ReadyStory/_labelStage"), 10f, "the ending's stage");
            Assert.Equal(Text("SC00001").Replace("@d", "16") + Text("SC00043").Replace("@d", "0"), screen.Label("ReadyStory/_labelStage"));

            StorySteps.StartStage(game);
            StorySteps.ToChoice(game);
            StorySteps.Choose(game, 3);
            StorySteps.ReadTo(game, StorySteps.Content(6));
            game.Do("tap Story UpdateToStory");
            // On the last stage, answer 3 shows the album picture in place of the stage clear
            // popup.
            game.RunUntil(s => s.Has("AlbumStealImage(Clone)"), 10f, "the story's last picture");
            Assert.False(game.Show().Has("StoryStageClear(Clone)"));
            game.Do("tap AlbumStealImage(Clone) OnClosePop");
            // the ending read is the proposal; the other two are offered
            screen = game.RunUntil(s => game.Scene == "Ending" && s.Label("StoryBuyAnotherEndingPop(Clone)/_labelText") != null, 10f, "the ending");
            // The ending offer names CM00029 through @s of SC00026 and lists Ending1 and Ending2.
            Assert.Equal(Text("SC00026").Replace("@s", Text("CM00029")), screen.Label("StoryBuyAnotherEndingPop(Clone)/_labelText"));
            Assert.True(screen.Has("StoryBuyAnotherEndingPop(Clone)/list_manager/Ending1") && screen.Has("StoryBuyAnotherEndingPop(Clone)/list_manager/Ending2"));
            game.Do("tap StoryBuyAnotherEndingPop(Clone) OnClose");
            game.Do("wait 0.5");
            game.Do("tap StoryEndingPop(Clone) OnRestart");
            // Restarting asks SC00028. Yes returns to my room with the love data back at stage 1.
            Assert.Equal(Text("SC00028"), StorySteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            screen = game.RunUntil(s => game.Scene == "MyRoom" && s.Label(HomeSteps.Love + "/labelStage") != null, 10f, "my room");
            Assert.Equal(Text("SC00001").Replace("@d", "1"), screen.Label(HomeSteps.Love + "/labelStage"));
        }
    }
}
