// Job 28: help — the settings' help button (tips paged through, the guide's pages), a screen's help button opening its
// manual page from the help table, and the Help scene's top with its FAQ, manual and first-steps pages.
using Xunit;

/// <summary>
/// Checks the help screens by driving a Game through scripted taps and waiting with RunUntil under
/// time limits. Expected texts come from the data tables: Text reads t_string rows through
/// Tables.Row, and MiscSteps.HelpRow reads t_help and t_faq rows, so the assertions follow the
/// table data. Rows counts the manual's list rows in the screen dump, and MiscSteps.Printed
/// collects what was handed to the web view. Each test opens its own Game and reaches its start
/// through StartSteps, MiscSteps or BoardSteps.
/// </summary>
public class Job28HelpTests
{
    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    static int Rows(Screen screen)
    {
        int n = 0;
        // Trim drops the indentation of nested lines, and the trailing space in the prefix counts
        // only lines where the row's name is followed by a space; a screen with no rows gives 0.
        foreach (string line in screen.Text.Split('\n')) if (line.Trim().StartsWith("HelpManualListItem(Clone) ")) n++;
        return n;
    }

    [Fact]
    public void TheSettingsHelpPagesThroughTheTipsAndOpensTheGuide()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            MiscSteps.ToSetting(game);
            game.Do("tap Setting OnHelp");
            game.RunUntil(s => s.Has("SelectHelp(Clone)"), 5f, "the help choice");
            game.Do("tap SelectHelp(Clone) OnTip");
            // The wait needs the tip's picture and the help choice gone, so the arrows are checked
            // only after the choice popup has closed.
            Screen screen = game.RunUntil(s => s.Has("TipAll(Clone)/_sprite") && !s.Has("SelectHelp(Clone)"), 5f, "the tips");
            // the first of six pages: only the arrow to the next one
            Assert.False(screen.Has("TipAll(Clone)/_objButtonL"));
            Assert.True(screen.Has("TipAll(Clone)/_objButtonR"));
            game.Do("tap TipAll(Clone) OnClickRight");
            screen = game.Show();
            Assert.True(screen.Has("TipAll(Clone)/_objButtonL") && screen.Has("TipAll(Clone)/_objButtonR"));
            // Further taps to the right reach the last page, where the right arrow is gone and
            // only the left one remains.
            for (int i = 0; i < 5; i++) game.Do("tap TipAll(Clone) OnClickRight");
            screen = game.Show();
            Assert.True(screen.Has("TipAll(Clone)/_objButtonL"));
            Assert.False(screen.Has("TipAll(Clone)/_objButtonR"));
            game.Do("tap TipAll(Clone) OnClose");
            game.RunUntil(s => !s.Has("TipAll(Clone)"), 5f, "the tips closed");

