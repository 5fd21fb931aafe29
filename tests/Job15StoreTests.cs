// Job 15: the store — avatar items listed by kind, an item's detail, an item bought with coins and then found in
// the closet; item sets; too few coins.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Buys avatar items in the store with coins and checks the balance after each purchase, an item's
/// detail, and the bought dress in the closet. Items and sets that cost more than the coins open
/// the coin shop without sending any purchase, and a set is bought from the set list. Tap commands
/// count rows from 1 while Rows lists count from 0, so "#1" and index 0 are the same row.
/// </summary>
public class Job15StoreTests
{
    [Fact]
    public void AHairThenADressBoughtWithCoinsCostBothPricesAndTheDressIsThenInTheCloset()
    {
        using (Game game = new Game())
        {
            Screen screen = StoreSteps.ToStore(game);
            int shown = game.Exceptions.Count;
            // The starting coins are the base that every later balance is checked against.
            int coins = StoreSteps.Coins(screen);
            Assert.Equal(new[] { ClosetSteps.ItemName("220301"), ClosetSteps.ItemName("220302") }, StoreSteps.Names(screen, StoreSteps.Items));
            int hair = StoreSteps.Price(StoreSteps.Rows(screen, StoreSteps.Items)[0]);
            game.Do("tap " + StoreSteps.Items + "#1 OnBuy");
            game.Do("tap Popup(Clone) OnYes");
            screen = game.RunUntil(s => s.Has("GachaGetItem(Clone)"), 5f, "the bought hair");
            // Only the hair's price comes off the coins.
            Assert.Equal(coins - hair, StoreSteps.Coins(screen));
            game.Do("tap GachaGetItem(Clone) OnClosePop");
            game.Do("wait 0.5");

            screen = StoreSteps.Tab(game, "DR");
            List<Dictionary<string, string>> dresses = StoreSteps.Rows(screen, StoreSteps.Items);
            Assert.Equal(new[] { ClosetSteps.ItemName("220201"), ClosetSteps.ItemName("220202") }, StoreSteps.Names(screen, StoreSteps.Items));
            string dress = dresses[0]["label_name"];
            // The dress's name and price are read before buying, for the detail check and the
            // balance check.
            int price = StoreSteps.Price(dresses[0]);

            game.Do("tap " + StoreSteps.Items + "#1 OnInfo");
            screen = game.RunUntil(s => s.Has("AvatarItemDetail(Clone)"), 5f, "the dress's detail");
            Assert.Equal(dress, screen.Label("AvatarItemDetail(Clone)/_labelName"));
            game.Do("tap AvatarItemDetail(Clone) OnBack");

            game.Do("tap " + StoreSteps.Items + "#1 OnBuy");
            Assert.Equal(StoreSteps.Text("F000005"), game.Show().Label(StoreSteps.Message));
            game.Do("tap Popup(Clone) OnYes");
            screen = game.RunUntil(s => s.Has("GachaGetItem(Clone)"), 5f, "the bought dress");
            // Both prices come off: with 1000 coins, a 200 hair and a 300 dress, the balance reads
            // 500.
            Assert.Equal(coins - hair - price, StoreSteps.Coins(screen));
            Assert.Equal(shown, game.Exceptions.Count);

            game.Do("tap GachaGetItem(Clone) OnMoveCloset");
            game.RunUntil(s => s.Has("MyClothes/_table/" + ClosetSteps.Rows), 10f, "the closet");
            // A closet tutorial may be showing on arrival; it is tapped away only if present.
            if (game.Show().Has("TutorialCloset(Clone)")) game.Do("tap TutorialCloset(Clone)");
            game.Do("tap tabDR");
            // The bought dress is looked for by name anywhere in the list, not at a fixed
            // position.
            game.RunUntil(s => System.Array.IndexOf(ClosetSteps.Names(s, "_table"), dress) >= 0, 5f, "the bought dress among the closet's dresses");
        }
    }

    [Fact]
    public void AnItemOrASetDearerThanTheCoinsOpensTheCoinShopInsteadOfBuying()
    {
        using (Game game = new Game())
        {
            Screen screen = StoreSteps.ToStore(game);
            int coins = StoreSteps.Coins(screen);
            // The second item must cost more than the player has for this test to mean anything.
            Assert.True(StoreSteps.Price(StoreSteps.Rows(screen, StoreSteps.Items)[1]) > coins);

            game.Do("tap " + StoreSteps.Items + "#2 OnBuy");
            Assert.Equal(StoreSteps.Text("CM00033"), game.Show().Label(StoreSteps.Message));
            game.Do("tap Popup(Clone) OnYes");
            // Yes on the CM00033 question opens the coin shop instead of buying; the shop counts
            // as ready once it lists a coin item.
            screen = game.RunUntil(s => StoreSteps.Rows(s, "BuyCoin_Google(Clone)/CoinListItem(Clone)").Count > 0, 5f, "the coin shop");
            game.Do("tap BuyCoin_Google(Clone) OnPopClose");

            StoreSteps.Tab(game, "SET");
            game.Do("tap " + StoreSteps.Sets + "#2 OnBuy");
            game.Do("tap BuySetItem(Clone) OnBuy");
            screen = game.Show();
            Assert.Equal(StoreSteps.Text("CM00033"), screen.Label(StoreSteps.Message));
            // Neither the item nor the set cost anything.
            Assert.Equal(coins, StoreSteps.Coins(screen));
            Assert.DoesNotContain("/apiShop/buyAvatarShopItem", game.Log.ToString());
            Assert.DoesNotContain("/apiShop/buyItem", game.Log.ToString());
        }
    }

    [Fact]
    public void ASetIsBoughtFromTheSetListForItsSalePrice()
    {
        using (Game game = new Game())
        {
            StoreSteps.ToStore(game);
            Screen screen = StoreSteps.Tab(game, "SET");
            int coins = StoreSteps.Coins(screen);
            List<Dictionary<string, string>> sets = StoreSteps.Rows(screen, StoreSteps.Sets);
            Assert.Equal(2, sets.Count);
            int price = StoreSteps.Price(sets[0]);

            game.Do("tap " + StoreSteps.Sets + "#1 OnBuy");
            screen = game.RunUntil(s => s.Has("BuySetItem(Clone)/_labelDetail"), 5f, "the set's contents");
            // The set's contents are shown before the purchase is confirmed.
            Assert.False(string.IsNullOrEmpty(screen.Label("BuySetItem(Clone)/_labelDetail")));
            game.Do("tap BuySetItem(Clone) OnBuy");
            // F000008 confirms that the set was bought, after which exactly its price has come
            // off.
            screen = game.RunUntil(s => s.Label(StoreSteps.Message) == StoreSteps.Text("F000008"), 5f, "the set bought");
            Assert.Equal(coins - price, StoreSteps.Coins(screen));
        }
    }
}
