// Job 23: the board — the lists by kind, a post written with the player's own title and text, opened, edited and
// deleted, comments written and removed, a bookmark added and removed, and the list of posts commented on.
using Xunit;

public class Job23BoardTests
{
    /// <summary>
    /// These path names come from BoardSteps, so the rows and comment slots here match the ones its
    /// helpers read.
    /// </summary>
    const string Row = BoardSteps.Row;
    const string Comment = BoardSteps.Comment;

    /// <summary>
    /// Reads the text column of the t_string table for a key, so popups and labels are compared
    /// with the game's own strings.
    /// </summary>
    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    [Fact]
    public void APostWrittenOpensOnItsPageAndIsListed()
    {
        using (Game game = new Game())
        {
            BoardSteps.ToBoard(game);
            // Tab 4 is the free talk list, which at first holds one post.
            Screen screen = BoardSteps.Tab(game, 4, "ListFree");
            Assert.Equal(new[] { "My first ending" }, BoardSteps.Titles(screen));

            screen = BoardSteps.Write(game, "ListFree", 4, "Hello board", "My first post here.");
            Assert.Equal("Mia", screen.Label("BoardMain/labelNickName"));
            Assert.StartsWith("My first post here.", screen.Label("BoardMain/labelContent"));
            Assert.Equal("0", screen.Label("BoardMain/labelCommentNum"));
            // On the player's own post the edit button is shown and the visit button is not;
            // another player's post shows the reverse.
            Assert.True(screen.Has("BoardMain/objBtnEdit"));
            Assert.False(screen.Has("BoardMain/objBtnVisit"));

            game.Do("tap TOPBAR(Clone) onTopPrev");
            // Going back reloads the free talk list, and the new post comes last.
            screen = game.RunUntil(s => s.Has("BoardMain/objBoardList") && BoardSteps.Titles(s).Length == 2, 5f, "the free talk list");
            Assert.Equal(new[] { "My first ending", "Hello board" }, BoardSteps.Titles(screen));
            screen = BoardSteps.Tab(game, 0, "ListNew");
            screen = game.RunUntil(s => BoardSteps.Titles(s).Length == 4, 5f, "the new posts");
            // The new-posts list grows from three to four, and the new post is at index 3, the
            // last place.
            Assert.Equal("Hello board", BoardSteps.Titles(screen)[3]);
        }
    }

