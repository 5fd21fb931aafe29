// Job 17: buying coins and sale packages — the coin list, a purchase through the billing stand-in (unpaid: no coins,
// the failure popup; paid only by this class's own in-process test), and a sale package bought with coins.
using System.Collections.Generic;
using Xunit;

public class Job17CoinsTests
{
    /// <summary>
    /// Path of every coin pack row under the coin list; StoreSteps.Rows gives one dictionary of
    /// label names to texts for each row found there.
    /// </summary>
    const string Packs = "BuyCoin_Google(Clone)/CoinListItem(Clone)";

    /// <summary>
    /// Opens the store and then the coin list from the top bar, and waits until exactly four packs
    /// are shown. After that wait succeeds, it pauses half a second and reads the screen afresh, so
    /// the labels returned come from a later screen than the one the wait matched.
    /// </summary>
    static List<Dictionary<string, string>> ToCoinList(Game game)
    {
        StoreSteps.ToStore(game);
        game.Do("tap TOPBAR(Clone) onTopCoin");
        game.RunUntil(s => StoreSteps.Rows(s, Packs).Count == 4, 5f, "the coin packs");
        game.Do("wait 0.5");
        return StoreSteps.Rows(game.Show(), Packs);
    }

    [Fact]
    public void ACoinPackChosenGoesToTheStoreWhichAnswersUnpaidSoNoCoinsAreAdded()
    {
        using (Game game = new Game())
        {
            List<Dictionary<string, string>> packs = ToCoinList(game);
            // Row index 1 is the second pack, the same one tapped below as CoinListItem(Clone)#2,
            // so the tap selector counts from 1 where the list counts from 0.
            Assert.Equal(StoreSteps.Row("t_coin", "coin_id", "900001", "name"), packs[1]["_labelCoin"]);
            Assert.Equal(StoreSteps.Text("ETC00019").Replace("@d", "10"), packs[1]["_labelBonus"]);
            // Coin count before the purchase, the baseline every later coin check compares
            // against.
            int coins = StoreSteps.Coins(game.Show());

            game.Do("tap CoinListItem(Clone)#2");
            // The confirmation names the pack's coin_cnt from the same table row the label was
            // checked against.
            Assert.Equal(StoreSteps.Text("CM00011").Replace("@d", StoreSteps.Row("t_coin", "coin_id", "900001", "coin_cnt")), game.Show().Label(StoreSteps.Message));
            game.Do("tap Popup(Clone) OnYes");
            Screen screen = game.RunUntil(s => s.Label(StoreSteps.Message) == StoreSteps.Text("US000019"), 5f, "the purchase failed");
            Assert.Equal(coins, StoreSteps.Coins(screen));
            // No charge request is logged: with the purchase failed, the client never asks the
            // server to charge.
            Assert.DoesNotContain("/apiPayment/chargeCoin", game.Log.ToString());

            // the billing service's answer that a purchase was paid is reached by no touch
            game.Do("tap Popup(Clone) OnOk");
            // The pipe-separated argument carries the pack's a_payment_id in its fourth field. The
            // coins and the log are then checked as before, showing that this call alone credits
            // nothing.
            game.Do("tap GameManager purchaseSuccessful_SK p|e|t|" + StoreSteps.Row("t_coin", "coin_id", "900001", "a_payment_id") + "|r");
            game.Do("wait 1");
            Assert.Equal(coins, StoreSteps.Coins(game.Show()));
            Assert.DoesNotContain("/apiPayment/responseCoin", game.Log.ToString());
        }
    }

