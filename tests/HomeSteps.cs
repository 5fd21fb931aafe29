// Steps for jobs 7-9: a new guest on MyRoom (StartSteps) with the room's first-visit guide closed, and the love
// data page reached by MyRoom's story button, as the game leads there.
using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

public static class HomeSteps
{
    public const string Room = "MyRoom/MyRoom";
    public const string Love = "MyRoom/MyRoom/LoveData";

    /// <summary>A new guest (nickname Mia, the character given) logged in, on MyRoom, its first-visit guide closed.</summary>
    public static Screen ToMyRoom(Game game, int charNo = 1)
    {
        StartSteps.ToMyRoom(game, "Mia", charNo);
        game.RunUntil(s => s.Has("TutorialMyRoom(Clone)"), 5f, "the room's guide");
        game.Do("tap TutorialMyRoom(Clone)");
        return game.RunUntil(s => !s.Has("TutorialMyRoom(Clone)"), 5f, "the guide closed");
    }

    /// <summary>MyRoom's story button: the panel moves to the love data page.</summary>
    public static Screen ToLoveData(Game game, int charNo = 1)
    {
        ToMyRoom(game, charNo);
        game.Do("tap LBM OnClickButton Story");
        return game.RunUntil(s => s.Has("TutorialMoveMyRoom02(Clone)"), 5f, "the love data page");
    }

    /// <summary>Stage 1 read to its end with the answer that brings a mission (StorySteps), back on MyRoom, then the
    /// love data's story button: the mission's animation skipped, the mission shown.</summary>
    public static Screen ToMission(Game game)
    {
        StorySteps.ToReadyStory(game);
        StorySteps.PlayStage(game, 3);
        game.Do("tap StoryStageClear(Clone) OnNextStory");
        game.RunUntil(s => game.Scene == "MyRoom" && s.Label(Love + "/labelStage") == "Stage 2", 10f, "back in my room");
        return MissionFromLoveData(game);
    }

    /// <summary>The love data's story button while a mission waits: its animation, skipped once it may be, then the
    /// mission's goals.</summary>
    public static Screen MissionFromLoveData(Game game)
    {
        game.Do("tap LoveData OnStory");
        game.RunUntil(s => s.Has("AniMission01(Clone)"), 10f, "the mission's animation");
        game.Do("wait 2.5");
        game.Do("tap AniMission01(Clone) OnSkip");
        return game.RunUntil(s => game.Scene == "Mission" && s.Label(Mission + "_labelTalk") != null, 10f, "the mission");
    }

    public const string Mission = "StoryMissionPop(Clone)/";

    /// <summary>The text of the string table's row.</summary>
    public static string Text(string key)
    {
        return Tables.Row("t_string", key, "text");
    }

    /// <summary>A line of the room's talk table (Resources/Xml/t_myroom_dialog), by its index.</summary>
    public static string Line(string index)
    {
        XDocument doc = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Xml", "t_myroom_dialog.xml"));
        foreach (XElement row in doc.Descendants("row"))
            if ((string)row.Element("index") == index) return (string)row.Element("message");
        return null;
    }

    /// <summary>The popup's message, once one shows.</summary>
    public static string Popup(Game game)
    {
        return game.RunUntil(s => s.Has("Popup(Clone)/lbMessage"), 5f, "a popup").Label("Popup(Clone)/lbMessage");
    }
}
