/*
 * Shows the saved download queue in a list view and downloads its audio files one at a time on a
 * BackgroundWorker, resuming each from the bytes already on disk. New downloads come in through
 * AddDownload, which may ask for a login or a purchase before NewDownload writes the lyric file
 * and appends an item to Global.DownloadManager. StartDownload picks the next item, the worker
 * streams it to disk and reports progress, and the completion handler sets the final status, saves
 * settings and calls StartDownload again, so the queue runs as a chain. The flags stopDownload and
 * forceStop are shared between StopDownload, the user's stop actions and that handler, and decide
 * whether the chain goes on and which status a cancelled item gets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prilevo.English.Listening.Client.Common;
using Prilevo.Util;
using Prilevo.Web;
using System.Net;
using Prilevo.Windows.UI;
using Prilevo.English.Listening.Client.Common.PortalWS;
using Prilevo.English.Listening.Client.Properties;

namespace Prilevo.English.Listening.Client
{
    public partial class RightDownloadPanel : RightListPanel
    {
        /// <summary>
        /// Item the worker is currently handling; set on the worker thread at the start of DoWork
        /// and read by the completion handler, which has no other link to the item.
        /// </summary>
        private DownloadItem downloadingItem;
        /// <summary>
        /// Item that AddDownload asked to play once its download finishes; the completion handler
        /// plays it and clears this field.
        /// </summary>
        private DownloadItem playingItem;
        /// <summary>
        /// Set by StopDownload while it waits for the worker, and cleared by each start, so the
        /// completion handler does not chain to the next item during a stop.
        /// </summary>
        private bool stopDownload;
        /// <summary>
        /// Set only by the user's stop actions and read by the completion handler to tell a user
        /// stop (status Stop) from an internal cancel (status Ready).
        /// </summary>
        private bool forceStop;

        /// <summary>
        /// Sets up the designer controls and the status icons; the panel stays empty until
        /// Initialize runs.
        /// </summary>
        public RightDownloadPanel()
        {
            InitializeComponent();

            // DisplayListViewItem uses (int)Status as the image index, so the order of these adds
            // decides which icon each status value shows.
            imageList.Images.Add(Resources.Download_Ready);
            imageList.Images.Add(Resources.Download);
            imageList.Images.Add(Resources.DownloadStop);
            imageList.Images.Add(Resources.DownloadFinished);
            imageList.Images.Add(Resources.Download_Error);
            Caption = "下载记录";
            ListViewMode = View.Details;
            AllowLargeIcon = false;
        }

        /// <summary>
        /// Rebuilds the panel from the saved queue: newest items first, any running worker stopped
        /// before the list is reloaded, then the queue restarted and the buttons updated.
        /// </summary>
        internal void Initialize()
        {
            this.listView.ListViewItemSorter = new DownloadItemComparer("CreateTime", SortOrder.Descending);
            StopDownload();
            LoadDownloadItems();
            StartDownload();
            UpdateStates();
        }

        /// <summary>
        /// Rebuilds every row from the manager's list; callers use it after items are removed,
        /// because rows still point at removed items until rebuilt.
        /// </summary>
        private void LoadDownloadItems()
        {
            this.listView.Items.Clear();
            foreach (DownloadItem downloadItem in Global.DownloadManager.DownloadItems)
            {
                AddDownloadItem(downloadItem);
            }
        }

        /// <summary>
        /// The row keeps the DownloadItem in Tag, which every other method uses to go from a row
        /// back to its item.
        /// </summary>
        private void AddDownloadItem(DownloadItem downloadItem)
        {
            ListViewItem viewItem = new ListViewItem();
            viewItem.Tag = downloadItem;
            DisplayListViewItem(viewItem);
            listView.Items.Add(viewItem);
        }

        /// <summary>
        /// Redraws every row, so status and percent changes of any item, or of the playing item,
        /// show up.
        /// </summary>
        internal void RefreshDownloadItems()
        {
            foreach (ListViewItem viewItem in this.listView.Items)
            {
                DisplayListViewItem(viewItem);
            }
        }

        /// <summary>
        /// Matches by reference, so only a row whose Tag is this same object is redrawn; a copy of
        /// the item with equal values finds no row.
        /// </summary>
        public void RefreshDownloadItem(DownloadItem downloadItem)
        {
            foreach (ListViewItem viewItem in this.listView.Items)
            {
                if (viewItem.Tag == downloadItem)
                {
                    DisplayListViewItem(viewItem);
                    break;
                }
            }
        }

        /// <summary>
        /// Picks the next item when the worker is idle and the client is connected. Ready items
        /// come first; if none, every Error item (only when retryFailed) is reset to Ready and the
        /// first of them starts; if still none, every Stop item is reset to Ready and the first
        /// starts. E.g. with items [Stop, Error, Error] and retryFailed true, both Error items
        /// become Ready and the first one downloads, while the Stop item waits.
        /// </summary>
        internal void StartDownload(bool retryFailed = true)
        {
            if (!downloadWorker.IsBusy && Global.Connected)
            {
                bool started = false;
                //优先下载
                foreach (DownloadItem downloadItem in Global.DownloadManager.DownloadItems)
                {
                    if (downloadItem.Status == DownloadStatus.Ready)
                    {
                        StartDownload(downloadItem);
                        started = true;
                        break;
                    }
                }
                //其次下载停滞
                if (!started && retryFailed)
                {
                    foreach (DownloadItem downloadItem in Global.DownloadManager.DownloadItems)
                    {
                        if (downloadItem.Status == DownloadStatus.Error)
                        {
                            // All Error items are reset, not only the one started, so later
                            // chained starts pick them up through the Ready pass.
                            downloadItem.Status = DownloadStatus.Ready;
                            if (!started)
                            {
                                StartDownload(downloadItem);
                                started = true;
                            }
                        }
                    }
                }
                //再次下载停止
                if (!started)
                {
                    foreach (DownloadItem downloadItem in Global.DownloadManager.DownloadItems)
                    {
                        if (downloadItem.Status == DownloadStatus.Stop)
                        {
                            downloadItem.Status = DownloadStatus.Ready;
                            if (!started)
                            {
                                StartDownload(downloadItem);
                                started = true;
                            }
                        }
                    }
                }
                // Runs even when nothing started, because the Error and Stop passes may have
                // changed statuses.
                RefreshDownloadItems();
            }
        }

        /// <summary>
        /// The status must be Downloading before RunWorkerAsync, because DoWork throws for any
        /// other status.
        /// </summary>
        private void StartDownload(DownloadItem downloadItem)
        {
            downloadItem.Status = DownloadStatus.Downloading;
            stopDownload = false;
            downloadWorker.RunWorkerAsync(downloadItem);
        }

        /// <summary>
        /// Blocks the UI thread, pumping messages with DoEvents, until the worker has ended; the
        /// completion handler can run during this loop and sees stopDownload set, so it does not
        /// start another item.
        /// </summary>
        internal void StopDownload()
        {
            if (downloadWorker.IsBusy)
            {
                stopDownload = true;
                downloadWorker.CancelAsync();
                while (downloadWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Builds a queue entry for a material, writes its original text next to the audio as a
        /// .lrc file, and saves the queue. Both files are placed in the download directory under
        /// the file name taken from the audio URL.
        /// </summary>
        private DownloadItem NewDownload(Material material)
        {
            DownloadItem downloadItem = new DownloadItem();
            downloadItem.MaterialId = material.MaterialId;
            downloadItem.CreateTime = DateTime.Now;
            downloadItem.Name = material.Name;
            downloadItem.EnglishName = material.EnglishName;
            downloadItem.Description = material.Description;
            downloadItem.AudioUrl = material.AudioUrl;
            downloadItem.ProgramDate = material.ProgramDate;
            downloadItem.Size = material.Size;
            downloadItem.CategoryName = Global.GetCategoryName(material.CategoryId);
            downloadItem.OriginalTextFilePath = String.Format(@"{0}\{1}.lrc", Global.Settings.DownloadDirectory,
                UrlUtility.GetFileName(material.AudioUrl));
            FileUtility.MakeSureDirectoryExists(downloadItem.OriginalTextFilePath);
            System.IO.File.WriteAllText(downloadItem.OriginalTextFilePath, material.OriginalText);

            downloadItem.LocalFilePath = String.Format(@"{0}\{1}",
                Global.Settings.DownloadDirectory, UrlUtility.GetFileName(material.AudioUrl));
            // An audio file already on disk counts as downloaded bytes, so the worker resumes from
            // its length instead of starting over.
            if (System.IO.File.Exists(downloadItem.LocalFilePath))
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(downloadItem.LocalFilePath);
                downloadItem.FinishedSize = fileInfo.Length;
            }
            else
            {
                downloadItem.FinishedSize = 0;
            }
            Global.DownloadManager.DownloadItems.Add(downloadItem);
            Global.SaveDownloadSettings();
            return downloadItem;
        }

        /// <summary>
        /// Returns false when the user declines or cannot log in, pay or buy; otherwise the item is
        /// in the queue and true is returned. Only a material not yet in the queue goes through the
        /// login and purchase checks; an existing item only goes on to the play or start step.
        /// </summary>
        internal bool AddDownload(Material material, bool playNow)
        {
            DownloadItem downloadItem = Global.DownloadManager.DownloadItems.Get(material.MaterialId);
            if (downloadItem == null)
            {
                // An empty queue lets a guest add one download; once the queue has any item, a
                // guest must log in first. E.g. a guest adds the first material freely, but the
                // second prompts for login.
                if (Global.DownloadManager.DownloadItems.Count > 0 && Global.CurrentUser == null &&
                    !Global.MainForm.topUserPanel.Login("请登录后继续下载"))
                {
                    MessageBox.Show(Global.MainForm, "只有注册用户才能继续下载", "英棒听力",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                //下载付费资料自动购买
                if (material.Price > 0)
                {
                    if (Global.CurrentUser == null &&
                        !Global.MainForm.topUserPanel.Login("请登录后下载付费资料"))
                    {
                        MessageBox.Show(Global.MainForm, "本资料为付费资料，登录后才能下载", "英棒听力",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    // The price prompt and balance check are skipped for a material the user has
                    // already bought.
                    if (!Global.Purchased(material.MaterialId))
                    {
                        if (MessageBox.Show(Global.MainForm, String.Format("本资料为付费资料，价格为{0}英棒，确认付费并下载？", material.Price), "英棒听力",
                                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                                            MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                        {
                            return false;
                        }
                        if (Global.CurrentUser.Balance < material.Price)
                        {
                            MessageBox.Show(Global.MainForm, "您的余额不足，请充值", "英棒听力",
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                        }
                    }
                    try
                    {
                        // The purchase call returns the updated user and refreshes the global
                        // purchased list through the out parameter; any service error aborts the
                        // add with a message.
                        Global.CurrentUser = Global.Service.Purchase(material.MaterialId, out Global.PurchasedMaterialIds);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(Global.MainForm, ex.Message, "英棒听力",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    Global.MainForm.topUserPanel.UpdateUserStates();
                }
                // The material is fetched again from the service before the item is built, so
                // NewDownload writes the original text and URL the server now returns.
                material = Global.Service.GetMaterial(material.MaterialId);
                downloadItem = NewDownload(material);
                AddDownloadItem(downloadItem);
            }
            // For play-now, a finished item plays at once; an item that is not downloading
            // preempts the current transfer and is remembered in playingItem, so the completion
            // handler plays it when done. An item already downloading starts no playback here.
            if (playNow)
            {
                if (downloadItem.Status == DownloadStatus.Finished)
                {
                    Global.MainForm.RightPanelMode = RightPanelMode.Playing;
                    Global.MainForm.bottomPlayingPanel.Play(downloadItem);
                }
                else if (downloadItem.Status != DownloadStatus.Downloading)
                {
                    StopDownload();
                    StartDownload(downloadItem);
                    playingItem = downloadItem;
                }
            }
            else if (downloadItem.Status != DownloadStatus.Finished &&
                downloadItem.Status != DownloadStatus.Downloading &&
                !downloadWorker.IsBusy)
            {
                StartDownload(downloadItem);
            }
            RefreshDownloadItems();
            return true;
        }

        #region Download Worker

        /// <summary>
        /// Runs on the worker thread. Sends a GET with a byte range starting at the bytes already
        /// on disk and appends what comes back to the local file, so an interrupted download
        /// resumes. Errors are stored on the item as Error status and message, not rethrown, so the
        /// completion handler sees them through the status.
        /// </summary>
        private void downloadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DownloadItem downloadItem = e.Argument as DownloadItem;
            if (downloadItem.Status == DownloadStatus.Downloading)
            {
                downloadingItem = downloadItem;
                try
                {
                    if (System.IO.File.Exists(downloadItem.LocalFilePath))
                    {
                        // The file length is read again here, because bytes may have been written
                        // since the item was created or last run.
                        downloadItem.FinishedSize = (new System.IO.FileInfo(downloadItem.LocalFilePath)).Length;
                    }
                    else
                    {
                        downloadItem.FinishedSize = 0;
                        FileUtility.MakeSureDirectoryExists(downloadItem.LocalFilePath);
                    }
                    HttpWebRequest webRequest = WebRequest.Create(downloadItem.AudioUrl) as HttpWebRequest;
                    webRequest.Proxy = WebRequest.GetSystemWebProxy();
                    webRequest.Method = "GET";
                    // Asks for bytes from FinishedSize onward; the cast to int limits the resume
                    // offset to int range.
                    webRequest.AddRange((int)downloadItem.FinishedSize);
                    webRequest.Timeout = 5000;
                    using (WebResponse webResponse = webRequest.GetResponse())
                    {
                        // Total size is the bytes on disk plus what the server sends for the
                        // remaining range. E.g. 300,000 bytes on disk and a ContentLength of
                        // 700,000 give ActualSize 1,000,000.
                        downloadItem.ActualSize = downloadItem.FinishedSize + webResponse.ContentLength;
                        if (webResponse.ContentLength > 0)
                        {
                            using (System.IO.Stream inputStream = webResponse.GetResponseStream())
                            {
                                using (System.IO.FileStream outputStream = new System.IO.FileStream(
                                    downloadItem.LocalFilePath,
                                    System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.Read))
                                {
                                    int count = 1024;
                                    byte[] buffer = new byte[1024];
                                    int n = 0;
                                    // Stops after the read that returns 0 (end of stream) or as
                                    // soon as cancellation is requested between chunks.
                                    while (!downloadWorker.CancellationPending && count > 0)
                                    {
                                        count = inputStream.Read(buffer, 0, 1024);
                                        if (count > 0)
                                        {
                                            outputStream.Write(buffer, 0, count);
                                            n++;
                                            downloadItem.FinishedSize += count;
                                            // n counts chunks since the last report. With
                                            // whole-number division and 1024-byte chunks in a
                                            // 1,000,000-byte file, n*1024*100/1,000,000 first
                                            // exceeds 0 at n = 10, so progress is reported about
                                            // every 1% of the file instead of every chunk.
                                            if (n * count * 100 / downloadItem.ActualSize > 0)
                                            {
                                                downloadWorker.ReportProgress(downloadItem.FinishedPercent, downloadItem);
                                                n = 0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        //正常退出
                        if (downloadWorker.CancellationPending)
                        {
                            // Marks the run as cancelled, so the completion handler gets Cancelled
                            // and keeps the item out of Finished.
                            e.Cancel = true;
                        }
                    }
                }
                catch (WebException ex)
                {
                    if (ex.Response != null)
                    {
                        HttpWebResponse webResponse = ex.Response as HttpWebResponse;
                        // A 416 reply means the range starts at or past the end of the file, so
                        // the file is treated as complete: the status stays Downloading and the
                        // completion handler marks it Finished.
                        if (webResponse.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                        {
                            downloadItem.ActualSize = downloadItem.FinishedSize;
                        }
                        else
                        {
                            // Other HTTP errors, and failures with no response such as timeouts,
                            // leave the item in Error with the message shown in its tooltip.
                            downloadItem.Status = DownloadStatus.Error;
                            downloadItem.ErrorMessage = ex.Message;
                        }
                    }
                    else
                    {
                        downloadItem.Status = DownloadStatus.Error;
                        downloadItem.ErrorMessage = ex.Message;
                    }
                }
                catch (Exception ex)
                {
                    downloadItem.Status = DownloadStatus.Error;
                    downloadItem.ErrorMessage = ex.Message;
                }
            }
            else
            {
                throw new Exception("Download status is invalid.");
            }
        }

        /// <summary>
        /// Runs on the UI thread; redraws only the reported item's row.
        /// </summary>
        private void downloadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            DownloadItem downloadItem = e.UserState as DownloadItem;
            RefreshDownloadItem(downloadItem);
        }

        /// <summary>
        /// Settles the item's status from how the worker ended: Error is kept, a cancel becomes
        /// Stop or Ready depending on forceStop, and a normal end becomes Finished. It then saves
        /// the queue, redraws, may chain to the next item and may start playback of the item
        /// AddDownload queued for playing.
        /// </summary>
        void downloadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TryCatch.RunBG(() =>
            {
                DownloadItem downloadItem = downloadingItem;
                if (downloadItem.Status != DownloadStatus.Error)
                {
                    if (e.Cancelled)
                    {
                        // forceStop is set only by the user's stop actions and is cleared here
                        // after one use.
                        if (forceStop)
                        {
                            downloadItem.Status = DownloadStatus.Stop;
                            forceStop = false;
                        }
                        else
                        {
                            // A cancel that the user did not ask for puts the item back to Ready,
                            // so the next StartDownload picks it again before Error and Stop
                            // items.
                            downloadItem.Status = DownloadStatus.Ready;
                        }
                    }
                    else
                    {
                        downloadItem.Status = DownloadStatus.Finished;
                    }
                }
                Global.SaveDownloadSettings();
                RefreshDownloadItems();
                // This chains to the next queued item unless StopDownload is waiting for the
                // worker to end; an item that just failed waits for the next start of the queue.
                if (!stopDownload)
                {
                    StartDownload(downloadItem.Status != DownloadStatus.Error);
                }
                Global.MainForm.rightResourcePanel.RefreshItems();
                // Only the item AddDownload marked for play-now starts playing here, and only once
                // it has finished.
                if (downloadItem.Status == DownloadStatus.Finished && playingItem == downloadItem)
                {
                    playingItem = null;
                    Global.MainForm.RightPanelMode = RightPanelMode.Playing;
                    Global.MainForm.bottomPlayingPanel.Play(downloadItem);
                }
            });
        }

        #endregion

        /// <summary>
        /// A row for the item the bottom player is playing shows a playing text instead of the
        /// item's own status text; MainForm is checked for null so rows can be drawn before the
        /// main form exists.
        /// </summary>
        private string GetStatusText(DownloadItem downloadItem)
        {
            //如果在播放，则返回下载播放状态
            if (Global.MainForm != null && Global.MainForm.bottomPlayingPanel.CurrentPlaying == downloadItem)
            {
                return "正在播放";
            }
            return downloadItem.StatusText;
        }

        /// <summary>
        /// Rewrites every cell of a row from its item. Clearing leaves only the first cell, which
        /// Text then fills, and the five adds follow the column order name, category, size, status,
        /// percent, path; the tooltip reads cells by each header's Index, so it depends on that
        /// order.
        /// </summary>
        private void DisplayListViewItem(ListViewItem viewItem)
        {
            DownloadItem downloadItem = viewItem.Tag as DownloadItem;
            viewItem.SubItems.Clear();
            viewItem.Text = downloadItem.Name;
            viewItem.SubItems.Add(downloadItem.CategoryName);
            viewItem.SubItems.Add(String.Format("{0} KB", downloadItem.Size));
            viewItem.SubItems.Add(GetStatusText(downloadItem));
            viewItem.SubItems.Add(String.Format("{0}%", downloadItem.FinishedPercent));
            viewItem.SubItems.Add(downloadItem.LocalFilePath);
            // The icon comes from the status's numeric value, as an index into the images added in
            // the constructor.
            viewItem.ImageIndex = (int)downloadItem.Status;
            viewItem.ToolTipText = string.Format(
                "资料：{0}\n栏目：{1}\n大小：{2}\n状态：{3}\n文件路径：{4}\n{5}",
                viewItem.SubItems[nameHeader.Index].Text,
                viewItem.SubItems[categoryHeader.Index].Text,
                viewItem.SubItems[sizeHeader.Index].Text,
                viewItem.SubItems[statusHeader.Index].Text,
                viewItem.SubItems[localPathHeader.Index].Text,
                downloadItem.Status == DownloadStatus.Error ? downloadItem.ErrorMessage : string.Empty
                );
        }

        /// <summary>
        /// Null unless exactly one row is selected, so single-item actions are disabled for no
        /// selection and for multi-selection alike.
        /// </summary>
        private DownloadItem SelectedDownloadItem
        {
            get
            {
                if (listView.SelectedItems.Count == 1)
                {
                    return listView.SelectedItems[0].Tag as DownloadItem;
                }
                return null;
            }
        }

        #region 鼠标右键菜单

        /// <summary>
        /// Enables each menu item by the selected item's status; delete is the only one that works
        /// on several selected rows.
        /// </summary>
        private void listViewContextMenu_Opening(object sender, CancelEventArgs e)
        {
            DownloadItem downloadItem = SelectedDownloadItem;
            downloadContextMenuItem.Enabled = downloadItem != null &&
                (downloadItem.Status == DownloadStatus.Ready ||
                downloadItem.Status == DownloadStatus.Stop ||
                downloadItem.Status == DownloadStatus.Error);
            redownloadContextMenuItem.Enabled = downloadItem != null && downloadItem.Status != DownloadStatus.Downloading;
            stopContextMenuItem.Enabled = downloadItem != null && downloadItem.Status == DownloadStatus.Downloading;
            playContextMenuItem.Enabled = downloadItem != null && downloadItem.Status == DownloadStatus.Finished;
            deleteContextMenuItem.Enabled = listView.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Moves the selected item to the front: the running transfer is stopped, which leaves it
        /// Ready for later, and the selected one starts. Finished and Downloading items are
        /// ignored.
        /// </summary>
        private void Download()
        {
            DownloadItem downloadItem = SelectedDownloadItem;
            if (downloadItem != null)
            {
                if (downloadItem.Status == DownloadStatus.Ready ||
                    downloadItem.Status == DownloadStatus.Stop ||
                    downloadItem.Status == DownloadStatus.Error)
                {
                    StopDownload();
                    StartDownload(downloadItem);
                    RefreshDownloadItems();
                    Global.MainForm.rightResourcePanel.RefreshItems();
                }
            }
        }

        private void downloadContextMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                Download();
            });
        }

        /// <summary>
        /// Deletes the local audio file and replaces the item with a fresh one built from the
        /// server's current material, then starts it at once. The playing-check prompt is skipped
        /// when the item is in Stop status.
        /// </summary>
        private void redownloadContextMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                DownloadItem downloadItem = SelectedDownloadItem;
                if (downloadItem != null && downloadItem.Status != DownloadStatus.Downloading)
                {
                    if (MessageBox.Show(Global.MainForm, "确定删除本地已下载的文件并重新下载？", "英棒听力",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                    {
                        return;
                    }
                    if (Global.MainForm.bottomPlayingPanel.CurrentPlaying == downloadItem)
                    {
                        //如果正在播放，如果不是强制停止，提示将会停止播放
                        if (downloadItem.Status != DownloadStatus.Stop)
                        {
                            if (MessageBox.Show(Global.MainForm, String.Format("资料 {0} 正在播放，是否停止播放并删除？", downloadItem.Name), "英棒听力",
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                        Global.MainForm.bottomPlayingPanel.Clear();
                    }
                    // A null material means the server no longer has it; the old item and its file
                    // are then kept.
                    Material material = Global.Service.GetMaterial(downloadItem.MaterialId);
                    if (material != null)
                    {
                        //删除已下载的文件
                        if (System.IO.File.Exists(downloadItem.LocalFilePath))
                        {
                            System.IO.File.Delete(downloadItem.LocalFilePath);
                        }
                        //替换下载项目
                        Global.DownloadManager.DownloadItems.Remove(downloadItem);
                        //重新下载
                        downloadItem = NewDownload(material);
                        Global.SaveDownloadSettings();
                        // The row is pointed at the new item directly instead of rebuilding the
                        // list, so the row stays selected.
                        listView.SelectedItems[0].Tag = downloadItem;
                        StopDownload();
                        StartDownload(downloadItem);
                        RefreshDownloadItems();
                        Global.MainForm.rightHistoryPanel.LoadHistoryItems();
                        Global.MainForm.rightResourcePanel.RefreshItems();
                    }
                    else
                    {
                        MessageBox.Show(Global.MainForm, "服务器上该资料已不存在", "英棒听力",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            });
        }

        /// <summary>
        /// Setting forceStop before StopDownload makes the completion handler mark the item Stop
        /// instead of Ready, so it is not chosen again before Ready and Error items.
        /// </summary>
        private void stopContextMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                DownloadItem downloadItem = SelectedDownloadItem;
                if (downloadItem != null && downloadItem.Status == DownloadStatus.Downloading)
                {
                    forceStop = true;
                    StopDownload();
                    RefreshDownloadItems();
                    Global.MainForm.rightResourcePanel.RefreshItems();
                }
            });
        }

        /// <summary>
        /// Plays the selected item only when its download has finished; the refresh shows its
        /// playing status in the list.
        /// </summary>
        private void Play()
        {
            DownloadItem downloadItem = SelectedDownloadItem;
            if (downloadItem != null && downloadItem.Status == DownloadStatus.Finished)
            {
                Global.MainForm.RightPanelMode = RightPanelMode.Playing;
                Global.MainForm.bottomPlayingPanel.Play(downloadItem);
                RefreshDownloadItems();
            }
        }

        private void playContextMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                Play();
            });
        }

        /// <summary>
        /// Removes every selected item from the queue together with its audio and lyric files,
        /// after one confirmation.
        /// </summary>
        private void deleteContextMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                if (listView.SelectedItems.Count > 0 && MessageBox.Show(Global.MainForm, "确定删除选中的资料，所有本地已下载的文件将被删除？", "英棒听力",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    DownloadItem downloadItem;
                    bool stopped = false;
                    foreach (ListViewItem viewItem in listView.SelectedItems)
                    {
                        downloadItem = viewItem.Tag as DownloadItem;
                        // The transfer is stopped before its file is deleted. StopDownload waits
                        // until the worker has ended, and the queue starts again below.
                        if (downloadItem.Status == DownloadStatus.Downloading)
                        {
                            StopDownload();
                            stopped = true;
                        }
                        // For an item now playing and not in Stop status, a No answer skips that
                        // item and keeps its files and entry, while the rest are still deleted.
                        if (Global.MainForm.bottomPlayingPanel.CurrentPlaying == downloadItem)
                        {
                            //如果正在播放，如果不是强制停止，提示将会停止播放
                            if (downloadItem.Status != DownloadStatus.Stop &&
                                MessageBox.Show(Global.MainForm, String.Format("资料 {0} 正在播放，是否停止播放并删除？", downloadItem.Name), "英棒听力",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                continue;
                            }
                            Global.MainForm.bottomPlayingPanel.Clear();
                        }
                        if (System.IO.File.Exists(downloadItem.LocalFilePath))
                        {
                            System.IO.File.Delete(downloadItem.LocalFilePath);
                        }
                        if (System.IO.File.Exists(downloadItem.OriginalTextFilePath))
                        {
                            System.IO.File.Delete(downloadItem.OriginalTextFilePath);
                        }
                        Global.DownloadManager.DownloadItems.Remove(downloadItem);
                    }
                    Global.SaveDownloadSettings();
                    // The list is rebuilt from the manager, because rows still reference the
                    // removed items.
                    LoadDownloadItems();
                    // StopDownload left stopDownload set, so the completion handler did not chain;
                    // the queue is restarted here, only when a transfer was stopped.
                    if (stopped)
                    {
                        StartDownload();
                    }
                    Global.MainForm.rightResourcePanel.RefreshItems();
                    Global.MainForm.rightHistoryPanel.LoadHistoryItems();
                }
            });
        }

        /// <summary>
        /// Double-click toggles by status: a waiting, failed or stopped item preempts the current
        /// transfer, a downloading one is stopped by the user, and a finished one plays.
        /// </summary>
        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Global.TryCatch(() =>
            {
                DownloadItem downloadItem = SelectedDownloadItem;
                if (downloadItem != null)
                {
                    if (downloadItem.Status == DownloadStatus.Ready ||
                        downloadItem.Status == DownloadStatus.Error ||
                        downloadItem.Status == DownloadStatus.Stop)
                    {
                        StopDownload();
                        StartDownload(downloadItem);
                    }
                    else if (downloadItem.Status == DownloadStatus.Downloading)
                    {
                        // Same user stop as the context menu, so the item ends in Stop status.
                        forceStop = true;
                        StopDownload();
                    }
                    else if (downloadItem.Status == DownloadStatus.Finished)
                    {
                        Global.MainForm.RightPanelMode = RightPanelMode.Playing;
                        Global.MainForm.bottomPlayingPanel.Play(downloadItem);
                    }
                    RefreshDownloadItems();
                    Global.MainForm.rightResourcePanel.RefreshItems();
                }
            });
        }
        #endregion

        #region 顶部按钮

        /// <summary>
        /// The negative Y of the menu's height opens the menu above the button instead of below it.
        /// </summary>
        private void sortButton_Click(object sender, EventArgs e)
        {
            sortContextMenu.Show(sortButton, new Point(0, -sortContextMenu.Size.Height));
        }

        /// <summary>
        /// Current direction of the user-chosen sort; it starts at the enum's default value until a
        /// sort item is clicked.
        /// </summary>
        SortOrder customSorting;

        private void ClearSortChecked()
        {
            foreach (ToolStripMenuItem menuItem in sortContextMenu.Items)
            {
                menuItem.Checked = false;
            }
        }

        /// <summary>
        /// Clicking the checked sort item flips its direction, while clicking another item sorts
        /// that field ascending. E.g. Size first gives Ascending, Size again Descending, then
        /// Status gives Ascending. The item's Tag is the field name handed to DownloadItemComparer.
        /// </summary>
        private void sortContextMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem.Checked)
            {
                if (customSorting == SortOrder.Descending)
                {
                    customSorting = SortOrder.Ascending;
                }
                else
                {
                    customSorting = SortOrder.Descending;
                }
            }
            else
            {
                customSorting = SortOrder.Ascending;
            }
            listView.ListViewItemSorter = new DownloadItemComparer(menuItem.Tag as string, customSorting);
            ClearSortChecked();
            menuItem.Checked = true;
        }

        /// <summary>
        /// Opens the same menu as a right-click, above the button.
        /// </summary>
        private void operationButton_Click(object sender, EventArgs e)
        {
            listViewContextMenu.Show(operationButton, new Point(0, -listViewContextMenu.Size.Height));
        }

        private void downloadButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                Download();
            });
        }

        private void playButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                Play();
            });
        }
 
        #endregion

        /// <summary>
        /// Enables the download and play buttons by the same status rules as the matching context
        /// menu items.
        /// </summary>
        private void UpdateStates()
        {
            DownloadItem downloadItem = SelectedDownloadItem;
            downloadButton.Enabled = downloadItem != null &&
                (downloadItem.Status == DownloadStatus.Ready ||
                downloadItem.Status == DownloadStatus.Stop ||
                downloadItem.Status == DownloadStatus.Error);
            playButton.Enabled = downloadItem != null && downloadItem.Status == DownloadStatus.Finished;
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateStates();
        }
    }
}
