// Job 22: the fan club — a club made with the name typed, found and joined (at once, or on the leader's approval), its
// members and donation ranking, donations to the characters and the club animation they open, comments, the event's
// present, the leader's settings, a member leaving and the club closed.
using System.IO;
using Xunit;

public class Job22FanClubTests
{
    /// <summary>
    /// These path prefixes come from FanclubSteps, so every test here uses the same page names as
    /// the helper methods it calls.
    /// </summary>
    const string Top = FanclubSteps.Top;
    const string Main = FanclubSteps.Main;
    const string Message = FanclubSteps.Message;

    /// <summary>
    /// Resolves a string key through FanclubSteps, so the assertions compare labels with the game's
    /// own text for that key and not with a copied literal.
    /// </summary>
    static string Text(string key) { return FanclubSteps.Text(key); }

    [Fact]
    public void AClubCreatedWithTheNameTypedIsTheLeadersClubWhenHeComesBack()
    {
        using (Game game = new Game())
        {
            Screen screen = FanclubSteps.ToFanClub(game, "Mia");
            // Records the exception count before the flow starts; the last assertion requires that
            // nothing in creating, relaunching and entering the club adds to it.
            int exceptions = game.Exceptions.Count;
            Assert.Equal(Text("FA000002"), screen.Label(Top + "/_labelBtnNext"));
            // Only the start of the period label is fixed, so whatever follows the opening
            // parenthesis may vary.
            Assert.StartsWith("Open until 2030-12-31 23:59:59 (", screen.Label(Top + "/_labelPeriodInfo"));
            screen = FanclubSteps.Menu(game);
            Assert.Equal(Text("FA000022"), screen.Label("FanclubEnterMenu(Clone)/_labelBtn01"));
            Assert.Equal(Text("FA000023"), screen.Label("FanclubEnterMenu(Clone)/_labelBtn02"));
            game.Do("tap FanclubEnterMenu(Clone) OnButtonAction01");
            // Waiting for the search-word input makes sure the create screen is up before
            // TypeAndConfirm types into it.
            game.RunUntil(s => s.Has("FanClubCreateNSearch(Clone)/_inputSearchWord"), 5f, "the create screen");

            // OnManual is the join mode chosen on the create screen, and the confirm popup below
            // reports it as "Leader approves".
            screen = FanclubSteps.TypeAndConfirm(game, "Moonlight", "OnManual");
            Assert.Equal("Club name : Moonlight", screen.Label("FanclubCreateConfirm(Clone)/_labelTeamName"));
            Assert.Equal("Leader : Mia", screen.Label("FanclubCreateConfirm(Clone)/_labelLeaderName"));
            Assert.Equal("Leader approves / Active", screen.Label("FanclubCreateConfirm(Clone)/_labelSettingType"));
            game.Do("tap FanclubCreateConfirm(Clone) OnOK");
            // The wait needs both the club name and the settings button, because the name alone
            // can show before the main page has finished building its leader controls.
            screen = game.RunUntil(s => s.Label(Main + "/_labelClubName") == "Moonlight" && s.Label(Main + "/_labelBtnSetting") != null, 5f, "the main page");
            Assert.Equal("Mia", screen.Label(Main + "/_labelLeaderNickName"));
            // The member count is wrapped in inline colour tags, so the test matches the whole
            // marked-up string: one member, the leader, out of 30.
            Assert.Equal("Members [ea68a2]1[3d2007]/30", screen.Label(Main + "/_labelMemberCount"));
            Assert.Equal("[ea68a2]Leader approves[3d2007] / [ea68a2]Active", screen.Label(Main + "/_labelSettingType"));
            Assert.Equal(Text("FA000030"), screen.Label(Main + "/_labelBtnSetting"));
            // A successful create needs both a 200 HTTP status and a 200 res_code in the network
            // log; the taken-name test gets HTTP 200 with res_code 400.
            Assert.Contains("[net] /apiClub/createClub -> HTTP 200, res_code 200", game.Log.ToString());

            // relaunched: the fan club knows his club, and entering it opens the club's page
            screen = FanclubSteps.Relaunch(game);
            // After the relaunch the next-button label has changed from the no-club text to the
            // key checked here, which shows the club was kept by the server and not only in
            // memory.
            Assert.Equal(Text("FA000082"), screen.Label(Top + "/_labelBtnNext"));
            game.Do("tap " + Top + " OnEnter");
            screen = game.RunUntil(s => s.Label(Main + "/_labelClubName") == "Moonlight", 5f, "the main page");
            Assert.Equal("Mia", screen.Label(Main + "/_labelLeaderNickName"));
            // Comparing with the count taken at the start shows that no exception was raised
            // anywhere in between.
            Assert.Equal(exceptions, game.Exceptions.Count);
        }
    }

