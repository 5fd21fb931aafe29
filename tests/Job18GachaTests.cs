// Job 18: the gacha — a draw with a premium ticket or with gacha points, played through the Animation scene, the item
// drawn shown and then found in the closet; the story gacha drawn with a story ticket and its collection sheet.
using Xunit;

public class Job18GachaTests
{
    const string Premium = "230201";   // the premium draw's item (stubs/GameServer/data/apiGacha/getGachaItem.json)
    const string ByPoints = "230301";  // the item a draw paid with points gives

    static string Charm(string itemId)
    {
        string ability = GachaSteps.Column("t_avatar_item", "item_id", itemId, "ability");
        return GachaSteps.Text("G000011").Replace("@d1", ability).Replace("@d2", ability);
    }

    [Fact]
    public void APremiumTicketDrawShowsTheItemWhichIsThenInTheCloset()
    {
        using (Game game = new Game())
        {
            Screen screen = GachaSteps.ToGachaTop(game);
            // Exceptions are counted only after the gacha top is reached, so the final check
            // catches just those raised by the draw and the closet visit.
            int exceptions = game.Exceptions.Count;
            // One premium ticket at the start; the draw below spends it, so the count reads 0
            // afterwards.
            Assert.Equal("1", screen.Label("GachaTop(Clone)/_labelPreGachaNum"));

            game.Do("tap GachaTop(Clone) OnPremiumGacha");
            Assert.Equal(GachaSteps.Text("G000001"), game.Show().Label("Popup(Clone)/lbMessage"));
            GachaSteps.Draw(game, "OnYes");
            screen = game.RunUntil(s => s.Has("GachaGetItem(Clone)/labelCharm"), 5f, "the item drawn");
            Assert.Equal(GachaSteps.Text("G000008"), screen.Label("GachaGetItem(Clone)/labelHelp"));
            Assert.Equal(Charm(Premium), screen.Label("GachaGetItem(Clone)/labelCharm"));
            Assert.Equal("0", screen.Label("GachaTop(Clone)/_labelPreGachaNum"));

            game.Do("tap GachaGetItem(Clone) OnMoveCloset");
            // The wait needs both the scene name and the table rows, so it does not pass on a
            // MyClothes scene whose table has yet to appear.
            game.RunUntil(s => game.Scene == "MyClothes" && s.Has("MyClothes/_table/" + ClosetSteps.Rows), 10f, "the closet");
            game.Do("tap tabDR");
            // The dress tab counts as loaded once a fixed dress name is listed; only then is the
            // drawn item looked for.
            screen = game.RunUntil(s => System.Array.IndexOf(ClosetSteps.Names(s, "_table"), "Blue dress") >= 0, 5f, "the dresses");
            Assert.Contains(ClosetSteps.ItemName(Premium), ClosetSteps.Names(screen, "_table"));
            // No new exceptions from the draw through to the closet.
            Assert.Equal(exceptions, game.Exceptions.Count);
        }
    }

    [Fact]
    public void WithTheTicketSpentAPremiumDrawOffersTheTicketsShopInstead()
    {
        using (Game game = new Game())
        {
            GachaSteps.ToGachaTop(game);
            game.Do("tap GachaTop(Clone) OnPremiumGacha");
            GachaSteps.Draw(game, "OnYes");
            // This first draw only spends the ticket; its result is not checked here.
            game.RunUntil(s => s.Has("GachaGetItem(Clone)"), 5f, "the item drawn");
            game.Do("tap GachaGetItem(Clone) OnClosePop");

            game.Do("tap GachaTop(Clone) OnPremiumGacha");
            // The wait is for any popup rather than a set text, so a wrong message fails at the
            // assertion below instead of timing out.
            Screen screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the answer");
            Assert.Equal(GachaSteps.Text("G000002"), screen.Label("Popup(Clone)/lbMessage"));
            // Still one item request: with no ticket left, the refusal comes from the client and
            // not from the server.
            Assert.Equal(1, GachaSteps.Requests(game, "/apiGacha/getGachaItem"));

            // yes opens the shop for the ticket, at its price, nothing bought yet
            game.Do("tap Popup(Clone) OnYes");
            screen = game.RunUntil(s => s.Label("BuySaleItems(Clone)/_labelDetail") == GachaSteps.Column("t_sales", "sale_id", "410111", "contents"), 5f, "the ticket's shop");
            Assert.Equal("[FFFFFF]" + GachaSteps.Column("t_sales", "sale_id", "410111", "sale_coin"), screen.Label("BuySaleItems(Clone)/_labelAllCoin"));
            // Opening the ticket's shop sends no purchase; a buyItem request would be logged only
            // on buying.
            Assert.Equal(0, GachaSteps.Requests(game, "/apiShop/buyItem"));
            // Behind the shop popup, the spent ticket is still counted as zero.
            Assert.Equal("0", screen.Label("GachaTop(Clone)/_labelPreGachaNum"));
        }
    }

