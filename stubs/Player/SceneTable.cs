// The player's scene table: for each scene name in csGameManager's scene dictionary, the game's class that the
// scene's root object holds and the tag of that object. Scenes are engine assets and are not written; the
// engine stand-in fills the class's unset fields with placeholders as the scene's data would have.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneTable
{
    static readonly Dictionary<string, string> scenes = new Dictionary<string, string>
    {
        { "Miretra", "csMiretra" },
        { "Meldadex", "csMeldadex" },
        { "Opening", "csOpening" },
        { "Login", "csLogin" },
        { "Animation", "csAnimation" },
        { "TopPage", "csTopPage" },
        { "MyRoom", "csMyRoom" },
        { "MyClothes", "csMyClothes" },
        { "Remake", "csRemake" },
        { "Store", "csStore" },
        { "Album", "csAlbum" },
        { "ReadyStory", "csReadyStory" },
        { "LoadStory", "csLoadStory" },
        { "Story", "csStory" },
        { "Ending", "csEnding" },
        { "Setting", "csSetting" },
        { "Friend", "csFriend" },
        { "FanClub", "csFanClub" },
        { "Event", "csEvent" },
        { "Gacha", "csGacha" },
        { "MailBox", "csMailboxTop" },
        { "ChangeChara", "csChangeChara" },
        { "FashionCheck", "csFashionCheck" },
        { "FashionCheckStory", "csFashionCheckStory" },
        { "Mission", "csMission" },
        { "EventStory", "csEventStory" },
        { "ChangeRoot", "csChangeRoot" },
        { "ChangeWork", "csChangeWork" },
        { "Ranking", "csRanking" },
        { "FriendRoom", "csFriendRoom" },
        { "Board", "csBoard" },
        { "MiniGameTeaTime", "csMiniTeaTimeManager" },
        { "MiniGameQuiz", "csMiniQuizManager" },
        { "Help", "csHelp" },
        { "ResourcesDownload", "csResourcesDownload" },
        { "Collect", "csCollect" },
        { "EventLoveData", "csEventLoveData" },
    };

    /// <summary>Tag of every scene's root object: the code finds the scene's panel by it.</summary>
    public const string RootTag = "MainPanel";

    /// <summary>Prefabs the code finds by tag once instantiated.</summary>
    public static readonly Dictionary<string, string> PrefabTags = new Dictionary<string, string>
    {
        { "Prefabs/Util/GameManager", "GameManager" },
    };

    public static bool Build(string name)
    {
        string className;
        if (!scenes.TryGetValue(name, out className)) return false;
        Type type = typeof(csSceneBase).Assembly.GetType(className);
        if (type == null) return false;
        Engine.CreateSceneObject(name, type, RootTag);
        return true;
    }
}