    [Fact]
    public void AClosetSpacePackageBoughtWithCoinsWidensTheCloset()
    {
        using (Game game = new Game())
        {
            Screen screen = StoreSteps.ToStore(game);
            string places = screen.Label("_fashion_table/_labelClothCnt");
            // The label holds used and total places around a slash; for "12/50" the text after the
            // slash gives max = 50.
            int max = int.Parse(places.Substring(places.IndexOf('/') + 1));
            int coins = StoreSteps.Coins(screen);
            StoreSteps.Tab(game, "ITEM");
            game.Do("tap ClosetSpace OnBuy");
            screen = game.RunUntil(s => !string.IsNullOrEmpty(s.Label("BuySaleItems(Clone)/_labelDetail")), 5f, "the closet space sale");
            Assert.Equal(StoreSteps.Row("t_sales", "sale_id", "410101", "contents"), screen.Label("BuySaleItems(Clone)/_labelDetail"));
            // The price label carries a [FFFFFF] colour prefix, which is stripped before parsing.
            int price = int.Parse(screen.Label("BuySaleItems(Clone)/_labelAllCoin").Replace("[FFFFFF]", string.Empty));

            game.Do("tap BuySaleItems(Clone) OnBuy");
            // cnt is how many places the package adds; the message must read from max to max +
            // more, e.g. from 50 to 60 for a cnt of 10.
            int more = int.Parse(StoreSteps.Row("t_sales", "sale_id", "410101", "cnt"));
            screen = game.RunUntil(s => s.Has(StoreSteps.Message), 5f, "the closet widened");
            Assert.Equal(StoreSteps.Text("C000017").Replace("@d1", max.ToString()).Replace("@d2", (max + more).ToString()), screen.Label(StoreSteps.Message));
            // The coins fall by exactly the price shown on the sale popup.
            Assert.Equal(coins - price, StoreSteps.Coins(screen));
        }
    }

    [Fact]
    public void WhenTheBillingServiceAnswersPaidTheServerChargesThePackAndTheCoinsRise()
    {
        // InProcess runs the game inside the test process, which the direct UnityEngine.GameObject
        // calls below need.
        using (Game game = Game.InProcess())
        {
            List<Dictionary<string, string>> packs = ToCoinList(game);
            int coins = StoreSteps.Coins(game.Show());
            // For a bonus label such as "+10 coins", Trim drops the plus and the text before the
            // first space gives 10.
            int bonus = int.Parse(packs[1]["_labelBonus"].Trim('+').Split(' ')[0]);
            string product = StoreSteps.Row("t_coin", "coin_id", "900001", "a_payment_id");

            // Only this test answers in Google Play billing's place, on the object the purchase manager gives its
            // purchases to: billing is supported, nothing is owned yet, and the product bought was paid.
            UnityEngine.GameObject billing = UnityEngine.GameObject.Find("GameManager/_purchaseManager");
            billing.GetComponent<csGoogleIABMGR>().billingSupportedEvent();
            // This is the same pack as in the unpaid test: the second row, whose product is the
            // a_payment_id read above.
            game.Do("tap CoinListItem(Clone)#2");
            game.Do("tap Popup(Clone) OnYes");
            billing.SendMessage("queryInventorySucceededEvent", new List<GooglePurchase>());
            billing.SendMessage("purchaseSucceededEvent", new GooglePurchase { productId = product, orderId = "test-order-1",
                originalJson = "{}", signature = "test-signature", purchaseState = GooglePurchase.GooglePurchaseState.Purchased });

            Screen screen = game.RunUntil(s => s.Label(StoreSteps.Message) == StoreSteps.Text("US000020"), 5f, "the coins added");
            // The server's coin response call must come back with res_code 200 before the coins
            // are checked.
            Assert.Contains("[net] /apiPayment/responseCoin -> HTTP 200, res_code 200", game.Log.ToString());
            int pack = int.Parse(StoreSteps.Row("t_coin", "coin_id", "900001", "coin_cnt"));
            // The credit is the pack's coin_cnt plus the bonus read from the list; with 100 coins,
            // a pack of 500 and a bonus of 10, the bar reads 610.
            Assert.Equal(coins + pack + bonus, StoreSteps.Coins(screen));
        }
    }
}
