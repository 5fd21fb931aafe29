// Job 24: the ranking — the charm, nice, tea time and quiz rankings listed from the server with their rewards, the
// player's own place among them, and a visit to another player's room from a row.
using Xunit;

public class Job24RankingTests
{
    const string Row = "RankingListItem(Clone)";

    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    [Fact]
    public void TheRankingsListThePlayersWithThePlayersOwnPlace()
    {
        using (Game game = new Game())
        {
            Screen screen = BoardSteps.ToRanking(game);
            Assert.Equal(new[] { "Mina", "Sora", "Jun", "Mia" }, FriendSteps.Labels(screen, "label_name"));
            Assert.Equal(new[] { "Charm 120", "Charm 95", "Charm 80", "Charm 0" }, FriendSteps.Labels(screen, "label_charm"));
            // the first three places show a medal, the others their number: the player is fourth
            Assert.Equal(new[] { "4" }, FriendSteps.Labels(screen, "label_rank"));
            Assert.Equal(StartSteps.ItemName("300002"), screen.Label("Tab/Charm/_labelRewards[0]"));
            Assert.Equal("2nd to 10th", screen.Label("Tab/Charm/_labelRankings[1]"));
            // the charm ranking writes no line of the player's own place
            Assert.True(screen.Has("Tab/Charm/_labelRank"));
            Assert.Null(screen.Label("Tab/Charm/_labelRank"));

            screen = BoardSteps.RankingTab(game, 1, "Nice");
            Assert.Equal(new[] { "Sora", "Mina", "Jun", "Mia" }, FriendSteps.Labels(screen, "label_name"));
            Assert.Equal(Text("ETC00014").Replace("@d1", "4").Replace("@d2", "0"), screen.Label("Tab/Nice/_labelRank"));

            // a player not yet ranked in a mini game: listed with "-" in place of the number
            screen = BoardSteps.RankingTab(game, 2, "TeaTime");
            Assert.Equal(new[] { "Jun", "Mina", "Sora", "Mia" }, FriendSteps.Labels(screen, "label_name"));
            Assert.Equal(new[] { "Score 5200", "Score 4100", "Score 3900", "Score 0" }, FriendSteps.Labels(screen, "label_score"));
            Assert.Equal(new[] { "-" }, FriendSteps.Labels(screen, "label_rank"));
            Assert.Empty(FriendSteps.Labels(screen, "label_charm"));
            Assert.Equal(Text("ETC00013").Replace("@d1", "0").Replace("@d2", "0"), screen.Label("Tab/TeaTime/_labelRank"));

            screen = BoardSteps.RankingTab(game, 3, "Quiz");
            Assert.Equal(new[] { "Sora", "Jun", "Mina", "Mia" }, FriendSteps.Labels(screen, "label_name"));
            Assert.Equal("Score 980", screen.Label(Row + "/label_score"));
            Assert.Contains("[net] /apiRanking/gDialog -> HTTP 200, res_code 200", game.Log.ToString());
        }
    }

    [Fact]
    public void AnotherPlayersRowAsksBeforeOpeningTheirRoomAndTheOwnRowDoesNothing()
    {
        using (Game game = new Game())
        {
            BoardSteps.ToRanking(game);
            game.Do("tap " + Row + "#4 OnVisit");
            game.Do("wait 0.5");
            Assert.False(game.Show().Has("Popup(Clone)"));

            game.Do("tap " + Row + "#2 OnVisit");
            Screen screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the question");
            Assert.Equal(Text("FR00016").Replace("@s", "Sora"), screen.Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnYes");
            game.RunUntilScene("FriendRoom", 10f);
            // on a fresh server, the friend list never opened: the user the ranking names is known
            screen = game.RunUntil(s => s.Label("FriendRoom/_labelNickname") == "Sora", 5f, "Sora's room");
            Assert.Equal("95", screen.Label("FriendRoom/_labelBueaty"));
        }
    }
}
