// Job 25: events — the event list from MyRoom, a sub story event's chapter read with a choice to its end and read
// again, its set bought and its mission cleared, a story gacha drawn and its story read, a collection event's story,
// and the ended events; the event story a stage's end brings (EventStory scene, opened by an item of the gacha), and
// the log-in's event popup while it waits.
using System.IO;
using Xunit;

/// <summary>
/// Drives the game's event screens end to end through shared step helpers: each test opens its own
/// Game in a using block, taps named objects with Do, then waits with RunUntil on a condition, a
/// time limit and a description of what it waits for. Results are read from screen labels and from
/// the network log, where counting a path such as /apiEvent/useLoveTicket shows whether hearts were
/// spent. Some tests restart the game and log in again as a guest to check what persists. Others
/// start from my room at a stage end, or from the log-in's event popup.
/// </summary>
public class Job25EventTests
{
    /// <summary>
    /// Screen path prefix of the sub story event, taken from EventSteps so the taps and labels here
    /// match that helper's own paths.
    /// </summary>
    const string Sub = EventSteps.Sub;
    /// <summary>
    /// Name of the popup the EventStory scene shows; its labelText is checked and its OnYes, OnNo
    /// and OnHome taps choose where the event story goes.
    /// </summary>
    const string StoryPop = "StoryEventStoryPop(Clone)";
    static readonly string Gown = GachaSteps.Column("t_avatar_item", "item_id", "230201", "name");  // the premium draw's item

    /// <summary>
    /// The chapter is read once, paying a heart at each ticket prompt, then reopened from the event
    /// list; the second opening must show no ticket popup and add no useLoveTicket call, proven by
    /// counting that path in the log before and after.
    /// </summary>
    [Fact]
    public void AChapterIsReadWithAChoiceToItsEndAndThenReadAgainFree()
    {
        using (Game game = new Game())
        {
            EventSteps.ToEvents(game);
            Screen screen = EventSteps.OpenRainyWeek(game);
            Assert.Equal("Three rainy days, a story with each of the three.", screen.Label(Sub + "/_labelDetail"));
            Assert.Equal("Ren waits out the rain.", screen.Label(Sub + "/_labelSummary01"));

            game.Do("tap " + Sub + " OnMainStory 1");
            // The first scene of a main chapter is behind a heart, so the heart is spent before
            // ToStory waits for the chapter's title.
            EventSteps.SpendHeart(game);
            EventSteps.ToStory(game, "Ren: a rainy week (main)");
            screen = EventSteps.ReadUntil(game, s => s.Label("Story/Choice1") == "Share the umbrella.", "the choice");
            Assert.Equal("Wait in the cafe.", screen.Label("Story/Choice2"));
            // Choice 1 is picked, and the next line asserted is the one written for sharing the
            // umbrella.
            game.Do("tap Story OnClickSelect 1");
            EventSteps.ReadUntil(game, s => s.Label("Story/_label") == "We share the umbrella and walk on.", "the answer chosen");
            // A second ticket popup appears at the end of the first scene, so this chapter costs
            // two hearts in all.
            EventSteps.ReadUntil(game, s => s.Has("StoryUseTicketPop(Clone)"), "the end of the first scene");
            EventSteps.SpendHeart(game);
            screen = EventSteps.ReadUntil(game, s => s.Has("EventSubStoryMainClear(Clone)"), "the chapter's end");
            Assert.Equal("Rain boots for Ren's episode: read it without hearts.", screen.Label("EventSubStoryMainClear(Clone)/_labelItemText"));

            game.Do("tap EventSubStoryMainClear(Clone) OnOk");
            // Both the scene name and the MyRoom object are required before the bottom menu is
            // tapped.
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom"), 10f, "my room");
            game.Do("tap LBM OnClickButton Event");
            // The event list has four rows in this data; waiting for that count makes sure the
            // list is built before OpenRainyWeek taps a row.
            game.RunUntil(s => EventSteps.Rows(s) == 4, 10f, "the event list");
            EventSteps.OpenRainyWeek(game);
            // Splitting the log on the path gives one piece more than its occurrences, e.g. two
            // calls give three pieces, so Length - 1 is the count of calls.
            int hearts = game.Log.ToString().Split("/apiEvent/useLoveTicket").Length - 1;
            game.Do("tap " + Sub + " OnMainStory 1");
            screen = EventSteps.ToStory(game, "Ren: a rainy week (main)");
            Assert.False(screen.Has("StoryUseTicketPop(Clone)"));
            Assert.Equal(hearts, game.Log.ToString().Split("/apiEvent/useLoveTicket").Length - 1);
        }
    }

