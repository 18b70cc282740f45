/*
 * Drives the resource list, search, ads and version check of the main window against a local
 * portal service whose address is held in Global.Service.Url. Tests point that address at other
 * server processes, or at a port where nothing listens, and Dispose restores the address saved
 * when the instance was made. Like the player tests, they run inside Ui.Run, call private handlers
 * by name and read private fields. Each action is wrapped in Dialogs, whose Seen list shows which
 * message boxes or forms appeared; an empty list means none did. The helpers read the resource
 * panel's list: the texts of its rows, or the ids of rows tagged with a Material.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Prilevo.English.Listening.Client;
using Prilevo.English.Listening.Client.Common;
using Prilevo.English.Listening.Client.Common.PortalWS;
using Prilevo.Net;
using Xunit;

namespace ClientTests
{
    [Collection("Client")]
    public class PortalTests : IDisposable
    {
        /// <summary>
        /// Nothing is expected to answer on this port, so service calls made against it fail.
        /// </summary>
        private const int ClosedPort = 8759;
        /// <summary>
        /// xUnit builds a new instance for every test, so the address is captured again before each
        /// one.
        /// </summary>
        private readonly string serviceUrl = Global.Service.Url;

        // Tests that point the service elsewhere get it back here.
        public void Dispose() => Global.Service.Url = serviceUrl;

        private static ListView List(MainForm form) => Ui.Field<ListView>(form.rightResourcePanel, "listView");
        private static string[] Names(MainForm form) => List(form).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        /// <summary>
        /// OfType drops rows whose Tag is not a Material, such as subcategory rows, so only
        /// material rows give ids.
        /// </summary>
        private static int[] MaterialIds(MainForm form) => List(form).Items.Cast<ListViewItem>().Select(i => i.Tag).OfType<Material>().Select(m => m.MaterialId).ToArray();
        private static TopAdPanel AdPanel(MainForm form) => Ui.Field<TopAdPanel>(form, "topAdPanel");
        private static string PageLabel(MainForm form) => Ui.Field<Label>(form.rightResourcePanel, "pageLabel").Text;
        /// <summary>
        /// Swaps only the ":port/" part of the current address. The address must spell out its port
        /// followed by a slash; otherwise Replace finds nothing and the address comes back
        /// unchanged.
        /// </summary>
        private static string ServiceUrl(int port) => Global.Service.Url.Replace(":" + new Uri(Global.Service.Url).Port + "/", ":" + port + "/");

        [Fact]
        public void BrowsingListsACategoryOpensASubCategoryAndGoesUpAgain()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                RightResourcePanel panel = form.rightResourcePanel;
                // No answer is given, and the test ends by asserting that no dialog appeared at
                // all.
                using (var dialogs = new Dialogs())
                {
                    form.leftPanel.SelectedCategory = Global.GetCategory(1);
                    Assert.Equal("英语新闻", panel.Caption);
                    // Category 1 lists its three subcategories by name.
                    Assert.Equal(new[] { "VOA慢速英语", "BBC新闻", "每日英语新闻" }, Names(form));

                    List(form).Items[1].Selected = true;
                    // The second row is selected and double-clicked, which opens that subcategory:
                    // the caption changes, its two materials are listed and the left panel follows
                    // to category 12.
                    Ui.Call(panel, "listView_DoubleClick", List(form), EventArgs.Empty);
                    Assert.Equal("BBC新闻", panel.Caption);
                    Assert.Equal(new[] { 1003, 1004 }, MaterialIds(form));
                    Assert.Same(Global.GetCategory(12), form.leftPanel.SelectedCategory);

                    // Up goes back to the parent's list, and the left panel's selection returns to
                    // it.
                    Ui.Call(panel, "upFolderButton_Click", null, EventArgs.Empty);
                    Assert.Equal("英语新闻", panel.Caption);
                    Assert.Equal(new[] { "VOA慢速英语", "BBC新闻", "每日英语新闻" }, Names(form));
                    Assert.Same(Global.GetCategory(1), form.leftPanel.SelectedCategory);
                    Assert.Empty(dialogs.Seen);
                }
            });
        }

        [Fact]
        public void LastUpdatedIsPagedInTheServersOrderWithAShortLastPage()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                RightResourcePanel panel = form.rightResourcePanel;
                // The server's own newest-first order is the reference for every page below.
                int[] newest = Global.Service.QueryLastUpdated(null);
                using (var dialogs = new Dialogs())
                {
                    // 12 ids at 5 a page: 5, 5 and a short last page of 2.
                    Global.Settings.PageSize = 5;
                    // ApplySettings is what makes the panel pick up the changed page size.
                    panel.ApplySettings();
                    form.leftPanel.SelectedCategory = Global.GetCategory(111111);
                    Assert.Equal("1/3", PageLabel(form));
                    Assert.Equal(newest.Take(5), MaterialIds(form));
                    Ui.Call(panel, "nextPageButton_Click", null, EventArgs.Empty);
                    Assert.Equal("2/3", PageLabel(form));
                    Assert.Equal(newest.Skip(5).Take(5), MaterialIds(form));
                    Ui.Call(panel, "nextPageButton_Click", null, EventArgs.Empty);
                    // From page 2, the first Next reaches page 3; the second is on the last page
                    // and leaves the label at 3/3.
                    Ui.Call(panel, "nextPageButton_Click", null, EventArgs.Empty);
                    Assert.Equal("3/3", PageLabel(form));
                    // The short last page holds the remaining two ids.
                    Assert.Equal(newest.Skip(10), MaterialIds(form));
                    Ui.Call(panel, "prevPageButton_Click", null, EventArgs.Empty);
                    Assert.Equal("2/3", PageLabel(form));
                    Assert.Equal(newest.Skip(5).Take(5), MaterialIds(form));

                    // A new page size while listing starts again at the first page.
                    Global.Settings.PageSize = 2;
                    panel.ApplySettings();
                    Assert.Equal(newest.Take(2), MaterialIds(form));
                    // Taken right after the size change: 12 ids at 2 a page give 6 pages, so the
                    // label already reads 1/6 before the category is selected again.
                    string label = PageLabel(form);
                    form.leftPanel.SelectedCategory = Global.GetCategory(1);
                    form.leftPanel.SelectedCategory = Global.GetCategory(111111);
                    Assert.Equal("1/6", PageLabel(form));
                    Assert.Empty(dialogs.Seen);
                    Assert.Equal("1/6", label);
                }
            });
        }

        [Fact]
        public void SortMenuRequeriesAscendingThenDescendingOnTheSecondClick()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                RightResourcePanel panel = form.rightResourcePanel;
                var bySize = Ui.Field<ToolStripMenuItem>(panel, "sortSizeContextMenuItem");
                var byPrice = Ui.Field<ToolStripMenuItem>(panel, "sortPriceContextMenuItem");
                using (var dialogs = new Dialogs())
                {
                    // 英语 matches 1001 (94 KB), 1002 (121), 1005 (86), 1009 (98) and 1010 (133).
                    panel.Query("英语");
                    Assert.Equal(new[] { 1001, 1002, 1005, 1009, 1010 }, MaterialIds(form));

                    // Ascending by size puts 86, 94, 98, 121 and 133 KB in order, which gives
                    // 1005, 1001, 1009, 1002 and 1010.
                    Ui.Call(panel, "sortContextMenuItem_Click", bySize, EventArgs.Empty);
                    Assert.Equal(new[] { 1005, 1001, 1009, 1002, 1010 }, MaterialIds(form));
                    Assert.True(bySize.Checked);

                    // A second click on the same item reverses the order.
                    Ui.Call(panel, "sortContextMenuItem_Click", bySize, EventArgs.Empty);
                    Assert.Equal(new[] { 1010, 1002, 1009, 1001, 1005 }, MaterialIds(form));

                    // Another column starts ascending again (all free: the server's own order).
                    Ui.Call(panel, "sortContextMenuItem_Click", byPrice, EventArgs.Empty);
                    Assert.Equal(new[] { 1001, 1002, 1005, 1009, 1010 }, MaterialIds(form));
                    // Only the chosen sort item is checked.
                    Assert.True(byPrice.Checked);
                    Assert.False(bySize.Checked);
                    Assert.Empty(dialogs.Seen);
                }
            });
        }

        [Fact]
        public void SearchBoxListsMatchingCategoriesAndMaterialsAndSplitsKeywords()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                TopUserPanel top = form.topUserPanel;
                TextBox box = Ui.Field<TextBox>(top, "searchTextBox");
                using (var dialogs = new Dialogs())
                {
                    // The window starts in download mode; a search switches the right side to the
                    // resource panel.
                    form.RightPanelMode = RightPanelMode.Download;
                    box.Text = "新闻";
                    // Enter in the box searches just as the button does.
                    Ui.Call(top, "searchTextBox_KeyPress", box, new KeyPressEventArgs('\r'));
                    Assert.True(form.rightResourcePanel.Visible);
                    Assert.Equal("搜索 新闻 的结果", form.rightResourcePanel.Caption);
                    Assert.Equal(new[] { "英语新闻", "BBC新闻", "变化中的天气", "城市交通", "每日英语新闻" }, Names(form));

                    // The text is padded with spaces and holds a full-width comma: the caption
                    // shows it trimmed, and the results list one match per keyword.
                    box.Text = " VOA，Hotel ";
                    Ui.Call(top, "searchButton_Click", null, EventArgs.Empty);
                    Assert.Equal("搜索 VOA，Hotel 的结果", form.rightResourcePanel.Caption);
                    Assert.Equal(new[] { "VOA慢速英语", "在酒店" }, Names(form));

                    // Blank text, and the text held in the private originalText field, start no
                    // new search: caption and results stay those of the last search.
                    foreach (string text in new[] { "   ", Ui.Field<string>(top, "originalText") })
                    {
                        box.Text = text;
                        Ui.Call(top, "searchButton_Click", null, EventArgs.Empty);
                        Assert.Equal("搜索 VOA，Hotel 的结果", form.rightResourcePanel.Caption);
                        Assert.Equal(new[] { "VOA慢速英语", "在酒店" }, Names(form));
                    }
                    Assert.Empty(dialogs.Seen);
                }
            });
        }

        [Fact]
        public void AdsAreFetchedCachedReloadedAndShownInTurn()
        {
            Ui.Run(() =>
            {
                // The window's start calls topAdPanel.Initialize(), whose worker asks the service.
                MainForm form = Ui.StartMainForm();
                var worker = Ui.Field<BackgroundWorker>(AdPanel(form), "adGetWorker");
                // Waits until the worker has finished and both ads have arrived.
                Ui.WaitUntil(() => !worker.IsBusy && Global.AdManager.AdPages.Count == 2);
                // Image addresses point at the local server fixture's port.
                string server = string.Format("http://127.0.0.1:{0}/", PortalServerFixture.Port);
                // One string per ad: image address, click address and duration.
                Func<AdPage, string> text = a => a.ImageUrl + " " + a.ClickUrl + " " + a.Duration;
                string[] expected =
                {
                    server + "ads/ad1.png http://www.listening-portal.example/ad1.html 3",
                    server + "ads/ad2.png http://www.listening-portal.example/ad2.html 5",
                };
                Assert.Equal(expected, Global.AdManager.AdPages.Select(text));
                // The fetched ads are cached in AdPages.xml in the data directory.
                Assert.True(File.Exists(Path.Combine(Global.DataDirectory, "AdPages.xml")));

                Global.AdManager.AdPages = new List<AdPage>();
                // After the in-memory list is emptied, LoadAdPages reads the cache back into the
                // same two ads.
                Global.LoadAdPages();
                Assert.Equal(expected, Global.AdManager.AdPages.Select(text));

                var picture = Ui.Field<PictureBox>(AdPanel(form), "adPictureBox");
                var timer = Ui.Field<System.Windows.Forms.Timer>(AdPanel(form), "adShowTimer");
                Ui.WaitUntil(() => picture.ImageLocation == server + "ads/ad1.png");
                Assert.Equal("http://www.listening-portal.example/ad1.html", picture.Tag);
                // While an ad is shown, the timer interval is its duration in milliseconds: 3
                // gives 3000.
                Assert.Equal(3000, timer.Interval);
                // The second ad follows once the first one's 3 s are up; 8000 ms leaves a margin,
                // and its 5 s duration gives an interval of 5000.
                Ui.WaitUntil(() => picture.ImageLocation == server + "ads/ad2.png", 8000);
                Assert.Equal("http://www.listening-portal.example/ad2.html", picture.Tag);
                Assert.Equal(5000, timer.Interval);
            });
        }

        [Fact]
        public void NewerVersionOpensTheNoticeAndAForcedOneClosesTheWindowOnCancel()
        {
            // Two extra server processes both report a newer client version; the second also
            // forces the install.
            Process newer = PortalServerFixture.StartServer(8752, "--ClientVersion=2.1.0.0");
            Process forced = PortalServerFixture.StartServer(8753, "--ClientVersion=2.1.0.0 --ForceInstall=1");
            try
            {
                foreach (int port in new[] { 8752, 8753 })
                {
                    // Each port gets its own run, and so a freshly started window.
                    Ui.Run(() =>
                    {
                        Global.Service.Url = ServiceUrl(port);
                        VersionNotifyForm notice = null;
                        // Every dialog is answered with Cancel, and the one that is a
                        // VersionNotifyForm is kept for the checks below.
                        using (var dialogs = new Dialogs(f => { notice = f as VersionNotifyForm; return DialogResult.Cancel; }))
                        {
                            MainForm form = Ui.StartMainForm();
                            // Starting the window shows only the version notice.
                            Assert.Equal(new[] { "VersionNotifyForm" }, dialogs.Seen);
                            Assert.Equal("2.1.0.0", notice.Version);
                            Assert.Equal(port == 8753, notice.ForceInstall);
                            // Cancelling a forced install leaves the window disposed; otherwise
                            // the window stays visible.
                            Assert.Equal(port == 8753, form.IsDisposed);
                            Assert.Equal(port != 8753, form.Visible);
                        }
                    });
                }
            }
            finally
            {
                // Both servers are stopped even when an assertion has failed.
                PortalServerFixture.StopServer(newer);
                PortalServerFixture.StopServer(forced);
            }
        }

        [Fact]
        public void ReconnectingReloadsTheAdsAndResumesPendingDownloads()
        {
            Ui.Run(() =>
            {
                // Started while the service cannot be reached: no ads are loaded.
                Global.Service.Url = ServiceUrl(ClosedPort);
                MainForm form = Ui.StartMainForm();
                // Waits for the failed ad fetch to end.
                Ui.WaitUntil(() => !Ui.Field<BackgroundWorker>(AdPanel(form), "adGetWorker").IsBusy);
                // The working address is restored, so the reconnect below can reach the service.
                Global.Service.Url = serviceUrl;
                Assert.Empty(Global.AdManager.AdPages);

                Material material = Global.Service.GetMaterial(1001);
                // A Ready item for material 1001 waits in the download list to be resumed.
                var item = new DownloadItem { MaterialId = 1001, Name = material.Name, AudioUrl = material.AudioUrl,
                    LocalFilePath = Path.Combine(Ui.DownloadDirectory, "m1001.mp3"), Status = DownloadStatus.Ready };
                Global.DownloadManager.DownloadItems.Add(item);
                var inspector = Ui.Field<InternetConnectionInspector>(form, "internetConnectionInspector");
                // The inspector's private connected flag is set to true while Global.Connected is
                // false, so the handler sees a change from offline to online.
                typeof(InternetConnectionInspector).GetField("connected", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(inspector, true);
                Global.Connected = false;

                Ui.Call(form, "internetConnectionInspector_ConnectionStatusChanged", inspector, EventArgs.Empty);
                Assert.True(Global.Connected);
                // The download has already left Ready by the time the handler returns.
                Assert.NotEqual(DownloadStatus.Ready, item.Status);
                Ui.WaitUntil(() => item.Status == DownloadStatus.Finished && Global.AdManager.AdPages.Count == 2);
                // The finished file on disk has exactly the size the item reports.
                Assert.Equal(item.ActualSize, new FileInfo(item.LocalFilePath).Length);
            });
        }

        [Fact]
        public void ServiceErrorOfASearchIsShownInAMessageBox()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                TextBox box = Ui.Field<TextBox>(form.topUserPanel, "searchTextBox");
                // Kept so that the test can check the failed search leaves the caption untouched.
                string caption = form.rightResourcePanel.Caption;
                Global.Service.Url = ServiceUrl(ClosedPort);
                // A direct call to the unreachable port gives the exception whose Message the
                // search's message box is expected to show.
                Exception error = Record.Exception(() => Global.Service.QueryMaterials(null, "VOA", "", ""));
                Assert.NotNull(error);
                using (var dialogs = new Dialogs())
                {
                    box.Text = "VOA";
                    Ui.Call(form.topUserPanel, "searchButton_Click", null, EventArgs.Empty);
                    // Exactly one box is shown, holding that message after the client's prefix.
                    Assert.Equal(new[] { "英棒听力: " + error.Message }, dialogs.Seen);
                }
                Assert.Equal(caption, form.rightResourcePanel.Caption);
            });
        }
    }
}
