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
    [Collection("Client")]
    public class StartTests
    {
        [Fact]
        public void StartShowsTheWindowWithTheSavedSettingsAndTheCategories()
        {
            Ui.Run(() =>
            {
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
                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.OK)))
                {
                    form.Close();
                    Assert.Equal(new[] { "英棒听力: 确定退出英棒听力？" }, dialogs.Seen);
                }
                Assert.True(form.IsDisposed);

                Global.Settings = new Settings();
                MainForm next = Ui.StartMainForm();
                Assert.Equal(new Size(1000, 720), next.Size);
                Assert.Equal(200, next.splitContainer.SplitterDistance);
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
            var info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardError = true };
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Path.GetTempPath(), "EnglishListeningTests", "second-start");
            using (Process first = Process.Start(info))
            {
                try
                {
                    System.Threading.Thread.Sleep(4000);
                    Assert.False(first.HasExited, first.HasExited ? first.StandardError.ReadToEnd() : "");
                    using (Process second = Process.Start(info))
                    {
                        Assert.True(second.WaitForExit(30000));
                    }
                    Assert.False(first.HasExited);
                }
                finally
                {
                    if (!first.HasExited)
                    {
                        first.Kill();
                    }
                }
            }
        }
    }
}