    /// <summary>
    /// With one ticket the draw runs and opens the story button; with none, the same tap asks a
    /// different question and leads to the ticket shop; the drawn story is then read and the gacha
    /// screen comes back.
    /// </summary>
    [Fact]
    public void AStoryGachaDrawOpensItsStoryToReadAndWithNoTicketLeftOffersTheShop()
    {
        using (Game game = new Game())
        {
            EventSteps.ToEvents(game);
            // Opens the second row and waits for the label given; the gacha screen spells it
            // "_labeldetail" in lower case, unlike the sub event's "_labelDetail".
            Screen screen = EventSteps.Open(game, 2, EventSteps.Gacha, "_labeldetail");
            Assert.Equal("A summer festival story with each of the three.", screen.Label(EventSteps.Gacha + "/_labeldetail"));
            Assert.Equal("1", screen.Label(EventSteps.Gacha + "/_labelGachaTicketNum"));
            // The story button is absent until its item has been drawn.
            Assert.False(screen.Has(EventSteps.Gacha + "/objBtn01"));

            game.Do("tap " + EventSteps.Gacha + " OnGacha");
            EventSteps.Popup(game, EventSteps.Text("E000005"));
            game.Do("tap Popup(Clone) OnYes");
            // The draw plays in the Animation scene; skipping it returns to Event, where the
            // button now exists and the ticket count has dropped from 1 to 0.
            game.RunUntil(s => game.Scene == "Animation" && s.Has("AniGacha3(Clone)"), 10f, "the draw");
            game.Do("tap AniGacha3(Clone) OnSkip");
            screen = game.RunUntil(s => game.Scene == "Event" && s.Has(EventSteps.Gacha + "/objBtn01"), 10f, "the story opened");
            Assert.Equal("0", screen.Label(EventSteps.Gacha + "/_labelGachaTicketNum"));
            Assert.True(screen.Has("GachaGetItem(Clone)"));

            game.Do("tap " + EventSteps.Gacha + " OnGacha");
            EventSteps.Popup(game, EventSteps.Text("E000006"));
            game.Do("tap Popup(Clone) OnYes");
            game.RunUntil(s => s.Has("BuySaleItems(Clone)"), 5f, "the ticket shop");
            game.Do("tap BuySaleItems(Clone) OnClose");
            // The half-second wait lets the shop close before the next tap reaches the gacha
            // screen.
            game.Do("wait 0.5");

            game.Do("tap " + EventSteps.Gacha + " OnClickChar01 story01");
            EventSteps.Popup(game, EventSteps.Text("G000008"));
            game.Do("tap Popup(Clone) OnYes");
            EventSteps.ToStory(game, "Ren: summer festival 1");
            EventSteps.ReadToEnd(game);
            game.RunUntil(s => game.Scene == "Event" && s.Has(EventSteps.Gacha + "/objBtn01"), 10f, "the story gacha again");
        }
    }

