// Job 4: the account search (a forgotten ID or password), opened from the e-mail log-in screen.
using Xunit;

public class Job04AccountSearchTests
{
    [Fact]
    public void TheAccountSearchHoldsTheTypedAddressAndLeadsBackToTheLogInScreens()
    {
        using (Game game = new Game())
        {
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            game.RunUntil(s => s.Has("LoginCreateName(Clone)"), 10f, "the name screen");
            game.Do("tap LoginCreateName(Clone) OnMoveLogin");
            game.Do("wait 0.5");
            game.Do("tap LoginLogin(Clone) OnMoveAccountInfoSearch");
            game.Do("type _inputAccount yuna");
            game.Do("type _inputDomain example.com");
            Screen screen = game.Show();
            Assert.Equal("yuna", screen.Label("LoginAccountInfoSearch(Clone)/_inputAccount"));
            Assert.Equal("example.com", screen.Label("LoginAccountInfoSearch(Clone)/_inputDomain"));
            Assert.False(screen.Has("LoginLogin(Clone)"));

            game.Do("tap LoginAccountInfoSearch(Clone) OnBackLogin");
            screen = game.Show();
            Assert.True(screen.Has("LoginLogin(Clone)/inputID"));
            Assert.False(screen.Has("LoginAccountInfoSearch(Clone)"));

            game.Do("tap LoginLogin(Clone) OnBackCreateName");
            game.Do("wait 0.5");
            screen = game.Show();
            Assert.Equal(Tables.Row("t_string", "S000001", "text"), screen.Label("LoginCreateName(Clone)/_labelTitle"));
            // the search screen's senders build their fields but no request type exists for them: nothing is sent
            Assert.DoesNotContain("[net] /apiUser/login", game.Log.ToString());
            Assert.DoesNotContain("[net] /apiMember", game.Log.ToString());
        }
    }
}
