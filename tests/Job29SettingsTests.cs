// Job 29: settings — the music turned off (kept in the saved settings), push and profile turned off (kept by the
// server), the name changed; an empty name refused; logging out keeps the account, withdrawing deletes it.
using System.Collections.Generic;
using System.Text.Json;
using Xunit;

/// <summary>
/// Each test runs a fresh Game whose player is named "Yuna", the name the settings screen shows
/// before any change.
/// </summary>
public class Job29SettingsTests
{
    /// <summary>
    /// Popup and title texts are looked up by key in t_string's text column, as in the mailbox
    /// tests.
    /// </summary>
    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    [Fact]
    public void MusicOffPushAndProfileOffAndANewNameAreKept()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            Screen screen = MiscSteps.ToSetting(game);
            Assert.Equal("Yuna", screen.Label("SettingMain(Clone)/_labelName"));
            // The user id shown is kept so that the server's login reply can be asked for this
            // same player after the relaunch.
            string userId = screen.Label("SettingMain(Clone)/_labelUserId");

            // Music volume 0, push off and profile off are each sent as a one-argument tap; only
            // the music volume is checked on the device, the other two on the server.
            game.Do("tap SettingMain(Clone) OnBGMValue 0");
            game.Do("tap SettingMain(Clone) OnChangePush false");
            game.Do("tap SettingMain(Clone) OnChangeProfile false");
            game.Do("wait 1");
            // The saved setting kuserkeysettingbgm reads "0" for the music turned fully down.
            Assert.Equal("0", MiscSteps.SavedSetting(game, "kuserkeysettingbgm"));

            game.Do("tap SettingMain(Clone) OnChangeName");
            screen = game.RunUntil(s => s.Has("LoginCreateName(Clone)/_inputFirstName"), 5f, "the name popup");
            Assert.Equal(Text("SE00017"), screen.Label("LoginCreateName(Clone)/_labelTitle"));
            // The name popup opens already filled with the current name.
            Assert.Equal("Yuna", screen.Label("LoginCreateName(Clone)/_inputFirstName"));
            game.Do("type _inputFirstName Hana");
            game.Do("tap LoginCreateName(Clone) OnCreate");
            // SE00002 confirms the change, and once the popup closes the settings show "Hana".
            Assert.Equal(Text("SE00002"), MiscSteps.Answer(game, "OnOk"));
            screen = game.RunUntil(s => !s.Has("LoginCreateName(Clone)"), 5f, "the popup closed");
            Assert.Equal("Hana", screen.Label("SettingMain(Clone)/_labelName"));

            // relaunched: the music starts silent, the server gives back the name, push and profile
            game.Restart();
            screen = game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            // The trailing quote makes the match exact: a source at "playing at 0.5" would not
            // contain ' playing at 0"'.
            Assert.Contains(" playing at 0\"", screen.Text);
            StartSteps.GuestLogIn(game);
            StartSteps.TopPageToMyRoom(game);
            screen = MiscSteps.ToSetting(game);
            Assert.Equal("Hana", screen.Label("SettingMain(Clone)/_labelName"));
            Dictionary<string, string> form = new Dictionary<string, string> { { "_user_id", userId } };
            // The reply is asked of the test server directly and parsed with System.Text.Json; the
            // flags are compared as the strings "0", and the document is disposed with the using
            // block.
            using (JsonDocument login = JsonDocument.Parse(game.Server.Reply("apiFacebook/login", form)))
            {
                JsonElement data = login.RootElement.GetProperty("res_data");
                Assert.Equal("0", data.GetProperty("onpush").GetString());
                Assert.Equal("0", data.GetProperty("onprofile").GetString());
                Assert.Equal("Hana", data.GetProperty("firstname").GetString());
            }
        }
    }

    [Fact]
    public void AnEmptyNameIsRefusedAndTheNameIsKept()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            MiscSteps.ToSetting(game);
            game.Do("tap SettingMain(Clone) OnChangeName");
            game.RunUntil(s => s.Has("LoginCreateName(Clone)/_inputFirstName"), 5f, "the name popup");
            // A "type" with no text leaves the name field empty.
            game.Do("type _inputFirstName");
            game.Do("tap LoginCreateName(Clone) OnCreate");
            Assert.Equal(Text("S000015"), MiscSteps.Answer(game, "OnOk"));
            // S000015 is shown and no updateSceName request is logged, so the empty name is
            // refused on the device before reaching the server.
            Assert.DoesNotContain("/apiMember/updateSceName", game.Log.ToString());
            game.Do("tap LoginCreateName(Clone) OnBack");
            Screen screen = game.RunUntil(s => !s.Has("LoginCreateName(Clone)"), 5f, "the popup closed");
            Assert.Equal("Yuna", screen.Label("SettingMain(Clone)/_labelName"));
        }
    }

    [Fact]
    public void LoggingOutKeepsTheAccountAndWithdrawingDeletesIt()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            MiscSteps.ToSetting(game);
            game.Do("tap SettingMain(Clone) OnLogOut");
            Assert.Equal(Text("SE00023"), MiscSteps.Answer(game, "OnYes"));
            // Logging out returns to Login with the terms popup shown again.
            game.RunUntil(s => game.Scene == "Login" && s.Has("CheckTermPop(Clone)"), 10f, "the terms again");
            // relaunched, the same guest logs back in to the top page
            game.Restart();
            // After the relaunch the terms have to be agreed to again before the guest log-in.
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            StartSteps.TopPageToMyRoom(game);

            MiscSteps.ToSetting(game);
            game.Do("tap SettingMain(Clone) OnDropOut");
            Assert.Equal(Text("SE00005"), MiscSteps.Answer(game, "OnYes"));
            game.RunUntilScene("Login", 10f);
            // Withdrawing calls apiMember/destroy, answered with HTTP 200, and removes the
            // kuserkeycheckterm entry from PlayerPrefs.json in the game's data folder.
            Assert.Contains("[net] /apiMember/destroy -> HTTP 200, res_code 200", game.Log.ToString());
            Assert.DoesNotContain("kuserkeycheckterm", System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataDir, "PlayerPrefs.json")));
            // the server no longer knows the guest: logging in again asks for a name, as for a new player
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            game.RunUntil(s => s.Has("LoginCreateName(Clone)"), 10f, "the name screen");
        }
    }
}