    /// <summary>
    /// An ended event still confirms a draw but then refuses it, leaving the ticket at 1 and the
    /// scene on Event; its sub event's chapter opens with no useLoveTicket call anywhere in the
    /// log.
    /// </summary>
    [Fact]
    public void AnEndedEventIsReadAgainFreeButItsGachaNoLongerDraws()
    {
        using (Game game = new Game())
        {
            EventSteps.ToEndedEvents(game);
            Screen screen = EventSteps.Open(game, 2, EventSteps.Gacha, "_labeldetail");
            Assert.Equal("A new year story with each of the three; the event has ended.", screen.Label(EventSteps.Gacha + "/_labeldetail"));
            game.Do("tap " + EventSteps.Gacha + " OnGacha");
            EventSteps.Popup(game, EventSteps.Text("E000005"));
            game.Do("tap Popup(Clone) OnYes");
            EventSteps.Popup(game, "This event has ended.");
            game.Do("tap Popup(Clone) OnOk");
            screen = game.RunUntil(s => !s.Has("Popup(Clone)"), 5f, "the popup closed");
            Assert.Equal("Event", game.Scene);
            Assert.Equal("1", screen.Label(EventSteps.Gacha + "/_labelGachaTicketNum"));

            // The top bar's handler is spelled onTopPrev with a lower-case o; it leads back to the
            // ended list, which has two rows.
            game.Do("tap " + EventSteps.Gacha + "/TOPBAR(Clone) onTopPrev");
            screen = game.RunUntil(s => EventSteps.Rows(s) == 2, 10f, "the ended events again");
            screen = EventSteps.Open(game, 1, Sub, "_labelDetail");
            Assert.Equal("Three snowy days, a story with each of the three; the event has ended.", screen.Label(Sub + "/_labelDetail"));
            game.Do("tap " + Sub + " OnMainStory 2");
            EventSteps.ToStory(game, "Hina: a winter week (main)");
            // The whole log since the game started is checked, so no heart was spent anywhere in
            // this test.
            Assert.DoesNotContain("/apiEvent/useLoveTicket", game.Log.ToString());
        }
    }

    /// <summary>
    /// The player starts with 100 coins and each set here costs 50: set 1 takes them to 50, set 2
    /// to 0, and set 3 cannot be paid. A set already bought answers a second buy with E000031, and
    /// both the coins and the purchases persist across a restart and a new guest log-in.
    /// </summary>
    [Fact]
    public void ABoughtSetReadsItsChapterWithoutHeartsAndTooFewCoinsBuyNoSet()
    {
        using (Game game = new Game())
        {
            EventSteps.ToEvents(game);
            Screen screen = EventSteps.OpenRainyWeek(game);
            Assert.Equal("100", screen.Label(Sub + "/TOPBAR(Clone)/_labelCoin"));

            game.Do("tap " + Sub + " OnBuyMainSet 1");
            screen = game.RunUntil(s => s.Has("EventBuyItem(Clone)/labelItemText"), 5f, "the set");
            Assert.Equal("A raincoat for Ren's chapter: read it without hearts.", screen.Label("EventBuyItem(Clone)/labelItemText"));
            game.Do("tap EventBuyItem(Clone) OnYes");
            // Waiting for the price label to read 50 makes sure the shop is filled before OnBuy is
            // tapped.
            screen = game.RunUntil(s => s.Label("BuySaleItems(Clone)/num1item/label_nowNormalPrice") == "50", 5f, "the set's price");
            game.Do("tap BuySaleItems(Clone) OnBuy");
            EventSteps.Popup(game, EventSteps.Text("E000021"));
            // Answering No to the follow-up popup closes it and keeps the player on the event
            // screen.
            game.Do("tap Popup(Clone) OnNo");
            screen = game.RunUntil(s => !s.Has("Popup(Clone)"), 5f, "the popup closed");
            // 100 coins less the set's 50 leaves 50.
            Assert.Equal("50", screen.Label(Sub + "/TOPBAR(Clone)/_labelCoin"));

            game.Do("wait 0.5");
            game.Do("tap " + Sub + " OnBuyMainSet 1");
            EventSteps.Popup(game, EventSteps.Text("E000031"));
            game.Do("tap Popup(Clone) OnOk");
            game.Do("wait 0.5");
            game.Do("tap " + Sub + " OnMainStory 1");
            screen = EventSteps.ToStory(game, "Ren: a rainy week (main)");
            // The bought set lets chapter 1 open with no heart, so no useLoveTicket call appears
            // in the log.
            Assert.DoesNotContain("/apiEvent/useLoveTicket", game.Log.ToString());

            EventSteps.BackToRainyWeek(game);
            game.Do("tap " + Sub + " OnBuyMainSet 2");
            game.RunUntil(s => s.Has("EventBuyItem(Clone)/labelItemText"), 5f, "Hina's set");
            game.Do("tap EventBuyItem(Clone) OnYes");
            game.RunUntil(s => s.Has("BuySaleItems(Clone)"), 5f, "the shop");
            game.Do("tap BuySaleItems(Clone) OnBuy");
            EventSteps.Popup(game, EventSteps.Text("E000021"));
            game.Do("tap Popup(Clone) OnNo");
            // 50 less Hina's 50 leaves 0; the wait needs both the popup gone and the coin label at
            // 0.
            screen = game.RunUntil(s => !s.Has("Popup(Clone)") && s.Label(Sub + "/TOPBAR(Clone)/_labelCoin") == "0", 5f, "all coins spent");

            game.Do("wait 0.5");
            game.Do("tap " + Sub + " OnBuyMainSet 3");
            game.RunUntil(s => s.Has("EventBuyItem(Clone)/labelItemText"), 5f, "Shu's set");
            game.Do("tap EventBuyItem(Clone) OnYes");
            game.RunUntil(s => s.Has("BuySaleItems(Clone)"), 5f, "the shop");
            // Counts useSetItem calls before the buy with no coins, so the check below can show
            // the failed buy sends none.
            int sets = game.Log.ToString().Split("/apiEvent/useSetItem").Length - 1;
            game.Do("tap BuySaleItems(Clone) OnBuy");
            screen = EventSteps.Popup(game, EventSteps.Text("CM00033"));
            // With too few coins the total is shown with a red colour tag in front of the price.
            Assert.Equal("[FF0000]50", screen.Label("BuySaleItems(Clone)/_labelAllCoin"));
            Assert.Equal(sets, game.Log.ToString().Split("/apiEvent/useSetItem").Length - 1);

            game.Restart();
            // After a restart the log-in buttons can take up to 30 seconds to appear.
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            StartSteps.TopPageToMyRoom(game);
            game.Do("tap LBM OnClickButton Event");
            game.RunUntil(s => EventSteps.Rows(s) == 4, 10f, "the event list");
            screen = EventSteps.OpenRainyWeek(game);
            Assert.Equal("0", screen.Label(Sub + "/TOPBAR(Clone)/_labelCoin"));
            game.Do("tap " + Sub + " OnBuyMainSet 2");
            EventSteps.Popup(game, EventSteps.Text("E000031"));
        }
    }