    /// <summary>
    /// Two failures are checked in turn: an empty name is stopped on the client, and a taken name
    /// is refused by the server.
    /// </summary>
    [Fact]
    public void AnEmptyOrTakenClubNameMakesNoClub()
    {
        using (Game leader = new Game())
        {
            FanclubSteps.ToFanClub(leader, "Mia");
            FanclubSteps.Create(leader, "Moonlight", "OnManual");
            // The fan's game is built from the leader's game, so both reach the same clubs, as the
            // taken-name refusal below shows.
            using (Game fan = new Game(leader))
            {
                FanclubSteps.ToFanClub(fan, "Noa");
                FanclubSteps.ToCreate(fan);
                // Tapping create with nothing typed must give the empty-name popup and must not
                // open the confirm popup.
                fan.Do("tap FanClubCreateNSearch(Clone) OnCreate");
                Assert.Equal(Text("FA000057"), FanclubSteps.Answer(fan));
                Assert.False(fan.Show().Has("FanclubCreateConfirm(Clone)"));
                fan.Do("tap Popup(Clone) OnOk");

                // The second club uses OnAuto, so the refusal depends on the name alone and not on
                // the join mode matching the existing club.
                FanclubSteps.TypeAndConfirm(fan, "Moonlight", "OnAuto");
                fan.Do("tap FanclubCreateConfirm(Clone) OnOK");
                Assert.Equal("The club name Moonlight is already taken.", FanclubSteps.Answer(fan));
                // The refusal comes back with HTTP 200 and a res_code of 400, so the client has to
                // read the res_code to tell failure from success.
                Assert.Contains("[net] /apiClub/createClub -> HTTP 200, res_code 400", fan.Log.ToString());
                Screen screen = fan.Show();
                Assert.True(screen.Has("FanClubCreateNSearch(Clone)"));
                // After the refusal the fan stays on the create-and-search screen and no club main
                // page is opened.
                Assert.False(screen.Has(Main));
            }
        }
    }
    /// <summary>
    /// A join request to a club that needs the leader's approval, declined by the leader, leaves
    /// the fan with no club and with the same entry menu as before.
    /// </summary>
    [Fact]
    public void AFanAsksToJoinAndTheLeaderDeclinesWhichLeavesTheFanFree()
    {
        using (Game leader = new Game())
        {
            FanclubSteps.ToFanClub(leader, "Mia");
            FanclubSteps.Create(leader, "Moonlight", "OnManual");
            using (Game fan = new Game(leader))
            {
                FanclubSteps.ToFanClub(fan, "Noa");
                Screen screen = FanclubSteps.Search(fan, "Moonlight");
                // Search only starts the request, so the test waits until the club row has a name
                // before it reads the results.
                screen = fan.RunUntil(s => s.Label(FanclubSteps.ClubRow + "/label_name") != null, 5f, "the club found");
                Assert.Equal(new[] { "Moonlight" }, FriendSteps.Labels(screen, "label_name"));
                Assert.Equal("Members 1/30", screen.Label(FanclubSteps.ClubRow + "/label_cnt"));
                Assert.Equal(Text("FA000027"), screen.Label(FanclubSteps.ClubRow + "/label_btn"));
                fan.Do("tap " + FanclubSteps.ClubRow + " OnButtonAction");
                // The popup text is key FA000060 with the club name filled in for @s1.
                Assert.Equal(Text("FA000060").Replace("@s1", "Moonlight"), FanclubSteps.Answer(fan));
                fan.Do("tap Popup(Clone) OnOk");

                // asked: the entry menu offers the search and the clubs asked
                FanclubSteps.Relaunch(fan);
                screen = FanclubSteps.Menu(fan);
                Assert.Equal(Text("FA000023"), screen.Label("FanclubEnterMenu(Clone)/_labelBtn01"));
                Assert.Equal(Text("FA000024"), screen.Label("FanclubEnterMenu(Clone)/_labelBtn02"));

                // With arguments 2 and 1 the leader's member list shows the pending request row,
                // which is dated "Asked on".
                screen = FanclubSteps.Members(leader, 2, 1);
                Assert.Equal(new[] { "Noa" }, FriendSteps.Labels(screen, "label_name"));
                Assert.StartsWith("Asked on ", screen.Label(FanclubSteps.MemberRow + "/label_date"));
                leader.Do("tap " + FanclubSteps.MemberRow + " OnReject");
                Assert.Equal(Text("FA000066").Replace("@s1", "Noa"), FanclubSteps.Answer(leader));
                leader.Do("tap Popup(Clone) OnOk");
                // Once the only request is declined, the request list shows its no-data object in
                // place of rows.
                screen = leader.RunUntil(s => s.Has("Request/FanclubMemListNoData(Clone)"), 5f, "no request left");
                Assert.Empty(FriendSteps.Labels(screen, "label_name"));

                FanclubSteps.Relaunch(fan);
                screen = FanclubSteps.Menu(fan);
                // After the decline and a relaunch, the first button shows the label it had before
                // any request was made, so the fan is free to ask again.
                Assert.Equal(Text("FA000022"), screen.Label("FanclubEnterMenu(Clone)/_labelBtn01"));
            }
        }
    }

