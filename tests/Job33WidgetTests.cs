// Job 33: the shared widgets every screen is built of, on the rules they rest on (a tab controller shows one tab's
// list at a time, loads a tab's list anew each time it is shown and ignores the tab already shown), and the first commit's own test
// screens, which no scene or prefab of the game opens, run when their object is made.
using UnityEngine;
using Xunit;

public class Job33WidgetTests
{
    [Fact]
    public void ATabControllerShowsOneTabsListAtATimeAndIgnoresTheTabShown()
    {
        using (Game game = new Game())
        {
            FriendSteps.ToFriends(game);
            int followers = TutorialSteps.Requests(game, "/apiFriend2/getFollower");

            Screen screen = FriendSteps.Tab(game, 2, "FollowerList");
            screen = game.RunUntil(s => s.Has("FollowerList/_tableManager/_clippedView/" + FriendSteps.Row), 5f, "the followers");
            Assert.False(screen.Has("csFriend/_tab/FriendList"), "the friends' list is hidden");
            Assert.Equal(followers + 1, TutorialSteps.Requests(game, "/apiFriend2/getFollower"));

            game.Do("tap _tab OnChange 2");
            game.Do("wait 0.5");
            Assert.Equal(followers + 1, TutorialSteps.Requests(game, "/apiFriend2/getFollower"));
            Assert.True(game.Show().Has("FollowerList/_tableManager/_clippedView/" + FriendSteps.Row), "the followers stay");

            screen = FriendSteps.Tab(game, 0, "FriendList");
            Assert.False(screen.Has("csFriend/_tab/FollowerList"), "the followers' list is hidden");
            FriendSteps.Tab(game, 2, "FollowerList");
            game.RunUntil(s => s.Has("FollowerList/_tableManager/_clippedView/" + FriendSteps.Row), 5f, "the followers again");
            Assert.Equal(followers + 2, TutorialSteps.Requests(game, "/apiFriend2/getFollower"));
        }
    }

    [Fact]
    public void TheFirstCommitsTestScreensRunWhenTheirObjectIsMade()
    {
        // No scene of csGameManager's dictionary and no prefab path names these screens, and none needs the game
        // manager: their objects are made on the engine as their own scenes would have held them, and frames run.
        Engine.Reset();
        foreach (System.Type screen in new[] { typeof(csTest), typeof(csTestGraph), typeof(csTestKakao), typeof(csTestSetNick),
            typeof(csXmlTest), typeof(csLoginTest), typeof(NewBehaviourScript) })
            Engine.CreateSceneObject(screen.Name, screen, null);
        // the tail's target is another object of its scene
        GameObject target = Engine.CreateSceneObject("Target", null, null);
        GameObject tail = Engine.CreateSceneObject("TailTest", typeof(csTailTest), null);
        tail.GetComponent<csTailTest>().objTarget = target;
        target.transform.position = new Vector3(3f, -2f, 0f);
        Engine.RunSeconds(0.5f);

        Assert.Equal(target.transform.position, tail.transform.position);
        Assert.Empty(Engine.Exceptions);
        Engine.Reset();
    }
}
