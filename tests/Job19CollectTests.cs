// Job 19: the collection — the items the server lists for the player's cookies, an item or a story exchanged for
// them, and too few cookies refused before any exchange is asked for.
using Xunit;

public class Job19CollectTests
{
    /// <summary>
    /// Puts a cookie count into the E000046 text, the form every count label on the collection
    /// screen is checked against.
    /// </summary>
    static string Cookies(string n) { return GachaSteps.Text("E000046").Replace("@d", n); }

    /// <summary>
    /// The expected confirmation is E000042 with "cookie" as the currency, the item's name and the
    /// number of cookies needed.
    /// </summary>
    static string Question(string name, string need)
    {
        return GachaSteps.Text("E000042").Replace("@s1", "cookie").Replace("@s2", name).Replace("@d", need);
    }

    [Fact]
    public void ALoveTicketIsExchangedForSixtyOfTheHundredCookies()
    {
        using (Game game = new Game())
        {
            Screen screen = GachaSteps.ToCollect(game);
            int exceptions = game.Exceptions.Count;
            // 100 cookies at the start; item 1 needs 60, and item 4 needs 200, more than is held.
            Assert.Equal(Cookies("100"), screen.Label("CollectMain/_labelTotalCnt"));
            Assert.Equal(Cookies("60"), screen.Label("CollectMain/Item01/_labelNeedCnt"));
            Assert.Equal("x3", screen.Label("CollectMain/Item01/_labelCnt"));
            Assert.Equal(Cookies("200"), screen.Label("CollectMain/Item04/_labelNeedCnt"));
            // Only four items are listed.
            Assert.False(screen.Has("CollectMain/Item05"));

            game.Do("tap Item01 OnBuy");
            Assert.Equal(Question(StartSteps.ItemName("300001"), "60"), game.Show().Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnYes");
            // 100 - 60 leaves 40, the count the wait looks for.
            screen = game.RunUntil(s => s.Label("CollectMain/_labelTotalCnt") == Cookies("40"), 5f, "the exchange");
            Assert.Equal(GachaSteps.Text("E000043").Replace("@s", StartSteps.ItemName("300001")), screen.Label("Popup(Clone)/lbMessage"));
            Assert.Equal(exceptions, game.Exceptions.Count);
        }
    }

    [Fact]
    public void AnExchangedStoryOpensAndItsSlotThenLeadsToTheEvent()
    {
        using (Game game = new Game())
        {
            GachaSteps.ToCollect(game);
            game.Do("tap Item03 OnBuy");
            game.Do("tap Popup(Clone) OnYes");
            // The story in Item03 costs all 100 cookies, leaving 0.
            Screen screen = game.RunUntil(s => s.Label("CollectMain/_labelTotalCnt") == Cookies("0"), 5f, "the exchange");
            Assert.Equal(GachaSteps.Text("E000045").Replace("@s", GachaSteps.Column("t_collect_items", "item_id", "500001", "name")),
                screen.Label("Popup(Clone)/lbMessage"));
            Assert.True(screen.Has("CollectMain/Item03/_objBtnMove"));
            Assert.False(screen.Has("CollectMain/Item03/_objBtnBuy"));
            // Item04 keeps its buy button even with no cookies left; the refusal comes only after
            // confirming, as the last test shows.
            Assert.True(screen.Has("CollectMain/Item04/_objBtnBuy"));

            game.Do("tap Popup(Clone) OnOk");
            // The slot now shows its move button, and the same OnBuy handler leads to the event
            // for the exchanged story.
            game.Do("tap Item03 OnBuy");
            game.RunUntilScene("Event", 10f);
        }
    }

    [Fact]
    public void TooFewCookiesIsRefusedWithoutAskingTheServer()
    {
        using (Game game = new Game())
        {
            GachaSteps.ToCollect(game);
            // Item04 needs 200 cookies, and only 100 are held.
            game.Do("tap Item04 OnBuy");
            game.Do("tap Popup(Clone) OnYes");
            string refused = GachaSteps.Text("E000044").Replace("@s", "cookie");
            Screen screen = game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == refused, 5f, "the answer");
            Assert.Equal(Cookies("100"), screen.Label("CollectMain/_labelTotalCnt"));
            // No exchange request was sent, and the count is unchanged.
            Assert.Equal(0, GachaSteps.Requests(game, "/apiEvent/collectionExchange"));
        }
    }
}
