// Job 7: my room — the logged-in player's status and the room's talk, the heart timer, the new-info list, a coupon
// typed in (from the settings), and the way out of the room and back.
using System;
using Xunit;

public class Job07MyRoomTests
{
    /// <summary>
    /// Path prefix of the status labels in the room, joined with a label name such as "LabelNick".
    /// </summary>
    const string Status = HomeSteps.Room + "/Status/";
    /// <summary>
    /// Path of a row in the new-info list. Used alone, it reads the first row; with a "#n" suffix,
    /// as in the taps below, it addresses a given row.
    /// </summary>
    const string Rows = "MyRoomNewInfo(Clone)/_tableManager/_clippedView/MyRoomNewInfoListItem(Clone)";

    /// <summary>
    /// Counts rows by the row's name followed by " [", as the screen text writes each row object.
    /// Four rows split the text into 5 pieces, which gives 4.
    /// </summary>
    static int RowCount(Screen screen)
    {
        return screen.Text.Split("MyRoomNewInfoListItem(Clone) [").Length - 1;
    }

    [Fact]
    public void MyRoomShowsTheLoggedInPlayerAndTalks()
    {
        using (Game game = new Game())
        {
            Screen screen = HomeSteps.ToMyRoom(game);
            Assert.Equal("Mia", screen.Label(Status + "LabelNick"));
            Assert.Equal("100", screen.Label(Status + "LabelCoin"));
            Assert.Equal("100/100", screen.Label(Status + "LabelHP"));
            Assert.Equal("Stage 1", screen.Label(HomeSteps.Love + "/labelStage"));
            Assert.Equal(HomeSteps.Line("1"), screen.Label(HomeSteps.Room + "/_labelDialog"));
            Assert.Contains("[net] /apiPresent/getPresentNewCheck -> HTTP 200, res_code 200", game.Log.ToString());
            Assert.Empty(game.Exceptions); // a guest has no profile picture to download

            // each tap on the talk: the line scripted for that tap, then the character's own line
            game.Do("tap LBM OnClickButton Dialog");
            // The first tap shows the line keyed 4.
            Assert.Equal(HomeSteps.Line("4"), game.Show().Label(HomeSteps.Room + "/_labelDialog"));
            game.Do("tap LBM OnClickButton Dialog");
            // The second tap shows the line keyed 1 again, the same one as before any tap.
            Assert.Equal(HomeSteps.Line("1"), game.Show().Label(HomeSteps.Room + "/_labelDialog"));
        }
    }

    [Fact]
    public void TheHeartTimerCountsDownOnGameTimeAndTheServerChargesTheHeart()
    {
        using (Game game = new Game())
        {
            Screen screen = HomeSteps.ToMyRoom(game);
            string charge = HomeSteps.Love + "/labelLoveTicketChargeTime";
            TimeSpan first = Left(screen.Label(charge));
            // With between 500 and 600 seconds left, the later wait stays well within the test.
            Assert.InRange(first.TotalSeconds, 500, 600);
            game.Do("wait 60");
            TimeSpan later = Left(game.Show().Label(charge));
            // A drop of 59 to 61 seconds allows one second either way for when the label was last
            // refreshed.
            Assert.InRange((first - later).TotalSeconds, 59, 61);

            // Waits out the time left plus 2 seconds. With 480.4 seconds left, (int) gives 480 and
            // the wait is 482, so the dropped fraction is covered.
            game.Do("wait " + ((int)later.TotalSeconds + 2));
            game.RunUntil(s => s.Label(charge) == null, 5f, "the heart charged");
            Assert.Contains("[net] /apiMember/getChargeData -> HTTP 200, res_code 200", game.Log.ToString());
        }
    }

    // the time left on the heart timer's label ("Next heart in 00:09:58")
    static TimeSpan Left(string label)
    {
        // The prefix is the L000011 text with its @s placeholder removed. This works only while @s
        // ends that text, because everything after the prefix is parsed as the time. "00:09:58"
        // parses to 598 seconds.
        string prefix = HomeSteps.Text("L000011").Replace("@s", string.Empty);
        Assert.StartsWith(prefix, label);
        return TimeSpan.Parse(label.Substring(prefix.Length));
    }

    [Fact]
    public void TheNewInfoListShowsTheAlarmsAndARowLeadsToItsScreen()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMyRoom(game);
            game.Do("tap " + HomeSteps.Room + " OnNewInfo");
            Screen screen = game.RunUntil(s => RowCount(s) == 4, 5f, "the new-info rows");
            Assert.Equal("Welcome! Your room is ready.", screen.Label(Rows + "/label_content"));
            Assert.Contains("label_content \"A present has arrived in your mailbox.\"", screen.Text);

