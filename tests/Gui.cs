using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyleDor;
using CyleDor.Connector;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives windows as a person would: each runs on a thread of its own, the test waits for a
/// window to open and raises clicks on its controls.
/// </summary>
public static class Gui
{
    public static T WaitFor<T>(Func<T> probe, int seconds = 30) where T : class
    {
        Stopwatch watch = Stopwatch.StartNew();
        do
        {
            try
            {
                T value = probe();
                if (value != null)
                    return value;
            }
            catch (InvalidOperationException)
            {
                // The list of open forms changed while it was read.
            }
            Thread.Sleep(50);
        } while (watch.Elapsed.TotalSeconds < seconds);
        throw new TimeoutException("waited for " + typeof(T).Name);
    }

    public static void Until(Func<bool> condition, int seconds = 30)
    {
        WaitFor(() => condition() ? "" : null, seconds);
    }

    public static Form[] Forms()
    {
        return Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.IsDisposed).ToArray();
    }

    /// <summary>
    /// The open form of that type, once its Load has run (Mono's Form.is_loaded; a form is
    /// visible during its Load) and its thread is back in a message loop.
    /// </summary>
    public static T Open<T>() where T : Form
    {
        return Loaded(WaitFor(() => Forms().OfType<T>().FirstOrDefault()));
    }

    private static T Loaded<T>(T form) where T : Form
    {
        FieldInfo loaded = typeof(Form).GetField("is_loaded", BindingFlags.NonPublic | BindingFlags.Instance);
        Until(() => (bool)loaded.GetValue(form));
        form.Invoke(new Action(() => { }));
        return form;
    }

    /// <summary>
    /// Closes what a test left open, dialogs first, as a main window's loop cannot end inside a
    /// dialog's.
    /// </summary>
    public static void CloseAll()
    {
        try
        {
            foreach (bool modal in new[] { true, false })
            {
                foreach (Form form in Forms().Where(f => f.Modal == modal))
                    Close(form);
                Until(() => !Forms().Any(f => f.Modal == modal), 10);
            }
        }
        catch (TimeoutException)
        {
        }
    }

    /// <summary>
    /// The stock message box that the launcher shows with MessageBox.Show.
    /// </summary>
    public static Form OpenMessageBox()
    {
        return Loaded(WaitFor(() => Forms().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")));
    }

    /// <summary>
    /// Raises a mouse event (OnMouseClick, OnMouseUp) on the control's thread without waiting
    /// for its handler, which may open a dialog.
    /// </summary>
    public static void Click(Control control, string mouseEvent = "OnMouseClick", MouseButtons button = MouseButtons.Left)
    {
        MethodInfo raise = typeof(Control).GetMethod(mouseEvent, BindingFlags.NonPublic | BindingFlags.Instance);
        control.BeginInvoke(new Action(() => raise.Invoke(control, new object[] { new MouseEventArgs(button, 1, 1, 1, 0) })));
    }

    public static void Close(Form form)
    {
        form.BeginInvoke(new Action(form.Close));
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    private static readonly BlockingCollection<Action> jobs = new BlockingCollection<Action>();

    /// <summary>
    /// Mono's WinForms posts every asynchronous completion to the first thread that used it, so
    /// all windows of the tests run on one thread, one job after another.
    /// </summary>
    static Gui()
    {
        Thread thread = new Thread(() =>
        {
            WindowsFormsSynchronizationContext.AutoInstall = true;
            foreach (Action job in jobs.GetConsumingEnumerable())
                job();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>
    /// Runs body on the UI thread; the handle is set when body returns, as a dialog's or a
    /// window's message loop ends.
    /// </summary>
    public static ManualResetEvent Run(Action body)
    {
        ManualResetEvent done = new ManualResetEvent(false);
        jobs.Add(() =>
        {
            try
            {
                body();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            done.Set();
        });
        return done;
    }

    /// <summary>
    /// Runs body on the UI thread and waits for it.
    /// </summary>
    public static void Do(Action body)
    {
        Exception failure = null;
        Assert.True(Run(() =>
        {
            try
            {
                body();
            }
            catch (Exception e)
            {
                failure = e;
            }
        }).WaitOne(60000));
        if (failure != null)
            throw new TargetInvocationException(failure);
    }

    /// <summary>
    /// Shows a window as Program.Main does: it becomes the main form of a new application
    /// context, whose loop runs until the window closes.
    /// </summary>
    public static ManualResetEvent Start(Func<Form> create)
    {
        return Run(() =>
        {
            Form window = create();
            Program.Context = new ApplicationContext();
            Program.Context.MainForm = window;
            Application.Run(Program.Context);
        });
    }
}

/// <summary>
/// A game folder with the game client and file checker stand-ins, made the working folder, and
/// a web host stand-in on 127.0.0.1:18081 (the address in the tests' configuration).
/// </summary>
public sealed class Game : IDisposable
{
    public const string BASE_URL = "http://127.0.0.1:18081/";

    public readonly string Folder;
    public readonly string HostFolder;
    public static readonly string GameProgram = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game.exe");
    private Process host;

    public Game(bool serve = true)
    {
        string root = Path.Combine(Path.GetTempPath(), "launcher-test-" + Guid.NewGuid().ToString("N"));
        Folder = Path.Combine(root, "game");
        HostFolder = Path.Combine(root, "host");
        Pages.Write(HostFolder, BASE_URL, GameProgram);
        Pages.Game(Folder, GameProgram);
        Environment.CurrentDirectory = Folder;
        Program.ExecutablePath = Path.Combine(Folder, "Launcher.exe");
        MesssagingBox.init();
        for (int i = 0; i < MesssagingBox.message.Count; i++)
            MesssagingBox.message[i] = "message " + i + " {0}";
        MesssagingBox.message[MesssagingBox.MM_UPDATOR_DELETECOOKIE] = "";
        MJSettings.getInstance().setListInfo(null);
        MJSettings.getInstance().setServerInfo(null);
        if (serve)
            Serve();
    }

    /// <summary>
    /// Places the stand-in under the names of the list's files, so that they are current.
    /// </summary>
    public Game WithCurrentFiles(params CyleDor.MJFileInfo.MJFileInfo[] files)
    {
        foreach (CyleDor.MJFileInfo.MJFileInfo file in files)
            File.Copy(GameProgram, Path.Combine(Folder, file.getFileName()), true);
        return this;
    }

    public string HostLog
    {
        get { return File.ReadAllText(Path.Combine(Folder, "..", "host.log")); }
    }

    public string[] StandInLog
    {
        get
        {
            string log = Path.Combine(Folder, "stand-in.log");
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }
    }

    public void Serve()
    {
        ProcessStartInfo start = new ProcessStartInfo("/bin/sh", string.Format("-c \"exec python3 -u -m http.server --bind 127.0.0.1 18081 --directory '{0}' > '{1}' 2>&1\"", HostFolder, Path.Combine(Folder, "..", "host.log")));
        start.UseShellExecute = false;
        host = Process.Start(start);
        Gui.Until(() =>
        {
            try
            {
                using (new TcpClient("127.0.0.1", 18081))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        });
    }

    public void StopServing()
    {
        if (host != null && !host.HasExited)
        {
            host.Kill();
            host.WaitForExit();
        }
    }

    public void Dispose()
    {
        StopServing();
        Gui.CloseAll();
    }
}
