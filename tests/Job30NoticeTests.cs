// Job 30: notices and web pages — the notices listed from the server and opened (a page's address handed on, an event
// notice leading to the events), and the settings' notice and help desk pages asked of the web view.
using Xunit;

public class Job30NoticeTests
{
    const string Notice = "NoticeListPop(Clone)/_tableManager/_clippedView/NoticeListPopItem(Clone)";

    static Screen ToNotices(Game game)
    {
        game.Do("tap MyRoom/MyRoom OnButtonClick Notice");
        return game.RunUntil(s => s.Has(Notice), 10f, "the notices");
    }

    [Fact]
    public void TheNoticesAreListedAndOpenAPageOrTheEvents()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            Screen screen = ToNotices(game);
            Assert.Equal(2, screen.Text.Split(new[] { "NoticeListPopItem(Clone) " }, System.StringSplitOptions.None).Length - 1);
            // each notice's picture downloaded and handed to its texture, its downloader then gone
            game.RunUntil(s => !s.Has("NoticeListPop(Clone)/_dm/downloader"), 5f, "the notices' pictures");
            Assert.Empty(game.Exceptions);
            game.Do("tap " + Notice + "#2");
            game.RunUntil(s => !s.Has("NoticeListPop(Clone)"), 5f, "the notices closed");
            Assert.Equal(new[] { game.Server.Url + "/webView/notice" }, MiscSteps.Printed(game, "[open] "));
            Assert.Equal("MyRoom", game.Scene);

            ToNotices(game);
            game.Do("tap " + Notice + "#1");
            game.RunUntilScene("Event", 10f);
            Assert.Single(MiscSteps.Printed(game, "[open] "));
        }
    }

    [Fact]
    public void TheSettingsPagesGoToTheWebViewAndOnlyWebLinksLeaveIt()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            Screen screen = MiscSteps.ToSetting(game);
            string query = "?user_id=" + screen.Label("SettingMain(Clone)/_labelUserId") + "&app_version=&package=&";
            game.Do("tap Setting OnNotice");
            game.RunUntil(s => s.Has("WebViewPop(Clone)/_objCommon"), 5f, "the web view");
            Assert.Equal(new[] { game.Server.Url + "/webView/notice" + query }, MiscSteps.Printed(game, "[webview] "));
            game.Do("tap WebViewPop(Clone) WebviewEvent close");
            game.RunUntil(s => !s.Has("WebViewPop(Clone)"), 5f, "the web view closed");

            game.Do("tap Setting OnQA");
            game.RunUntil(s => s.Has("WebViewPop(Clone)"), 5f, "the help desk");
            Assert.Equal(game.Server.Url + "/webView/helpDesk" + query, MiscSteps.Printed(game, "[webview] ")[1]);
            // a link of the page: only an http(s) address is opened, and the view closes either way
            game.Do("tap WebViewPop(Clone) WebviewEvent url=ftp://files.example/a");
            game.RunUntil(s => !s.Has("WebViewPop(Clone)"), 5f, "the web view closed");
            Assert.Empty(MiscSteps.Printed(game, "[open] "));
            game.Do("tap Setting OnQA");
            game.RunUntil(s => s.Has("WebViewPop(Clone)"), 5f, "the help desk");
            game.Do("tap WebViewPop(Clone) WebviewEvent url=https://help.example/faq");
            game.RunUntil(s => !s.Has("WebViewPop(Clone)"), 5f, "the web view closed");
            Assert.Equal(new[] { "https://help.example/faq" }, MiscSteps.Printed(game, "[open] "));
        }
    }
}
