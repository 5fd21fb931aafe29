// Job 26: the mini games — from my room's date button the game choice, tea time sorted by the player's taps and
// the quiz answered on the simulated clock, each game's score sent when its time runs out and shown in the result,
// the hearts each game spends, and a replay with too few hearts turned to the candy question.
using System.IO;
using System.Text.Json;
using Xunit;

public class Job26MiniGameTests
{
    const string Choice = "MiniGameSelectGame(Clone)";
    const string Result = "MiniGameResult(Clone)";

    static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    /// <summary>Start → my room → the date button and its question answered yes → the opening's game choice.</summary>
    static Screen ToGameChoice(Game game)
    {
        StartSteps.ToMyRoom(game);
        game.Do("tap LBM OnClickButton Date");
        game.Do("tap Popup(Clone) OnYes");
        return game.RunUntil(s => s.Has(Choice), 10f, "the game choice");
    }

    /// <summary>A game chosen (OnTeaTime or OnQuiz), its tip closed where it opens, until its start banner has gone.</summary>
    static Screen Start(Game game, string choice, string scene)
    {
        game.Do("tap " + Choice + " " + choice);
        Screen screen = game.RunUntil(s => s.Has("TipAll(Clone)") || s.Label(scene + "/_labelScore") == "0", 10f, "the game");
        if (screen.Has("TipAll(Clone)")) game.Do("tap TipAll(Clone) OnClose");
        return game.RunUntil(s => s.Label(scene + "/_labelScore") == "0" && !s.Has("StartGame(Clone)"), 10f, "the start banner");
    }

    /// <summary>The game's time run out: its score sent and the result shown with it.</summary>
    static Screen ResultOf(Game game, int score)
    {
        return game.RunUntil(s => s.Label(Result + "/_labelScore") == Text("MG00008").Replace("@d", score.ToString()), 45f, "the result");
    }

    static void Taps(Game game, string method, int n)
    {
        for (int i = 0; i < n; i++) game.Do("tap MiniGameTeaTime " + method);
    }

    [Fact]
    public void TeaTimeSortedByTapsIsScoredWithItsComboBonusAndShownInTheResult()
    {
        using (Game game = new Game())
        {
            Screen screen = ToGameChoice(game);
            int exceptions = game.Exceptions.Count;
            Assert.Equal(Text("MG00017").Replace("@d", "30"), screen.Label(Choice + "/_labelText"));
            Start(game, "OnTeaTime", "MiniGameTeaTime");

            // every cup matches the one thought of (one kind of tea): each goes left; from the tenth in a row 5 more
            Taps(game, "OnMoveLeft", 12);
            Assert.Equal("27", game.Show().Label("MiniGameTeaTime/_labelScore"));

            screen = ResultOf(game, 27);
            Assert.Equal(Text("MG00009").Replace("@d", "1"), screen.Label(Result + "/_labelRank"));
            Assert.Equal(Text("MG00007").Replace("@d1", "300").Replace("@d2", "10"), screen.Label(Result + "/_labelGachaP"));
            Assert.Equal(1, GachaSteps.Requests(game, "/apiMiniGame2/endGame"));
            Assert.Equal(exceptions, game.Exceptions.Count);
        }
    }

    [Fact]
    public void AWrongSortOrAPauseLongerThanTheComboTimeStartsTheComboAgain()
    {
        using (Game game = new Game())
        {
            ToGameChoice(game);
            Start(game, "OnTeaTime", "MiniGameTeaTime");

            Taps(game, "OnMoveLeft", 9);
            game.Do("wait 2.5");
            Taps(game, "OnMoveLeft", 1);
            Assert.Equal("10", game.Show().Label("MiniGameTeaTime/_labelScore"));

            // a matching cup sent right is wrong: it stays, no point, and the combo is gone
            game.Do("tap MiniGameTeaTime OnMoveRight");
            game.Do("wait 0.2");
            Taps(game, "OnMoveLeft", 10);
            Assert.Equal("25", game.Show().Label("MiniGameTeaTime/_labelScore"));
            ResultOf(game, 25);
        }
    }

