// Steps for jobs 31-33: a server whose new players have not played the tutorial yet, a new player led from the top
// page into the first tutorial's story, and the tutorial boxes (Prefabs/Tutorial/TU00000nn) answered by their next
// button.
using System;
using System.IO;
using System.Text.RegularExpressions;

public static class TutorialSteps
{
    /// <summary>A game on a server whose new players have not played the tutorial: the log-in reply's tutorial fields,
    /// which a new player's record does not hold yet, answer 0 (not started) instead of 99 (finished).</summary>
    public static Game NewGame()
    {
        return new Game(data =>
        {
            string login = Path.Combine(data, "apiFacebook", "login.json");
            File.WriteAllText(login, Regex.Replace(File.ReadAllText(login), @"\{\{(tutorial\w*)\|99\}\}", "{{$1|0}}"));
        });
    }

    /// <summary>A new guest (StartSteps) on the top page, the login bonus board closed: the tutorial's first box.</summary>
    public static Screen NewPlayer(Game game)
    {
        StartSteps.NewGuest(game);
        game.Do("tap LoginBonus(Clone) OnOK");
        return game.RunUntil(s => s.Has("TopPage/TU0000070(Clone)"), 5f, "the tutorial's first box");
    }

    /// <summary>The box's next button; the screen once the box is gone.</summary>
    public static Screen Next(Game game, string box)
    {
        game.Do("tap " + box + "(Clone) OnNext");
        return game.RunUntil(s => !s.Has(box + "(Clone)"), 5f, box + " closed");
    }

    /// <summary>The box's next button, then the next box.</summary>
    public static Screen Next(Game game, string box, string next)
    {
        game.Do("tap " + box + "(Clone) OnNext");
        return game.RunUntil(s => s.Has(next + "(Clone)"), 10f, next);
    }

    /// <summary>From the top page's first box to MyRoom, its guide closed, then the love data's story button: the
    /// tutorial's story (no story door), read to the answers, where the love scope's box shows.</summary>
    public static Screen ToStoryTutorial(Game game)
    {
        game.Do("tap TU0000070(Clone) OnNext");
        game.RunUntil(s => s.Has("TutorialMyRoom(Clone)"), 10f, "the room's guide");
        game.Do("tap TutorialMyRoom(Clone)");
        game.Do("wait 0.5");
        game.Do("tap LBM OnClickButton Story");
        game.RunUntil(s => s.Has("TutorialMoveMyRoom02(Clone)"), 5f, "the love data page");
        game.Do("tap LoveData OnStory");
        game.RunUntilScene("Story", 10f);
        return ReadUntil(game, "TU0000006(Clone)");
    }

    /// <summary>Taps the story until the object shows.</summary>
    public static Screen ReadUntil(Game game, string shown)
    {
        Screen screen = game.Show();
        for (int i = 0; i < 40 && !screen.Has(shown); i++)
        {
            game.Do("tap Story UpdateToStory");
            game.Do("wait 0.5");
            screen = game.Show();
        }
        return game.RunUntil(s => s.Has(shown), 1f, shown);
    }

    /// <summary>The story tutorial from the love scope's box to its end: the scope used and the second answer taken for
    /// the player, which fails, the free retry, the first answer, then the three boxes of the stage's end; the last
    /// one sets the gacha ticket and leaves the story.</summary>
    public static void FinishStoryTutorial(Game game)
    {
        Next(game, "TU0000006", "TU0000007");
        Next(game, "TU0000007", "TU0000008");
        Next(game, "TU0000008", "TU0000009");
        Next(game, "TU0000009");
        ReadUntil(game, "TU0000005(Clone)");
        Next(game, "TU0000005");
        ReadUntil(game, "Story/objSelectPanel");
        game.Do("tap Story OnClickSelect 1");
        ReadUntil(game, "TU0000010(Clone)");
        game.Do("wait 0.5");
        Next(game, "TU0000010", "TU0000011");
        Next(game, "TU0000011", "TU0000012");
        game.Do("tap TU0000012(Clone) OnNext");
        game.RunUntil(s => game.Scene != "Story", 10f, "the story left");
    }

    /// <summary>After the story tutorial, which left the story for the route choice: the happy route, the story's door,
    /// then home to MyRoom.</summary>
    public static Screen StoryToMyRoom(Game game)
    {
        game.RunUntilScene("ChangeRoot", 10f);
        game.Do("tap ChangeRoot OnHappy");
        game.RunUntil(s => s.Has("Popup(Clone)/imgbtnOk"), 5f, "the route's question");
        game.Do("tap Popup(Clone) OnOk");
        game.RunUntil(s => game.Scene == "ReadyStory" && s.Has("TutorialReadyStory(Clone)"), 10f, "the story's door");
        game.Do("tap TutorialReadyStory(Clone)");
        game.Do("wait 0.5");
        game.Do("tap ReadyStory OnHome");
        return game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom"), 10f, "my room");
    }

    /// <summary>From MyRoom's new-info list, the board's notice: the board.</summary>
    public static Screen ToBoard(Game game)
    {
        game.Do("tap MyRoom/MyRoom OnNewInfo");
        Screen screen = game.RunUntil(s => s.Text.Contains("label_content \"There are new posts on the board.\""), 5f, "the board's notice");
        int row = 0;
        foreach (string line in screen.Text.Split('\n'))
        {
            if (line.Trim().StartsWith("MyRoomNewInfoListItem(Clone) [")) row++;
            if (line.Contains("on the board.")) break;
        }
        game.Do("tap MyRoomNewInfo(Clone)/_tableManager/_clippedView/MyRoomNewInfoListItem(Clone)#" + row + " OnClickButton");
        return game.RunUntilScene("Board", 10f);
    }

    /// <summary>The number of requests the player sent to a path, as it logged them.</summary>
    public static int Requests(Game game, string path)
    {
        int n = 0;
        foreach (string line in game.Log.ToString().Split('\n')) if (line.StartsWith("[net] " + path + " ")) n++;
        return n;
    }

    /// <summary>A value the game saved in PlayerPrefs (the tutorial steps finished on this device), or null.</summary>
    public static string Saved(Game game, string key)
    {
        System.Text.Json.Nodes.JsonNode prefs = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.json")));
        return prefs[key] == null ? null : prefs[key].ToString();
    }
}