    [Fact]
    public void AnAcceptedFanIsAMemberUntilSheLeaves()
    {
        using (Game leader = new Game())
        {
            FanclubSteps.ToFanClub(leader, "Mia");
            FanclubSteps.Create(leader, "Moonlight", "OnManual");
            using (Game fan = new Game(leader))
            {
                FanclubSteps.ToFanClub(fan, "Noa");
                FanclubSteps.Search(fan, "Moonlight");
                fan.RunUntil(s => s.Label(FanclubSteps.ClubRow + "/label_name") != null, 5f, "the club found");
                fan.Do("tap " + FanclubSteps.ClubRow + " OnButtonAction");
                // The answer is only waited for here; its text is already checked in the decline
                // test.
                FanclubSteps.Answer(fan);

                FanclubSteps.Members(leader, 2, 1);
                // Accepting from the request row makes the fan a member; the list read just after
                // shows two members.
                leader.Do("tap " + FanclubSteps.MemberRow + " OnAccept");
                Assert.Equal(Text("FA000065").Replace("@s1", "Noa"), FanclubSteps.Answer(leader));
                leader.Do("tap Popup(Clone) OnOk");
                Screen screen = FanclubSteps.Members(leader, 1, 2);
                Assert.Equal(new[] { "Mia", "Noa" }, FriendSteps.Labels(screen, "label_name"));
                // An accepted member's row shows the text for key FA000063 where a request row
                // showed an "Asked on" date.
                Assert.Equal(Text("FA000063"), screen.Label(FanclubSteps.MemberRow + "/label_date"));
                // The member list's own count has no colour tags, unlike the count on the main
                // page.
                Assert.Equal("2/30", screen.Label("FanclubMemberList(Clone)/_labelMemberCount"));

                // the accepted fan is told so once, on entering the fan club
                screen = FanclubSteps.Relaunch(fan);
                screen = fan.RunUntil(s => s.Label("FanclubJoinComplete(Clone)/_labelHelp") != null, 5f, "the welcome");
                Assert.Equal("Moonlight", screen.Label("FanclubJoinComplete(Clone)/_labelHelp"));
                Assert.Equal(Text("FA000082"), screen.Label(Top + "/_labelBtnNext"));
                fan.Do("tap FanclubJoinComplete(Clone) OnOK");
                fan.Do("tap " + Top + " OnEnter");
                // A member's settings button has a different label (key FA000031) from the
                // leader's (FA000030), so this wait also proves that Noa entered as a member.
                screen = fan.RunUntil(s => s.Label(Main + "/_labelBtnSetting") == Text("FA000031"), 5f, "the member's main page");
                Assert.Equal("Moonlight", screen.Label(Main + "/_labelClubName"));
                Assert.Equal("Mia", screen.Label(Main + "/_labelLeaderNickName"));
                Assert.Equal("Members [ea68a2]2[3d2007]/30", screen.Label(Main + "/_labelMemberCount"));

                // a member's settings button is the way out of the club
                fan.Do("tap " + Main + " OnSetting");
                // For a member, the settings button opens a leave confirmation and not the
                // settings popup.
                Assert.Equal(Text("FA000042"), FanclubSteps.Answer(fan));
                fan.Do("tap Popup(Clone) OnYes");
                screen = fan.RunUntil(s => s.Label(Top + "/_labelBtnNext") == Text("FA000002") && !s.Has(Main), 5f, "the top page again");
                // Leaving is sent to the server as destroyUser, and the fan goes back to the
                // no-club top page.
                Assert.Contains("[net] /apiClub/destroyUser -> HTTP 200, res_code 200", fan.Log.ToString());

                // The leader goes back to the main page first, so that the member list is loaded
                // again and shows Noa's departure.
                leader.Do("tap FanclubMemberList(Clone) OnPrevView");
                leader.RunUntil(s => s.Has(Main + "/_labelClubName"), 5f, "the main page");
                screen = FanclubSteps.Members(leader, 1, 1);
                Assert.Equal(new[] { "Mia" }, FriendSteps.Labels(screen, "label_name"));
            }
        }
    }

