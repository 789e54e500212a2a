using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyleDor.Connector;
using CyleDor.MJCommons;
using CyleDor.MJFileInfo;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

public class RecordTests
{
    private const string LIST_URL = Game.BASE_URL + "list1.html";
    private const string SERVER_URL = Game.BASE_URL + "server1.html";

    [Fact]
    public void ListIsAcceptedOnlyWithTheChecksumOfItsAddress()
    {
        MJListInfo list = MJListInfo.create(Pages.List(Game.BASE_URL, Pages.ListCrc(LIST_URL)), LIST_URL);
        Assert.Equal(Game.BASE_URL + new MJConnector().getFileName(), list.DLL.Url);
        Assert.Equal(Pages.VERSION, list.Launcher.Ver);
        Assert.Equal(Game.BASE_URL + new MJFastPing().getFileName(), list.FastPing.Url);

        Assert.Null(MJListInfo.create(Pages.List(Game.BASE_URL, "wrong"), LIST_URL));
        Assert.Null(MJListInfo.create(Pages.List(Game.BASE_URL, null), LIST_URL));
    }

    [Fact]
    public void ServerInfoIsAcceptedOnlyWithTheChecksumOfItsAddress()
    {
        MJServerInfo server = MJServerInfo.create(Pages.Server(Game.BASE_URL, Pages.ServerCrc(SERVER_URL)), SERVER_URL);
        Assert.Equal("Stand-in server", server.ServerName);
        Assert.Equal("Tahoma", server.NoticeFontName);
        Assert.Equal(new[] { 7001, 7002, 7003 }, server.ServerList.Select(s => s.port));
        Assert.Equal(Game.BASE_URL + new MJConnectorTmp().getFileName(), server.downloadURL);

        Assert.Null(MJServerInfo.create(Pages.Server(Game.BASE_URL, "wrong"), SERVER_URL));
        Assert.Null(MJServerInfo.create(Pages.Server(Game.BASE_URL, null), SERVER_URL));
    }

    private static MJZipDecoder Archive(Game game, params string[] entries)
    {
        MJZipDecoder decoder = new MJZipDecoder();
        decoder.fInfo = new MJConnectorTmp();
        using (ZipOutputStream zip = new ZipOutputStream(File.Create(decoder.fInfo.getTotalPath())))
            foreach (string entry in entries)
            {
                zip.PutNextEntry(new ZipEntry(entry));
                byte[] text = System.Text.Encoding.UTF8.GetBytes(entry);
                zip.Write(text, 0, text.Length);
            }
        return decoder;
    }

    [Fact]
    public void DecoderExtractsNestedEntriesAndSkipsOnesThatClimbOut()
    {
        using (Game game = new Game(false))
        {
            MJZipDecoder decoder = Archive(game, "a/b/", "a/b/c.txt", "../outside.txt", "top.txt");
            List<int> progress = new List<int>();
            decoder.Changed = percent => progress.Add(percent);
            Assert.True(decoder.decodeSync());
            Assert.All(progress, percent => Assert.InRange(percent, 0, 100));
            Assert.Equal(100, progress.Last());

            Assert.Equal("a/b/c.txt", File.ReadAllText(Path.Combine(game.Folder, "a", "b", "c.txt")));
            Assert.Equal("top.txt", File.ReadAllText(Path.Combine(game.Folder, "top.txt")));
            Assert.False(File.Exists(Path.Combine(game.Folder, "..", "outside.txt")));
        }
    }

    [Fact]
    public void DecoderReportsABrokenArchiveAndRaisesCompletedWhenAsync()
    {
        using (Game game = new Game(false))
        {
            MJZipDecoder broken = Archive(game);
            File.WriteAllText(broken.fInfo.getTotalPath(), "PK\u0003\u0004 not an archive");
            System.Exception error = null;
            broken.Error = e => error = e;
            Assert.False(broken.decodeSync());
            Assert.NotNull(error);

            MJZipDecoder good = Archive(game, "done.txt");
            System.Threading.ManualResetEvent completed = new System.Threading.ManualResetEvent(false);
            good.Completed = (info, success) => completed.Set();
            Assert.True(good.decodeAsync());
            Assert.True(completed.WaitOne(10000));
            Assert.True(File.Exists(Path.Combine(game.Folder, "done.txt")));

            // An entry that cannot be written fails the decoding; the later entries are still written.
            File.WriteAllText(Path.Combine(game.Folder, "a"), "a file where the archive wants a folder");
            MJZipDecoder unwritable = Archive(game, "a/b.txt", "later.txt");
            error = null;
            unwritable.Error = e => error = e;
            Assert.False(unwritable.decodeSync());
            Assert.IsType<IOException>(error);
            Assert.True(File.Exists(Path.Combine(game.Folder, "later.txt")));
        }
    }

    private class FileInFolder : MJFileInfo
    {
        public string Folder;

        public override string getPath()
        {
            return Folder;
        }
    }

    [Fact]
    public void FileInfoCreatesTheFolderItsFileGoesIn()
    {
        string folder = Path.Combine(Path.GetTempPath(), "launcher-test-" + System.Guid.NewGuid().ToString("N"), "connector");
        new FileInFolder { Folder = folder }.createDirectory();
        Assert.True(Directory.Exists(folder));
    }
}