    [Fact]
    public void APointDrawSpendsThreeHundredPointsForGoodAndThenTooFewPointsIsRefused()
    {
        using (Game game = new Game())
        {
            Screen screen = GachaSteps.ToGachaTop(game);
            // 300 points at the start is enough for exactly one point draw: after it the label
            // reads 0 and the second draw is refused.
            Assert.Equal("300", screen.Label("GachaTop(Clone)/_labelGachaPoint"));
            // The point draw sits on the Free panel, so the panel is switched before the draw
            // button is tapped.
            game.Do("tap GachaTop(Clone) OnChangePanel Free");
            game.Do("tap GachaTop(Clone) OnFreeGacha");
            Assert.Equal(GachaSteps.Text("G000006"), game.Show().Label("Popup(Clone)/lbMessage"));
            GachaSteps.Draw(game, "OnYes");
            screen = game.RunUntil(s => s.Has("GachaGetItem(Clone)/labelCharm"), 5f, "the item drawn");
            Assert.Equal(Charm(ByPoints), screen.Label("GachaGetItem(Clone)/labelCharm"));
            Assert.Equal("0", screen.Label("GachaTop(Clone)/_labelGachaPoint"));
            // The premium ticket count stays at 1, so a point draw leaves the tickets untouched.
            Assert.Equal("1", screen.Label("GachaTop(Clone)/_labelPreGachaNum"));
            game.Do("tap GachaGetItem(Clone) OnClosePop");

            game.Do("tap GachaTop(Clone) OnFreeGacha");
            screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the answer");
            Assert.Equal(GachaSteps.Text("G000007"), screen.Label("Popup(Clone)/lbMessage"));
            // The refused draw sent no second item request.
            Assert.Equal(1, GachaSteps.Requests(game, "/apiGacha/getGachaItem"));

            // the points spent stay spent: the next log-in hands the gacha top what the draw left
            game.Restart();
            // Restart goes back to the log-in scene, so the path to the gacha top is walked again
            // step by step: guest log-in, top page, my room, gacha.
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            game.RunUntilScene("TopPage", 10f);
            StartSteps.TopPageToMyRoom(game);
            game.Do("tap MyRoom/MyRoom OnButtonClick Gacha");
            // The gacha top counts as having its values once the scene is Gacha and the points
            // label is not null.
            screen = game.RunUntil(s => game.Scene == "Gacha" && s.Label("GachaTop(Clone)/_labelGachaPoint") != null, 10f, "the gacha top");
            Assert.Equal("0", screen.Label("GachaTop(Clone)/_labelGachaPoint"));
            Assert.Equal("1", screen.Label("GachaTop(Clone)/_labelPreGachaNum"));
        }
    }

    [Fact]
    public void TheStoryGachaDrawsWithAStoryTicketAndTheItemFillsItsCollectionSheet()
    {
        using (Game game = new Game())
        {
            GachaSteps.ToGachaTop(game);
            // The baseline is taken at the gacha top, as in the premium test.
            int exceptions = game.Exceptions.Count;
            game.Do("tap GachaTop(Clone) OnStoryGacha");
            Screen screen = game.RunUntil(s => s.Has("GachaStoryList(Clone)/GachaStoryListItem(Clone)"), 10f, "the story gachas");
            // One story ticket at the start; the draw below brings it to 0.
            Assert.Equal("1", screen.Label("GachaStoryList(Clone)/_labelGachaTicketNum"));
            // of the two events only the second, read to its end, shows the mark
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen.Text, "texture_complete"));