    /// <summary>
    /// In a club made with OnAuto a fan joins at once, with no request step and no leader action.
    /// </summary>
    [Fact]
    public void AClubAnyoneMayJoinTakesAFanFromTheRandomListAtOnce()
    {
        using (Game leader = new Game())
        {
            FanclubSteps.ToFanClub(leader, "Mia");
            FanclubSteps.Create(leader, "Sunflower", "OnAuto");
            using (Game fan = new Game(leader))
            {
                FanclubSteps.ToFanClub(fan, "Noa");
                FanclubSteps.Menu(fan);
                // For a fan without a club, the second entry button leads to the search screen.
                fan.Do("tap FanclubEnterMenu(Clone) OnButtonAction02");
                fan.RunUntil(s => s.Has("FanClubCreateNSearch(Clone)"), 5f, "the search screen");
                fan.Do("tap FanClubCreateNSearch(Clone) OnRandom");
                Screen screen = fan.RunUntil(s => s.Label(FanclubSteps.ClubRow + "/label_name") != null, 5f, "the clubs listed");
                Assert.Equal(new[] { "Sunflower" }, FriendSteps.Labels(screen, "label_name"));
                fan.Do("tap " + FanclubSteps.ClubRow + " OnButtonAction");
                // The popup uses key FA000061, which differs from the request-sent key FA000060
                // used for an approval club.
                Assert.Equal(Text("FA000061").Replace("@s1", "Sunflower"), FanclubSteps.Answer(fan));
                fan.Do("tap Popup(Clone) OnOk");
                // The fan lands straight on the club's main page with the member settings button,
                // so no relaunch or welcome popup is needed.
                screen = fan.RunUntil(s => s.Label(Main + "/_labelBtnSetting") == Text("FA000031"), 5f, "the club's main page");
                Assert.Equal("Sunflower", screen.Label(Main + "/_labelClubName"));
                Assert.Equal("Members [ea68a2]2[3d2007]/30", screen.Label(Main + "/_labelMemberCount"));
                Assert.Equal("[ea68a2]Anyone joins[3d2007] / [ea68a2]Active", screen.Label(Main + "/_labelSettingType"));

                // the leader of a club with a member changes its settings with OK (no close button); the server keeps them
                FanclubSteps.Relaunch(leader);
                leader.Do("tap " + Top + " OnEnter");
                leader.RunUntil(s => s.Label(Main + "/_labelMemberCount") == "Members [ea68a2]2[3d2007]/30", 5f, "the main page");
                leader.Do("tap " + Main + " OnSetting");
                // With a member in the club, the settings popup shows an OK button and not the
                // close-club button; the leader-alone test checks the reverse.
                screen = leader.RunUntil(s => s.Has("FanclubSetting(Clone)/_objOKBtn"), 5f, "the settings with OK");
                Assert.False(screen.Has("FanclubSetting(Clone)/_objAloneBtn"));
                // Both choices are only held on the popup until OnOK sends them; the main page
                // then shows Leader approves and Easygoing together.
                leader.Do("tap FanclubSetting(Clone) OnManual");
                leader.Do("tap FanclubSetting(Clone) OnSlowly");
                leader.Do("tap FanclubSetting(Clone) OnOK");
                screen = leader.RunUntil(s => !s.Has("FanclubSetting(Clone)"), 5f, "the settings closed");
                Assert.Equal("[ea68a2]Leader approves[3d2007] / [ea68a2]Easygoing", screen.Label(Main + "/_labelSettingType"));
                // The relaunch reloads the club from the server, so the same label there shows the
                // change was saved and not only shown.
                FanclubSteps.Relaunch(leader);
                leader.Do("tap " + Top + " OnEnter");
                screen = leader.RunUntil(s => s.Label(Main + "/_labelClubName") == "Sunflower", 5f, "the main page");
                Assert.Equal("[ea68a2]Leader approves[3d2007] / [ea68a2]Easygoing", screen.Label(Main + "/_labelSettingType"));
            }
        }
    }