    /// <summary>
    /// Episode 1 waits in the Mission scene for a mission item costing 30; bought with coins it
    /// leaves 70 of 100, and the episode then reads with choice 2 and two hearts to its clear
    /// popup, which leads to my room.
    /// </summary>
    [Fact]
    public void AnEpisodeWaitsForItsMissionUntilItIsClearedWithCoinsThenIsReadToItsEnd()
    {
        using (Game game = new Game())
        {
            EventSteps.ToEvents(game);
            EventSteps.OpenRainyWeek(game);
            game.Do("tap " + Sub + " OnEpiStory 1");
            // The condition needs both the Mission scene and the item name, so an earlier screen's
            // popup cannot satisfy it.
            Screen screen = game.RunUntil(s => game.Scene == "Mission" && s.Label("SubStoryMissionPop(Clone)/labelItemName") == "Rain boots", 10f, "the mission");
            Assert.Equal("30", screen.Label("SubStoryMissionPop(Clone)/labelPrice"));
            Assert.Equal(EventSteps.Text("E000028"), screen.Label("SubStoryMissionPop(Clone)/labelText"));

            game.Do("tap SubStoryMissionPop(Clone) OnBuy");
            game.RunUntil(s => s.Label("BuySaleItems(Clone)/num1item/label_nowNormalPrice") == "30", 5f, "the mission's price");
            game.Do("tap BuySaleItems(Clone) OnBuy");
            EventSteps.Popup(game, EventSteps.Text("E000021"));
            game.Do("tap Popup(Clone) OnNo");
            screen = game.RunUntil(s => game.Scene == "Event" && s.Label(Sub + "/_labelDetail") != null, 10f, "the event again");
            // 100 coins less the mission's 30 leaves 70.
            Assert.Equal("70", screen.Label(Sub + "/TOPBAR(Clone)/_labelCoin"));

            game.Do("tap " + Sub + " OnEpiStory 1");
            EventSteps.SpendHeart(game);
            EventSteps.ToStory(game, "Ren: a rainy week (episode)");
            EventSteps.ReadUntil(game, s => s.Has("Story/objSelectPanel"), "the choice");
            game.Do("tap Story OnClickSelect 2");
            EventSteps.ReadUntil(game, s => s.Label("Story/_label") == "We wait in the cafe until it stops.", "the answer chosen");
            EventSteps.ReadUntil(game, s => s.Has("StoryUseTicketPop(Clone)"), "the end of the first scene");
            EventSteps.SpendHeart(game);
            EventSteps.ReadUntil(game, s => s.Has("EventSubStoryEpisodeClear(Clone)"), "the episode's end");
            game.Do("tap EventSubStoryEpisodeClear(Clone) OnOk");
            game.RunUntil(s => game.Scene == "MyRoom", 10f, "my room");
        }
    }

