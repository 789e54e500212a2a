using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CyleDor;
using CyleDor.Connector;
using CyleDor.DorbeRio.Controls;
using CyleDor.MJCommons.MJLogView;
using CyleDor.MJFileInfo;
using CyleDor.MJUIContent;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

public class WindowTests
{
    private ManualResetEvent closed;

    private TotalLauncherWindow Start(System.Action<TotalLauncherWindow> created = null)
    {
        TotalLauncherWindow window = null;
        closed = Gui.Start(() =>
        {
            window = new TotalLauncherWindow();
            if (created != null)
                created(window);
            return window;
        });
        return Gui.WaitFor(() => window);
    }

    /// <summary>
    /// Starts the launcher, closes the server's notice and waits for the buttons to open.
    /// </summary>
    private TotalLauncherWindow Launch()
    {
        TotalLauncherWindow window = Start();
        CloseNotice();
        Gui.Until(() => Gui.Field<bool>(window, "buttonsEnabled"));
        return window;
    }

    private static void CloseNotice()
    {
        NoticeWindow notice = Gui.Open<NoticeWindow>();
        Gui.Click(Gui.Field<DorbeRioButton>(notice, "okButton"));
        Gui.Until(() => notice.IsDisposed);
    }

    private static void Press(TotalLauncherWindow window, string button)
    {
        Gui.Click(Gui.Field<DorbeRioButton>(window, button), button == "buttonStart" ? "OnMouseClick" : "OnMouseUp");
    }

    [Fact]
    public void LauncherLoadsItsListAndServerInfoThenOpensItsButtons()
    {
        using (Game game = new Game().WithCurrentFiles(new MJL1Launcher(), new MJConnector()))
        {
            TotalLauncherWindow window = Start();
            NoticeWindow notice = Gui.Open<NoticeWindow>();
            Assert.Equal("Stand-in server has a notice", Gui.Field<DorbeRioLabel>(notice, "noticeTitle").LabelMessage);
            Assert.True(Gui.Field<bool>(window, "buttonsEnabled"));
            Assert.Equal(Game.BASE_URL + new MJL1Launcher().getFileName(), MJSettings.getInstance().getListInfo().Launcher.Url);
            Gui.Until(() => settings.servName == "Stand-in server");
            Assert.Contains("GET /server1.html", game.HostLog);
            Assert.DoesNotContain("GET /" + new MJL1Launcher().getFileName(), game.HostLog);
            CloseNotice();
        }
    }

    [Fact]
    public void ListWithAWrongChecksumIsRefusedAndTheLauncherCloses()
    {
        using (Game game = new Game())
        {
            File.WriteAllText(Path.Combine(game.HostFolder, "list1.html"), Pages.Page("ClientUpdate", Pages.List(Game.BASE_URL, "wrong")));
            Start();
            Gui.Close(Gui.OpenMessageBox());
            Assert.True(closed.WaitOne(20000));
            Assert.Null(MJSettings.getInstance().getListInfo());
        }
    }

    [Fact]
    public void ServerPageWithoutItsElementTriesTheOtherPagesThenCloses()
    {
        using (Game game = new Game().WithCurrentFiles(new MJL1Launcher(), new MJConnector()))
        {
            File.WriteAllText(Path.Combine(game.HostFolder, "server1.html"), "<html><body></body></html>");
            TotalLauncherWindow window = Start();
            Gui.Close(Gui.OpenMessageBox());
            Assert.True(closed.WaitOne(20000));
            Assert.Contains("GET /server2.html", game.HostLog);
            Assert.Contains("GET /server3.html", game.HostLog);
            Assert.False(Gui.Field<bool>(window, "buttonsEnabled"));
        }
    }