    [Fact]
    public void TheLeaderAloneClosesTheClubFromItsSettings()
    {
        using (Game game = new Game())
        {
            FanclubSteps.ToFanClub(game, "Mia");
            FanclubSteps.Create(game, "Moonlight", "OnManual");
            game.Do("tap " + Main + " OnSetting");
            Screen screen = game.RunUntil(s => s.Has("FanclubSetting(Clone)"), 5f, "the settings");
            // When the leader is the only member, the close-club button is shown and OK is not.
            Assert.True(screen.Has("FanclubSetting(Clone)/_objAloneBtn"));
            Assert.False(screen.Has("FanclubSetting(Clone)/_objOKBtn"));
            game.Do("tap FanclubSetting(Clone) OnClubDestroy");
            Assert.Equal(Text("FA000084"), FanclubSteps.Answer(game));
            game.Do("tap Popup(Clone) OnYes");
            // Once the club is closed, the top page shows the no-club label again and the main
            // page is gone.
            game.RunUntil(s => s.Label(Top + "/_labelBtnNext") == Text("FA000002") && !s.Has(Main), 5f, "the top page again");
            FanclubSteps.Search(game, "Moonlight");
            // No row is expected to appear, so a fixed wait stands in for a condition to wait on.
            game.Do("wait 0.5");
            Assert.Empty(FriendSteps.Labels(game.Show(), "label_name"));
            // The club-list request succeeded, so the empty result is the server's answer and not
            // a failed call.
            Assert.Contains("[net] /apiClub/getClubList -> HTTP 200, res_code 200", game.Log.ToString());
        }
    }

    [Fact]
    public void CommentsAreWrittenListedShownOnTheClubPageAndDeleted()
    {
        using (Game game = new Game())
        {
            FanclubSteps.ToFanClub(game, "Mia");
            FanclubSteps.Create(game, "Moonlight", "OnManual");
            game.Do("tap " + Main + " OnComment");
            game.RunUntil(s => s.Has("FanclubCommentBoard(Clone)/_inputComment"), 5f, "the comment board");
            // An empty comment is rejected on the client with popup A000004, and addComment is
            // never sent.
            game.Do("tap FanclubCommentBoard(Clone) OnSubmit");
            Assert.Equal(Text("A000004"), FanclubSteps.Answer(game));
            Assert.DoesNotContain("/apiClub/addComment", game.Log.ToString());
            game.Do("tap Popup(Clone) OnOk");

            game.Do("type _inputComment Hello club");
            game.Do("tap FanclubCommentBoard(Clone) OnSubmit");
            const string Row = "FanclubCommentListItem(Clone)";
            Screen screen = game.RunUntil(s => s.Label(Row + "/label_comment01") == "Hello club", 5f, "the comment listed");
            Assert.Equal("Mia", screen.Label(Row + "/label_nick01"));
            // The player's own comment uses the obj_TypeMy layout and not the obj_TypeOther
            // layout.
            Assert.True(screen.Has(Row + "/obj_TypeMy"));
            Assert.False(screen.Has(Row + "/obj_TypeOther"));
            game.Do("tap FanclubCommentBoard(Clone) OnClose");
            screen = game.RunUntil(s => !s.Has("FanclubCommentBoard(Clone)"), 5f, "the board closed");
            // After the board closes, the main page shows the latest comment.
            Assert.Equal("Hello club", screen.Label(Main + "/_labelLastComment"));

            game.Do("tap " + Main + " OnComment");
            game.RunUntil(s => s.Has(Row), 5f, "the comment listed");
            // Removing a comment asks for confirmation (A000001), and after the deletion shows
            // A000002.
            game.Do("tap " + Row + " OnRemove");
            Assert.Equal(Text("A000001"), FanclubSteps.Answer(game));
            game.Do("tap Popup(Clone) OnYes");
            game.RunUntil(s => s.Label(Message) == Text("A000002"), 5f, "the comment deleted");
            game.Do("tap Popup(Clone) OnOk");
            // The number of split pieces minus one is the number of successful commentList calls
            // in the log; the wait holds until there are four, and the test takes the fourth as
            // the reload after the deletion.
            game.RunUntil(s => game.Log.ToString().Split("[net] /apiClub/commentList -> HTTP 200").Length - 1 == 4, 5f, "the list reloaded");
            game.Do("wait 0.5");
            Assert.False(game.Show().Has(Row));
            Assert.Contains("[net] /apiClub/deleteComment -> HTTP 200, res_code 200", game.Log.ToString());
        }
    }