    /// <summary>
    /// Four chapters are each opened with one heart and left after their title; the fifth opening
    /// then goes straight to the love ticket shop, with no ticket popup and without leaving the
    /// Event scene.
    /// </summary>
    [Fact]
    public void WithNoHeartsOrLoveTicketsLeftAChapterOffersTheShop()
    {
        using (Game game = new Game())
        {
            EventSteps.ToEvents(game);
            EventSteps.OpenRainyWeek(game);
            // Each pair is the tap's handler and argument, then the title the story scene must
            // show.
            string[][] chapters = { new[] { "OnMainStory 1", "Ren: a rainy week (main)" }, new[] { "OnMainStory 2", "Hina: a rainy week (main)" },
                new[] { "OnMainStory 3", "Shu: a rainy week (main)" }, new[] { "OnEpiStory 2", "Hina: a rainy week (episode)" } };
            foreach (string[] chapter in chapters)
            {
                game.Do("tap " + Sub + " " + chapter[0]);
                EventSteps.SpendHeart(game);
                EventSteps.ToStory(game, chapter[1]);
                // Each story is left right after its title shows, so only its first heart is
                // spent.
                EventSteps.BackToRainyWeek(game);
            }
            game.Do("tap " + Sub + " OnEpiStory 3");
            Screen screen = game.RunUntil(s => s.Has("BuySaleItems(Clone)"), 5f, "the love ticket shop");
            Assert.False(screen.Has("StoryUseTicketPop(Clone)"));
            Assert.Equal("Event", game.Scene);
        }
    }

    /// <summary>
    /// The third row is a collection event; its first story opens without a heart prompt and, read
    /// to the end, returns to the event with its title.
    /// </summary>
    [Fact]
    public void ACollectionEventsOpenStoryIsRead()
    {
        using (Game game = new Game())
        {
            EventSteps.ToEvents(game);
            Screen screen = EventSteps.Open(game, 3, EventSteps.Collect, "_labelDetail");
            Assert.Equal("Spring outfits", screen.Label(EventSteps.Collect + "/_labelTitle"));
            Assert.Equal("Collect the twelve spring outfits.", screen.Label(EventSteps.Collect + "/_labelDetail"));
            game.Do("tap " + EventSteps.Collect + " OnStory 1");
            EventSteps.ToStory(game, "Ren: spring walk");
            EventSteps.ReadToEnd(game);
            game.RunUntil(s => game.Scene == "Event" && s.Label(EventSteps.Collect + "/_labelTitle") == "Spring outfits", 10f, "the event again");
        }
    }

    /// <summary>
    /// The prologue is opened with no heart prompt; reading it to the end sends finishScenario but
    /// no useLoveTicket.
    /// </summary>
    [Fact]
    public void TheFreePrologueIsReadToItsEnd()
    {
        using (Game game = new Game())
        {
            EventSteps.ToEvents(game);
            EventSteps.OpenRainyWeek(game);
            game.Do("tap " + Sub + " OnProlog");
            EventSteps.ToStory(game, "A rainy week: prologue");
            EventSteps.ReadToEnd(game);
            game.RunUntil(s => game.Scene == "Event" && s.Label(Sub + "/_labelDetail") != null, 10f, "the event again");
            Assert.Contains("/apiEvent/finishScenario", game.Log.ToString());
            Assert.DoesNotContain("/apiEvent/useLoveTicket", game.Log.ToString());
        }
    }

