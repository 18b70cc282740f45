using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Prilevo.English.Listening.Client;
using Prilevo.English.Listening.Client.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientTests
{
    /// <summary>
    /// Starts the portal server stand-in once for the test run, on Port.
    /// </summary>
    public sealed class PortalServerFixture : IDisposable
    {
        public const int Port = 8741;
        private static readonly List<Process> Servers = new List<Process>();

        public PortalServerFixture()
        {
            // The program reads its service addresses from its config file: point them at the
            // tests' server.
            string config = typeof(Global).Assembly.Location + ".config";
            File.WriteAllText(config, File.ReadAllText(config).Replace(":8731/", ":" + Port + "/"));
            // Under Mono a window disposed while its ad picture is still loading keeps that
            // connection busy for good. The tests close many windows in one process, so two
            // connections per host (the default) would run out and later requests time out.
            System.Net.ServicePointManager.DefaultConnectionLimit = 100;
            StartServer(Port);
        }

        public static string RepositoryDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "EnglishListening.slnx")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
                }
                return dir;
            }
        }

        /// <summary>
        /// Starts a server stand-in on the port with extra command-line options and waits until it
        /// answers.
        /// </summary>
        public static Process StartServer(int port, string options = "")
        {
            string dll = Path.Combine(RepositoryDirectory, "stubs", "PortalServer", "bin", "Debug", "net10.0", "PortalServer.dll");
            var info = new ProcessStartInfo("dotnet", string.Format("\"{0}\" --urls http://127.0.0.1:{1} {2}", dll, port, options))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            Process server = Process.Start(info);
            server.OutputDataReceived += delegate { };
            server.ErrorDataReceived += delegate { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            Servers.Add(server);
            DateTime end = DateTime.Now.AddSeconds(60);
            while (DateTime.Now < end)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return server;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            throw new TimeoutException("The portal server stand-in did not start.");
        }

        public static void StopServer(Process server)
        {
            if (!server.HasExited)
            {
                server.Kill();
                server.WaitForExit();
            }
            Servers.Remove(server);
        }

        public void Dispose()
        {
            foreach (Process server in Servers.ToArray())
            {
                StopServer(server);
            }
        }
    }

    [CollectionDefinition("Client")]
    public class ClientCollection : ICollectionFixture<PortalServerFixture>
    {
    }

    /// <summary>
    /// Runs a test's body on its own STA thread with a synchronization context that posts to that
    /// thread (the program's background workers report back through it), in a fresh user data
    /// folder.
    /// </summary>
    internal static class Ui
    {
        public static void Run(Action body)
        {
            string home = Path.Combine(Path.GetTempPath(), "EnglishListeningTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, "config"));
            ResetState();
            RunOnUiThread(body);
        }

        /// <summary>
        /// A fresh start: nobody signed in, default settings, empty lists.
        /// </summary>
        private static void ResetState()
        {
            Global.MainForm = null;
            Global.CurrentUser = null;
            Global.PurchasedMaterialIds = new int[0];
            Global.Settings = new Settings();
            Global.DownloadManager = new DownloadManager();
            Global.HistoryManager = new DownloadManager();
            Global.Connected = true;
        }

        private static void RunOnUiThread(Action body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    using (ThisThreadContext.Install())
                    {
                        body();
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        Close(form as MainForm);
                        form.Dispose();
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                throw new TargetInvocationException(error);
            }
        }

        public static string DownloadDirectory
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "Downloads"); }
        }

        /// <summary>
        /// Creates and shows the main window as Program.Main does, and points the downloads at
        /// the test's folder.
        /// </summary>
        public static MainForm StartMainForm()
        {
            var form = new MainForm();
            form.Show();
            Pump(300);
            Global.Settings.DownloadDirectory = DownloadDirectory;
            return form;
        }

        /// <summary>
        /// Ends the window's playback, downloads and workers the way its closing does, without the
        /// exit question.
        /// </summary>
        public static void Close(MainForm form)
        {
            if (form != null && !form.IsDisposed)
            {
                form.rightDownloadPanel.StopDownload();
                form.bottomPlayingPanel.ReleasePlayer();
            }
        }

        public static void Pump(int milliseconds)
        {
            WaitUntil(() => false, milliseconds, false);
        }

        public static void WaitUntil(Func<bool> condition, int milliseconds = 20000, bool mustHappen = true)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition())
                {
                    return;
                }
                Thread.Sleep(10);
            }
            if (mustHappen)
            {
                throw new TimeoutException("The condition was not met in time.");
            }
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }
    }

    /// <summary>
    /// Under mono every WindowsFormsSynchronizationContext posts to the thread of the first one
    /// (an earlier test's, ended), so workers would never report back: this one posts to the
    /// test's own thread, and forms must not replace it (AutoInstall off until disposed).
    /// </summary>
    internal sealed class ThisThreadContext : SynchronizationContext, IDisposable
    {
        private readonly Control control = new Control();
        private readonly bool autoInstall = WindowsFormsSynchronizationContext.AutoInstall;

        public static IDisposable Install()
        {
            var context = new ThisThreadContext();
            Assert.NotEqual(IntPtr.Zero, context.control.Handle);
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SetSynchronizationContext(context);
            return context;
        }

        public override void Post(SendOrPostCallback d, object state) => control.BeginInvoke(d, new[] { state });
        public override SynchronizationContext CreateCopy() => this;

        public void Dispose() => WindowsFormsSynchronizationContext.AutoInstall = autoInstall;
    }

    /// <summary>
    /// Answers the modal dialogs that the code under test opens on this thread: each one is
    /// recorded (caption: text) and handed to the next answer, or cancelled when none is left.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly Queue<Func<Form, DialogResult>> answers;
        private readonly HashSet<Form> seenForms = new HashSet<Form>();
        public readonly List<string> Seen = new List<string>();

        public Dialogs(params Func<Form, DialogResult>[] answers)
        {
            this.answers = new Queue<Func<Form, DialogResult>>(answers);
            timer.Interval = 50;
            timer.Tick += delegate { AnswerOpenDialogs(); };
            timer.Start();
        }

        public static Func<Form, DialogResult> Answer(DialogResult result)
        {
            return form => result;
        }

        private void AnswerOpenDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form.Modal && form.Visible && seenForms.Add(form))
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Seen.Add(text != null ? form.Text + ": " + text.GetValue(form) : form.GetType().Name);
                    DialogResult result = answers.Count > 0 ? answers.Dequeue()(form) : DialogResult.Cancel;
                    if (result != DialogResult.None)
                    {
                        form.DialogResult = result;
                    }
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