    [Fact]
    public void ADonationFillsTheCharactersGoalAndTheDonationRanking()
    {
        using (Game game = new Game())
        {
            FanclubSteps.ToFanClub(game, "Mia");
            int exceptions = game.Exceptions.Count;
            Screen screen = FanclubSteps.Create(game, "Moonlight", "OnManual");
            // Goal points are shown as four zero-padded digits: 0000 of 1000 for the character at
            // index 1.
            Assert.Equal("0000", screen.Label(Main + "/_labelCurPoint[1]"));
            Assert.Equal("1000", screen.Label(Main + "/_labelTargerPoint[1]"));
            // OnChar02 opens the donation menu for the character whose goal labels carry index 1,
            // as the 0500 read below shows.
            game.Do("tap " + Main + " OnChar02");
            screen = game.RunUntil(s => s.Label("FanclubDonateMenu(Clone)/_labelBtnPoint[2]") != null, 5f, "the donation menu");
            Assert.Equal(Text("FA000036").Replace("@d1", "[00FFFF]0"), screen.Label("FanclubDonateMenu(Clone)/_labelCurPoint"));
            Assert.Equal(Text("FA000041").Replace("@d1", "500"), screen.Label("FanclubDonateMenu(Clone)/_labelBtnPoint[1]"));
            // Button 1 is the 500-point button checked above; the complete popup then reports 500
            // given and 500 still needed, since 1000 - 500 = 500.
            game.Do("tap FanclubDonateMenu(Clone) OnSelectBtn 1");
            game.Do("tap FanclubDonateMenu(Clone) OnDonate");
            screen = game.RunUntil(s => s.Label("FanclubDonateComplete(Clone)/_labelUsePoint") != null, 5f, "the donation made");
            Assert.Equal(Text("FA000038").Replace("@d1", "[00FFFF]500[FFFFFF]"), screen.Label("FanclubDonateComplete(Clone)/_labelUsePoint"));
            Assert.Equal(Text("FA000039").Replace("@d1", "[00FFFF]500[FFFFFF]"), screen.Label("FanclubDonateComplete(Clone)/_labelTargetPoint"));
            game.Do("tap FanclubDonateComplete(Clone) OnOK");
            screen = game.RunUntil(s => s.Label(Main + "/_labelCurPoint[1]") == "0500" && !s.Has("FanclubDonateComplete(Clone)"), 5f, "the goal's points");
            Assert.Equal("0000", screen.Label(Main + "/_labelCurPoint[0]"));
            // With 500 of 1000 points the goal is not reached, so no clear sprite is shown for
            // index 1.
            Assert.False(screen.Has(Main + "/_spriteClear[1]"));

            // a second donation (no amount chosen: the smallest) adds to the first
            game.Do("tap " + Main + " OnChar02");
            game.RunUntil(s => s.Label("FanclubDonateMenu(Clone)/_labelBtnPoint[2]") != null, 5f, "the donation menu");
            game.Do("tap FanclubDonateMenu(Clone) OnDonate");
            screen = game.RunUntil(s => s.Label("FanclubDonateComplete(Clone)/_labelUsePoint") != null, 5f, "the donation made");
            // With no amount chosen the donation is 100, and it adds to the first: 500 + 100 = 600
            // given, 1000 - 600 = 400 still needed.
            Assert.Equal(Text("FA000038").Replace("@d1", "[00FFFF]100[FFFFFF]"), screen.Label("FanclubDonateComplete(Clone)/_labelUsePoint"));
            Assert.Equal(Text("FA000039").Replace("@d1", "[00FFFF]400[FFFFFF]"), screen.Label("FanclubDonateComplete(Clone)/_labelTargetPoint"));
            game.Do("tap FanclubDonateComplete(Clone) OnOK");
            game.RunUntil(s => s.Label(Main + "/_labelCurPoint[1]") == "0600", 5f, "the goal's points");

            // With arguments 0 and 2 the member list shows the donation ranking.
            screen = FanclubSteps.Members(game, 0, 2);
            // Both name labels read "1. Mia": the ranking row and the player's own-rank row, each
            // showing the 600 total.
            Assert.Equal(new[] { "1. Mia", "1. Mia" }, FriendSteps.Labels(screen, "label_name"));
            Assert.Equal(Text("FA000052").Replace("@d1", "600"), screen.Label(FanclubSteps.MemberRow + "/label_date"));
            Assert.Equal(Text("FA000052").Replace("@d1", "600"), screen.Label("Rank/_myRank/label_date"));
            Assert.Equal(exceptions, game.Exceptions.Count);

            // the server kept it: the club's page shows the points again
            FanclubSteps.Relaunch(game);
            game.Do("tap " + Top + " OnEnter");
            screen = game.RunUntil(s => s.Label(Main + "/_labelCurPoint[1]") == "0600", 5f, "the goal's points");
            // The third character's goal is still 0000, so the points went only to the character
            // chosen.
            Assert.Equal("0000", screen.Label(Main + "/_labelCurPoint[2]"));
        }
    }