    [Fact]
    public void AnEmptyTitleOrTextIsNotSent()
    {
        using (Game game = new Game())
        {
            BoardSteps.ToBoard(game);
            BoardSteps.Tab(game, 4, "ListFree");
            game.Do("tap ListFree OnWrite 4");
            Screen screen = game.RunUntil(s => s.Has("BoardWritePop(Clone)/inputTitle"), 5f, "the write popup");
            Assert.Equal(Text("B000026"), screen.Label("BoardWritePop(Clone)/labelType"));
            // A new post's write popup has no delete button; the edit popup is recognised by
            // having one.
            Assert.False(screen.Has("BoardWritePop(Clone)/objBtnDel"));

            // An empty title gives popup B000027, and a title with no text gives B000028; neither
            // sends writeBoard, and the popup stays open.
            game.Do("tap BoardWritePop(Clone) OnWrite");
            Assert.Equal(Text("B000027"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");
            // The wait lets the popup close before the title is typed into the write popup.
            game.Do("wait 0.5");
            game.Do("type inputTitle Hello board");
            game.Do("tap BoardWritePop(Clone) OnWrite");
            Assert.Equal(Text("B000028"), HomeSteps.Popup(game));
            Assert.DoesNotContain("/apiBoard/writeBoard", game.Log.ToString());
            Assert.True(game.Show().Has("BoardWritePop(Clone)"));
        }
    }

    [Fact]
    public void AnEditedPostShowsItsNewTitleAndADeletedPostIsGone()
    {
        using (Game game = new Game())
        {
            BoardSteps.ToBoard(game);
            BoardSteps.Tab(game, 3, "ListInformation");
            BoardSteps.Write(game, "ListInformation", 3, "Closet tip", "Tap the star to save an outfit.");

            game.Do("tap BoardMain OnEdit");
            Screen screen = game.RunUntil(s => s.Has("BoardWritePop(Clone)/objBtnDel"), 5f, "the edit popup");
            // The edit popup opens filled with the post's current title and text.
            Assert.Equal("Closet tip", screen.Label("BoardWritePop(Clone)/inputTitle"));
            Assert.Equal("Tap the star to save an outfit.", screen.Label("BoardWritePop(Clone)/inputContent"));
            game.Do("type inputTitle Closet tip for everyone");
            game.Do("tap BoardWritePop(Clone) OnWrite");
            // The wait needs the popup closed and the list at two posts, so the titles are read
            // after the edit has been reloaded.
            screen = game.RunUntil(s => !s.Has("BoardWritePop(Clone)") && BoardSteps.Titles(s).Length == 2, 5f, "the post edited");
            Assert.Equal("Closet tip for everyone", screen.Label("BoardMain/labelTitle"));
            Assert.Equal(new[] { "Tip: sort your closet", "Closet tip for everyone" }, BoardSteps.Titles(screen));

            game.Do("wait 0.5");
            game.Do("tap BoardMain OnEdit");
            game.RunUntil(s => s.Has("BoardWritePop(Clone)/objBtnDel"), 5f, "the edit popup");
            // OnDel deletes with no confirmation popup in between, and the board returns to the
            // list with one post left.
            game.Do("tap BoardWritePop(Clone) OnDel");
            screen = game.RunUntil(s => s.Has("BoardMain/objBoardList") && !s.Has("BoardWritePop(Clone)") && BoardSteps.Titles(s).Length == 1, 5f, "the list again");
            Assert.Equal(new[] { "Tip: sort your closet" }, BoardSteps.Titles(screen));
            screen = BoardSteps.Tab(game, 0, "ListNew");
            // The new-posts list is back to three, so the deletion removed the post everywhere and
            // not only from the information list.
            screen = game.RunUntil(s => BoardSteps.Titles(s).Length == 3, 5f, "the new posts");
            Assert.DoesNotContain("Closet tip for everyone", BoardSteps.Titles(screen));
            // the post's page gone, back leaves the board at once
            game.Do("tap TOPBAR(Clone) onTopPrev");
            game.RunUntilScene("MyRoom", 10f);
        }
    }

    [Fact]
    public void ACommentIsListedUnderItsPostCountedAndRemovedAndAnEmptyOrLongOneIsNotSent()
    {
        using (Game game = new Game())
        {
            BoardSteps.ToBoard(game);
            // The third row is Jun's post, which already has one comment.
            game.Do("tap " + Row + "#3");
            Screen screen = game.RunUntil(s => s.Label("BoardMain/labelTitle") == "My first ending", 5f, "Jun's post");
            Assert.Equal("1", screen.Label("BoardMain/labelCommentNum"));

            game.Do("tap BoardMain OnComment");
            // Another player's comment fills the 02 slots and has no remove button; the player's
            // own comments use the 01 slots.
            screen = game.RunUntil(s => FriendSteps.Labels(s, "label_comment02").Length == 1, 5f, "Mina's comment");
            Assert.Equal("Mina", screen.Label(Comment + "/label_nick02"));
            Assert.False(screen.Has(Comment + "/btn_remove02"));
            game.Do("tap BoardCommentBoard(Clone) OnSubmit");
            Assert.Equal(Text("A000004"), HomeSteps.Popup(game));
            Assert.DoesNotContain("/apiBoard/writeComment", game.Log.ToString());
            game.Do("tap Popup(Clone) OnOk");
            game.Do("wait 0.5");
            // A 51-character comment gets the same A000004 popup as an empty one, and no
            // writeComment request is sent.
            game.Do("type _inputComment " + new string('a', 51));
            game.Do("tap BoardCommentBoard(Clone) OnSubmit");
            Assert.Equal(Text("A000004"), HomeSteps.Popup(game));
            Assert.DoesNotContain("/apiBoard/writeComment", game.Log.ToString());
            game.Do("tap Popup(Clone) OnOk");
            game.Do("tap BoardCommentBoard(Clone) OnClose");
            // The wait lets the board close before WriteComment opens it again.
            game.Do("wait 0.5");

            screen = BoardSteps.WriteComment(game, "Congratulations!");
            Assert.Equal(new[] { "Congratulations!" }, FriendSteps.Labels(screen, "label_comment01"));
            Assert.Equal(new[] { "Mia" }, FriendSteps.Labels(screen, "label_nick01"));
            Assert.True(screen.Has(Comment + "/btn_remove01"));
            game.Do("tap BoardCommentBoard(Clone) OnClose");
            screen = game.RunUntil(s => !s.Has("BoardCommentBoard(Clone)"), 5f, "the comments closed");
            Assert.Equal("2", screen.Label("BoardMain/labelCommentNum"));
            // The list's comment-count label at index 2 also reads 2, so the count on the list
            // follows the new comment too.
            Assert.Equal("2", FriendSteps.Labels(screen, "label_comment_cnt")[2]);

            game.Do("wait 0.5");
            game.Do("tap BoardMain OnComment");
            game.RunUntil(s => FriendSteps.Labels(s, "label_comment01").Length == 1, 5f, "the comments");
            // Comment row 2 is the player's own comment, the only one with a remove button.
            game.Do("tap " + Comment + "#2 OnRemove");
            Assert.Equal(Text("A000001"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            // The wait lets the confirmation close before the deletion result popup is read.
            game.Do("wait 0.5");
            Assert.Equal(Text("A000002"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnOk");
            // Only Mina's comment is left after the removal, and the count goes back to 1.
            screen = game.RunUntil(s => FriendSteps.Labels(s, "label_comment01").Length == 0 && FriendSteps.Labels(s, "label_comment02").Length == 1, 5f, "the comment removed");
            game.Do("tap BoardCommentBoard(Clone) OnClose");
            screen = game.RunUntil(s => !s.Has("BoardCommentBoard(Clone)"), 5f, "the comments closed");
            Assert.Equal("1", screen.Label("BoardMain/labelCommentNum"));
        }
    }

    [Fact]
    public void ABookmarkAddedIsListedAmongTheBookmarksAndRemovedThere()
    {
        using (Game game = new Game())
        {
            BoardSteps.ToBoard(game);
            // Bookmarking needs no confirmation, so the test waits for the addBookmark success in
            // the log.
            game.Do("tap " + Row + "#2 OnBookmark");
            game.RunUntil(s => game.Log.ToString().Contains("[net] /apiBoard/addBookmark -> HTTP 200, res_code 200"), 5f, "the bookmark");

            game.Do("tap ListNew OnBookmark");
            Screen screen = game.RunUntil(s => s.Has("BoardBookmarkListItem(Clone)/label_title"), 5f, "the bookmarks");
            // Counts the item's occurrences in the screen text, so exactly one bookmark is listed.
            Assert.Equal(1, screen.Text.Split("BoardBookmarkListItem(Clone) [").Length - 1);
            Assert.Equal("Looking for friends", screen.Label("BoardBookmarkListItem(Clone)/label_title"));
            Assert.Equal("I send candy every day. Add me!", screen.Label("BoardBookmarkListItem(Clone)/label_content"));
            // a bookmark opens its post
            game.Do("tap BoardBookmarkListItem(Clone)");
            // Opening a bookmark closes the bookmark board and shows Mina's post.
            screen = game.RunUntil(s => !s.Has("BoardBookmarkBoard(Clone)") && s.Label("BoardMain/labelNickName") == "Mina", 5f, "Mina's post");
            Assert.Equal("Looking for friends", screen.Label("BoardMain/labelTitle"));

            game.Do("wait 0.5");
            game.Do("tap ListNew OnBookmark");
            game.RunUntil(s => s.Has("BoardBookmarkListItem(Clone)/label_title"), 5f, "the bookmarks");
            game.Do("tap BoardBookmarkListItem(Clone) OnBookmark");
            // Removing a bookmark asks for confirmation with B000006 before delBookmark is sent.
            Assert.Equal(Text("B000006"), HomeSteps.Popup(game));
            game.Do("tap Popup(Clone) OnYes");
            screen = game.RunUntil(s => !s.Has("BoardBookmarkListItem(Clone)") && game.Log.ToString().Contains("/apiBoard/delBookmark -> HTTP 200, res_code 200"), 5f, "the bookmark removed");
            // The getList count before closing lets the test check that closing the bookmark board
            // reloads the list exactly once.
            int lists = game.Log.ToString().Split("/apiBoard/getList").Length;
            game.Do("tap BoardBookmarkBoard(Clone) OnClose");
            game.RunUntil(s => !s.Has("BoardBookmarkBoard(Clone)") && BoardSteps.Titles(s).Length == 3, 5f, "the new posts reloaded");
            Assert.Equal(lists + 1, game.Log.ToString().Split("/apiBoard/getList").Length);

            game.Do("wait 0.5");
            game.Do("tap ListNew OnBookmark");
            // No item is expected, so a fixed wait is used before checking that the list is empty.
            game.Do("wait 1");
            Assert.False(game.Show().Has("BoardBookmarkListItem(Clone)"));
        }
    }

    [Fact]
    public void TheAdminListHoldsThePostsCommentedOnAndOpensThem()
    {
        using (Game game = new Game())
        {
            BoardSteps.ToBoard(game);
            game.Do("tap " + Row + "#3");
            game.RunUntil(s => s.Label("BoardMain/labelTitle") == "My first ending", 5f, "Jun's post");
            // One comment goes on Jun's post and one on the player's own new post, so the admin
            // list gets an entry of each kind.
            BoardSteps.WriteComment(game, "Congratulations!");
            game.Do("tap BoardCommentBoard(Clone) OnClose");
            game.Do("wait 0.5");
            game.Do("tap TOPBAR(Clone) onTopPrev");
            BoardSteps.Tab(game, 1, "ListRecruitFriend");
            BoardSteps.Write(game, "ListRecruitFriend", 1, "Friends wanted", "I visit every day.");
            BoardSteps.WriteComment(game, "Still looking!");
            game.Do("tap BoardCommentBoard(Clone) OnClose");
            game.Do("wait 0.5");
            game.Do("tap TOPBAR(Clone) onTopPrev");
            BoardSteps.Tab(game, 0, "ListNew");

            game.Do("tap ListNew OnAdmin");
            // Another player's commented post fills the 01 slots and the player's own post the 02
            // slots, each with its own text key.
            Screen screen = game.RunUntil(s => FriendSteps.Labels(s, "label_title01").Length + FriendSteps.Labels(s, "label_title02").Length == 2, 5f, "the admin list");
            Assert.Equal(new[] { "My first ending" }, FriendSteps.Labels(screen, "label_title01"));
            Assert.Equal(new[] { Text("B000014") }, FriendSteps.Labels(screen, "label_content01"));
            Assert.Equal(new[] { "Friends wanted" }, FriendSteps.Labels(screen, "label_title02"));
            Assert.Equal(new[] { Text("B000015") }, FriendSteps.Labels(screen, "label_content02"));

            game.Do("tap BoardAdminListItem(Clone)#1");
            // Opening an entry closes the admin board and shows Jun's post with a visit button,
            // because the post is not the player's own.
            screen = game.RunUntil(s => !s.Has("BoardAdminBoard(Clone)") && s.Label("BoardMain/labelTitle") == "My first ending", 5f, "Jun's post");
            Assert.Equal("Jun", screen.Label("BoardMain/labelNickName"));
            Assert.True(screen.Has("BoardMain/objBtnVisit"));
        }
    }

    [Fact]
    public void EachKindHasItsListAndAnotherPlayersPostLeadsToTheirRoom()
    {
        using (Game game = new Game())
        {
            Screen screen = BoardSteps.ToBoard(game);
            Assert.Equal(new[] { "Tip: sort your closet", "Looking for friends", "My first ending" }, BoardSteps.Titles(screen));
            // the server marks new information
            Assert.True(screen.Has("BoardMain/objNew[3]"));
            Assert.False(screen.Has("BoardMain/objNew[1]"));
            screen = BoardSteps.Tab(game, 1, "ListRecruitFriend");
            Assert.Equal(new[] { "Looking for friends" }, BoardSteps.Titles(screen));
            screen = BoardSteps.Tab(game, 2, "ListRecruitMember");
            game.Do("wait 0.5");
            // The recruit-member list is empty, and the getList success checked next shows that
            // the request did not fail.
            Assert.Empty(BoardSteps.Titles(game.Show()));
            Assert.Contains("[net] /apiBoard/getList -> HTTP 200, res_code 200", game.Log.ToString());
            screen = BoardSteps.Tab(game, 3, "ListInformation");
            Assert.Equal(new[] { "Tip: sort your closet" }, BoardSteps.Titles(screen));
            // A post by another player shows a visit button right on its list row.
            Assert.True(screen.Has(Row + "/_buttonVisit"));

            game.Do("tap " + Row);
            screen = game.RunUntil(s => s.Label("BoardMain/labelNickName") == "Sora", 5f, "Sora's post");
            Assert.True(screen.Has("BoardMain/objBtnVisit"));
            Assert.False(screen.Has("BoardMain/objBtnEdit"));
            // Visiting goes to the FriendRoom scene, which shows the post author's room.
            game.Do("tap BoardMain OnVisit");
            game.RunUntilScene("FriendRoom", 10f);
            game.RunUntil(s => s.Label("FriendRoom/_labelNickname") == "Sora", 5f, "Sora's room");
        }
    }
}