            game.Do("tap GachaStoryListItem(Clone)#1 OnGacha");
            Assert.Equal(GachaSteps.Text("G000009"), game.Show().Label("Popup(Clone)/lbMessage"));
            GachaSteps.Draw(game, "OnOk");
            // The draw is done when the scenario popup is shown over the story list.
            screen = game.RunUntil(s => s.Has("GachaGetScenario(Clone)") && s.Has("GachaStoryListItem(Clone)"), 10f, "the story item drawn");
            Assert.Equal("0", screen.Label("GachaStoryList(Clone)/_labelGachaTicketNum"));

            game.Do("tap GachaGetScenario(Clone) OnClosePop");
            game.Do("tap GachaStoryListItem(Clone)#1 OnCollectionSheet");
            // The sheet is ready when the count reads 1/9: one piece collected out of nine. The
            // first slot's sprite is shown and the second's is not.
            screen = game.RunUntil(s => s.Label("GachaStoryCollection(Clone)/labelCollectionCount") == "1/9", 10f, "the collection sheet");
            Assert.True(screen.Has("GachaStoryCollection(Clone)/CollectionItem01/objSprite"));
            Assert.False(screen.Has("GachaStoryCollection(Clone)/CollectionItem02/objSprite"));
            Assert.Equal(exceptions, game.Exceptions.Count);
        }
    }
    [Fact]
    public void WithTheStoryTicketSpentOneIsBoughtWithCoinsAndTheDrawFollows()
    {
        using (Game game = new Game())
        {
            GachaSteps.ToGachaTop(game);
            game.Do("tap GachaTop(Clone) OnStoryGacha");
            game.RunUntil(s => s.Has("GachaStoryList(Clone)/GachaStoryListItem(Clone)"), 10f, "the story gachas");
            // This first draw spends the only story ticket.
            game.Do("tap GachaStoryListItem(Clone)#1 OnGacha");
            GachaSteps.Draw(game, "OnOk");
            game.RunUntil(s => s.Has("GachaGetScenario(Clone)") && s.Has("GachaStoryListItem(Clone)"), 10f, "the story item drawn");
            game.Do("tap GachaGetScenario(Clone) OnClosePop");

            // With no story ticket left, the same tap opens the ticket's sale popup instead of the
            // draw question.
            game.Do("tap GachaStoryListItem(Clone)#1 OnGacha");
            Screen screen = game.RunUntil(s => s.Label("BuySaleItems(Clone)/_labelDetail") != null, 5f, "the ticket's shop");
            Assert.Equal(GachaSteps.Column("t_sales", "sale_id", "410171", "contents"), screen.Label("BuySaleItems(Clone)/_labelDetail"));
            // Coins are read from the top bar as text before buying.
            string coins = screen.Label("GachaStoryList(Clone)/TOPBAR(Clone)/_labelCoin");
            game.Do("tap BuySaleItems(Clone) OnBuy");
            screen = game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == GachaSteps.Text("CM00006"), 5f, "the ticket bought");
            // For example, 500 coins and a sale_coin of 50 leave the bar at 450.
            Assert.Equal((int.Parse(coins) - int.Parse(GachaSteps.Column("t_sales", "sale_id", "410171", "sale_coin"))).ToString(),
                screen.Label("GachaStoryList(Clone)/TOPBAR(Clone)/_labelCoin"));
            game.Do("tap Popup(Clone) OnOk");
            // After the purchase notice is closed, the draw question comes up without a second tap
            // on OnGacha.
            game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == GachaSteps.Text("G000009"), 5f, "the draw's question");
            GachaSteps.Draw(game, "OnOk");
            game.RunUntil(s => s.Has("GachaGetScenario(Clone)") && s.Has("GachaStoryListItem(Clone)"), 10f, "the second story item");
            // Two story item requests, one for each draw; the story gacha uses
            // /apiEvent/getGachaItem and not the premium gacha's /apiGacha path.
            Assert.Equal(2, GachaSteps.Requests(game, "/apiEvent/getGachaItem"));
        }
    }
}
