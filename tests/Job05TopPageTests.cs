// Job 5: the top page, its login bonus board and the way on to my room.
using Xunit;

public class Job05TopPageTests
{
    [Fact]
    public void TopPageShowsTheLoginBonusBoardThenLeadsToMyRoom()
    {
        using (Game game = new Game())
        {
            Screen screen = StartSteps.NewGuest(game, "Mia", 2);
            Assert.Equal(Tables.Row("t_string", "E000039", "text").Replace("@d", "1"), screen.Label("LoginBonus(Clone)/Slot/Title"));
            Assert.Equal(StartSteps.ItemName("300001"), screen.Label("LoginBonus(Clone)/Slot/Name"));

            screen = StartSteps.TopPageToMyRoom(game);
            Assert.Equal("Mia", screen.Label("MyRoom/Status/LabelNick"));
        }
    }

    /// <summary>
    /// Counts stamps by splitting the screen text on the stamp's object name: n occurrences give n
    /// + 1 pieces. One stamp gives 2 pieces, so the result is 1.
    /// </summary>
    static int Stamps(Screen screen) { return screen.Text.Split("GetStamp(Clone)").Length - 1; }

    [Fact]
    public void EachLogInStampsOneMoreDayOnTheBoard()
    {
        using (Game game = new Game())
        {
            Assert.Equal(1, Stamps(StartSteps.NewGuest(game, "Mia", 1)));
            // The log-in after the restart must show 2 stamps, one more than the single stamp of
            // the first log-in.
            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            Screen screen = game.RunUntil(s => s.Has("LoginBonus(Clone)"), 10f, "the login bonus");
            Assert.Equal(2, Stamps(screen));
        }
    }

    /// <summary>
    /// The guest is made with 3, and the draw must play AniGacha2-1 and not AniGacha1-3. Skipping
    /// the animation returns to the Gacha scene, which then shows the item drawn.
    /// </summary>
    [Fact]
    public void TheAnimationScenePlaysTheDrawOfTheChosenCharacterThenGoesBackToTheGacha()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game, "Mia", 3);
            game.Do("tap MyRoom/MyRoom OnButtonClick Gacha");
            // The lambda reads game.Scene as well as the screen, because the gacha top must be
            // found in the Gacha scene itself.
            game.RunUntil(s => game.Scene == "Gacha" && s.Has("GachaTop(Clone)"), 10f, "the gacha top");
            game.Do("tap GachaTop(Clone) OnPremiumGacha");
            game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the draw's question");
            game.Do("tap Popup(Clone) OnYes");
            Screen screen = game.RunUntil(s => game.Scene == "Animation" && s.Text.Contains("AniGacha"), 10f, "the draw's animation");
            Assert.True(screen.Has("Animation/AniGacha2-1(Clone)"));
            Assert.False(screen.Has("Animation/AniGacha1-3(Clone)"));

            game.Do("tap AniGacha2-1(Clone) OnSkip");
            game.RunUntilScene("Gacha", 10f);
            game.RunUntil(s => s.Has("GachaGetItem(Clone)"), 5f, "the item drawn");
        }
    }
}
