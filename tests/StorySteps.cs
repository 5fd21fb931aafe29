// Steps for jobs 10-11: a new guest (StartSteps, HomeSteps) on the story's door (ReadyStory) the way the love data
// leads there, a stage started with a heart, its lines read by tapping the story, a choice made, the stage cleared.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public static class StorySteps
{
    /// <summary>The story's line as it is typed out.</summary>
    public const string Line = "Story/_label";

    /// <summary>From the love data's story button to ReadyStory, its first-visit guide closed.</summary>
    public static Screen ToReadyStory(Game game)
    {
        HomeSteps.ToLoveData(game);
        game.Do("tap LoveData OnStory");
        game.RunUntil(s => game.Scene == "ReadyStory" && s.Has("TutorialReadyStory(Clone)"), 10f, "the story's door");
        game.Do("tap TutorialReadyStory(Clone)");
        return game.RunUntil(s => !s.Has("TutorialReadyStory(Clone)"), 5f, "the guide closed");
    }

    /// <summary>ReadyStory's story button and its popup's yes: a heart (or ticket) spent, the stage loaded and its
    /// first line typed out.</summary>
    public static Screen StartStage(Game game)
    {
        game.Do("tap ReadyStory OnStory");
        game.RunUntil(s => s.Has("StoryUseTicketPop(Clone)"), 5f, "the heart's popup");
        game.Do("tap StoryUseTicketPop(Clone) OnStory");
        game.RunUntilScene("Story", 10f);
        return ReadTo(game, Content(1));
    }

    /// <summary>Taps the story until the line shows whole: a tap finishes the line being typed, the next shows the
    /// next line.</summary>
    public static Screen ReadTo(Game game, string text)
    {
        return ReadTo(game, text, "Story", "UpdateToStory");
    }

    /// <summary>The same in a story scene whose taps go to the given method (FashionCheckStory's UpdateStory).</summary>
    public static Screen ReadTo(Game game, string text, string scene, string tap)
    {
        Screen screen = game.Show();
        for (int i = 0; i < 40 && screen.Label(scene + "/_label") != text; i++)
        {
            game.Do("tap " + scene + " " + tap);
            game.Do("wait 0.5");
            screen = game.Show();
        }
        Assert.Equal(text, screen.Label(scene + "/_label"));
        return screen;
    }

    /// <summary>From the question's line, one tap more: the three answers the server gave.</summary>
    public static Screen ToChoice(Game game)
    {
        ReadTo(game, Content(2));
        game.Do("tap Story UpdateToStory");
        return game.RunUntil(s => s.Has("Story/objSelectPanel"), 5f, "the answers");
    }

    /// <summary>An answer (1 to 3) tapped: its effect, the choice sent, and the answer's line.</summary>
    public static Screen Choose(Game game, int answer)
    {
        game.Do("tap Story OnClickSelect " + answer);
        game.RunUntil(s => !s.Has("Story/objSelectPanel"), 5f, "the answer sent");
        return ReadTo(game, Content(answer == 1 ? 3 : answer == 2 ? 4 : 5));
    }

    /// <summary>The stage read from its start to the clear with the given answer (1 or 3): the walk home, the stage's
    /// end sent, the clear screen.</summary>
    public static Screen PlayStage(Game game, int answer)
    {
        StartStage(game);
        return ReadStage(game, answer);
    }

    /// <summary>A stage started: read to its clear with the given answer (1 or 3).</summary>
    public static Screen ReadStage(Game game, int answer)
    {
        ToChoice(game);
        Choose(game, answer);
        ReadTo(game, Content(6));
        game.Do("tap Story UpdateToStory");
        return game.RunUntil(s => s.Has("StoryStageClear(Clone)"), 10f, "the stage clear");
    }

    /// <summary>Stage 1 cleared with the good answer, the clear's next button, and the happy route chosen: back on
    /// ReadyStory at the route's stage, with the fashion check the stage asked for.</summary>
    public static Screen ToRouteStage(Game game)
    {
        ToReadyStory(game);
        PlayStage(game, 1);
        game.Do("tap StoryStageClear(Clone) OnNextStory");
        game.RunUntilScene("ChangeRoot", 10f);
        game.Do("tap ChangeRoot OnHappy");
        game.RunUntil(s => s.Has("Popup(Clone)/imgbtnOk"), 5f, "the route's question");
        game.Do("tap Popup(Clone) OnOk");
        return game.RunUntil(s => game.Scene == "ReadyStory" && s.Has("ReadyStory/_labelStage"), 10f, "the route's stage");
    }

    /// <summary>A line of the stage's scene as the server's data file holds it (1 to 6).</summary>
    public static string Content(int idx)
    {
        return Data("getScenario")["res_data"]["scenes"][idx - 1]["content"].GetValue<string>();
    }

    /// <summary>An answer's text as the server's data file holds it (1 to 3).</summary>
    public static string Answer(int n)
    {
        return Data("getChoice")["res_data"]["choices"][n - 1]["choice"].GetValue<string>();
    }

    /// <summary>A story data file of the server stand-in (data/apiScenario/NAME.json).</summary>
    public static JsonNode Data(string name)
    {
        return JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "apiScenario", name + ".json")));
    }

    /// <summary>A field of the fashion check's score of an outfit never changed in the closet, as the server's data
    /// holds it (the prologue's data puts the story's tables in place).</summary>
    public static string Unchanged(string field)
    {
        foreach (JsonNode rule in Data("getPrologue")["$"].AsArray())
            if (rule["table"].GetValue<string>() == "story:looks") return rule["set"][field].GetValue<string>();
        return null;
    }

    /// <summary>ReadyStory's fashion check button: the fashion check of the next stage, its first-visit guide
    /// closed, the avatar's score shown.</summary>
    public static Screen ToFashionCheck(Game game)
    {
        game.Do("tap ReadyStory OnFashion");
        game.RunUntil(s => game.Scene == "FashionCheck" && s.Has("TutorialFashionCheck(Clone)"), 10f, "the fashion check");
        game.Do("tap TutorialFashionCheck(Clone)");
        return game.RunUntil(s => s.Has("FashionCheckPop(Clone)") && !s.Has("TutorialFashionCheck(Clone)"), 5f, "the score");
    }

    public static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    /// <summary>The popup's message, once one shows.</summary>
    public static string Popup(Game game)
    {
        return game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "a popup").Label("Popup(Clone)/lbMessage");
    }
}