            // a notice of the system type only closes the list; a present's row leads to the mailbox
            game.Do("tap " + Rows + "#1 OnClickButton");
            // After the row is tapped, the list must close and the scene stays MyRoom.
            screen = game.RunUntil(s => !s.Has("MyRoomNewInfo(Clone)"), 5f, "the list closed");
            Assert.Equal("MyRoom", game.Scene);
            // The list is opened again, so the second tap works on a fresh list of 4 rows.
            game.Do("tap " + HomeSteps.Room + " OnNewInfo");
            game.RunUntil(s => RowCount(s) == 4, 5f, "the new-info rows");
            game.Do("tap " + Rows + "#2 OnClickButton");
            game.RunUntilScene("MailBox", 10f);
        }
    }

    [Fact]
    public void ACouponIsTakenOnceAndAnEmptyCodeIsNotSent()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMyRoom(game);
            game.Do("tap LBM OnClickButton Setting");
            game.RunUntil(s => game.Scene == "Setting" && s.Has("Setting/objCoupon"), 10f, "the settings' coupon button");
            game.Do("tap Setting OnCoupon");
            game.RunUntil(s => s.Has("CouponPopup(Clone)/_inputCode"), 5f, "the coupon popup");

            game.Do("tap CouponPopup(Clone) OnOk");
            Assert.Equal(HomeSteps.Text("US000006"), HomeSteps.Popup(game));
            // No request is logged, so the empty-code check is made before anything is sent.
            Assert.DoesNotContain("/apiCoupon/useCoupon", game.Log.ToString());
            game.Do("tap Popup(Clone) OnOk");

            game.Do("type _inputCode SPRING2024");
            game.Do("tap CouponPopup(Clone) OnOk");
            // The US000007 popup confirms that the coupon was taken. After OK, the coupon popup
            // closes.
            Assert.Equal(HomeSteps.Text("US000007"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");
            game.RunUntil(s => !s.Has("CouponPopup(Clone)"), 5f, "the coupon popup closed");

            // the same code again: the server's answer is shown and the popup stays for another code
            game.Do("tap Setting OnCoupon");
            game.Do("type _inputCode SPRING2024");
            game.Do("tap CouponPopup(Clone) OnOk");
            // This message is not from the string table; it is the server's answer text, shown as
            // it came.
            Assert.Equal("This coupon has already been used.", HomeSteps.Popup(game));
            Assert.True(game.Show().Has("CouponPopup(Clone)/_inputCode"));
        }
    }

    [Fact]
    public void TheBannerSlidesOpenAndShutAndTheCircleMenuOpensTheMailbox()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMyRoom(game);
            game.Do("tap BannerPanel OnOpen");
            game.RunUntil(s => !s.Has("BannerPanel/objButtonOpen"), 2f, "the banner open");
            game.Do("tap BannerPanel OnClose");
            game.RunUntil(s => s.Has("BannerPanel/objButtonOpen"), 2f, "the banner shut");
            game.Do("tap CircleMenu OnPresentBox");
            game.RunUntilScene("MailBox", 10f);
        }
    }

    [Fact]
    public void TheTopBarGoesBackAndHome()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMyRoom(game);
            game.Do("tap LBM OnClickButton Setting");
            Screen screen = game.RunUntil(s => s.Has("SettingMain(Clone)/TOPBAR(Clone)/_labelCoin"), 10f, "the settings");
            // The settings' top bar shows the same 100 coins as the room.
            Assert.Equal("100", screen.Label("SettingMain(Clone)/TOPBAR(Clone)/_labelCoin"));
            // The method name onTopPrev starts with a lower-case "on", unlike OnTopHome below, and
            // is tapped as it stands.
            game.Do("tap SettingMain(Clone)/TOPBAR(Clone) onTopPrev");
            screen = game.RunUntil(s => game.Scene == "MyRoom" && s.Has(Status + "LabelNick"), 10f, "back in my room");
            Assert.Equal("Mia", screen.Label(Status + "LabelNick"));

            // the home button goes to the room from wherever the player is
            game.Do("tap LBM OnClickButton Setting");
            game.RunUntil(s => s.Has("SettingMain(Clone)/TOPBAR(Clone)"), 10f, "the settings");
            game.Do("tap SettingMain(Clone)/TOPBAR(Clone) OnTopHome");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has(Status + "LabelNick"), 10f, "home in my room");
            // The last five scenes show that both the back button and the home button returned to
            // MyRoom from Setting.
            Assert.Equal(new[] { "MyRoom", "Setting", "MyRoom", "Setting", "MyRoom" }, game.Scenes.GetRange(game.Scenes.Count - 5, 5).ToArray());
        }
    }
}