    /// <summary>
    /// A stage end from my room leads to the event story popup; its item is not yet owned, so yes
    /// opens the gacha with one pre-draw, the drawn gown shows the story-item help, and moving to
    /// the closet opens the story.
    /// </summary>
    [Fact]
    public void TheEventStoryAStageEndBringsIsReadOnceItsItemIsDrawnFromTheGacha()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMyRoom(game, 2);
            Screen screen = EventSteps.StageEndToEventStory(game);
            // SC00023's @s becomes the gown's name from the table and @d becomes 1.
            Assert.Equal(EventSteps.Text("SC00023").Replace("@s", Gown).Replace("@d", "1"), screen.Label(StoryPop + "/labelText"));
            game.Do("tap " + StoryPop + " OnYes");
            game.RunUntil(s => game.Scene == "Gacha" && s.Label("GachaTop(Clone)/_labelPreGachaNum") == "1", 10f, "the gacha");
            EventSteps.DrawGown(game);
            game.RunUntil(s => s.Label("GachaGetItem(Clone)/labelHelp") == EventSteps.Text("G000010"), 5f, "the story item");

            game.Do("tap GachaGetItem(Clone) OnMoveCloset");
            EventSteps.ToStory(game, "Kai: a starry night");
            EventSteps.ReadUntil(game, s => s.Label("Story/_label") == "The stars are out. Stay a little longer?", "Kai's line");
            EventSteps.ReadUntil(game, s => s.Label("Story/_label") == "You watch the stars with Kai until the last train.", "the last line");
            // After the last line UpdateToStory ends the story, and my room's love data is the
            // sign of the return.
            game.Do("tap Story UpdateToStory");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Label(HomeSteps.Love + "/labelStage") != null, 10f, "the love data");
            Assert.Contains("[net] /apiScenario/getEventScenario -> HTTP 200, res_code 200", game.Log.ToString());
        }
    }

    /// <summary>
    /// With the gown drawn first, its help text is G000008 rather than G000010, and the stage end's
    /// popup is SC00024, which takes only the name; yes goes straight into the story with no gacha.
    /// </summary>
    [Fact]
    public void WithItsItemAlreadyInTheClosetTheEventStoryOpensAtOnce()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMyRoom(game, 2);
            game.Do("tap MyRoom/MyRoom OnButtonClick Gacha");
            game.RunUntil(s => game.Scene == "Gacha" && s.Label("GachaTop(Clone)/_labelPreGachaNum") == "1", 10f, "the gacha");
            EventSteps.DrawGown(game);
            game.RunUntil(s => s.Label("GachaGetItem(Clone)/labelHelp") == EventSteps.Text("G000008"), 5f, "the gown");
            game.Do("tap GachaGetItem(Clone) OnClosePop");
            game.Do("tap GachaTop(Clone)/TOPBAR(Clone) onTopPrev");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has(HomeSteps.Room), 10f, "my room");

            Screen screen = EventSteps.StageEndToEventStory(game);
            Assert.Equal(EventSteps.Text("SC00024").Replace("@s", Gown), screen.Label(StoryPop + "/labelText"));
            game.Do("tap " + StoryPop + " OnYes");
            EventSteps.ToStory(game, "Kai: a starry night");
        }
    }

    /// <summary>
    /// The log-in popup loads its image once; the log after the last TopPage scene must show no
    /// exception, and tapping the image opens the gacha.
    /// </summary>
    [Fact]
    public void AnEventStoryLeftForLaterIsShownInAPopupAtTheNextLogInWhichLeadsToTheGacha()
    {
        using (Game game = new Game())
        {
            EventSteps.ToLogInPopup(game);
            game.RunUntil(s => GachaSteps.Requests(game, "/files/notice/event.png") == 1, 5f, "the popup's image");
            game.Do("wait 0.5");
            string log = game.Log.ToString();
            // LastIndexOf limits the check to the latest TopPage visit; if no such entry were
            // logged, it returns -1 and Substring throws, failing the test.
            Assert.DoesNotContain("Exception: ", log.Substring(log.LastIndexOf("[scene] TopPage")));
            game.Do("tap EventPop(Clone) OnClickImage");
            game.RunUntil(s => game.Scene == "Gacha" && s.Label("GachaTop(Clone)/_labelPreGachaNum") == "1", 10f, "the gacha");
        }
    }

    /// <summary>
    /// Ticking OnActivate before closing stores the event's id in the saved preferences, so after a
    /// restart and log-in the popup's image is never requested again.
    /// </summary>
    [Fact]
    public void TheLogInPopupToldNotToShowAgainStaysAway()
    {
        using (Game game = new Game())
        {
            EventSteps.ToLogInPopup(game);
            game.Do("tap EventPop(Clone) OnActivate true");
            game.Do("tap EventPop(Clone) OnClose");
            game.RunUntil(s => !s.Has("EventPop(Clone)"), 5f, "the popup closed");
            // The key holds the event ids, each followed by a comma; here only 201.
            Assert.Contains("\"EventPopkeys\":\"201,\"", File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.json")));
            int shown = GachaSteps.Requests(game, "/files/notice/event.png");

            game.Restart();
            game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
            StartSteps.GuestLogIn(game);
            StartSteps.TopPageToMyRoom(game);
            // The image request count is unchanged after the new log-in, so the popup did not load
            // again.
            Assert.Equal(shown, GachaSteps.Requests(game, "/files/notice/event.png"));
        }
    }

    /// <summary>
    /// Leaving the event story with OnHome keeps it waiting: the route the stage opened is handled
    /// first, then the love data plays the animation and the popup again, and OnNo sends skipEvent,
    /// after which the story button goes straight to ReadyStory.
    /// </summary>
    [Fact]
    public void AnEventStoryWaitsOnTheLoveDataUntilItIsSkipped()
    {
        using (Game game = new Game())
        {
            HomeSteps.ToMyRoom(game, 2);
            EventSteps.StageEndToEventStory(game);
            game.Do("tap " + StoryPop + " OnHome");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Label(HomeSteps.Love + "/labelStage") != null, 10f, "the love data");
            // the route the stage opened comes first
            game.Do("tap LoveData OnStory");
            game.RunUntilScene("ChangeRoot", 10f);
            game.Do("tap ChangeRoot OnHappy");
            game.RunUntil(s => s.Has("Popup(Clone)/imgbtnOk"), 5f, "the route's question");
            game.Do("tap Popup(Clone) OnOk");
            game.RunUntil(s => game.Scene == "ReadyStory" && s.Has("ReadyStory/_labelStage"), 10f, "the route's stage");
            game.Do("tap ReadyStory OnHome");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Label(HomeSteps.Love + "/labelStage") != null, 10f, "the love data");

            game.Do("tap LoveData OnStory");
            // The animation comes back because the event story was left waiting and not skipped.
            game.RunUntil(s => game.Scene == "Animation" && s.Has("AniDokiEvent02(Clone)"), 10f, "the doki animation again");
            game.Do("tap AniDokiEvent02(Clone) OnSkip");
            game.RunUntil(s => game.Scene == "EventStory" && s.Label(StoryPop + "/labelText") != null, 10f, "the event story again");
            game.Do("tap " + StoryPop + " OnNo");
            game.RunUntil(s => game.Scene == "ReadyStory" && s.Has("ReadyStory/_labelStage"), 10f, "the story's door");
            Assert.Contains("[net] /apiScenario/skipEvent -> HTTP 200, res_code 200", game.Log.ToString());

            game.Do("tap ReadyStory OnHome");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Label(HomeSteps.Love + "/labelStage") != null, 10f, "the love data");
            game.Do("tap LoveData OnStory");
            game.RunUntilScene("ReadyStory", 10f);
            // The scene before ReadyStory is MyRoom, so neither Animation nor EventStory opened
            // once the event was skipped.
            Assert.Equal("MyRoom", game.Scenes[game.Scenes.Count - 2]);
        }
    }
}
