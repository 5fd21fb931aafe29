// Job 1: splash, logo and opening up to the login screen.
using System.IO;
using Xunit;

/// <summary>
/// Drives a new player from launch through the splash, logo and opening scenes to the login screen,
/// checking the scene order, the terms popup's text, and that agreeing to both terms is saved in
/// the player's prefs file. It also checks that ticking only the terms brings a warning, keeps the
/// popup and shows no log-in buttons, and that with no server a guest log-in ends on the network
/// error popup while still on Login.
/// </summary>
public class Job01StartTests
{
    /// <summary>
    /// Both the terms and privacy boxes are ticked before OK; the next test shows that OK with only
    /// one ticked leaves the popup up. The 30 seconds cover the scenes played before Login.
    /// </summary>
    static void AgreeToTerms(Game game)
    {
        game.RunUntil(s => s.Has("CheckTermPop(Clone)"), 30f, "the terms popup");
        game.Do("tap CheckTermPop(Clone) OnActivateTerm true");
        game.Do("tap CheckTermPop(Clone) OnActivatePrivacy true");
        game.Do("tap CheckTermPop(Clone) OnOk");
    }

    [Fact]
    public void StartPassesSplashLogoAndOpeningToTheLoginScreen()
    {
        using (Game game = new Game())
        {
            Screen screen = game.RunUntilScene("Login", 30f);
            // Scenes records every "[scene]" line the player printed, so this also fails if a
            // scene is skipped or loaded twice before Login.
            Assert.Equal(new[] { "Miretra", "Meldadex", "Opening", "Login" }, game.Scenes.ToArray());
            screen = game.RunUntil(s => s.Has("CheckTermPop(Clone)"), 5f, "the terms popup");
            Assert.Equal(Tables.LoadingText("AG00002"), screen.Label("CheckTermPop(Clone)/_labelTerm"));

            AgreeToTerms(game);
            game.RunUntil(s => s.Has("Login/_objGuestLogin") && !s.Has("CheckTermPop(Clone)"), 5f, "the log-in buttons");
            game.Do("quit");
            // The prefs are read from the player's data folder after its quit, as a stored
            // agreement that a later launch would find.
            Assert.Contains("\"kuserkeycheckterm\":\"1\"", File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.json")));
            Assert.Empty(game.Exceptions);
        }
    }

    [Fact]
    public void TermsNotAllCheckedAsksAgainAndShowsNoButtons()
    {
        using (Game game = new Game())
        {
            game.RunUntil(s => s.Has("CheckTermPop(Clone)"), 30f, "the terms popup");
            game.Do("tap CheckTermPop(Clone) OnActivateTerm true");
            game.Do("tap CheckTermPop(Clone) OnOk");
            Screen screen = game.Show();
            Assert.Equal(Tables.LoadingText("AG00001"), screen.Label("Popup(Clone)/lbMessage"));
            Assert.True(screen.Has("CheckTermPop(Clone)"));
            Assert.False(screen.Has("Login/_objGuestLogin"));
        }
    }

    [Fact]
    public void WithNoServerARequestEndsInTheNetworkErrorPopup()
    {
        // Without a server the player is given a free loopback port where nothing listens, so its
        // first request fails.
        using (Game game = new Game(false))
        {
            AgreeToTerms(game);
            game.Do("tap Login OnGuestLogin");
            game.Do("tap Popup(Clone) OnYes");
            // ER00002 is the loading text the error popup must carry; the scene stays Login.
            Screen screen = game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == Tables.LoadingText("ER00002"), 5f, "the error popup");
            Assert.Equal("Login", game.Scene);
            Assert.Empty(game.Exceptions);
        }
    }
}