            // The help choice is opened again from the settings; its OnHelp opens the guide on its
            // first page, with no left arrow.
            game.Do("tap Setting OnHelp");
            game.RunUntil(s => s.Has("SelectHelp(Clone)"), 5f, "the help choice");
            game.Do("tap SelectHelp(Clone) OnHelp");
            screen = game.RunUntil(s => s.Has("TutorialAll(Clone)/_objButtonR"), 5f, "the guide");
            Assert.False(screen.Has("TutorialAll(Clone)/_objButtonL"));
        }
    }

    [Fact]
    public void AScreensHelpButtonOpensItsPageOfTheHelpTable()
    {
        using (Game game = new Game())
        {
            BoardSteps.ToRanking(game);
            game.Do("tap RankingMain(Clone)/TOPBAR(Clone) OnTopHelp");
            Screen screen = game.RunUntil(s => s.Has("HelpManualDetail(Clone)/_labelContent"), 5f, "the ranking's help");
            // The ranking's top bar help opens row 32 of t_help, whose title and content fill the
            // detail page.
            Assert.Equal(MiscSteps.HelpRow("t_help", "32", "detail_title"), screen.Label("HelpManualDetail(Clone)/_labelTitle"));
            Assert.Equal(MiscSteps.HelpRow("t_help", "32", "content"), screen.Label("HelpManualDetail(Clone)/_labelContent"));
        }
    }

    [Fact]
    public void TheHelpTopLeadsToTheFaqTheManualAndTheFirstSteps()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            // no button of the game moves to the Help scene; the game manager's own move does
            game.Do("tap GameManager MoveScene HELP");
            game.RunUntil(s => game.Scene == "Help" && s.Has("HelpTop(Clone)"), 10f, "the help top");

            game.Do("tap HelpTop(Clone) OnFAQ");
            // The wait ends when exactly four question titles are listed, one for each of t_faq
            // rows 1 to 4.
            Screen screen = game.RunUntil(s => FriendSteps.Labels(s, "label_title").Length == 4, 5f, "the questions");
            Assert.False(screen.Has("HelpTop(Clone)"));
            Assert.Equal(new[] { MiscSteps.HelpRow("t_faq", "1", "title"), MiscSteps.HelpRow("t_faq", "2", "title"),
                MiscSteps.HelpRow("t_faq", "3", "title"), MiscSteps.HelpRow("t_faq", "4", "title") }, FriendSteps.Labels(screen, "label_title"));
            // an answer that is a web address opens it in the web view
            game.Do("tap HelpManualListItem(Clone)#4");
            game.Do("wait 0.5");
            // Printed with the "[webview] " prefix returns what was handed to the web view;
            // exactly one entry, row 4's content, is expected.
            Assert.Equal(new[] { MiscSteps.HelpRow("t_faq", "4", "content") }, MiscSteps.Printed(game, "[webview] "));
            game.Do("tap WebViewPop(Clone) OnClose");
            // Row 3's answer is not an address, so it opens the detail page instead of the web
            // view.
            game.Do("tap HelpManualListItem(Clone)#3");
            screen = game.RunUntil(s => s.Has("HelpManualDetail(Clone)/_labelContent"), 5f, "the answer");
            Assert.Equal(MiscSteps.HelpRow("t_faq", "3", "detail_title"), screen.Label("HelpManualDetail(Clone)/_labelTitle"));
            Assert.Equal(MiscSteps.HelpRow("t_faq", "3", "content"), screen.Label("HelpManualDetail(Clone)/_labelContent"));
            game.Do("tap HelpManualDetail(Clone) OnBack");

            // the top bar's back goes from the questions to the help top, and from there to the manual
            game.Do("tap HelpFAQ(Clone)/TOPBAR(Clone) onTopPrev");
            game.RunUntil(s => s.Has("HelpTop(Clone)") && !s.Has("HelpFAQ(Clone)"), 5f, "the help top again");
            game.Do("tap HelpTop(Clone) OnManual");
            // a row for each page of the help table (the rows out of view show nothing)
            screen = game.RunUntil(s => Rows(s) == 12, 5f, "the manual");
            // Title index 2 is the third row, the one tapped as #3 below: the label list counts
            // from 0, while the tap's #n counts from 1, and both point at t_help row 17.
            Assert.Equal(MiscSteps.HelpRow("t_help", "17", "title"), FriendSteps.Labels(screen, "label_title")[2]);
            game.Do("tap HelpManualListItem(Clone)#3");
            screen = game.RunUntil(s => s.Has("HelpManualDetail(Clone)/_labelContent"), 5f, "the closet's page");
            // The table's "@n" shows in the label as the two characters backslash and n.
            Assert.Equal(MiscSteps.HelpRow("t_help", "17", "content").Replace("@n", "\\n"), screen.Label("HelpManualDetail(Clone)/_labelContent"));
            game.Do("tap HelpManualDetail(Clone) OnBack");

            game.Do("tap HelpManual(Clone)/TOPBAR(Clone) onTopPrev");
            game.RunUntil(s => s.Has("HelpTop(Clone)") && !s.Has("HelpManual(Clone)"), 5f, "the help top again");
            game.Do("tap HelpTop(Clone) OnDefault");
            screen = game.RunUntil(s => s.Has("HelpDefault(Clone)/_labelBtnTitle"), 5f, "the first steps");
            Assert.Equal(Text("ETC000031"), screen.Label("HelpDefault(Clone)/_labelBtnTitle"));
            // Three OnNext taps move the button title from ETC000031 to ETC000032, and a fourth
            // closes the first-steps page.
            for (int i = 0; i < 3; i++) game.Do("tap HelpDefault(Clone) OnNext");
            Assert.Equal(Text("ETC000032"), game.Show().Label("HelpDefault(Clone)/_labelBtnTitle"));
            game.Do("tap HelpDefault(Clone) OnNext");
            game.RunUntil(s => !s.Has("HelpDefault(Clone)"), 5f, "the first steps closed");
        }
    }
}