    [Fact]
    public void AGoalReachedPlaysTheCharactersClubAnimationOnceThenLoadsItsStory()
    {
        using (Game game = new Game())
        {
            FanclubSteps.ToFanClub(game, "Mia");
            FanclubSteps.Create(game, "Moonlight", "OnManual");
            game.Do("tap " + Main + " OnChar01");
            game.RunUntil(s => s.Has("FanclubDonateMenu(Clone)"), 5f, "the donation menu");
            // Button 2 gives enough points to fill the goal at index 0, which reads 1000
            // afterwards.
            game.Do("tap FanclubDonateMenu(Clone) OnSelectBtn 2");
            game.Do("tap FanclubDonateMenu(Clone) OnDonate");
            game.RunUntil(s => s.Has("FanclubDonateComplete(Clone)"), 5f, "the donation made");
            game.Do("tap FanclubDonateComplete(Clone) OnOK");
            Screen screen = game.RunUntil(s => s.Has(Main + "/_spriteClear[0]"), 5f, "the goal reached");
            Assert.Equal("1000", screen.Label(Main + "/_labelCurPoint[0]"));
            // Once the goal is reached, the target label is hidden and the clear sprite is shown.
            Assert.False(screen.Has(Main + "/_labelTargerPoint[0]"));

            // Tapping a character whose goal is cleared opens the Animation scene and not the
            // donation menu.
            game.Do("tap " + Main + " OnChar01");
            game.RunUntilScene("Animation", 10f);
            game.RunUntil(s => s.Has("AniFanclub1(Clone)"), 5f, "the first character's club animation");
            // Playing the animation writes a key into PlayerPrefs.json, and the test reads this
            // file to check that the animation was recorded as played.
            Assert.Contains("\"kuserkeyFanclubSceneClear01_9001\"", File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.json")));
            // Skipping the animation goes on to the LoadStory scene, which then asks the server
            // for the story through getScenario.
            game.Do("tap AniFanclub1(Clone) OnSkip");
            game.RunUntilScene("LoadStory", 10f);
            game.RunUntil(s => game.Log.ToString().Contains("[net] /apiEvent/getScenario"), 5f, "the story asked for");
        }
    }

    [Fact]
    public void TheTopPagesPresentButtonShowsTheEventsPresent()
    {
        using (Game game = new Game())
        {
            FanclubSteps.ToFanClub(game, "Mia");
            game.Do("tap " + Top + " OnPresent");
            // The present popup opens from the top page, so no club is needed for it.
            Screen screen = game.RunUntil(s => s.Label("FanclubPresentDetail(Clone)/_labelHelp") != null, 5f, "the present");
            Assert.Equal("Support your partner with your club. Every member gets the Starry gown when a club story opens.",
                screen.Label("FanclubPresentDetail(Clone)/_labelHelp"));
        }
    }
}
