// Job 14: the album — the steal images and the fashion history the server lists, each opened.
using Xunit;

/// <summary>
/// Opens the album and checks a steal image, which shows its close control only after being tapped,
/// and two fashion records from the history tab: one with a dress, a bag, shoes and the MO part,
/// and one with no bag. Dressed waits one second before the screen is read, so every avatar part is
/// on.
/// </summary>
public class Job14AlbumTests
{
    // the avatar puts on one part a frame
    static Screen Dressed(Game game)
    {
        game.Do("wait 1");
        return game.Show();
    }

    [Fact]
    public void AStealImageAndAFashionRecordOpenFromTheAlbum()
    {
        using (Game game = new Game())
        {
            ClosetSteps.ToAlbum(game);
            int known = game.Exceptions.Count;
            // The album's list comes from the server, and that request must have succeeded.
            Assert.Contains("[net] /apiAlbum/getIllustList -> HTTP 200, res_code 200", game.Log.ToString());
            game.Do("tap Steal OnStealChar01 0");
            Screen screen = game.RunUntil(s => s.Has("Steal/AlbumStealImage(Clone)"), 5f, "the steal image");
            Assert.False(screen.Has("AlbumStealImage(Clone)/_objClose"));
            game.Do("tap AlbumStealImage(Clone)");
            // Tapping the image is what reveals its close control.
            Assert.True(game.Show().Has("AlbumStealImage(Clone)/_objClose"));
            game.Do("tap AlbumStealImage(Clone) OnClosePop");

            // Tab 1 is the fashion history.
            game.Do("tap _tabController OnChange 1");
            game.RunUntil(s => s.Has("History/AlbumFashionFirstStory(Clone)"), 5f, "the fashion history");
            game.Do("tap AlbumFashionFirstStory(Clone) OnShowFashion 0");
            game.RunUntil(s => s.Has("AlbumFashionRecord(Clone)/labelTitel"), 5f, "the fashion record");
            screen = Dressed(game);
            Assert.Equal("Stage 1 outfit", screen.Label("AlbumFashionRecord(Clone)/labelTitel"));
            // Each part label holds the name of its item, looked up by item id.
            Assert.Equal(ClosetSteps.ItemName("210201"), screen.Label("AlbumFashionRecord(Clone)/labelDress"));
            Assert.Equal(ClosetSteps.ItemName("210401"), screen.Label("AlbumFashionRecord(Clone)/labelBag"));
            Assert.Equal(ClosetSteps.ItemName("210502"), screen.Label("AlbumFashionRecord(Clone)/labelShoes"));
            // The MO part is drawn for this outfit, while the second record draws none.
            Assert.True(screen.Has("AvatarW/PanelAvatarW(Clone)/MO/_texture"));
            Assert.Equal(known, game.Exceptions.Count);
        }
    }

    [Fact]
    public void AnOutfitWithoutABagLeavesTheBagLineEmpty()
    {
        using (Game game = new Game())
        {
            ClosetSteps.ToAlbum(game);
            game.Do("tap _tabController OnChange 1");
            game.RunUntil(s => s.Has("History/AlbumFashionFirstStory(Clone)"), 5f, "the fashion history");
            game.Do("tap AlbumFashionFirstStory(Clone) OnShowFashion 1");
            game.RunUntil(s => s.Has("AlbumFashionRecord(Clone)/labelTitel"), 5f, "the fashion record");
            Screen screen = Dressed(game);
            Assert.Equal("Stage 2 outfit", screen.Label("AlbumFashionRecord(Clone)/labelTitel"));
            // The bag label stays on the screen with no text rather than being removed.
            Assert.Null(screen.Label("AlbumFashionRecord(Clone)/labelBag"));
            Assert.True(screen.Has("AlbumFashionRecord(Clone)/labelBag"));
            Assert.False(screen.Has("AvatarW/PanelAvatarW(Clone)/MO/_texture"));
        }
    }
}