    [Fact]
    public void MissingLauncherAndConnectorAreDownloadedWhileTheTicksMove()
    {
        using (Game game = new Game())
        {
            HashSet<int> widths = new HashSet<int>();
            Start(w => Gui.Field<DorbeRioTick>(w, "tickCurrent").SizeChanged += (sender, e) => widths.Add(((Control)sender).Width));
            CloseNotice();

            Assert.Equal(MJFileInfo.VERSION_STATUS.EQUALS, new MJL1Launcher(Game.BASE_URL, Pages.VERSION).isVersion());
            Assert.Equal(MJFileInfo.VERSION_STATUS.EQUALS, new MJConnector(Game.BASE_URL, Pages.VERSION).isVersion());
            Assert.False(File.Exists(new MJL1Launcher().getTotalPath() + "_tmp"));
            Assert.True(widths.Count > 2);
        }
    }

    [Fact]
    public void FailedUpdateOffersToReopenOrToClose()
    {
        using (Game game = new Game().WithCurrentFiles(new MJL1Launcher(), new MJConnector()))
        {
            foreach (bool reopen in new[] { true, false })
            {
                TotalLauncherWindow window = Launch();
                game.StopServing();
                Press(window, "buttonUpdate");
                MJLMessageBox error = Gui.Open<MJLMessageBox>();
                Gui.Click(Gui.Field<DorbeRioButton>(error, "confirmButton"));
                MJLQuestionBox question = Gui.Open<MJLQuestionBox>();
                game.Serve();
                Gui.Click(Gui.Field<DorbeRioButton>(question, reopen ? "MJButtonOk" : "MJButtonCancel"));

                Gui.Until(() => window.IsDisposed);
                Assert.NotEqual(reopen, closed.WaitOne(1000));
                if (reopen)
                {
                    window = (TotalLauncherWindow)Program.Context.MainForm;
                    Assert.False(window.IsDisposed);
                    CloseNotice();
                    Gui.Until(() => Gui.Field<bool>(window, "buttonsEnabled"));
                    Gui.Close(window);
                    Assert.True(closed.WaitOne(20000));
                }
            }
        }
    }

    [Fact]
    public void ServerDownloadIsUnzippedOverTheConnector()
    {
        using (Game game = new Game().WithCurrentFiles(new MJL1Launcher(), new MJConnector()))
        {
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(new MJConnectorTmp().getTotalPath())))
            {
                zip.PutNextEntry(new ZipEntry(new MJConnector().getFileName()));
                zip.Write(new byte[] { 1, 2, 3 }, 0, 3);
            }
            TotalLauncherWindow window = Launch();

