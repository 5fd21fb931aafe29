// Job 4: the account search (a forgotten ID or password), opened from the log-in screen: the address typed, confirmed
// and sent to the server, which answers that a mail is on its way; an address with an empty part is refused.
using Xunit;

public class Job04AccountSearchTests
{
    static Screen SendAddress(Game game, string account, string domain, string button)
    {
        game.Do("type _inputAccount " + account);
        game.Do("type _inputDomain " + domain);
        game.Do("tap LoginAccountInfoSearch(Clone) " + button);
        game.Do("wait 0.5");
        Assert.Equal(account + "@" + domain, game.Show().Label("LoginConfirmEMail(Clone)/labelEMail"));
        game.Do("tap LoginConfirmEMail(Clone) OnCreate");
        return game.RunUntil(s => s.Has("Popup(Clone)/imgbtnOk"), 5f, "the server's answer");
    }

    [Fact]
    public void EachSearchSendsTheConfirmedAddressAndLeadsBackToTheLogInScreen()
    {
        using (Game game = new Game())
        {
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            game.RunUntil(s => s.Has("LoginCreateName(Clone)"), 10f, "the name screen");
            game.Do("tap LoginCreateName(Clone) OnMoveLogin");
            game.Do("wait 0.5");
            game.Do("tap LoginLogin(Clone) OnMoveAccountInfoSearch");

            // an empty domain: the e-mail is asked for again and nothing is sent
            game.Do("type _inputAccount yuna");
            game.Do("tap LoginAccountInfoSearch(Clone) OnSendPassword");
            game.Do("wait 0.5");
            Screen screen = game.Show();
            Assert.Equal(Tables.Row("t_string", "S000034", "text"), screen.Label("Popup(Clone)/lbMessage"));
            Assert.False(screen.Has("LoginConfirmEMail(Clone)"));
            game.Do("tap Popup(Clone) OnOk");
            Assert.DoesNotContain("[net] /apiMember/setEmail", game.Log.ToString());

            string sent = Tables.Row("t_string", "S000039", "text");
            foreach (string[] search in new[] { new[] { "yuna", "example.com", "OnSendPassword" }, new[] { "hana", "mail.test", "OnSendNickname" } })
            {
                int before = game.Log.ToString().Split("[net] /apiMember/setEmail -> HTTP 200, res_code 200").Length;
                screen = SendAddress(game, search[0], search[1], search[2]);
                Assert.Equal(sent, screen.Label("Popup(Clone)/lbMessage"));
                Assert.Equal(before + 1, game.Log.ToString().Split("[net] /apiMember/setEmail -> HTTP 200, res_code 200").Length);
                game.Do("tap Popup(Clone) OnOk");
                game.Do("wait 0.5");
                screen = game.Show();
                Assert.True(screen.Has("LoginLogin(Clone)/inputID"));
                Assert.False(screen.Has("LoginAccountInfoSearch(Clone)"));
                if (search[2] == "OnSendPassword") game.Do("tap LoginLogin(Clone) OnMoveAccountInfoSearch");
            }

            // the searches made no member of this phone's guest: its name is still registered as a new player's
            game.Do("tap LoginLogin(Clone) OnBackCreateName");
            StartSteps.RegisterName(game, "Yuna");
            game.RunUntilScene("Story", 20f);
        }
    }
}
