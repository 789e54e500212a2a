using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyleDor;
using CyleDor.MJUIContent;
using Xunit;

public class StartTests
{
    private static ManualResetEvent Main()
    {
        MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
        Program.Context = new ApplicationContext();
        return Gui.Run(() => main.Invoke(null, null));
    }

    [Fact]
    public void StartOpensTheLauncherWindowWithItsArt()
    {
        using (Game game = new Game())
        {
            ManualResetEvent main = Main();
            TotalLauncherWindow window = Gui.Open<TotalLauncherWindow>();

            Assert.Same(window, Program.Context.MainForm);
            Assert.Equal(978, window.Width);
            Assert.Equal(723, window.Height);
            Assert.Equal(PixelFormat.Format32bppArgb, window.BackgroundImage.PixelFormat);
            Assert.Contains("FileChecker.exe ", game.StandInLog);

            // Closed once the start has run its course, so that no download outlives the test.
            NoticeWindow notice = Gui.Open<NoticeWindow>();
            Gui.Close(notice);
            Gui.Until(() => notice.IsDisposed);
            Gui.Close(window);
            Assert.True(main.WaitOne(20000));
        }
    }

    [Fact]
    public void StartWithoutTheGameClientShowsTheNoticeAndExits()
    {
        using (Game game = new Game(false))
        {
            System.IO.File.Delete(new CyleDor.MJFileInfo.MJLinbin().getTotalPath());
            ManualResetEvent main = Main();

            Gui.Close(Gui.OpenMessageBox());
            Assert.True(main.WaitOne(20000));
            Assert.Null(Program.Context.MainForm);
        }
    }
}
