// Job 12: the closet — the user's items by kind, a chosen item on the avatar, sorting, saving the outfit, snaps.
using Xunit;

/// <summary>
/// Opens the closet and checks its lists by kind, sorting, choosing and taking off items, saving
/// the outfit with or without a snap, the save question on leaving for remake, and the full-slots
/// question once all five snap slots are used. One test saves a dress, then restarts and logs in
/// again to find that dress still chosen. Rows are tapped as ClosetRow plus a number counted from
/// 1, and read by name through ClosetSteps.
/// </summary>
public class Job12ClosetTests
{
    /// <summary>
    /// A row counts as chosen when it shows its sprite_frameOn frame.
    /// </summary>
    static bool Chosen(Screen screen, int row) { return ClosetSteps.RowShows(screen, "_table", row, "sprite_frameOn"); }

    [Fact]
    public void ADressChosenByCharmIsWornSavedAndKeptAsASnap()
    {
        using (Game game = new Game())
        {
            Screen screen = ClosetSteps.ToCloset(game);
            // Exceptions logged while reaching the closet are the baseline; the steps below must
            // add none, as the last assertion checks.
            int known = game.Exceptions.Count;
            Assert.Equal(new[] { "Long waves", "Short bob" }, ClosetSteps.Names(screen, "_table"));

            game.Do("tap tabDR");
            screen = game.RunUntil(s => ClosetSteps.Names(s, "_table").Length == 3, 5f, "the dresses");
            Assert.Equal(new[] { "Office suit", "Red party dress", "Blue dress" }, ClosetSteps.Names(screen, "_table"));
            // Sort option 2 reorders the three dresses, and the new order is checked by name
            // below.
            game.Do("tap _table OnSort");
            game.Do("tap ClosetSort(Clone) OnChange 2");
            screen = game.RunUntil(s => ClosetSteps.Names(s, "_table").Length == 3, 5f, "the dresses by charm");
            Assert.Equal(new[] { "Red party dress", "Blue dress", "Office suit" }, ClosetSteps.Names(screen, "_table"));
            // Before any dress is chosen the style label shows the CM00014 text; choosing row 1
            // changes it to CM00020.
            Assert.Equal(Tables.Row("t_string", "CM00014", "text"), screen.Label("MyClothes/_avatar/_labelStyle"));

            game.Do("tap " + ClosetSteps.ClosetRow + "1");
            screen = game.RunUntil(s => Chosen(s, 1), 5f, "the dress chosen");
            Assert.True(screen.Has("MyClothes/_avatar/PanelAvatarW(Clone)/DR/_texture"));
            Assert.Equal(Tables.Row("t_string", "CM00020", "text"), screen.Label("MyClothes/_avatar/_labelStyle"));

            game.Do("tap MyClothes OnSave");
            screen = game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == Tables.Row("t_string", "C000003", "text"), 5f, "the saved outfit");
            // The save reaches the server and succeeds before the popup is answered.
            Assert.Contains("[net] /apiCloset/useAvatarItem -> HTTP 200, res_code 200", game.Log.ToString());
            // Yes on the saved-outfit popup opens the snap list, which now holds one snap out of
            // five.
            game.Do("tap Popup(Clone) OnYes");
            screen = game.RunUntil(s => s.Label("SnapList(Clone)/_labelSnapCnt") == "Snaps 1/5", 5f, "the snap list with the snap");
            Assert.Equal("0", screen.Label("SnapList(Clone)/SnapListItem(Clone)/label_cnt"));
            Assert.Equal(known, game.Exceptions.Count);
        }
    }

    [Fact]
    public void ASavedOutfitIsWornAgainWhenTheAppIsStartedAgain()
    {
        using (Game game = new Game())
        {
            ClosetSteps.ToCloset(game);
            game.Do("tap tabDR");
            Screen screen = game.RunUntil(s => ClosetSteps.Names(s, "_table").Length == 3, 5f, "the dresses");
            // Row 2 starts unchosen, so finding it chosen after the restart can only come from the
            // save.
            Assert.False(Chosen(screen, 2));
            string dress = ClosetSteps.Names(screen, "_table")[1];
            game.Do("tap " + ClosetSteps.ClosetRow + "2");
            game.Do("tap MyClothes OnSave");
            game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == Tables.Row("t_string", "C000003", "text"), 5f, "the saved outfit");
            // No skips the snap, leaving only the saved outfit to carry across the restart.
            game.Do("tap Popup(Clone) OnNo");

            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            StartSteps.TopPageToMyRoom(game);
            game.Do("tap MyRoom/MyRoom OnButtonClick Closet");
            game.RunUntil(s => s.Has("MyClothes/_table/" + ClosetSteps.Rows), 10f, "the closet's items");
            game.Do("tap tabDR");
            screen = game.RunUntil(s => ClosetSteps.Names(s, "_table").Length == 3, 5f, "the dresses");
            // The dress is found again by name, so the check holds whatever order the list comes
            // back in; IndexOf counts from 0 and rows from 1, hence the +1.
            int row = System.Array.IndexOf(ClosetSteps.Names(screen, "_table"), dress) + 1;
            // Exactly that row is chosen, and the other two are not.
            for (int n = 1; n <= 3; n++) Assert.Equal(n == row, Chosen(screen, n));
        }
    }

    [Fact]
    public void ARequiredKindStaysChosenWhileAnAccessoryComesOffAgain()
    {
        using (Game game = new Game())
        {
            ClosetSteps.ToCloset(game);
            game.Do("tap " + ClosetSteps.ClosetRow + "2");
            // A second tap on the same row of the opening list leaves it chosen, because a
            // required kind cannot be taken off.
            game.Do("tap " + ClosetSteps.ClosetRow + "2");
            Assert.True(Chosen(game.Show(), 2));

            game.Do("tap tabAC");
            game.RunUntil(s => ClosetSteps.Names(s, "_table").Length == 2, 5f, "the accessories");
            game.Do("tap " + ClosetSteps.ClosetRow + "1");
            Assert.True(Chosen(game.Show(), 1));
            // Unlike the row above, an accessory comes off on a second tap.
            game.Do("tap " + ClosetSteps.ClosetRow + "1");
            Assert.False(Chosen(game.Show(), 1));
        }
    }

    [Fact]
    public void LeavingWithAnUnsavedOutfitAsksToSaveFirstAndNoLeavesUnsaved()
    {
        using (Game game = new Game())
        {
            ClosetSteps.ToCloset(game);
            game.Do("tap " + ClosetSteps.ClosetRow + "2");
            game.Do("tap MyClothes OnRemake");
            Screen screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the save question");
            Assert.Equal(Tables.Row("t_string", "C000002", "text"), screen.Label("Popup(Clone)/lbMessage"));
            // The question appears while the closet scene is still open, so nothing is left before
            // it is answered.
            Assert.Equal("MyClothes", game.Scene);
            game.Do("tap Popup(Clone) OnNo");
            game.RunUntil(s => s.Has("Remake/_itemTable/" + ClosetSteps.Rows), 10f, "the remake screen");
        }
    }

    [Fact]
    public void WithEverySnapSlotUsedSavingOffersTheListInstead()
    {
        using (Game game = new Game())
        {
            ClosetSteps.ToCloset(game);
            game.Do("tap MyClothes OnSnap");
            game.RunUntil(s => s.Label("SnapList(Clone)/_labelSnapCnt") == "Snaps 0/5", 5f, "the empty snap list");
            for (int used = 1; used <= 5; used++)
            {
                // the first empty slot is the one after the used ones
                game.Do("tap SnapListItem(Clone)#" + used + " OnButtonAction");
                // Each snap raises the count by one, and its popup is closed with OK before the
                // next slot is tapped.
                game.RunUntil(s => s.Label("SnapList(Clone)/_labelSnapCnt") == "Snaps " + used + "/5", 5f, used + " snaps");
                game.Do("tap Popup(Clone) OnOk");
            }
            game.Do("tap SnapList(Clone) OnClose");
            game.Do("wait 1");
            game.Do("tap MyClothes OnSave");
            game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == Tables.Row("t_string", "C000003", "text"), 5f, "the saved outfit");
            game.Do("tap Popup(Clone) OnYes");
            // With all five slots used, Yes after saving shows the C000006 question instead of the
            // snap list.
            game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == Tables.Row("t_string", "C000006", "text"), 5f, "the full-slots question");
            // Exactly five saveSnap requests are logged, so no sixth snap was sent; the trailing
            // space in the pattern keeps longer paths from matching.
            Assert.Equal(5, System.Text.RegularExpressions.Regex.Matches(game.Log.ToString(), "/apiCloset/saveSnap ").Count);
        }
    }
}
