// Steps for jobs 23 and 24: a logged-in player on MyRoom, the board reached by the board's notice in MyRoom's new-info
// list, its tabs and a post written there; the ranking reached by MyRoom's ranking button, and its tabs.
public static class BoardSteps
{
    public const string Row = "BoardListItem(Clone)";
    public const string Comment = "FanclubCommentListItem(Clone)";
    const string Notice = "MyRoomNewInfoListItem(Clone)";

    /// <summary>From MyRoom's new-info list, the board's notice: the board opens on its first tab, the new posts.</summary>
    public static Screen ToBoard(Game game)
    {
        StartSteps.ToMyRoom(game);
        game.Do("tap MyRoom/MyRoom OnNewInfo");
        Screen screen = game.RunUntil(s => NoticeRow(s) > 0, 5f, "the board's notice");
        game.Do("tap MyRoomNewInfo(Clone)/_tableManager/_clippedView/" + Notice + "#" + NoticeRow(screen) + " OnClickButton");
        game.RunUntilScene("Board", 10f);
        return game.RunUntil(s => Titles(s).Length == 3, 5f, "the new posts");
    }

    // the place (from 1) of the new-info row that tells of the board
    static int NoticeRow(Screen screen)
    {
        int row = 0;
        foreach (string line in screen.Text.Split('\n'))
        {
            string text = line.Trim();
            if (text.StartsWith(Notice + " [")) row++;
            else if (row > 0 && text.StartsWith("label_content \"") && text.ToLowerInvariant().Contains("board")) return row;
        }
        return 0;
    }

    /// <summary>A tab of the board (0 new, 1 recruiting friends, 2 recruiting members, 3 information, 4 free talk).</summary>
    public static Screen Tab(Game game, int index, string content)
    {
        game.Do("tap _controller OnChange " + index);
        game.Do("wait 0.5");
        return game.RunUntil(s => s.Has("BoardMain/_controller/" + content), 5f, content);
    }

    /// <summary>On a tab, its write button: the post's title and text typed and sent; it ends on the post's page.</summary>
    public static Screen Write(Game game, string list, int type, string title, string text)
    {
        game.Do("tap " + list + " OnWrite " + type);
        game.RunUntil(s => s.Has("BoardWritePop(Clone)/inputTitle"), 5f, "the write popup");
        game.Do("type inputTitle " + title);
        game.Do("type inputContent " + text);
        game.Do("tap BoardWritePop(Clone) OnWrite");
        return game.RunUntil(s => !s.Has("BoardWritePop(Clone)") && s.Label("BoardMain/labelTitle") == title, 5f, "the post's page");
    }

    /// <summary>On a post's page, its comments: the comment typed and sent; the popup stays open with the comments.</summary>
    public static Screen WriteComment(Game game, string text)
    {
        game.Do("tap BoardMain OnComment");
        game.RunUntil(s => s.Has("BoardCommentBoard(Clone)/_inputComment"), 5f, "the comments");
        game.Do("wait 0.5");
        int before = FriendSteps.Labels(game.Show(), "label_comment01").Length;
        game.Do("type _inputComment " + text);
        game.Do("tap BoardCommentBoard(Clone) OnSubmit");
        return game.RunUntil(s => FriendSteps.Labels(s, "label_comment01").Length == before + 1, 5f, "the comment listed");
    }

    /// <summary>The titles of the posts listed, in the order `show` lists them.</summary>
    public static string[] Titles(Screen screen)
    {
        return FriendSteps.Labels(screen, "label_title");
    }

    /// <summary>From MyRoom's ranking button to the ranking's first tab, the charm ranking.</summary>
    public static Screen ToRanking(Game game)
    {
        StartSteps.ToMyRoom(game);
        game.Do("tap LBM OnClickButton Ranking");
        game.RunUntilScene("Ranking", 10f);
        return game.RunUntil(s => FriendSteps.Labels(s, "label_name").Length == 4, 5f, "the charm ranking");
    }

    /// <summary>A tab of the ranking (0 charm, 1 nice, 2 tea time, 3 quiz) once its rows are listed.</summary>
    public static Screen RankingTab(Game game, int index, string content)
    {
        game.Do("tap Tab OnChange " + index);
        game.Do("wait 0.5");
        return game.RunUntil(s => s.Has("RankingMain(Clone)/Tab/" + content) && FriendSteps.Labels(s, "label_name").Length == 4, 5f, content);
    }
}
