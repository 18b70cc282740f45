/*
 * Tests the client's download and history flow on real forms: a local file, downloads from the
 * resource list, the login limit, resume, failure and retry, redownload and delete, sorting, play
 * history and per-user list files. Each test runs its body inside Ui.Run. Private handlers are
 * reached by passing their names to Ui.Call, and modal prompts are answered by a Dialogs scope
 * whose Seen list is compared with the expected form names and messages. Completion is awaited by
 * polling an item's status. ServerFile fetches an item's audio URL again, so the saved bytes can
 * be compared with what the server sends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Prilevo.English.Listening.Client;
using Prilevo.English.Listening.Client.Common;
using Prilevo.English.Listening.Client.Common.PortalWS;
using Xunit;

namespace ClientTests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which matters because they all share
    /// the static Global state.
    /// </summary>
    [Collection("Client")]
    public class DownloadTests
    {
        /// <summary>
        /// Ui.StartMainForm on a fresh marshaling control: Mono's WindowsFormsSynchronizationContext
        /// posts through one static control made on the first UI thread of the run, so on a later
        /// test's thread the download worker's progress and completion would never arrive.
        /// </summary>
        private static ListView List(Control panel)
        {
            // Every helper here goes through the panel's field named listView, so renaming that
            // field breaks all of them.
            return Ui.Field<ListView>(panel, "listView");
        }

        private static ListViewItem Row(Control panel, object tag)
        {
            // Single throws unless exactly one row carries the tag. Tags are compared by
            // reference, so the same DownloadItem or Material object must be passed.
            return List(panel).Items.Cast<ListViewItem>().Single(r => r.Tag == tag);
        }

        private static void Select(Control panel, params object[] tags)
        {
            foreach (ListViewItem row in List(panel).Items)
            {
                // Sets Selected on every row, so rows not named are deselected and an empty tag
                // list clears the selection.
                row.Selected = tags.Contains(row.Tag);
            }
        }

        private static DownloadItem Download(MainForm form, int materialId)
        {
            // Asserts that AddDownload accepted the material, then returns the manager's entry for
            // that id, which is the object the panel updates.
            Assert.True(form.rightDownloadPanel.AddDownload(Global.Service.GetMaterial(materialId), false));
            return Global.DownloadManager.DownloadItems.Get(materialId);
        }

        private static void WaitFor(DownloadItem item, DownloadStatus status)
        {
            // The status must match exactly, so an item that ends in Error never satisfies a wait
            // for Finished.
            Ui.WaitUntil(() => item.Status == status);
        }

        private static byte[] ServerFile(DownloadItem item)
        {
            using (var client = new WebClient())
            {
                // A fresh request to the same AudioUrl gives the bytes the saved file must equal.
                return client.DownloadData(item.AudioUrl);
            }
        }

        private static string[] Names(Control panel)
        {
            // Row texts in display order, which is how the sort test reads the order.
            return List(panel).Items.Cast<ListViewItem>().Select(r => r.Text).ToArray();
        }

        /// <summary>
        /// Answers each showing of the file dialog (mono shows its one DialogForm again, which
        /// Dialogs skips) with the next path, null cancelling. Typing the folder first: mono starts
        /// in the folder kept in ~/.mono/mwf_config or on the Desktop, and if that is gone, Open
        /// shows a message box that this tick could not answer.
        /// </summary>
        private static Func<Form, DialogResult> Choose(params string[] paths)
        {
            return dialog =>
            {
                // The queue and timer serve every later showing of this one dialog, and each
                // showing takes the next path.
                var answers = new Queue<string>(paths);
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                // Starts true so the first tick answers the dialog already on screen.
                // VisibleChanged sets it again each time the dialog reappears, and the tick clears
                // it, so each showing is answered once.
                bool shown = true;
                dialog.VisibleChanged += delegate { shown |= dialog.Visible; };
                timer.Tick += delegate
                {
                    // Skips ticks while the dialog is hidden or has already been answered for this
                    // showing.
                    if (!shown || !dialog.Visible)
                    {
                        return;
                    }
                    shown = false;
                    // The FileDialog is taken from the form's field named owner, and its private
                    // controls are then read by name through reflection.
                    var fileDialog = Ui.Field<FileDialog>(dialog, "owner");
                    Func<string, Control> field = name => (Control)typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
                    string path = answers.Dequeue();
                    // A real path types and confirms the folder first, then the full path; a null
                    // answer types nothing.
                    foreach (string text in path == null ? new string[0] : new[] { Path.GetDirectoryName(path), path })
                    {
                        field("fileNameComboBox").Text = text;
                        ((Button)field("openSaveButton")).PerformClick();
                    }
                    // If confirming did not leave FileName equal to the path, the showing is
                    // cancelled. This is also how a null answer cancels, since FileName then
                    // differs from null.
                    if (fileDialog.FileName != path)
                    {
                        ((Button)field("cancelButton")).PerformClick();
                    }
                    // The timer stops after the last answer, so the paths given must match the
                    // number of showings.
                    if (answers.Count == 0)
                    {
                        timer.Dispose();
                    }
                };
                timer.Start();
                // The answer comes from the timer's button clicks, not from this return value.
                return DialogResult.None;
            };
        }

        [Fact]
        public void ALocalFilePlaysAndJoinsTheHistoryAndOpeningItAgainReusesItsEntry()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                // The audio file is 383 blocks of 417 bytes (159711 bytes), each block starting
                // with the same four fixed bytes, the rest zero.
                string mp3 = Path.Combine(Directory.CreateDirectory(Ui.DownloadDirectory).FullName, "local.mp3");
                File.WriteAllBytes(mp3, Enumerable.Range(0, 383).SelectMany(i => new byte[417].Select((b, j) => j < 4 ? new byte[] { 0xFF, 0xFB, 0x90, 0x44 }[j] : b)).ToArray());
                string lrc = Path.ChangeExtension(mp3, "lrc");
                // The transcript lies beside the audio with the same name and an lrc extension,
                // written in gb2312.
                File.WriteAllText(lrc, "[00:00.00]第一句。", System.Text.Encoding.GetEncoding("gb2312"));

                // The first pass picks the audio and the transcript; the second picks the audio
                // and cancels the transcript. Both must end with one history entry, showing that
                // reopening reuses it.
                foreach (string transcript in new[] { lrc, null })
                {
                    using (var dialogs = new Dialogs(Choose(mp3, transcript)))
                    {
                        Ui.Call(form.leftPanel, "localButton_Click", null, EventArgs.Empty);
                        // DialogForm is listed once per pass, even when two paths are answered.
                        Assert.Equal(new[] { "DialogForm" }, dialogs.Seen);
                    }
                    DownloadItem item = Global.HistoryManager.DownloadItems.Single();
                    Assert.Same(item, form.bottomPlayingPanel.CurrentPlaying);
                    // A cancelled transcript leaves OriginalTextFilePath as an empty string, not
                    // null.
                    Assert.Equal(new[] { "local.mp3", "本地资料", mp3, transcript ?? "" }, new[] { item.Name, item.CategoryName, item.LocalFilePath, item.OriginalTextFilePath });
                    Assert.Equal(new[] { "local.mp3" }, Names(form.rightHistoryPanel));
                    if (transcript != null)
                    {
                        Assert.Equal("第一句。", form.rightPlayingPanel.lyricsBox.Text);
                    }
                }
            });
        }

        [Fact]
        public void DownloadFromTheResourceListEndsFinishedWithTheServersFileAndTranscript()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                // The query with 11 must bring material 1001 into the list, otherwise Single
                // throws.
                form.rightResourcePanel.Query(11);
                ListViewItem resourceRow = List(form.rightResourcePanel).Items.Cast<ListViewItem>().Single(r => ((Material)r.Tag).MaterialId == 1001);
                Select(form.rightResourcePanel, resourceRow.Tag);

                Ui.Call(form.rightResourcePanel, "DownloadMaterial");

                DownloadItem item = Global.DownloadManager.DownloadItems.Get(1001);
                // Starting a download switches the right side to the download list.
                Assert.Equal(RightPanelMode.Download, form.RightPanelMode);
                Assert.Equal("城市花园", Row(form.rightDownloadPanel, item).Text);
                WaitFor(item, DownloadStatus.Finished);
                // The audio is saved as m1001.mp3 and the transcript as m1001.mp3.lrc, holding the
                // material's OriginalText.
                Assert.Equal(ServerFile(item), File.ReadAllBytes(Path.Combine(Ui.DownloadDirectory, "m1001.mp3")));
                Assert.Equal(Global.Service.GetMaterial(1001).OriginalText, File.ReadAllText(Path.Combine(Ui.DownloadDirectory, "m1001.mp3.lrc")));
                // The resource row's sixth column reports the finished state.
                Assert.Equal("下载完成", resourceRow.SubItems[5].Text);
            });
        }

        [Fact]
        public void ASecondDownloadWithoutLoginAsksToLogInAndAddsNothingWhenCancelled()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                // The first download succeeds without a logged-in user; only the second one is
                // refused.
                Download(form, 1001);

                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.Cancel)))
                {
                    Assert.False(form.rightDownloadPanel.AddDownload(Global.Service.GetMaterial(1002), false));
                    // Both the login form and the follow-up message appear, and AddDownload
                    // returns false.
                    Assert.Equal(new[] { "LoginForm", "英棒听力: 只有注册用户才能继续下载" }, dialogs.Seen);
                }
                // Neither the manager nor the list gained an entry for 1002.
                Assert.Single(Global.DownloadManager.DownloadItems);
                Assert.Single(List(form.rightDownloadPanel).Items);
            });
        }

        [Fact]
        public void AStoppedDownloadResumesFromThePartialFileAndAFinishedFileIsKeptOn416()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                form.RightPanelMode = RightPanelMode.Download;
                DownloadItem item = Download(form, 1002);
                Select(form.rightDownloadPanel, item);
                // The stop handler acts on the selected row, and its fourth column shows the
                // stopped text.
                Ui.Call(form.rightDownloadPanel, "stopContextMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(DownloadStatus.Stop, item.Status);
                Assert.Equal("已停止", Row(form.rightDownloadPanel, item).SubItems[3].Text);

                byte[] server = ServerFile(item);
                string file = Path.Combine(Ui.DownloadDirectory, "m1002.mp3");
                // The file is replaced by the server's first 10000 bytes, so a correct result
                // requires fetching and appending only the remainder.
                File.WriteAllBytes(file, server.Take(10000).ToArray());
                form.rightDownloadPanel.StartDownload();
                // StartDownload sets Downloading at once, before the transfer completes.
                Assert.Equal(DownloadStatus.Downloading, item.Status);
                WaitFor(item, DownloadStatus.Finished);
                Assert.Equal(server, File.ReadAllBytes(file));

                // As after a restart: the finished file is asked for from its end.
                DateTime written = File.GetLastWriteTimeUtc(file);
                item.Status = DownloadStatus.Ready;
                form.rightDownloadPanel.StartDownload();
                WaitFor(item, DownloadStatus.Finished);
                Assert.Equal(server, File.ReadAllBytes(file));
                // The unchanged write time shows the complete file was left alone, not rewritten
                // with the same bytes.
                Assert.Equal(written, File.GetLastWriteTimeUtc(file));
            });
        }

        [Fact]
        public void FailedDownloadsShowTheirErrorAndTheNextStartRetriesThem()
        {
            Ui.Run(() =>
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                // Binding port 0 and stopping at once yields a port that nothing listens on, so
                // connecting to it fails.
                int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                string audio = Global.Service.GetMaterial(1003).AudioUrl;
                // Both items are saved before the form starts: the first asks the real server for
                // a file that does not exist, the second asks the closed port.
                Global.DownloadManager.DownloadItems.Add(new DownloadItem { MaterialId = 1003, Name = "缺失", AudioUrl = audio.Replace("m1003", "missing"), LocalFilePath = Path.Combine(Ui.DownloadDirectory, "a.mp3") });
                Global.DownloadManager.DownloadItems.Add(new DownloadItem { MaterialId = 1004, Name = "关闭", AudioUrl = "http://127.0.0.1:" + closedPort + "/m.mp3", LocalFilePath = Path.Combine(Ui.DownloadDirectory, "b.mp3") });
                Global.SaveDownloadSettings();

                MainForm form = Ui.StartMainForm();
                DownloadItem[] items = Global.DownloadManager.DownloadItems.ToArray();
                // Failure counts as shown only when the row's tooltip ends with a line holding
                // that item's own error message.
                Func<bool> failed = () => items.All(i => i.Status == DownloadStatus.Error && Row(form.rightDownloadPanel, i).ToolTipText.EndsWith("\n" + i.ErrorMessage));
                Ui.WaitUntil(failed, 5000);
                Assert.Contains("404", items[0].ErrorMessage);

                var fetched = new List<string>();
                // An extra DoWork handler records the name of each item the worker is given. The
                // lock guards the list because DoWork runs on a worker thread.
                Ui.Field<BackgroundWorker>(form.rightDownloadPanel, "downloadWorker").DoWork += (sender, e) => { lock (fetched) fetched.Add(((DownloadItem)e.Argument).Name); };
                form.rightDownloadPanel.StartDownload();
                // Right after StartDownload, the second item is back to Ready, waiting behind the
                // first.
                Assert.Equal(DownloadStatus.Ready, items[1].Status);
                Ui.WaitUntil(failed);
                // Both items were retried, in list order.
                Assert.Equal(new[] { "缺失", "关闭" }, fetched);
            });
        }

        [Fact]
        public void RedownloadReplacesTheLocalFileAndDeleteRemovesTheSelectedItemsWithTheirFiles()
        {
            Ui.Run(() =>
            {
                // A logged-in user, so the second download is not refused as it is in the login
                // test.
                Global.CurrentUser = new User { UserId = 1, UserName = "alice" };
                MainForm form = Ui.StartMainForm();
                form.RightPanelMode = RightPanelMode.Download;
                DownloadItem first = Download(form, 1004);
                WaitFor(first, DownloadStatus.Finished);
                DownloadItem second = Download(form, 1005);
                WaitFor(second, DownloadStatus.Finished);
                // A damaged file of full length: resuming it would keep it as it is.
                File.WriteAllBytes(first.LocalFilePath, new byte[new FileInfo(first.LocalFilePath).Length]);

                Select(form.rightDownloadPanel, first);
                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.OK)))
                {
                    // One confirmation is shown, and the OK answer lets the handler delete the
                    // local file and download again.
                    Ui.Call(form.rightDownloadPanel, "redownloadContextMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "英棒听力: 确定删除本地已下载的文件并重新下载？" }, dialogs.Seen);
                }
                // The entry is looked up again by its material id before waiting on it.
                DownloadItem again = Global.DownloadManager.DownloadItems.Get(1004);
                WaitFor(again, DownloadStatus.Finished);
                // Matching the server bytes proves the zeroed file was replaced rather than
                // resumed.
                Assert.Equal(ServerFile(again), File.ReadAllBytes(again.LocalFilePath));

                Select(form.rightDownloadPanel, again, second);
                using (new Dialogs(Dialogs.Answer(DialogResult.OK)))
                {
                    Ui.Call(form.rightDownloadPanel, "deleteContextMenuItem_Click", null, EventArgs.Empty);
                }
                Assert.Empty(Global.DownloadManager.DownloadItems);
                Assert.Empty(List(form.rightDownloadPanel).Items);
                // Deleting both entries also removed their audio and transcript files from the
                // folder.
                Assert.Empty(Directory.GetFiles(Ui.DownloadDirectory));
            });
        }

        [Fact]
        public void DeletingTheRunningDownloadStartsTheOneWaitingBehindIt()
        {
            Ui.Run(() =>
            {
                // A server that trickles its file, so the first item is still downloading when it
                // is deleted; it stops when the client hangs up.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                // The server accepts one connection and writes until a write fails, which the
                // empty catch absorbs. IsBackground keeps the thread from holding the process
                // open.
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            // The header promises 1000000 bytes while 1024 bytes arrive every 50
                            // ms, about 20 KB per second, so the transfer stays in progress
                            // throughout the test.
                            byte[] head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1000000\r\n\r\n");
                            client.GetStream().Write(head, 0, head.Length);
                            while (true)
                            {
                                client.GetStream().Write(new byte[1024], 0, 1024);
                                System.Threading.Thread.Sleep(50);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }) { IsBackground = true }.Start();
                Global.DownloadManager.DownloadItems.Add(new DownloadItem { MaterialId = 1003, Name = "慢", AudioUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/slow.mp3", LocalFilePath = Path.Combine(Ui.DownloadDirectory, "slow.mp3") });
                Global.DownloadManager.DownloadItems.Add(new DownloadItem { MaterialId = 1004, Name = "等", AudioUrl = Global.Service.GetMaterial(1004).AudioUrl, LocalFilePath = Path.Combine(Ui.DownloadDirectory, "m1004.mp3") });
                Global.SaveDownloadSettings();

                MainForm form = Ui.StartMainForm();
                DownloadItem running = Global.DownloadManager.DownloadItems.Get(1003), waiting = Global.DownloadManager.DownloadItems.Get(1004);
                // Some bytes have arrived, so the first item is really running while the second
                // waits as Ready.
                Ui.WaitUntil(() => running.FinishedSize > 0);
                Assert.Equal(DownloadStatus.Ready, waiting.Status);
                Select(form.rightDownloadPanel, running);
                using (new Dialogs(Dialogs.Answer(DialogResult.OK)))
                {
                    Ui.Call(form.rightDownloadPanel, "deleteContextMenuItem_Click", null, EventArgs.Empty);
                }
                // Stopping the listener refuses any further connection once the running item is
                // gone.
                listener.Stop();
                // Only the waiting item remains, and it must complete from the real server.
                Assert.Equal(new[] { waiting }, Global.DownloadManager.DownloadItems);
                WaitFor(waiting, DownloadStatus.Finished);
                Assert.Equal(ServerFile(waiting), File.ReadAllBytes(waiting.LocalFilePath));
            });
        }

        [Fact]
        public void ItemsSortByEachKeyAndASecondMenuClickReversesTheOrder()
        {
            DateTime now = DateTime.Now;
            // a has 1 of 2 bytes and is earlier on every date and smaller, while b is Finished, so
            // every key places a before b.
            var a = new DownloadItem { Name = "A", CreateTime = now, Size = 1, CategoryName = "A", LastPlayedTime = now, Status = DownloadStatus.Stop, FinishedSize = 1, ActualSize = 2 };
            var b = new DownloadItem { Name = "B", CreateTime = now.AddDays(1), Size = 2, CategoryName = "B", LastPlayedTime = now.AddDays(1), Status = DownloadStatus.Finished };
            foreach (string key in new[] { "Name", "CreateTime", "Size", "CategoryName", "LastPlayTime", "FinishedPercent" })
            {
                // The key is the assertion message, so a failure names the key that broke.
                Assert.True(new DownloadItemComparer(key, SortOrder.Ascending).Compare(a, b) < 0, key);
                Assert.True(new DownloadItemComparer(key, SortOrder.Descending).Compare(a, b) > 0, key);
            }
            // Status sorts by its text, not by its value.
            Assert.Equal(Math.Sign(a.StatusText.CompareTo(b.StatusText)), Math.Sign(new DownloadItemComparer("Status", SortOrder.Ascending).Compare(a, b)));

            Ui.Run(() =>
            {
                foreach (var name in new[] { "B", "A", "C" })
                {
                    // Play times are an hour apart in letter order (A at now, B plus one hour, C
                    // plus two), while insertion order is B, A, C, so sorting must reorder the
                    // list.
                    Global.DownloadManager.DownloadItems.Add(new DownloadItem { Name = name, Status = DownloadStatus.Finished, LastPlayed = true, LastPlayedTime = now.AddHours(name[0] - 'A') });
                }
                Global.SaveDownloadSettings();
                MainForm form = Ui.StartMainForm();

                ToolStripMenuItem byName = Ui.Field<ToolStripMenuItem>(form.rightDownloadPanel, "sortNameContextMenuItem");
                Ui.Call(form.rightDownloadPanel, "sortContextMenuItem_Click", byName, EventArgs.Empty);
                Assert.Equal(new[] { "A", "B", "C" }, Names(form.rightDownloadPanel));
                // A second click on the same menu item reverses the order.
                Ui.Call(form.rightDownloadPanel, "sortContextMenuItem_Click", byName, EventArgs.Empty);
                Assert.Equal(new[] { "C", "B", "A" }, Names(form.rightDownloadPanel));

                form.RightPanelMode = RightPanelMode.History;
                ToolStripMenuItem byPlayTime = Ui.Field<ToolStripMenuItem>(form.rightHistoryPanel, "sortPlayTimeContextMenuItem");
                // The menu item's Tag holds the comparer key, and the item itself is passed as the
                // sender.
                Assert.Equal("LastPlayTime", byPlayTime.Tag);
                Ui.Call(form.rightHistoryPanel, "sortContextMenuItem_Click", byPlayTime, EventArgs.Empty);
                Assert.Equal(new[] { "A", "B", "C" }, Names(form.rightHistoryPanel));
                Ui.Call(form.rightHistoryPanel, "sortContextMenuItem_Click", byPlayTime, EventArgs.Empty);
                Assert.Equal(new[] { "C", "B", "A" }, Names(form.rightHistoryPanel));
            });
        }

        [Fact]
        public void PlayingADownloadPutsItInTheHistoryAndMarksTheMaterialPlayed()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                DownloadItem item = Download(form, 1006);
                WaitFor(item, DownloadStatus.Finished);

                // Playing directly adds the item to the history and records its material as
                // played.
                form.bottomPlayingPanel.Play(item);
                Assert.Equal(new[] { "校园对话" }, Names(form.rightHistoryPanel));
                Assert.True(Global.DownloadManager.MaterialPlayed(1006));

                form.bottomPlayingPanel.Clear();
                form.RightPanelMode = RightPanelMode.History;
                Select(form.rightHistoryPanel, item);
                // Double-clicking in the history plays the selected row and switches to the
                // playing panel.
                Ui.Call(form.rightHistoryPanel, "listView_MouseDoubleClick", null, null);
                Assert.Same(item, form.bottomPlayingPanel.CurrentPlaying);
                Assert.Equal(RightPanelMode.Playing, form.RightPanelMode);

                // Without its download entry the material still reads as played.
                form.RightPanelMode = RightPanelMode.Download;
                Select(form.rightDownloadPanel, item);
                // OK answers the delete confirmation and Yes answers the playing warning, which is
                // the last message shown.
                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.OK), Dialogs.Answer(DialogResult.Yes)))
                {
                    Ui.Call(form.rightDownloadPanel, "deleteContextMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal("英棒听力: 资料 校园对话 正在播放，是否停止播放并删除？", dialogs.Seen.Last());
                }
                Assert.Empty(Global.DownloadManager.DownloadItems);
                // The query with 21 must list material 1006, whose sixth column still reads as
                // played after its entry is gone.
                form.rightResourcePanel.Query(21);
                Assert.Equal("已经播放", List(form.rightResourcePanel).Items.Cast<ListViewItem>().Single(r => ((Material)r.Tag).MaterialId == 1006).SubItems[5].Text);
            });
        }

        [Fact]
        public void EachUserHasItsOwnListFileAndPendingItemsOpenTheDownloadList()
        {
            Ui.Run(() =>
            {
                // Saved with no current user, the list goes to Downloads_0.xml; saved with user id
                // 1, it goes to Downloads_1.xml.
                Global.DownloadManager.DownloadItems.Add(new DownloadItem { MaterialId = 1001, Name = "访客的", Status = DownloadStatus.Finished });
                Global.SaveDownloadSettings();
                Global.CurrentUser = new User { UserId = 1, UserName = "alice" };
                // A new manager keeps the guest's item out of the user's list.
                Global.DownloadManager = new DownloadManager();
                Global.DownloadManager.DownloadItems.Add(new DownloadItem { MaterialId = 1002, Name = "alice的", Status = DownloadStatus.Finished });
                Global.SaveDownloadSettings();

                Assert.True(File.Exists(Path.Combine(Global.DataDirectory, "Downloads_0.xml")));
                Assert.True(File.Exists(Path.Combine(Global.DataDirectory, "Downloads_1.xml")));
                // Loading follows Global.CurrentUser, so switching the user and reloading swaps
                // the lists.
                Global.LoadDownloadSettings();
                Assert.Equal("alice的", Global.DownloadManager.DownloadItems.Single().Name);
                Global.CurrentUser = null;
                Global.LoadDownloadSettings();
                Assert.Equal("访客的", Global.DownloadManager.DownloadItems.Single().Name);

                MainForm form = Ui.StartMainForm();
                // With a saved item for the current user, the form starts on the download list.
                Assert.Equal(RightPanelMode.Download, form.RightPanelMode);
                Assert.Equal(new[] { "访客的" }, Names(form.rightDownloadPanel));
            });
        }
    }
}
