// Job 21: a user's room — their avatar and status, a nice sent, a friend request from the room, and the message
// board: messages listed, one written and shown, one deleted.
using Xunit;

public class Job21FriendRoomTests
{
    /// <summary>
    /// Path of every message row on the board's message tab.
    /// </summary>
    const string Messages = "MessageBoard(Clone)/_tab/MessageList/_tableManager/_clippedView/FanclubCommentListItem(Clone)";

    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    /// <summary>
    /// Opens the board from the room and waits for its first tab, the visit list, then switches to
    /// tab 1 and waits for the comment input of the message list.
    /// </summary>
    static void ToMessages(Game game)
    {
        game.Do("tap FriendRoom OnMessage");
        game.RunUntil(s => s.Has("MessageBoard(Clone)/_tab/VisitList"), 5f, "the message board");
        game.Do("tap MessageBoard(Clone)/_tab OnChange 1");
        game.RunUntil(s => s.Has("MessageBoard(Clone)/_tab/MessageList/_inputComment"), 5f, "the messages");
    }

    /// <summary>
    /// Types and submits a message, then waits until the board lists the given number of rows.
    /// Callers pass the total expected after this message, so writing two messages in turn passes 1
    /// and then 2.
    /// </summary>
    static Screen Write(Game game, string message, int rows)
    {
        game.Do("type _inputComment " + message);
        game.Do("tap MessageList OnSubmit");
        return game.RunUntil(s => FriendSteps.Labels(s, "label_comment01").Length == rows, 5f, rows + " messages");
    }

    [Fact]
    public void AUsersRoomShowsTheirStatusTakesANiceAndShowsAMessageWritten()
    {
        using (Game game = new Game())
        {
            FriendSteps.ToFriends(game);
            int exceptions = game.Exceptions.Count;
            // Visits the room of the first recommended user.
            Screen screen = FriendSteps.VisitRecommended(game, 1);
            Assert.Equal("Mina", screen.Label("FriendRoom/_labelNickname"));
            Assert.Equal("120", screen.Label("FriendRoom/_labelBueaty"));
            Assert.Equal("0", screen.Label("FriendRoom/_labelNice"));
            // The avatar textures for both outfit parts must be drawn.
            Assert.True(screen.Has("FriendRoom/objAvatarW/HM/_texture"));
            Assert.True(screen.Has("FriendRoom/objAvatarW/DR/_texture"));
            Assert.True(screen.Has("FriendRoom/btnAddFriend"));
            Assert.True(screen.Has("FriendRoom/btnNice"));

            game.Do("tap FriendRoom OnDia");
            screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the nice sent");
            Assert.Equal(Text("M000004"), screen.Label("Popup(Clone)/lbMessage"));
            // The nice count rises from 0 to 1, and the nice button gives way to the used sprite.
            Assert.Equal("1", screen.Label("FriendRoom/_labelNice"));
            Assert.True(screen.Has("FriendRoom/spriteNiceUsed"));
            Assert.False(screen.Has("FriendRoom/btnNice"));
            game.Do("tap Popup(Clone) OnOk");

            ToMessages(game);
            screen = Write(game, "Hello Mina!", 1);
            Assert.Equal(new[] { "Hello Mina!" }, FriendSteps.Labels(screen, "label_comment01"));
            // The message is signed with the writing player's own nickname, not the room owner's.
            Assert.Equal("Mia", screen.Label(Messages + "/label_nick01"));
            Assert.Equal(exceptions, game.Exceptions.Count);
        }
    }

    [Fact]
    public void ARoomVisitedFromMyRoomKeepsTheNiceAndTheFriendRequest()
    {
        using (Game game = new Game())
        {
            StartSteps.ToMyRoom(game);
            game.Do("tap MyRoom/MyRoom OnVisit");
            game.RunUntilScene("FriendRoom", 10f);
            // The visit from my room lands on a set user's room, which is waited for by its
            // nickname.
            Screen screen = game.RunUntil(s => s.Label("FriendRoom/_labelNickname") == "Jun", 5f, "Jun's room");
            game.Do("tap FriendRoom OnDia");
            game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == Text("M000004"), 5f, "the nice sent");
            game.Do("tap Popup(Clone) OnOk");
            // OnTypeNone sends a friend request once the popup is confirmed; the friend sprite
            // then replaces the add button.
            FriendSteps.TapAndConfirm(game, "FriendRoom", "OnTypeNone");
            screen = game.RunUntil(s => s.Has("FriendRoom/spriteFriend"), 5f, "the request sent");
            Assert.False(screen.Has("FriendRoom/btnAddFriend"));

            game.Do("tap FriendRoom OnRandom");
            // The pause comes first because the nickname already matches before the room reloads;
            // without it, the wait could pass on the old screen.
            game.Do("wait 0.5");
            screen = game.RunUntil(s => s.Label("FriendRoom/_labelNickname") == "Jun", 5f, "the room again");
            // The nice and the request still show after the room is loaded again.
            Assert.Equal("1", screen.Label("FriendRoom/_labelNice"));
            Assert.True(screen.Has("FriendRoom/spriteNiceUsed"));
            Assert.True(screen.Has("FriendRoom/spriteFriend"));
        }
    }

    [Fact]
    public void AnEmptyMessageIsRefusedAndNothingIsSent()
    {
        using (Game game = new Game())
        {
            FriendSteps.ToFriends(game);
            FriendSteps.VisitRecommended(game, 2);
            ToMessages(game);
            // Submits with the input left empty.
            game.Do("tap MessageList OnSubmit");
            Screen screen = game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the answer");
            Assert.Equal(Text("A000004"), screen.Label("Popup(Clone)/lbMessage"));
            Assert.Empty(FriendSteps.Labels(screen, "label_comment01"));
            // The client refuses the empty message, and no add-comments request is logged.
            Assert.DoesNotContain("/apiGuestBook/addComments", game.Log.ToString());
        }
    }

    [Fact]
    public void AMessageDeletedIsGoneAndTheOtherStays()
    {
        using (Game game = new Game())
        {
            FriendSteps.ToFriends(game);
            FriendSteps.VisitRecommended(game, 2);
            ToMessages(game);
            Write(game, "First", 1);
            Write(game, "Second", 2);
            // Since only "Second" remains, #1 was "First": rows are listed in the order they were
            // written.
            FriendSteps.TapAndConfirm(game, "FanclubCommentListItem(Clone)#1", "OnRemove");
            Screen screen = game.RunUntil(s => FriendSteps.Labels(s, "label_comment01").Length == 1, 5f, "the message deleted");
            Assert.Equal(new[] { "Second" }, FriendSteps.Labels(screen, "label_comment01"));
        }
    }
}
