// Job 2: sign up — a new player's name, the first avatar with its nickname, and the character.
using Xunit;

public class Job02SignUpTests
{
    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    [Fact]
    public void NewGuestRegistersNameNicknameAvatarAndCharacterWhichTheNextLogInBringsBack()
    {
        using (Game game = new Game())
        {
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            StartSteps.RegisterName(game, "Yuna");
            StartSteps.ReadPrologue(game);
            StartSteps.MakeFirstAvatar(game, "Mia", "Hair03");
            StartSteps.ChooseCharacter(game, 3);
            Assert.Equal(new[] { "Login", "ResourcesDownload", "Login", "LoadStory", "Story", "Login", "TopPage" },
                game.Scenes.GetRange(3, 7).ToArray());

            // relaunched: the server knows the guest, so the log-in goes straight to the top page
            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            game.RunUntil(s => s.Has("LoginBonus(Clone)"), 10f, "the top page");
            Screen screen = StartSteps.TopPageToMyRoom(game);
            Assert.DoesNotContain("Story", game.Scenes);
            Assert.Equal("Mia", screen.Label("MyRoom/Status/LabelNick"));
        }
    }

    [Fact]
    public void TheNameScreenRefusesAnEmptyOrTooLongName()
    {
        using (Game game = new Game())
        {
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            game.RunUntil(s => s.Has("LoginCreateName(Clone)"), 10f, "the name screen");

            game.Do("type _inputFirstName ");
            game.Do("tap LoginCreateName(Clone) OnCreate");
            Assert.Equal(Text("S000015"), game.Show().Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnOk");

            game.Do("type _inputFirstName Abcdefghijklm");
            game.Do("tap LoginCreateName(Clone) OnCreate");
            Screen screen = game.Show();
            Assert.Equal(Text("S000016"), screen.Label("Popup(Clone)/lbMessage"));
            Assert.True(screen.Has("LoginCreateName(Clone)"));
            Assert.DoesNotContain("[net] /apiUser/regist", game.Log.ToString());
        }
    }

    [Fact]
    public void TheNicknameMustBeGivenShortCheckedAndFree()
    {
        using (Game game = new Game())
        {
            StartSteps.NewGuest(game, "Mia", 1);

            // another phone: a new guest who wants the same nickname
            game.Restart(true);
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            StartSteps.RegisterName(game, "Sora");
            StartSteps.ReadPrologue(game);

            game.Do("tap LoginInitialAvatar(Clone) OnCheckNickName");
            Assert.Equal(Text("S000012"), game.Show().Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnOk");

            game.Do("type inputNickName Abcdefghijklm");
            game.Do("tap LoginInitialAvatar(Clone) OnCheckNickName");
            Assert.Equal(Text("S000013"), game.Show().Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnOk");

            game.Do("type inputNickName Mia");
            game.Do("tap LoginInitialAvatar(Clone) OnOK");
            Assert.Equal(Text("S000014"), game.Show().Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnOk");

            game.Do("tap LoginInitialAvatar(Clone) OnCheckNickName");
            Screen screen = game.RunUntil(s => s.Has("Popup(Clone)"), 5f, "the nickname answer");
            Assert.Equal(Text("S000005"), screen.Label("Popup(Clone)/lbMessage"));
            Assert.True(screen.Has("LoginInitialAvatar(Clone)/btnNickNameCheck"));
        }
    }

    [Fact]
    public void MeetingACharacterPlaysTheirCallThenReopensTheirInfoOnTheChoice()
    {
        using (Game game = new Game())
        {
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            StartSteps.RegisterName(game, "Yuna");
            StartSteps.ReadPrologue(game);
            StartSteps.MakeFirstAvatar(game, "Mia", "Hair01");
            game.Do("tap SelectChar02 OnClick");
            game.RunUntil(s => s.Has("LoginCharInfoChangeMode(Clone)/CharInfo02"), 5f, "the character's info");
            game.Do("tap LoginCharInfoChangeMode(Clone) OnMeet");
            game.RunUntilScene("Story", 10f);
            Assert.Contains("[net] /apiScenario/getCharCall -> HTTP 200, res_code 200", game.Log.ToString());
            for (int i = 0; i < 40 && game.Scene == "Story"; i++)
            {
                game.Do("tap Story UpdateToStory");
                game.Do("wait 0.5");
            }
            Screen screen = game.RunUntil(s => s.Has("LoginCharInfoChangeMode(Clone)"), 10f, "the character's info again");
            Assert.Equal("Login", game.Scene);
            Assert.True(screen.Has("LoginSelectChar(Clone)/SelectChar02"));
            Assert.True(screen.Has("LoginCharInfoChangeMode(Clone)/CharInfo02"));
            Assert.False(screen.Has("LoginCharInfoChangeMode(Clone)/CharInfo01"));
        }
    }
}
