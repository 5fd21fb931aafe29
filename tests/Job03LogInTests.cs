// Job 3: log in — the guest's log-in, an ID account's log-in, and the sign-in kits that answer "not signed in".
using Xunit;

public class Job03LogInTests
{
    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    /// <summary>
    /// Sets up a guest who reaches the room as "Rin", restarts the game and logs in as a guest
    /// again. The nickname shown in my room after the restart must still be the one registered
    /// before it.
    /// </summary>
    [Fact]
    public void AReturningGuestLogsInToTheTopPageWithItsOwnNickname()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game, "Rin", 2);
            game.Restart();
            // The log-in buttons get up to 30 seconds to appear after the restart, against 10 for
            // the top page further on.
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            game.RunUntilScene("TopPage", 10f);
            // Only the last four scenes are compared, so the scenes from before the restart play
            // no part. With 9 scenes, GetRange(5, 4) takes indexes 5 to 8. The log-in must pass
            // through ResourcesDownload and back to Login before TopPage.
            Assert.Equal(new[] { "Login", "ResourcesDownload", "Login", "TopPage" }, game.Scenes.GetRange(game.Scenes.Count - 4, 4).ToArray());
            Screen screen = StartSteps.TopPageToMyRoom(game);
            Assert.Equal("Rin", screen.Label("MyRoom/Status/LabelNick"));
        }
    }

    /// <summary>
    /// The account is signed up on the first game. A second Game, built from the first, then logs
    /// in with that ID: first with a wrong password, which is refused, then with the right one.
    /// </summary>
    [Fact]
    public void AnIdAccountLogsInOnAnotherPhoneWithItsNicknameAndCharacterAndAWrongPasswordIsRefused()
    {
        using (Game game = new Game())
        {
            StartSteps.ToIdSignUp(game, "Mia", 2);
            StartSteps.SignUpWithId(game, "yuna01", "Yuna", "secret1");
            using (Game phone = new Game(game))
            {
                StartSteps.AgreeToTerms(phone);
                // The guest on the second game has no name registered yet, so its log-in stops on
                // the name screen, and the ID log-in screen is opened from there.
                StartSteps.GuestLogIn(phone);
                phone.RunUntil(s => s.Has("LoginCreateName(Clone)"), 10f, "the name screen");
                phone.Do("tap LoginCreateName(Clone) OnMoveLogin");
                phone.RunUntil(s => s.Has("LoginLogin(Clone)/inputID"), 5f, "the ID log-in screen");
                phone.Do("type inputID yuna01");
                phone.Do("type inputPW secret2");
                phone.Do("tap LoginLogin(Clone) OnLogin");
                // the log-in screen's refusal leads to the name screen, as every failed log-in does; the
                // ID log-in is still under it
                Screen refused = phone.RunUntil(s => s.Has("LoginCreateName(Clone)"), 5f, "the name screen again");
                // The refusal is a res_code of 400 inside an HTTP 200 answer, so the check is made
                // on the logged line and not on an HTTP error.
                Assert.Contains("[net] /apiUser/login -> HTTP 200, res_code 400", phone.Log.ToString());
                // The password field must be emptied. The second try types only the password, so
                // the ID typed before the refusal must still be in its field.
                Assert.True(refused.Has("LoginLogin(Clone)/inputPW") && string.IsNullOrEmpty(refused.Label("LoginLogin(Clone)/inputPW")));

                phone.Do("type inputPW secret1");
                phone.Do("tap LoginLogin(Clone) OnLogin");
                Screen screen = StartSteps.TopPageToMyRoom(phone);
                Assert.Equal("Yuna", screen.Label("MyRoom/Status/LabelNick"));
                // The talk line keyed "2" is expected here, the same 2 given to ToIdSignUp on the
                // first game.
                Assert.Equal(HomeSteps.Line("2"), screen.Label(HomeSteps.Room + "/_labelDialog"));
            }
        }
    }

    /// <summary>
    /// Both social sign-in buttons are tried in turn. Each must show the L000001 loading text in a
    /// popup and leave the guest button on screen, and none of them may reach the server.
    /// </summary>
    [Fact]
    public void GooglePlayAndKakaoSignInAnswerNotSignedInWithTheLogInErrorAndTheButtonsBack()
    {
        using (Game game = new Game())
        {
            StartSteps.AgreeToTerms(game);
            foreach (string button in new[] { "OnGooglePlusLogin", "OnKatokLogin" })
            {
                game.Do("tap Login " + button);
                // The screen is read right after the tap, with no wait, so the popup must already
                // be up within that step.
                Screen screen = game.Show();
                Assert.Equal(Tables.LoadingText("L000001"), screen.Label("Popup(Clone)/lbMessage"));
                Assert.True(screen.Has("Login/_objGuestLogin"));
                // The popup is closed before the next button, so each pass starts from the bare
                // Login screen.
                game.Do("tap Popup(Clone) OnOk");
            }
            // Two seconds later the scene must still be Login. The log must hold no [net] line at
            // all, which shows that neither button sent a request.
            game.Do("wait 2");
            Assert.Equal("Login", game.Scene);
            Assert.DoesNotContain("[net]", game.Log.ToString());
        }
    }
}
