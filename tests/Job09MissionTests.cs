// Job 9: missions — the mission a stage ends with, its goals listed, one goal cleared for coins, the rest kept by the
// server, and the whole mission cleared leading on to the next story.
using Xunit;

public class Job09MissionTests
{
    /// <summary>
    /// Shorter name for the path prefix of the mission popup's labels.
    /// </summary>
    const string Mission = HomeSteps.Mission;

    [Fact]
    public void AGoalOfTheMissionIsClearedForCoins()
    {
        using (Game game = new Game())
        {
            // ToMission must have fetched the mission from the server. It starts with the talk
            // goal at 3/10 and the diamond goal at 1/5.
            Screen screen = HomeSteps.ToMission(game);
            Assert.Contains("[net] /apiScenario/getMission -> HTTP 200, res_code 200", game.Log.ToString());
            Assert.Equal(HomeSteps.Text("SC00056"), screen.Label(Mission + "_labelText"));
            Assert.Equal("3/10", screen.Label(Mission + "_labelTalk"));
            Assert.Equal("1/5", screen.Label(Mission + "_labelDia"));
            // the mission offers coins (until some are bought)
            game.RunUntil(s => s.Has("BuyCoin_Google(Clone)"), 5f, "the coin offer");
            game.Do("tap BuyCoin_Google(Clone) OnPopClose");

            game.Do("tap StoryMissionPop(Clone) OnTalkClear");
            // Clearing the talk goal asks for 30 coins, filled into @d of SC00020.
            Assert.Equal(HomeSteps.Text("SC00020").Replace("@d", "30"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            // Only the talk goal jumps to 10/10 and gets its clear mark, while the diamond goal
            // stays at 1/5.
            screen = game.RunUntil(s => s.Label(Mission + "_labelTalk") == "10/10", 5f, "the talk goal cleared");
            Assert.Equal("1/5", screen.Label(Mission + "_labelDia"));
            Assert.True(screen.Has(Mission + "_spriteTalkClear"));
            // The top bar shows 70 coins after the 30 asked were paid.
            Assert.Equal("70", screen.Label(Mission + "TOPBAR(Clone)/_labelCoin"));
            Assert.Equal(HomeSteps.Text("SC00021"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");

            // home: the coins spent show in the room
            game.Do("tap StoryMissionPop(Clone) OnHome");
            // The room shows the same 70 coins.
            screen = game.RunUntil(s => game.Scene == "MyRoom" && s.Has(HomeSteps.Room + "/Status/LabelCoin"), 10f, "my room");
            Assert.Equal("70", screen.Label(HomeSteps.Room + "/Status/LabelCoin"));
        }
    }

    [Fact]
    public void AClearedGoalStaysClearedAndTheCoinOfferComesBackWhileNothingWasBought()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMission(game);
            game.RunUntil(s => s.Has("BuyCoin_Google(Clone)"), 5f, "the coin offer");
            game.Do("tap BuyCoin_Google(Clone) OnPopClose");
            game.Do("tap StoryMissionPop(Clone) OnDiaClear");
            // The question's text is not checked here; the call only waits for the popup.
            HomeSteps.Popup(game);
            game.Do("tap Popup(Clone) OnYes");
            game.RunUntil(s => s.Label(Mission + "_labelDia") == "5/5", 5f, "the diamond goal cleared");
            game.Do("tap Popup(Clone) OnOk");
            game.Do("wait 0.5");
            // a cleared goal asks nothing more
            game.Do("tap StoryMissionPop(Clone) OnDiaClear");
            game.Do("wait 0.5");
            Assert.False(game.Show().Has("Popup(Clone)"));

            game.Do("tap StoryMissionPop(Clone) OnHome");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has(HomeSteps.Love + "/labelStage"), 10f, "my room");
            // Opening the mission again shows 5/5 and 3/10, the state the server kept from before.
            Screen screen = HomeSteps.MissionFromLoveData(game);
            Assert.Equal("5/5", screen.Label(Mission + "_labelDia"));
            Assert.Equal("3/10", screen.Label(Mission + "_labelTalk"));
            game.RunUntil(s => s.Has("BuyCoin_Google(Clone)"), 5f, "the coin offer again");
        }
    }

    [Fact]
    public void TheWholeMissionClearedLeadsOnToTheNextStory()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMission(game);
            game.RunUntil(s => s.Has("BuyCoin_Google(Clone)"), 5f, "the coin offer");
            game.Do("tap BuyCoin_Google(Clone) OnPopClose");
            // The complete button is absent until both goals are cleared.
            Assert.False(game.Show().Has(Mission + "_objButtonComplete"));

            game.Do("tap StoryMissionPop(Clone) OnClear");
            Assert.Equal(HomeSteps.Text("SC00020").Replace("@d", "50"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            Screen screen = game.RunUntil(s => s.Label(Mission + "_labelDia") == "5/5", 5f, "both goals cleared");
            Assert.Equal("10/10", screen.Label(Mission + "_labelTalk"));
            game.Do("tap Popup(Clone) OnOk");
            // When the complete button appears, the clear button must be gone.
            screen = game.RunUntil(s => s.Has(Mission + "_objButtonComplete"), 5f, "the complete button");
            Assert.False(screen.Has(Mission + "_objButtonClear"));

            game.Do("tap StoryMissionPop(Clone) OnComplete");
            game.RunUntil(s => s.Has("AniMissionClear01(Clone)"), 10f, "the clear animation");
            // The animation runs for 2.5 seconds before it is skipped.
            game.Do("wait 2.5");
            game.Do("tap AniMissionClear01(Clone) OnSkip");
            game.RunUntilScene("ReadyStory", 10f);
        }
    }
}
