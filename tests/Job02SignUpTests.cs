// Job 2: sign up — a new player's name, the first avatar with its nickname, and the character.
using Xunit;

/// <summary>
/// Walks new players through sign-up with the StartSteps helpers: the name, the prologue, the first
/// avatar and its nickname, the character, and the ID account path with its checks and
/// confirmation. Some tests put a second player on the same server, through Game(game) or
/// Restart(true), so that an ID or nickname the first player holds is refused to the other. Others
/// check the player's own refusals for empty or too-long input, that no registration request is
/// sent before the confirmation, and that meeting a character brings back the choice with that
/// character's info open.
/// </summary>
public class Job02SignUpTests
{
    /// <summary>
    /// Assertions compare against the string table's text, so they hold whatever words the table
    /// gives a message.
    /// </summary>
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
            // GetRange(3, 7) skips the splash, logo and opening that Job01 checks and takes the
            // seven scenes from the first Login to TopPage, the download and prologue between
            // them.
            Assert.Equal(new[] { "Login", "ResourcesDownload", "Login", "LoadStory", "Story", "Login", "TopPage" },
                game.Scenes.GetRange(3, 7).ToArray());

            // relaunched: the server knows the guest, so the log-in goes straight to the top page
            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            // The log-in bonus popup marks the top page here; TopPageToMyRoom then goes on to
            // MyRoom.
            game.RunUntil(s => s.Has("LoginBonus(Clone)"), 10f, "the top page");
            Screen screen = StartSteps.TopPageToMyRoom(game);
            // Restart cleared Scenes, so this looks only at the second launch, which must not
            // replay the prologue.
            Assert.DoesNotContain("Story", game.Scenes);
            Assert.Equal("Mia", screen.Label("MyRoom/Status/LabelNick"));
        }
    }

    [Fact]
    public void TheOtherBuildMakesAnIdAccountAfterTheCharacterWithTheIdAndNicknameChecked()
    {
        using (Game game = new Game())
        {
            StartSteps.ToIdSignUp(game, "Mia", 2);
            game.Do("type inputLoginID yuna01");
            game.Do("tap LoginSignIDNICK(Clone) OnCheckLoginID");
            // A free ID answers S000057 and the check button goes away; in the next test a taken
            // ID answers S000027 and the button stays.
            Assert.Equal(Text("S000057"), HomeSteps.Popup(game));
            Assert.False(game.Show().Has("LoginSignIDNICK(Clone)/btnLoginIDCheck"));
            game.Do("tap Popup(Clone) OnOk");

            // the first avatar's nickname is already this player's: the server answers it is taken
            game.Do("type inputNickName Mia");
            game.Do("tap LoginSignIDNICK(Clone) OnCheckNickName");
            // S000027 is the taken answer, here for the nickname Mia that ToIdSignUp gave the
            // first avatar; S000058 below answers the free one.
            Assert.Equal(Text("S000027"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");
            game.Do("type inputNickName Yuna");
            game.Do("tap LoginSignIDNICK(Clone) OnCheckNickName");
            Assert.Equal(Text("S000058"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");

            game.Do("type inputPW01 secret1");
            game.Do("type inputPW02 secret1");
            game.Do("tap LoginSignIDNICK(Clone) OnNext");
            Screen screen = game.RunUntil(s => s.Has("LoginConfirmIDNICK(Clone)"), 5f, "the confirmation");
            Assert.Equal("yuna01", screen.Label("LoginConfirmIDNICK(Clone)/labelLoginID"));
            Assert.Equal("Yuna", screen.Label("LoginConfirmIDNICK(Clone)/labelNickName"));
            // Seven asterisks, one per character of the password typed.
            Assert.Equal("*******", screen.Label("LoginConfirmIDNICK(Clone)/labelPassword"));
            // Nothing reaches the registration path before the confirmation's Next; the log line
            // below shows it sent then, answered with res_code 200.
            Assert.DoesNotContain("/apiMember/regist", game.Log.ToString());

            game.Do("tap LoginConfirmIDNICK(Clone) OnNext");
            screen = game.RunUntil(s => s.Has("LoginSignComplete(Clone)"), 10f, "the sign-up's end");
            Assert.Contains("[net] /apiMember/regist -> HTTP 200, res_code 200", game.Log.ToString());
            Assert.False(screen.Has("LoginSignIDNICK(Clone)"));
        }
    }

    [Fact]
    public void AnIdAnotherPlayerHoldsIsAnsweredTakenByTheCheckAndByTheRegistration()
    {
        using (Game game = new Game())
        {
            StartSteps.ToIdSignUp(game, "Mia", 1);
            StartSteps.SignUpWithId(game, "yuna01", "Yuna", "secret1");
            // The second player has its own fresh data folder but the first game's server, so it
            // sees yuna01 already registered; it has no server of its own, so disposing it first
            // leaves the shared server up.
            using (Game phone = new Game(game))
            {
                StartSteps.ToIdSignUp(phone, "Rin", 3);
                phone.Do("type inputLoginID yuna01");
                phone.Do("tap LoginSignIDNICK(Clone) OnCheckLoginID");
                Assert.Equal(Text("S000027"), HomeSteps.Popup(phone));
                Assert.True(phone.Show().Has("LoginSignIDNICK(Clone)/btnLoginIDCheck"));
                phone.Do("tap Popup(Clone) OnOk");

                // sent unchecked: the registration's own refusal, and the sign-up screen stays
                phone.Do("type inputNickName Sora");
                phone.Do("type inputPW01 secret2");
                phone.Do("tap LoginSignIDNICK(Clone) OnNext");
                phone.Do("tap LoginConfirmIDNICK(Clone) OnNext");
                Screen screen = phone.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the refusal");
                // The server's refusal comes back as HTTP 200 carrying res_code 400, and the
                // sign-up screen stays without the completion screen.
                Assert.Contains("[net] /apiMember/regist -> HTTP 200, res_code 400", phone.Log.ToString());
                Assert.True(screen.Has("LoginSignIDNICK(Clone)"));
                Assert.False(screen.Has("LoginSignComplete(Clone)"));
            }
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

            // The text after the field name is empty, so the name is blank; S000015 refuses it and
            // S000016 refuses the 13-letter name below.
            game.Do("type _inputFirstName ");
            game.Do("tap LoginCreateName(Clone) OnCreate");
            Assert.Equal(Text("S000015"), game.Show().Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnOk");

            game.Do("type _inputFirstName Abcdefghijklm");
            game.Do("tap LoginCreateName(Clone) OnCreate");
            Screen screen = game.Show();
            Assert.Equal(Text("S000016"), screen.Label("Popup(Clone)/lbMessage"));
            Assert.True(screen.Has("LoginCreateName(Clone)"));
            // Both refusals come from the player itself, so no name registration request is
            // logged.
            Assert.DoesNotContain("[net] /apiUser/regist", game.Log.ToString());
        }
    }

    [Fact]
    public void TheNicknameMustBeGivenShortCheckedAndFree()
    {
        using (Game game = new Game())
        {
            // The first guest takes the nickname Mia on the server; Restart(true) empties the data
            // folder but keeps that server.
            StartSteps.NewGuest(game, "Mia", 1);

            // another phone: a new guest who wants the same nickname
            game.Restart(true);
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            StartSteps.RegisterName(game, "Sora");
            StartSteps.ReadPrologue(game);

            // Checking with no nickname typed gives S000012, 13 letters give S000013, and OK
            // before a check gives S000014; only the last check reaches the server.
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
            // S000005 answers that Mia is held by the first guest, and the check button stays for
            // another try.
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
            // Choosing character 2 opens its info; meeting asks the server for the character's
            // call and plays it as a Story scene.
            game.Do("tap SelectChar02 OnClick");
            game.RunUntil(s => s.Has("LoginCharInfoChangeMode(Clone)/CharInfo02"), 5f, "the character's info");
            game.Do("tap LoginCharInfoChangeMode(Clone) OnMeet");
            game.RunUntilScene("Story", 10f);
            Assert.Contains("[net] /apiScenario/getCharCall -> HTTP 200, res_code 200", game.Log.ToString());
            // At most 40 taps half a second apart, stopping once the scene leaves Story; the wait
            // below fails if the info never comes back.
            for (int i = 0; i < 40 && game.Scene == "Story"; i++)
            {
                game.Do("tap Story UpdateToStory");
                game.Do("wait 0.5");
            }
            Screen screen = game.RunUntil(s => s.Has("LoginCharInfoChangeMode(Clone)"), 10f, "the character's info again");
            Assert.Equal("Login", game.Scene);
            Assert.True(screen.Has("LoginSelectChar(Clone)/SelectChar02"));
            Assert.True(screen.Has("LoginCharInfoChangeMode(Clone)/CharInfo02"));
            // Only the met character's info reopens, not the first character's.
            Assert.False(screen.Has("LoginCharInfoChangeMode(Clone)/CharInfo01"));
        }
    }
}
