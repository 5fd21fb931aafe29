// Job 31: a new player who has not played the tutorial is led through its steps from the top page: each box's next
// button marks its step finished on the device (C.SetTutorialFinishedToIndex) and the server's tutorial paths move the
// player's tutorial state on, so that a finished step is not shown again.
using System.Linq;
using Xunit;

/// <summary>
/// Every test starts from TutorialSteps.NewGame and TutorialSteps.NewPlayer, and checks progress in
/// two ways: TutorialSteps.Saved for a step marked "1" on the device, and TutorialSteps.Requests
/// for how many times a tutorial path was called.
/// </summary>
public class Job31TutorialTests
{
    [Fact]
    public void ANewPlayerIsLedFromTheTopPageIntoTheTutorialStory()
    {
        using (Game game = TutorialSteps.NewGame())
        {
            Screen top = TutorialSteps.NewPlayer(game);
            // The top page shows no buttons while its tutorial box is up.
            Assert.False(top.Has("TopPage/_objBtn"), "the top page's buttons wait for the tutorial");

            Screen story = TutorialSteps.ToStoryTutorial(game);

            // TU0000070, the first page's box, is marked "1" on the device by the time the story
            // tutorial is reached.
            Assert.Equal("1", TutorialSteps.Saved(game, "TU0000070"));
            // The scenes from the last TopPage on must be exactly these four, so the tutorial goes
            // from my room through LoadStory into Story.
            Assert.Equal(new[] { "TopPage", "MyRoom", "LoadStory", "Story" }, game.Scenes.Skip(game.Scenes.LastIndexOf("TopPage")).ToArray());
            Assert.True(story.Has("Story/objSelectPanel"), "the box shows at the story's answers");
            // TU0000006, the box at the story's answers, is showing but not yet finished, so
            // nothing is saved for it.
            Assert.Null(TutorialSteps.Saved(game, "TU0000006"));
        }
    }

    [Fact]
    public void AFinishedStepIsNotShownAgainOnTheNextStart()
    {
        using (Game game = TutorialSteps.NewGame())
        {
            TutorialSteps.NewPlayer(game);
            // Only the first page's box is finished before the relaunch.
            TutorialSteps.Next(game, "TU0000070");
            game.RunUntilScene("MyRoom", 10f);

            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            game.RunUntil(s => s.Has("LoginBonus(Clone)"), 20f, "the login bonus");
            game.Do("tap LoginBonus(Clone) OnOK");
            // After the relaunch the top page opens at TU0000071, and TU0000070 is no longer
            // shown.
            Screen top = game.RunUntil(s => s.Has("TopPage/TU0000071(Clone)"), 5f, "the tutorial's second page");

            Assert.False(top.Has("TU0000070(Clone)"));
            TutorialSteps.Next(game, "TU0000071");
            game.RunUntilScene("MyRoom", 10f);
            Assert.Equal("1", TutorialSteps.Saved(game, "TU0000071"));
        }
    }

    [Fact]
    public void TheStoryTutorialTakesTheScopeAndAFreeRetryThenSetsTheGachaTicket()
    {
        using (Game game = TutorialSteps.NewGame())
        {
            TutorialSteps.NewPlayer(game);
            TutorialSteps.ToStoryTutorial(game);
            // With two names, each step names the box tapped and the box that should follow, here
            // TU0000006 then TU0000007.
            TutorialSteps.Next(game, "TU0000006", "TU0000007");
            Screen scope = TutorialSteps.Next(game, "TU0000007", "TU0000008");
            // The scope is used through the tutorial's own path, requested exactly once.
            Assert.Equal(1, TutorialSteps.Requests(game, "/apiTutorial/tutorialUseScope"));
            Assert.True(scope.Has("Story/_objLoveScope"), "the scope is on");

            // the second answer is taken for the player: its line, which fails the stage, then a free retry
            TutorialSteps.Next(game, "TU0000008", "TU0000009");
            TutorialSteps.Next(game, "TU0000009");
            // Reading to story content 4 passes the answer taken for the player, which saves
            // exactly one choice.
            StorySteps.ReadTo(game, StorySteps.Content(4));
            Assert.Equal(1, TutorialSteps.Requests(game, "/apiScenario/saveChoice"));
            // The failed stage brings the retry box TU0000005 up together with the ticket popup.
            Screen retry = TutorialSteps.ReadUntil(game, "TU0000005(Clone)");
            Assert.True(retry.Has("StoryUseTicketPop(Clone)"));
            TutorialSteps.Next(game, "TU0000005");
            TutorialSteps.ReadUntil(game, "Story/objSelectPanel");
            // There are zero useLoveTicket requests, so the retry spends no ticket.
            Assert.Equal(0, TutorialSteps.Requests(game, "/apiScenario/useLoveTicket"));

            // The test picks answer 1, and the story is then read until TU0000010 appears.
            game.Do("tap Story OnClickSelect 1");
            TutorialSteps.ReadUntil(game, "TU0000010(Clone)");
            Assert.False(game.Show().Has("StoryStageClear(Clone)"), "the tutorial's boxes in place of the stage clear");
            game.Do("wait 0.5");
            TutorialSteps.Next(game, "TU0000010", "TU0000011");
            TutorialSteps.Next(game, "TU0000011", "TU0000012");
            // The gacha ticket has been set exactly once by the time TU0000011 leads to TU0000012.
            Assert.Equal(1, TutorialSteps.Requests(game, "/apiTutorial/setGachaTicket"));
            game.Do("tap TU0000012(Clone) OnNext");
            game.RunUntil(s => game.Scene != "Story", 10f, "the story left");

            // All eight boxes of the story part, including the retry's TU0000005, end marked "1",
            // and no exception was raised along the way.
            foreach (string step in new[] { "TU0000005", "TU0000006", "TU0000007", "TU0000008", "TU0000009", "TU0000010", "TU0000011", "TU0000012" })
                Assert.Equal("1", TutorialSteps.Saved(game, step));
            Assert.Empty(game.Exceptions);
        }
    }

