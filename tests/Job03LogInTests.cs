// Job 3: log in — the guest's log-in, the e-mail log-in screen, and the sign-in kits that answer "not signed in".
using Xunit;

public class Job03LogInTests
{
    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    // the message the server stand-in answers a refused e-mail log-in with
    static string RefusalMessage()
    {
        string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "data", "apiUser", "login.json");
        using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(file)))
            return doc.RootElement.GetProperty("$")[0].GetProperty("fail").GetProperty("res_message").GetString();
    }

    [Fact]
    public void AReturningGuestLogsInToTheTopPageWithItsOwnNickname()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game, "Rin", 2);
            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            game.RunUntilScene("TopPage", 10f);
            Assert.Equal(new[] { "Login", "ResourcesDownload", "Login", "TopPage" }, game.Scenes.GetRange(game.Scenes.Count - 4, 4).ToArray());
            Screen screen = StartSteps.TopPageToMyRoom(game);
            Assert.Equal("Rin", screen.Label("MyRoom/Status/LabelNick"));
        }
    }

    [Fact]
    public void TheEmailLogInChecksItsFieldsAndShowsTheServersRefusal()
    {
        using (Game game = new Game())
        {
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            game.RunUntil(s => s.Has("LoginCreateName(Clone)"), 10f, "the name screen");
            game.Do("tap LoginCreateName(Clone) OnMoveLogin");
            game.RunUntil(s => s.Has("LoginLogin(Clone)/inputEmail"), 5f, "the e-mail log-in screen");

            game.Do("tap LoginLogin(Clone) OnLogin");
            Assert.Equal(Text("S000034"), game.Show().Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnOk");

            game.Do("type inputEmail yuna.example.com");
            game.Do("type inputPW secret1");
            game.Do("tap LoginLogin(Clone) OnLogin");
            Assert.Equal(Text("S000035"), game.Show().Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnOk");

            game.Do("type inputEmail yuna@example.com");
            game.Do("type inputPW abc");
            game.Do("tap LoginLogin(Clone) OnLogin");
            Assert.Equal(Text("S000036"), game.Show().Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnOk");
            Assert.DoesNotContain("/apiUser/login", game.Log.ToString());

            // no account has this address and password: the server's refusal is shown and the screen stays
            game.Do("type inputPW secret1");
            game.Do("tap LoginLogin(Clone) OnLogin");
            Screen screen = game.RunUntil(s => s.Has("Popup(Clone)"), 5f, "the answer");
            Assert.Contains("[net] /apiUser/login -> HTTP 200, res_code 400", game.Log.ToString());
            Assert.Equal(RefusalMessage(), screen.Label("Popup(Clone)/lbMessage"));
            Assert.True(screen.Has("LoginLogin(Clone)"));
            Assert.Equal("Login", game.Scene);
        }
    }

    [Fact]
    public void GooglePlayAndKakaoSignInAnswerNotSignedInWithTheLogInErrorAndTheButtonsBack()
    {
        using (Game game = new Game())
        {
            StartSteps.AgreeToTerms(game);
            foreach (string button in new[] { "OnGooglePlusLogin", "OnKatokLogin" })
            {
                game.Do("tap Login " + button);
                Screen screen = game.Show();
                Assert.Equal(Tables.LoadingText("L000001"), screen.Label("Popup(Clone)/lbMessage"));
                Assert.True(screen.Has("Login/_objGuestLogin"));
                game.Do("tap Popup(Clone) OnOk");
            }
            game.Do("wait 2");
            Assert.Equal("Login", game.Scene);
            Assert.DoesNotContain("[net]", game.Log.ToString());
        }
    }
}
