// Job 6: with the game set to download its resources, a guest log-in passes through ResourcesDownload: the
// version check and file list come from the server stand-in, the file is downloaded, unpacked into the
// persistent folder and its tables read back, and the game returns to Login.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class Job06ResourceDownloadTests
{
    /// <summary>
    /// Builds a path inside the persistent folder under the game's data folder, where the
    /// downloaded resources end up.
    /// </summary>
    static string Persistent(Game game, string name)
    {
        return Path.Combine(game.DataDir, "persistent", name);
    }

    /// <summary>
    /// Copies a whole folder tree. The directories are made first, so each file copy has its target
    /// folder. Each path is mapped by replacing from with to, and files already there are
    /// overwritten.
    /// </summary>
    static void CopyFolder(string from, string to)
    {
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(from, to));
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(from, to), true);
    }

    [Fact]
    public void GuestLogInDownloadsAndUnpacksTheTablesThenReturnsToLogin()
    {
        // The tables are served before the game starts, so the file list and Xml.zip are ready for
        // the first request.
        ResourceSteps.ServeTables();
        using (Game game = ResourceSteps.StartDownloading())
        {
            ResourceSteps.GuestLogIn(game);
            // ProgressShown gathers the progress labels seen within 10 seconds. The last one must
            // be the LT000002 text with %f filled as 100.0.
            List<string> progress = ResourceSteps.ProgressShown(game, 10f);

            Assert.Equal(new[] { "Miretra", "Meldadex", "Opening", "Login", "ResourcesDownload", "Login" }, game.Scenes.ToArray());
            Assert.Equal(Tables.LoadingText("LT000002").Replace("%f", "100.0"), progress.Last());
            Assert.Equal(1, ResourceSteps.Requests(game, "/files/Xml.zip -> HTTP 200"));

            // The expected names come from the xml tables in the tests' Resources/Xml folder, each
            // foo.xml becoming foo.unity3d. Both lists are sorted by name, so the order of the
            // folder listing does not matter.
            string[] tables = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "Xml"), "*.xml")
                .Select(f => Path.GetFileNameWithoutExtension(f) + ".unity3d").OrderBy(n => n).ToArray();
            Assert.Equal(tables, Directory.GetFiles(Persistent(game, "Xml")).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            // Only the unpacked files stay, and the zip is removed after unpacking.
            Assert.False(File.Exists(Persistent(game, "Xml.zip")));
            // Resource.log holds one ;-separated record. Field 0 is skipped, and fields 1 to 3
            // must be the folder name Xml, the version 1 and the full URL the zip came from.
            string[] record = File.ReadAllText(Persistent(game, "Resource.log")).Trim().Split(';');
            Assert.Equal(new[] { "Xml", "1", game.Server.Url + "/files/Xml.zip" }, record.Skip(1).Take(3).ToArray());
            Assert.Empty(game.Exceptions);
        }
    }

    [Fact]
    public void ASecondRunWithTheSameVersionDownloadsNothing()
    {
        ResourceSteps.ServeTables();
        // A temp folder with a fresh Guid holds the first run's persistent data after the first
        // game is disposed. The finally block removes it even when an assert fails.
        string saved = Path.Combine(Path.GetTempPath(), "res-saved-" + Guid.NewGuid().ToString("N"));
        try
        {
            using (Game first = ResourceSteps.StartDownloading())
            {
                ResourceSteps.GuestLogIn(first);
                ResourceSteps.ProgressShown(first, 10f);
                Assert.Equal("Login", first.Scene);
                // The copy is made while the first game is still open, before its disposal.
                CopyFolder(Path.Combine(first.DataDir, "persistent"), saved);
            }
            using (Game second = ResourceSteps.StartDownloading())
            {
                // The saved files are placed before the log-in, so the second game starts with
                // version 1 already unpacked.
                CopyFolder(saved, Path.Combine(second.DataDir, "persistent"));
                ResourceSteps.GuestLogIn(second);
                List<string> progress = ResourceSteps.ProgressShown(second, 10f);

                // Skip(4) drops the four scenes before the log-in, so only the detour through
                // ResourcesDownload and back to Login is checked.
                Assert.Equal(new[] { "ResourcesDownload", "Login" }, second.Scenes.Skip(4).ToArray());
                // The version is asked for once. Because it matches, neither the file list nor any
                // file is requested, and no progress is shown.
                Assert.Equal(1, ResourceSteps.Requests(second, "/apiResource/lastVersion -> HTTP 200"));
                Assert.Equal(0, ResourceSteps.Requests(second, "/apiResource/lastFiles"));
                Assert.Equal(0, ResourceSteps.Requests(second, "/files/"));
                Assert.Empty(progress);
                Assert.Empty(second.Exceptions);
            }
        }
        finally
        {
            if (Directory.Exists(saved)) Directory.Delete(saved, true);
        }
    }

    [Fact]
    public void AMissingFileIsAskedForAgainUntilTheServerHasIt()
    {
        // With nothing served, every request for Xml.zip gets a 404.
        ResourceSteps.StopServing();
        using (Game game = ResourceSteps.StartDownloading())
        {
            ResourceSteps.GuestLogIn(game);
            // Within these 2 seconds the file must be asked for more than once, and nothing may be
            // written to the persistent folder.
            ResourceSteps.ProgressShown(game, 2f);

            Assert.Equal("ResourcesDownload", game.Scene);
            Assert.True(ResourceSteps.Requests(game, "/files/Xml.zip -> HTTP 404") > 1);
            Assert.False(File.Exists(Persistent(game, "Resource.log")));
            Assert.False(Directory.Exists(Persistent(game, "Xml")));

            // Once the tables are served, the same game goes on by itself. One successful download
            // is enough to reach Login and write Resource.log.
            ResourceSteps.ServeTables();
            ResourceSteps.ProgressShown(game, 5f);
            Assert.Equal("Login", game.Scene);
            Assert.Equal(1, ResourceSteps.Requests(game, "/files/Xml.zip -> HTTP 200"));
            Assert.True(File.Exists(Persistent(game, "Resource.log")));
            Assert.Empty(game.Exceptions);
        }
    }
}
