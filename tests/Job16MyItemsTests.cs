// Job 16: my items — the user's items with their counts, one used and its effect, items and recommended packages
// bought with coins.
using Xunit;

/// <summary>
/// Opens my items through the store's ITEM tab and checks the items' titles and counts, using a
/// love ticket, buying candies twice with the count and coins checked after each purchase, a candy
/// that cannot be used, and buying the recommended package. Counts are read from each item row
/// under MyItemsTop and compared with the SC00061 text that Have fills in.
/// </summary>
public class Job16MyItemsTests
{
    const string Rows = "MyItemsTop";

    /// <summary>
    /// row is the item's object name under MyItemsTop, such as Candy.
    /// </summary>
    static string Count(Screen screen, string row) { return screen.Label(Rows + "/" + row + "/_labelHaveCnt"); }

    static string Have(string count) { return StoreSteps.Text("SC00061").Replace("@d", count); }

    static Screen ToMyItems(Game game)
    {
        StoreSteps.ToStore(game);
        return StoreSteps.Tab(game, "ITEM");
    }

    [Fact]
    public void ALoveTicketUsedFromMyItemsTakesThePlayerToTheirRoomToUseIt()
    {
        using (Game game = new Game())
        {
            Screen screen = ToMyItems(game);
            Assert.Equal(StartSteps.ItemName("300001"), screen.Label(Rows + "/LoveTicket/_labelTitle"));
            Assert.Equal(StartSteps.ItemName("300003"), screen.Label(Rows + "/Candy/_labelTitle"));
            Assert.Equal(Have("0"), Count(screen, "LoveTicket"));

            game.Do("tap LoveTicket OnUse");
            screen = game.RunUntil(s => s.Has("UseItem(Clone)"), 5f, "the use question");
            Assert.Equal(StoreSteps.Text("F000011"), screen.Label("UseItem(Clone)/_labelQuestion"));
            // Using a love ticket leads to the MyRoom scene.
            game.Do("tap UseItem(Clone) OnUse");
            game.RunUntilScene("MyRoom", 10f);
        }
    }

    [Fact]
    public void CandiesBoughtTwiceAddUpAndCostBothPricesButCannotBeUsedWhileTheHeartsAreFull()
    {
        using (Game game = new Game())
        {
            Screen screen = ToMyItems(game);
            int coins = StoreSteps.Coins(screen);
            // pack is the number of candies one purchase adds, taken from the cnt column of sale
            // 410002; spent adds up the prices paid.
            int pack = int.Parse(StoreSteps.Row("t_sales", "sale_id", "410002", "cnt")), spent = 0;
            for (int bought = 1; bought <= 2; bought++)
            {
                game.Do("tap Candy OnBuy");
                game.RunUntil(s => !string.IsNullOrEmpty(s.Label("BuySaleItems(Clone)/_labelDetail")), 5f, "the candy sales");
                // The price is read after num2items[1] is tapped, so it is the total for that
                // choice.
                game.Do("tap num2items[1]");
                screen = game.Show();
                // The [FFFFFF] text is removed first because int.Parse cannot read it.
                int price = int.Parse(screen.Label("BuySaleItems(Clone)/_labelAllCoin").Replace("[FFFFFF]", string.Empty));
                game.Do("tap BuySaleItems(Clone) OnBuy");
                // the count the server keeps for the player, and the coins it keeps, after each purchase
                screen = game.RunUntil(s => s.Label(StoreSteps.Message) == StoreSteps.Text("CM00006") && Count(s, "Candy") != Have(((bought - 1) * pack).ToString()), 5f, "the candies bought");
                // The wait also required the count to differ from the previous total: with a pack
                // of 5, the first round waits past 0 and expects 5, and the second waits past 5
                // and expects 10.
                Assert.Equal(Have((bought * pack).ToString()), Count(screen, "Candy"));
                spent += price;
                // Coins drop by the sum of both prices, not just the latest one.
                Assert.Equal(coins - spent, StoreSteps.Coins(screen));
                game.Do("tap Popup(Clone) OnOk");
                game.Do("wait 0.5");
            }

            game.Do("tap Candy OnUse");
            game.Do("tap UseItem(Clone) OnUse");
            // Instead of being used, the candy brings the I000017 message, and no useCandy request
            // is sent.
            Assert.Equal(StoreSteps.Text("I000017"), game.Show().Label(StoreSteps.Message));
            Assert.DoesNotContain("/apiShop/useCandy", game.Log.ToString());
        }
    }

    [Fact]
    public void TheRecommendedPackageForThePartnerIsBoughtForItsSalePrice()
    {
        using (Game game = new Game())
        {
            ToMyItems(game);
            game.Do("tap Recommand OnUse");
            Screen screen = game.RunUntil(s => s.Has("MyItemRecommandList(Clone)/_labelAllCoin"), 5f, "the recommended package");
            // The starting coins and the package total both come from the package popup itself;
            // the total carries the same [FFFFFF] text as the candy price.
            int coins = int.Parse(screen.Label("MyItemRecommandList(Clone)/_labelMyCoin"));
            int price = int.Parse(screen.Label("MyItemRecommandList(Clone)/_labelAllCoin").Replace("[FFFFFF]", string.Empty));
            game.Do("tap MyItemRecommandList(Clone) OnBuy");
            screen = game.RunUntil(s => s.Label(StoreSteps.Message) == StoreSteps.Text("CM00006"), 5f, "the package bought");
            Assert.Equal(coins - price, StoreSteps.Coins(screen));
            game.Do("tap Popup(Clone) OnOk");

            game.Do("tap TOPBAR(Clone) onTopCoin");
            screen = game.RunUntil(s => s.Has("BuyCoin_Google(Clone)/_labelCoin"), 5f, "the coins");
            // The coin shop opened from the top bar shows the same remaining balance.
            Assert.Equal((coins - price).ToString(), screen.Label("BuyCoin_Google(Clone)/_labelCoin"));
        }
    }
}