    [Fact]
    public void TheQuizCountsARightAnswerByItsPointsAndAWrongOneAsNothing()
    {
        using (Game game = new Game())
        {
            ToGameChoice(game);
            Screen screen = Start(game, "OnQuiz", "MiniGameQuiz");
            JsonElement right = Question(screen.Label("MiniGameQuiz/_labelQuestion"));
            string points = right.GetProperty("point").GetString();
            Assert.Equal(right.GetProperty("answer_" + right.GetProperty("correct_answer").GetString()).GetString(),
                screen.Label("MiniGameQuiz/Answer" + right.GetProperty("correct_answer").GetString()));

            game.Do("tap MiniGameQuiz OnAnswer " + right.GetProperty("correct_answer").GetString());
            screen = game.RunUntil(s => s.Has("Correct(Clone)"), 2f, "the right answer");
            Assert.Equal(points, screen.Label("MiniGameQuiz/_labelScore"));

            screen = game.RunUntil(s => !s.Has("Correct(Clone)") && s.Label("MiniGameQuiz/_labelQuestion") != right.GetProperty("question").GetString(),
                3f, "the next question");
            JsonElement next = Question(screen.Label("MiniGameQuiz/_labelQuestion"));
            string wrong = next.GetProperty("correct_answer").GetString() == "1" ? "2" : "1";
            game.Do("tap MiniGameQuiz OnAnswer " + wrong);
            screen = game.RunUntil(s => s.Has("Wrong(Clone)"), 2f, "the wrong answer");
            Assert.Equal(points, screen.Label("MiniGameQuiz/_labelScore"));

            // the questions left unanswered run out one by one, each counted wrong, until the game's time is over
            ResultOf(game, int.Parse(points));
        }
    }

    // a question of the quiz as the server sends it (its data file), found by its text
    static JsonElement Question(string text)
    {
        string file = Path.Combine(System.AppContext.BaseDirectory, "data", "apiMiniGame2", "startDialog.json");
        JsonElement questions = JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("res_data").GetProperty("questions");
        foreach (JsonElement q in questions.EnumerateArray())
            if (q.GetProperty("question").GetString() == text) return q;
        throw new Xunit.Sdk.XunitException("no question " + text);
    }

    [Fact]
    public void EachGameSpendsHeartsAndAReplayWithTooFewAsksForACandyInstead()
    {
        using (Game game = new Game())
        {
            ToGameChoice(game);
            // no tap at all: the time runs out and nothing is scored
            Start(game, "OnTeaTime", "MiniGameTeaTime");
            ResultOf(game, 0);
            for (int hearts = 70; hearts > 10; hearts -= 30)
            {
                game.Do("tap " + Result + " OnReStart");
                Assert.Equal(Text("MG00005").Replace("@d1", "30").Replace("@d2", hearts.ToString()).Replace("@d3", "100"),
                    game.Show().Label("Popup(Clone)/lbMessage"));
                game.Do("tap Popup(Clone) OnYes");
                game.RunUntil(s => s.Has(Choice), 5f, "the game choice again");
                Start(game, "OnQuiz", "MiniGameQuiz");
                ResultOf(game, 0);
            }
            Assert.Equal(3, GachaSteps.Requests(game, "/apiMiniGame2/endGame"));

            game.Do("tap " + Result + " OnReStart");
            Assert.Equal(Text("MG00002"), game.Show().Label("Popup(Clone)/lbMessage"));
            game.Do("tap Popup(Clone) OnNo");
            game.Do("wait 1");
            Assert.True(game.Show().Has(Result));
            Assert.Equal(2, GachaSteps.Requests(game, "/apiMiniGame2/startDialog"));

            game.Do("tap " + Result + " OnMyRoom");
            Screen screen = game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/Status"), 10f, "my room");
            Assert.Equal("10/100", screen.Label("MyRoom/Status/LabelHP"));
        }
    }

    [Fact]
    public void ClosingTheGameChoiceGoesBackToMyRoom()
    {
        using (Game game = new Game())
        {
            ToGameChoice(game);
            game.Do("tap " + Choice + " OnClose");
            game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/Status"), 10f, "my room");
            Assert.Equal(0, GachaSteps.Requests(game, "/apiMiniGame2/startTeaTime") + GachaSteps.Requests(game, "/apiMiniGame2/startDialog"));
        }
    }
}
