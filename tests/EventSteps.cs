// Steps for job 25: a new guest on MyRoom (StartSteps), the event list reached by MyRoom's event button (or the
// ended events by the love data's event story button), an event opened, and an event story read in the Story scene;
// the EventStory scene reached from the end of Kai's first stage (StorySteps), and the log-in's event popup.
using System;
using Xunit;

public static class EventSteps
{
    public const string Sub = "EventSubStory(Clone)";
    public const string Gacha = "EventStoryGacha(Clone)";
    public const string Collect = "EventCollectStory(Clone)";

    /// <summary>MyRoom's event button: the current events, one row each (the rainy week's sub stories, the summer
    /// festival's story gacha, the spring outfits' collection, the new face).</summary>
    public static Screen ToEvents(Game game)
    {
        StartSteps.ToMyRoom(game);
        game.Do("tap LBM OnClickButton Event");
        return game.RunUntil(s => game.Scene == "Event" && Rows(s) == 4, 10f, "the event list");
    }

    /// <summary>The love data's event story button: the ended events.</summary>
    public static Screen ToEndedEvents(Game game)
    {
        HomeSteps.ToLoveData(game);
        game.Do("tap " + HomeSteps.Love + " OnEventStory");
        return game.RunUntil(s => game.Scene == "Event" && Rows(s) == 2, 10f, "the ended events");
    }

    /// <summary>The list's rows.</summary>
    public static int Rows(Screen screen)
    {
        int n = 0;
        foreach (string line in screen.Text.Split('\n')) if (line.TrimStart().StartsWith("EventListItem(Clone) ")) n++;
        return n;
    }

    /// <summary>The event of the list's nth row opened, once its detail has come (its description shown).</summary>
    public static Screen Open(Game game, int row, string view, string detailLabel)
    {
        game.Do("tap EventListItem(Clone)#" + row);
        return game.RunUntil(s => !string.IsNullOrEmpty(s.Label(view + "/" + detailLabel)), 10f, "the event " + view);
    }

    /// <summary>The sub story event of the current list (its first row).</summary>
    public static Screen OpenRainyWeek(Game game)
    {
        return Open(game, 1, Sub, "_labelDetail");
    }

    /// <summary>The story's back button (an event chapter goes back to MyRoom), then the event button and the rainy week
    /// again.</summary>
    public static Screen BackToRainyWeek(Game game)
    {
        game.Do("tap Story OnBack");
        game.RunUntil(s => game.Scene == "MyRoom" && s.Has("MyRoom/MyRoom"), 10f, "my room");
        game.Do("tap LBM OnClickButton Event");
        game.RunUntil(s => game.Scene == "Event" && Rows(s) == 4, 10f, "the event list");
        return OpenRainyWeek(game);
    }

    /// <summary>The Story scene showing the story's first line, its title, typed out.</summary>
    public static Screen ToStory(Game game, string title)
    {
        return game.RunUntil(s => game.Scene == "Story" && s.Label("Story/_label") == title, 10f, "the story " + title);
    }

    /// <summary>Taps the story on until the check passes (the text typed out, the next row, a popup).</summary>
    public static Screen ReadUntil(Game game, Func<Screen, bool> check, string what)
    {
        Screen screen = game.Show();
        for (int i = 0; i < 30 && !check(screen); i++)
        {
            game.Do("tap Story UpdateToStory");
            game.Do("wait 0.3");
            screen = game.Show();
        }
        Assert.True(check(screen), "the story never reached " + what + "\n" + screen.Text);
        return screen;
    }

    /// <summary>A story of one scene read to its last line, and the tap that ends it.</summary>
    public static void ReadToEnd(Game game)
    {
        ReadUntil(game, s => s.Label("Story/_label") == "The end.", "its last line");
        game.Do("tap Story UpdateToStory");
    }

    /// <summary>The heart popup's question answered yes: a heart is spent and the story goes on.</summary>
    public static void SpendHeart(Game game)
    {
        game.RunUntil(s => s.Has("StoryUseTicketPop(Clone)"), 5f, "the heart popup");
        game.Do("tap StoryUseTicketPop(Clone) OnStory");
    }

    public static string Text(string key) { return Tables.Row("t_string", key, "text"); }

    /// <summary>Waits for the popup that shows the message.</summary>
    public static Screen Popup(Game game, string message)
    {
        return game.RunUntil(s => s.Label("Popup(Clone)/lbMessage") == message, 5f, "the popup \"" + message + "\"");
    }

    /// <summary>From MyRoom, the love data's story button and Kai's (the second character's) first stage read to its
    /// end with the good answer: the stage's end brings its event story, whose doki animation (the Animation scene) is
    /// skipped, then the EventStory scene with its first-visit tip closed.</summary>
    public static Screen StageEndToEventStory(Game game)
    {
        game.Do("tap LBM OnClickButton Story");
        game.RunUntil(s => s.Has("TutorialMoveMyRoom02(Clone)"), 5f, "the love data page");
        game.Do("tap LoveData OnStory");
        game.RunUntil(s => game.Scene == "ReadyStory" && s.Has("TutorialReadyStory(Clone)"), 10f, "the story's door");
        game.Do("tap TutorialReadyStory(Clone)");
        game.RunUntil(s => !s.Has("TutorialReadyStory(Clone)"), 5f, "the guide closed");
        StorySteps.PlayStage(game, 1);
        game.Do("tap StoryStageClear(Clone) OnNextStory");
        game.RunUntil(s => game.Scene == "Animation" && s.Has("AniDokiEvent02(Clone)"), 10f, "the doki animation");
        game.Do("tap AniDokiEvent02(Clone) OnSkip");
        game.RunUntil(s => game.Scene == "EventStory" && s.Has("TipAll(Clone)"), 10f, "the event story's tip");
        game.Do("tap TipAll(Clone) OnClose");
        return game.RunUntil(s => !s.Has("TipAll(Clone)") && s.Label("StoryEventStoryPop(Clone)/labelText") != null, 5f, "the event story");
    }

    /// <summary>On the gacha: the premium ticket drawn (the Starry gown), the draw's animation (Kai's) skipped.</summary>
    public static void DrawGown(Game game)
    {
        game.Do("tap GachaTop(Clone) OnPremiumGacha");
        game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "the draw's question");
        game.Do("tap Popup(Clone) OnYes");
        game.RunUntil(s => game.Scene == "Animation" && s.Has("AniGacha2-2(Clone)"), 10f, "the draw's animation");
        game.Do("tap AniGacha2-2(Clone) OnSkip");
    }

    /// <summary>Kai's stage end brings its event story, left for later (the popup's home button); the app started again
    /// and logged in: after the login bonus the top page shows the event popup.</summary>
    public static Screen ToLogInPopup(Game game)
    {
        HomeSteps.ToMyRoom(game, 2);
        StageEndToEventStory(game);
        game.Do("tap StoryEventStoryPop(Clone) OnHome");
        game.RunUntil(s => game.Scene == "MyRoom" && s.Label(HomeSteps.Love + "/labelStage") != null, 10f, "the love data");
        game.Restart();
        game.RunUntil(s => s.Has("Login/_objGuestLogin"), 30f, "the log-in buttons");
        StartSteps.GuestLogIn(game);
        game.RunUntil(s => s.Has("LoginBonus(Clone)"), 10f, "the login bonus");
        game.Do("tap LoginBonus(Clone) OnOK");
        return game.RunUntil(s => game.Scene == "TopPage" && s.Has("EventPop(Clone)/_textureContent"), 5f, "the event popup");
    }
}