            Gui.Until(() => Gui.Field<DorbeRioLabel>(window, "labelMessage").LabelMessage == "message 11 {0}");
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(new MJConnector().getTotalPath()));
        }
    }

    [Fact]
    public void ServerDownloadThatFailsIsReportedAndNotTakenAsDone()
    {
        using (Game game = new Game().WithCurrentFiles(new MJL1Launcher(), new MJConnector()))
        {
            File.Delete(Path.Combine(game.HostFolder, new MJConnectorTmp().getFileName()));
            settings.servName = null;
            TotalLauncherWindow window = Launch();

            Gui.Until(() => Gui.Field<DorbeRioLabel>(window, "labelMessage").LabelMessage == "message 6 {0}");
            Assert.Null(settings.servName);
        }
    }

    [Fact]
    public void ServerSelectUpdatesThenStartsTheGameClientOnTheChosenServer()
    {
        using (Game game = new Game().WithCurrentFiles(new MJL1Launcher(), new MJConnector()))
        {
            Press(Launch(), "buttonServerSelect");
            Gui.Click(Gui.Field<DorbeRioButton>(Gui.Open<MJLQuestionBox>(), "MJButtonOk"));
            Gui.Click(Gui.Field<DorbeRioButton>(Gui.Open<SelectWindow>(), "optionButton"));

            Gui.Until(() => game.StandInLog.Contains(new MJLinbin().getFileName() + " 127.0.0.1 7003"));
            Assert.Contains("GET /" + new MJL1Launcher().getFileName(), game.HostLog);
        }
    }

    [Fact]
    public void JoinStartsTheGameLauncherAndStartRunsFastPingAfterItsDownload()
    {
        using (Game game = new Game().WithCurrentFiles(new MJL1Launcher(), new MJConnector()))
        {
            TotalLauncherWindow window = Launch();
            Press(window, "buttonJoin");
            Gui.Until(() => game.StandInLog.Contains(new MJL1Launcher().getFileName() + " "));

            Press(window, "buttonStart");
            Gui.Until(() => game.StandInLog.Contains(new MJFastPing().getFileName() + " "));
            Assert.Contains("GET /" + new MJFastPing().getFileName(), game.HostLog);
        }
    }

    [Fact]
    public void StartRunsACurrentFastPingWithoutDownloadingIt()
    {
        using (Game game = new Game().WithCurrentFiles(new MJL1Launcher(), new MJConnector(), new MJFastPing()))
        {
            TotalLauncherWindow window = Launch();
            Press(window, "buttonStart");
            Gui.Until(() => game.StandInLog.Contains(new MJFastPing().getFileName() + " "));

            Assert.DoesNotContain("GET /" + new MJFastPing().getFileName(), game.HostLog);
            Assert.True(Gui.Field<bool>(window, "buttonsEnabled"));
        }
    }

    [Fact]
    public void OptionUpdatesTheFileCheckerWhenThereIsAnUpdateThenRunsIt()
    {
        using (Game game = new Game().WithCurrentFiles(new MJL1Launcher(), new MJConnector()))
        {
            string update = new MJFileCheckerUpdate().getTotalPath();
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(update)))
            {
                zip.PutNextEntry(new ZipEntry("checker.txt"));
                zip.Write(new byte[] { 1 }, 0, 1);
            }
            TotalLauncherWindow window = Launch();
            int runs = game.StandInLog.Count(line => line.StartsWith(FileUtil.FILE_CHECKER_FILE_NAME));

            Press(window, "buttonOption");
            Gui.Until(() => game.StandInLog.Count(line => line.StartsWith(FileUtil.FILE_CHECKER_FILE_NAME)) == runs + 1);
            Assert.True(File.Exists(Path.Combine(game.Folder, "checker.txt")));

            File.Delete(update);
            Press(window, "buttonOption");
            Gui.Until(() => game.StandInLog.Count(line => line.StartsWith(FileUtil.FILE_CHECKER_FILE_NAME)) == runs + 2);
            Thread.Sleep(500);
            Assert.DoesNotContain(Gui.Forms(), form => form.GetType().Name == "MessageBoxForm");
        }
    }

    [Fact]
    public void WindowButtonsMinimizeShowTheNoticeReopenAndClose()
    {
        using (Game game = new Game().WithCurrentFiles(new MJL1Launcher(), new MJConnector()))
        {
            TotalLauncherWindow window = Launch();
            Press(window, "buttonMin");
            // Xvfb has no window manager to iconify the window, so the state it was set to is read.
            System.Reflection.FieldInfo state = typeof(Form).GetField("window_state", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Gui.Until(() => (FormWindowState)state.GetValue(window) == FormWindowState.Minimized);
            Press(window, "buttonNotice");
            CloseNotice();

            foreach (string reopen in new[] { "buttonHomePage", "buttonEvent" })
            {
                Press(window, reopen);
                Gui.Until(() => window.IsDisposed);
                CloseNotice();
                Assert.False(closed.WaitOne(0));
                window = (TotalLauncherWindow)Program.Context.MainForm;
                Gui.Until(() => Gui.Field<bool>(window, "buttonsEnabled"));
            }

            Press(window, "buttonClose");
            Assert.True(closed.WaitOne(20000));
        }
    }

    [Fact]
    public void ButtonsDoNothingWhileTheGateIsClosed()
    {
        using (Game game = new Game(false))
        {
            TotalLauncherWindow window = Start();
            // The list page went unanswered and the bundled second page was loaded in its place.
            Gui.Until(() => Gui.Field<int>(window, "listRetryCount") > 0);
            Press(window, "buttonNotice");
            Press(window, "buttonClose");
            Thread.Sleep(1000);
            Assert.False(window.IsDisposed);
            Assert.DoesNotContain(Gui.Forms(), form => form is NoticeWindow);
        }
    }
}
