// Job 32: the music each scene asks csSoundManager for (the top, log-in and download scenes' bgm03, none in a story),
// played through the engine stand-in's audio source, which `show` lists with its clip, whether it plays and its volume;
// the volumes set in the settings are saved, applied at the next start, and a sound effect turned off is not played.
using System.Linq;
using Xunit;

public class Job32SoundTests
{
    // what the music source plays ("bgm03 playing at 0.5"), or null when no music plays
    static string Music(Screen screen)
    {
        return FriendSteps.Labels(screen, "ObjBGM(Clone)").FirstOrDefault(l => l.Contains(" playing at "));
    }

    static Screen ToSetting(Game game)
    {
        game.Do("tap MyRoom/MyRoom OnButtonClick Setting");
        return game.RunUntil(s => game.Scene == "Setting" && s.Has("SettingMain(Clone)"), 10f, "the settings");
    }

    // back to MyRoom, the closet's first item tapped and the outfit saved (its save animation plays SE06)
    static void SaveOutfit(Game game)
    {
        game.Do("tap Setting OnBack");
        game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom"), 10f, "my room");
        game.Do("tap MyRoom/MyRoom OnButtonClick Closet");
        game.RunUntil(s => s.Has("MyClothes/_table/" + ClosetSteps.Rows), 10f, "the closet's items");
        if (game.Show().Has("TutorialCloset(Clone)")) game.Do("tap TutorialCloset(Clone)");
        game.Do("tap " + ClosetSteps.ClosetRow + "1");
        game.Do("wait 0.5");
        game.Do("tap MyClothes OnSave");
        game.RunUntil(s => s.Has("Popup(Clone)/imgbtnNo"), 5f, "the saved outfit");
        game.Do("tap Popup(Clone) OnNo");
        game.Do("tap MyClothes OnHome");
        game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom"), 10f, "my room");
    }

    [Fact]
    public void TheLogInPlaysItsMusicAndAStoryStopsIt()
    {
        using (Game game = new Game())
        {
            game.RunUntil(s => Music(s) == "bgm03 playing at 0.5", 30f, "the log-in's music");
            StartSteps.AgreeToTerms(game);
            StartSteps.GuestLogIn(game);
            StartSteps.RegisterName(game, "Yuna");
            game.RunUntilScene("Story", 20f);
            Screen story = game.RunUntil(s => Music(s) == null, 5f, "the music faded out");
            Assert.DoesNotContain(FriendSteps.Labels(story, "ObjBGM(Clone)"), l => l.StartsWith("bgm"));

            StartSteps.ReadPrologue(game);
            game.RunUntil(s => Music(s) == "bgm03 playing at 0.5", 5f, "the log-in's music again");
        }
    }

    [Fact]
    public void TheMusicVolumeSetInTheSettingsIsSavedAndAppliedAtTheNextStart()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            ToSetting(game);
            game.Do("tap SettingMain(Clone) OnBGMValue 0");

            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin") && Music(s) != null, 30f, "the log-in's music");
            game.Do("wait 2");
            Assert.Equal("bgm03 playing at 0", Music(game.Show()));
        }
    }

    [Fact]
    public void ASoundEffectTurnedOffInTheSettingsIsNotPlayed()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            ToSetting(game);
            game.Do("tap SettingMain(Clone) OnSEValue 0");
            SaveOutfit(game);
            Assert.Contains("[net] /apiCloset/useAvatarItem -> HTTP 200, res_code 200", game.Log.ToString());
            Assert.Null(game.Show().Label("GameManager"));

            ToSetting(game);
            game.Do("tap SettingMain(Clone) OnSEValue 0.8");
            SaveOutfit(game);
            Assert.Equal("SE06 stopped at 0.8", game.Show().Label("GameManager"));
        }
    }
}
