// Job 13: remake — owned items moved into the materials and remade; the success and failure popups; too few materials.
using Xunit;

/// <summary>
/// Moves owned items into the remake materials and remakes them. It checks the new item's popup and
/// its place in the closet, the failure popup when the same materials are remade again, the refusal
/// with only one material, and another kind's item list. Remake wraps the confirm step and returns
/// whichever result popup appears, and each test then checks which one it got.
/// </summary>
public class Job13RemakeTests
{
    /// <summary>
    /// Each OnAdd tap moves the chosen row of the item list into the materials; count is the number
    /// of materials added.
    /// </summary>
    static void AddMaterials(Game game, int count)
    {
        // the first row of the item list starts chosen, and the next one is chosen when it moves
        for (int i = 0; i < count; i++) game.Do("tap Remake OnAdd");
    }

    static Screen Remake(Game game)
    {
        game.Do("tap Remake OnRemake");
        // The C000007 question must be answered Yes before anything is remade.
        game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == Tables.Row("t_string", "C000007", "text"), 5f, "the remake question");
        game.Do("tap Popup(Clone) OnYes");
        return game.RunUntil(s => s.Has("RemakePopComplete(Clone)") || s.Has("RemakePopFail(Clone)"), 5f, "the remake's result");
    }

    [Fact]
    public void TwoHairsRemadeIntoANewDress()
    {
        using (Game game = new Game())
        {
            Screen screen = ClosetSteps.ToRemake(game);
            int known = game.Exceptions.Count;
            // The remake list shows the same two names as the closet's opening list, but in the
            // other order.
            Assert.Equal(new[] { "Short bob", "Long waves" }, ClosetSteps.Names(screen, "_itemTable"));
            AddMaterials(game, 2);
            screen = game.Show();
            // Both items have left the item list and now sit among the materials as two
            // RemakeListItem clones; the parentheses are escaped for the regex.
            Assert.Empty(ClosetSteps.Names(screen, "_itemTable"));
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(screen.Text, "RemakeListItem\\(Clone\\)").Count);

            screen = Remake(game);
            Assert.Equal(Tables.Row("t_string", "C000009", "text"), screen.Label("RemakePopComplete(Clone)/_labelName"));
            Assert.Equal("Charm:40", screen.Label("RemakePopComplete(Clone)/_labelBeauty"));
            Assert.Equal("Style:" + Tables.Row("t_string", "CM00016", "text"), screen.Label("RemakePopComplete(Clone)/_labelStyle"));
            // After the remake the materials are used up, and the item list shows two items again.
            screen = game.RunUntil(s => ClosetSteps.Names(s, "_itemTable").Length == 2, 5f, "the item list again");
            Assert.DoesNotContain("RemakeListItem(Clone)", screen.Text);

            // the new dress is in the closet, newest first
            game.Do("tap RemakePopComplete(Clone) OnCloset");
            game.RunUntil(s => s.Has("MyClothes/_table/" + ClosetSteps.Rows), 10f, "the closet");
            game.Do("tap tabDR");
            screen = game.RunUntil(s => ClosetSteps.Names(s, "_table").Length == 4, 5f, "the dresses");
            // Item 210801 heads the list, which now holds four dresses.
            Assert.Equal(ClosetSteps.ItemName("210801"), ClosetSteps.Names(screen, "_table")[0]);
            Assert.Equal(known, game.Exceptions.Count);
        }
    }

    [Fact]
    public void OneMaterialIsTooFewAndNothingIsSent()
    {
        using (Game game = new Game())
        {
            ClosetSteps.ToRemake(game);
            AddMaterials(game, 1);
            game.Do("tap Remake OnRemake");
            // The C000008 popup is already showing straight after the tap, with no wait.
            Screen screen = game.Show();
            Assert.Equal(Tables.Row("t_string", "C000008", "text"), screen.Label("Popup(Clone)/lbMessage"));
            Assert.DoesNotContain("/apiCloset/reformItem", game.Log.ToString());
        }
    }

    [Fact]
    public void TheSameMaterialsRemadeAgainFailAndOtherKindsListTheirOwn()
    {
        using (Game game = new Game())
        {
            ClosetSteps.ToRemake(game);
            AddMaterials(game, 2);
            Remake(game);
            // OnRemake on the success popup returns to the remake screen for a second try with the
            // same two items.
            game.Do("tap RemakePopComplete(Clone) OnRemake");
            game.RunUntil(s => ClosetSteps.Names(s, "_itemTable").Length == 2, 5f, "the item list again");
            AddMaterials(game, 2);
            Screen screen = Remake(game);
            Assert.True(screen.Has("RemakePopFail(Clone)"));
            Assert.False(screen.Has("RemakePopComplete(Clone)"));

            game.Do("tap tabDR");
            screen = game.RunUntil(s => ClosetSteps.Names(s, "_itemTable").Length == 3, 5f, "the dresses");
            // The dress tab lists its own three items, in an order that differs from the closet's.
            Assert.Equal(new[] { "Blue dress", "Office suit", "Red party dress" }, ClosetSteps.Names(screen, "_itemTable"));
        }
    }
}