    [Fact]
    public void AfterTheStoryTheTutorialLeadsThroughTheGachaTheMailboxTheClosetAndANice()
    {
        using (Game game = TutorialSteps.NewGame())
        {
            TutorialSteps.NewPlayer(game);
            TutorialSteps.ToStoryTutorial(game);
            // The story part is walked through again by helpers, so this test begins in my room
            // after it.
            TutorialSteps.FinishStoryTutorial(game);
            TutorialSteps.StoryToMyRoom(game);

            // the gacha: the tutorial's draw, then the item drawn
            game.Do("tap MyRoom/MyRoom OnButtonClick Gacha");
            game.RunUntil(s => game.Scene == "Gacha" && s.Has("TU0000016(Clone)"), 10f, "the gacha's box");
            TutorialSteps.Next(game, "TU0000016", "TU0000017");
            game.Do("tap TU0000017(Clone) OnNext");
            game.RunUntil(s => game.Scene == "Animation" && s.Has("AniGacha1-3(Clone)"), 10f, "the draw");
            // The draw animation runs for 2.5 seconds before OnSkip is tapped.
            game.Do("wait 2.5");
            game.Do("tap AniGacha1-3(Clone) OnSkip");
            Screen drawn = game.RunUntil(s => game.Scene == "Gacha" && s.Label("TU0000018(Clone)/_labelItemName") != null, 10f, "the item drawn");
            // The expected item is the one named by the tutorial_gacha_item_ch01_start value in
            // t_key_item, and the draw is fetched through getGachaItem exactly once.
            Assert.Equal(ClosetSteps.ItemName(Tables.Row("t_key_item", "tutorial_gacha_item_ch01_start", "value")),
                drawn.Label("TU0000018(Clone)/_labelItemName"));
            Assert.Equal(1, TutorialSteps.Requests(game, "/apiTutorial/getGachaItem"));

            // the mailbox: no way out and no claim without a present chosen, then the present claimed
            game.Do("tap TU0000018(Clone) OnNext");
            game.RunUntil(s => game.Scene == "MailBox" && s.Has("PresentListItem(Clone)"), 10f, "the presents");
            // OnHome is tapped first to show the box cannot be left: after the P000007 popup the
            // scene is still MailBox.
            game.Do("tap MailBox OnHome");
            game.Do("tap MailBox OnSelectedGet");
            Assert.Equal(Tables.Row("t_string", "P000007", "text"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");
            game.Do("wait 0.5");
            Assert.Equal("MailBox", game.Scene);
            // No getPresent request has been made yet, because the claim with nothing chosen
            // stopped before the server.
            Assert.Equal(0, TutorialSteps.Requests(game, "/apiTutorial/getPresent"));
            // As in the mailbox tests, a row's button answered No chooses that present, and
            // OnSelectedGet then claims it through the tutorial's getPresent path.
            game.Do("tap PresentListItem(Clone) OnGet");
            game.RunUntil(s => s.Has("Popup(Clone)/imgbtnNo"), 5f, "the present's question");
            game.Do("tap Popup(Clone) OnNo");
            game.Do("wait 0.5");
            game.Do("tap MailBox OnSelectedGet");
            game.RunUntil(s => s.Has("TU0000022(Clone)"), 5f, "the mailbox's box");
            Assert.Equal(1, TutorialSteps.Requests(game, "/apiTutorial/getPresent"));
            game.Do("tap TU0000022(Clone) OnNext");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom/_objPresentBoxNew"), 10f, "my room, the present not chosen still waiting");

            // the closet: the drawn item put on and the outfit saved
            game.Do("tap MyRoom/MyRoom OnButtonClick Closet");
            game.RunUntil(s => game.Scene == "MyClothes" && s.Has("TU0000023(Clone)"), 10f, "the closet's box");
            // TutorialCloset(Clone) is tapped before the closet's boxes move on, and the outfit is
            // then saved through setAvatar, exactly once.
            game.Do("tap TutorialCloset(Clone)");
            TutorialSteps.Next(game, "TU0000023", "TU0000024");
            Assert.Equal(1, TutorialSteps.Requests(game, "/apiTutorial/setAvatar"));
            game.Do("tap TU0000024(Clone) OnNext");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom"), 10f, "my room");

            // a room visited: the nice sent for the player
            game.Do("tap MyRoom/MyRoom OnButtonClick Friend");
            game.RunUntil(s => !string.IsNullOrEmpty(s.Label("csFriend/_tab/FriendList/_labelFriendNum")), 10f, "the friend list");
            // The third tab, RecommandList, supplies the first row to visit.
            FriendSteps.Tab(game, 3, "RecommandList");
            FriendSteps.TapAndConfirm(game, FriendSteps.Row + "#1", "OnVisit");
            // The wait ends only when the box is up over the room of "Jun", the first row's owner.
            game.RunUntil(s => game.Scene == "FriendRoom" && s.Has("TU0000026(Clone)") && s.Label("FriendRoom/_labelNickname") == "Jun", 10f, "the room's box over its owner");
            TutorialSteps.Next(game, "TU0000026", "TU0000027");
            game.Do("tap TU0000027(Clone) OnNext");
            Screen nice = game.RunUntil(s => s.Has("TU0000028(Clone)") && s.Has("Popup(Clone)/lbMessage"), 5f, "the nice sent");
            Assert.Equal(1, TutorialSteps.Requests(game, "/apiTutorial/sendNice"));
            // The message is M000029 with both @d1 and @d2 filled in with 0.
            Assert.Equal(Tables.Row("t_string", "M000029", "text").Replace("@d1", "0").Replace("@d2", "0"), nice.Label("Popup(Clone)/lbMessage"));

            // Each box of the gacha, mailbox, closet and visit parts ends marked "1"; TU0000028,
            // the last box shown, is not in the list.
            foreach (string step in new[] { "TU0000016", "TU0000017", "TU0000018", "TU0000022", "TU0000023", "TU0000024", "TU0000026", "TU0000027" })
                Assert.Equal("1", TutorialSteps.Saved(game, step));
        }
    }

    [Fact]
    public void TheServerKeepsThePlayersTutorialStepForTheNextLogIn()
    {
        using (Game game = TutorialSteps.NewGame())
        {
            TutorialSteps.NewPlayer(game);
            TutorialSteps.ToStoryTutorial(game);
            TutorialSteps.FinishStoryTutorial(game);
            TutorialSteps.StoryToMyRoom(game);

            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            game.RunUntil(s => s.Has("LoginBonus(Clone)"), 20f, "the login bonus");
            game.Do("tap LoginBonus(Clone) OnOK");
            // After the relaunch the top page still shows TU0000071, so it is walked through
            // before reaching my room.
            TutorialSteps.Next(game, "TU0000071");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom"), 10f, "my room");
            game.Do("tap LBM OnClickButton Story");
            game.Do("wait 0.5");
            game.Do("tap LoveData OnStory");

            // the story no longer starts as the tutorial's (straight into the story): it opens at its door
            game.RunUntilScene("ReadyStory", 10f);
            // ToStoryTutorial passed through LoadStory before the restart, so this check relies on
            // game.Scenes holding only the scenes since Restart; the story now opens at ReadyStory
            // instead.
            Assert.DoesNotContain("LoadStory", game.Scenes);
        }
    }

    [Fact]
    public void ALaterTutorialFinishedOnTheServerIsNotShownAgain()
    {
        using (Game game = TutorialSteps.NewGame())
        {
            TutorialSteps.NewPlayer(game);
            TutorialSteps.Next(game, "TU0000070");
            game.RunUntil(s => s.Has("TutorialMyRoom(Clone)"), 10f, "the room's guide");
            // The room's guide is tapped away before the board is opened.
            game.Do("tap TutorialMyRoom(Clone)");
            TutorialSteps.ToBoard(game);
            game.RunUntil(s => s.Has("TU0000065(Clone)"), 5f, "the board's box");
            TutorialSteps.Next(game, "TU0000065", "TU0000066");
            TutorialSteps.Next(game, "TU0000066", "TU0000067");
            TutorialSteps.Next(game, "TU0000067", "TU0000068");
            TutorialSteps.Next(game, "TU0000068", "TU0000069");
            TutorialSteps.Next(game, "TU0000069");
            // The five boxes TU0000065 to TU0000069 lead to exactly one finishBoard request.
            Assert.Equal(1, TutorialSteps.Requests(game, "/apiTutorial/finishBoard"));

            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            game.RunUntil(s => s.Has("LoginBonus(Clone)"), 20f, "the login bonus");
            game.Do("tap LoginBonus(Clone) OnOK");
            TutorialSteps.Next(game, "TU0000071");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom"), 10f, "my room");
            TutorialSteps.ToBoard(game);
            Screen board = game.RunUntil(s => s.Has("Board/BoardMain"), 5f, "the board");
            // A second is allowed for any box to appear, so its absence is not just a box that has
            // yet to show.
            game.Do("wait 1");
            Assert.False(game.Show().Has("TU0000065(Clone)"), "the board's tutorial is not shown again");
        }
    }
}
