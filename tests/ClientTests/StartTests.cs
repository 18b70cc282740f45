/*
 * Drives the main window through its start and exit paths. Settings saved before a start must show
 * up in the window's size, splitter and category list, and values changed before closing must come
 * back at the next start. Cancelling the exit question must keep the window open. Each UI body
 * runs through Ui.Run, and Dialogs scopes answer and record every question. The last test launches
 * the built client twice as separate processes and expects the second start to end while the first
 * keeps running.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Prilevo.English.Listening.Client;
using Prilevo.English.Listening.Client.Common;
using Prilevo.Util;
using Xunit;

namespace ClientTests
{
    /// <summary>
    /// Tests sharing this collection name never run in parallel with each other, which they need
    /// because they all change Global.Settings and other static state.
    /// </summary>
    [Collection("Client")]
    public class StartTests
    {
        [Fact]
        public void StartShowsTheWindowWithTheSavedSettingsAndTheCategories()
        {
            Ui.Run(() =>
            {
                // The values are saved before the form starts, so the asserts below test what a
                // start picks up, not what the object still holds.
                Global.Settings.WindowSize = new Size(900, 700);
                Global.Settings.LeftPanelWidth = 250;
                Global.SaveSettings();

                MainForm form = Ui.StartMainForm();

                Assert.Equal(new Size(900, 700), form.Size);
                Assert.Equal(250, form.splitContainer.SplitterDistance);
                Assert.Equal("英棒听力 " + Global.ClientVersion, form.Text);
                Assert.True(form.rightResourcePanel.Visible);
                Assert.True(form.leftPanel.ResourceExpand);
                Assert.Contains(Ui.Field<ListView>(form.rightResourcePanel, "listView").Items.Cast<ListViewItem>(), i => i.Text == "英语新闻");

                // At the default size every button of the list's two bars lies inside its bar and
                // covers no other control there.
                form.Size = new Size(800, 600);
                // Gives the resize time to reach the bars' layout before their bounds are read.
                Ui.Pump(200);
                foreach (Panel bar in form.rightResourcePanel.Controls.OfType<Panel>())
                {
                    foreach (Button button in bar.Controls.OfType<Button>())
                    {
                        // Each failure names its button; the next assert allows an overlap only
                        // with hidden controls.
                        Assert.True(bar.ClientRectangle.Contains(button.Bounds), button.Name);
                        Assert.DoesNotContain(bar.Controls.Cast<Control>(), c => c != button && c.Visible && c.Bounds.IntersectsWith(button.Bounds));
                    }
                }
            });
        }

        [Fact]
        public void WindowStateIsSavedOnExitAndAppliedAtTheNextStart()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                form.Size = new Size(1000, 720);
                form.splitContainer.SplitterDistance = 200;
                Ui.Pump(200);
                // Answering OK accepts the exit question, so the close goes through and the window
                // ends disposed.
                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.OK)))
                {
                    form.Close();
                    Assert.Equal(new[] { "英棒听力: 确定退出英棒听力？" }, dialogs.Seen);
                }
                Assert.True(form.IsDisposed);

                // A fresh Settings object drops the in-memory values, so the next window can only
                // get 1000x720 and 200 from what the close saved.
                Global.Settings = new Settings();
                MainForm next = Ui.StartMainForm();
                Assert.Equal(new Size(1000, 720), next.Size);
                Assert.Equal(200, next.splitContainer.SplitterDistance);
                // The split panels are laid out at the saved sizes, not at the hidden form's.
                SplitContainer split = next.splitContainer;
                // With a splitter distance of 200, the left panel fills Panel1 up to 200 minus
                // splitPanel's width, and splitPanel starts at that same x.
                Assert.Equal(new Rectangle(0, 0, 200 - next.splitPanel.Width, split.Panel1.Height), next.leftPanel.Bounds);
                Assert.Equal(200 - next.splitPanel.Width, next.splitPanel.Left);
                Assert.InRange(next.splitPanel.Top, 0, split.Panel1.Height - next.splitPanel.Height);
                Assert.Equal(new Rectangle(Point.Empty, split.Panel2.Size), next.rightResourcePanel.Bounds);
                // A height above 200 shows Panel2 was sized from the restored 720-high window.
                Assert.True(split.Panel2.Height > 200);
            });
        }

        [Fact]
        public void CancellingTheExitQuestionKeepsTheWindow()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                using (new Dialogs(Dialogs.Answer(DialogResult.Cancel)))
                {
                    form.Close();
                }
                Assert.False(form.IsDisposed);
                Assert.True(form.Visible);
            });
        }

        [Fact]
        public void RunBGSwallowsAndGlobalTryCatchReportsTheException()
        {
            // RunBG takes this throw, so the test goes on; the Dialogs scope opens only later, and
            // its list holds just the message Global.TryCatch shows for the second exception.
            TryCatch.RunBG(() => { throw new InvalidOperationException("lost"); });

            Ui.Run(() =>
            {
                using (var dialogs = new Dialogs())
                {
                    Global.TryCatch(() => { throw new InvalidOperationException("服务出错"); });
                    Assert.Equal(new[] { "英棒听力: 服务出错" }, dialogs.Seen);
                }
            });
        }

        [Fact]
        public void ASecondStartEndsWithoutAWindowWhileOneRuns()
        {
            string exe = typeof(MainForm).Assembly.Location;
            // Standard error is captured so an early exit of the first client can be explained in
            // the failure message.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardError = true };
            // Both processes get the same temporary config home, apart from the user's own.
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Path.GetTempPath(), "EnglishListeningTests", "second-start");
            using (Process first = Process.Start(info))
            {
                try
                {
                    // The first client gets four seconds to start before the second is launched.
                    System.Threading.Thread.Sleep(4000);
                    Assert.False(first.HasExited, first.HasExited ? first.StandardError.ReadToEnd() : "");
                    using (Process second = Process.Start(info))
                    {
                        // The second client must end on its own within 30 seconds while the first
                        // is still running.
                        Assert.True(second.WaitForExit(30000));
                    }
                    Assert.False(first.HasExited);
                }
                finally
                {
                    // Killing in finally stops the first client even when an assert failed.
                    if (!first.HasExited)
                    {
                        first.Kill();
                    }
                }
            }
        }
    }
}
