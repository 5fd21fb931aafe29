// Job 31: a new player who has not played the tutorial is led through its steps from the top page: each box's next
// button marks its step finished on the device (C.SetTutorialFinishedToIndex) and the server's tutorial paths move the
// player's tutorial state on, so that a finished step is not shown again.
using System.Linq;
using Xunit;

public class Job31TutorialTests
{
    [Fact]
    public void ANewPlayerIsLedFromTheTopPageIntoTheTutorialStory()
    {
        using (Game game = TutorialSteps.NewGame())
        {
            Screen top = TutorialSteps.NewPlayer(game);
            Assert.False(top.Has("TopPage/_objBtn"), "the top page's buttons wait for the tutorial");

            Screen story = TutorialSteps.ToStoryTutorial(game);

            Assert.Equal("1", TutorialSteps.Saved(game, "TU0000070"));
            Assert.Equal(new[] { "TopPage", "MyRoom", "LoadStory", "Story" }, game.Scenes.Skip(game.Scenes.LastIndexOf("TopPage")).ToArray());
            Assert.True(story.Has("Story/objSelectPanel"), "the box shows at the story's answers");
            Assert.Null(TutorialSteps.Saved(game, "TU0000006"));
        }
    }
}
