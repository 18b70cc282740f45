/*
 * Shows the play history as a details list built from two sources: finished downloads flagged as
 * last played, and every item held by the history manager. Each row keeps its DownloadItem in Tag.
 * The play button, the context menu and double-click all read that item through
 * SelectedDownloadItem before handing it to the main form's bottom playing panel. Sorting works by
 * putting in a new DownloadItemComparer keyed by the Tag string of the chosen sort menu item.
 * Initialize must be called after construction to set the default sort, fill the list and set the
 * button states.
 */
using System;
using System.Windows.Forms;
using Prilevo.English.Listening.Client.Common;

namespace Prilevo.English.Listening.Client
{
    public partial class RightHistoryPanel : RightListPanel
    {
        #region Constructor

        /// <summary>
        /// Sets the panel caption and keeps the list in details view, with large icons turned off.
        /// </summary>
        public RightHistoryPanel()
        {
            InitializeComponent();

            Caption = "播放历史";
            ListViewMode = View.Details;
            AllowLargeIcon = false;
        }

        #endregion

        #region Public Methods

        internal void Initialize()
        {
            // The default order uses the LastPlayTime key, descending, and is set before the items
            // are loaded.
            listView.ListViewItemSorter = new DownloadItemComparer("LastPlayTime", SortOrder.Descending);

            LoadHistoryItems();
            UpdateStates();
        }

        internal void LoadHistoryItems()
        {
            // Clears first, so a repeated call rebuilds the list rather than appending to it.
            listView.Items.Clear();

            foreach (DownloadItem downloadItem in Global.DownloadManager.DownloadItems)
            {
                // Only finished downloads that are marked as last played qualify from the download
                // manager; history manager items are added without any filter.
                if (downloadItem.Status == DownloadStatus.Finished && downloadItem.LastPlayed)
                {
                    AddDownloadItem(downloadItem);
                }
            }

            foreach (DownloadItem downloadItem in Global.HistoryManager.DownloadItems)
            {
                AddDownloadItem(downloadItem);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Display or Refresh view of ListViewItem
        /// </summary>
        /// <param name="viewItem"></param>
        void DisplayListViewItem(ListViewItem viewItem)
        {
            // Rebuilds every cell from the DownloadItem in Tag, so calling it again refreshes a
            // row in place; subitems are added in column order so the header indexes used for the
            // tooltip line up.
            DownloadItem downloadItem = viewItem.Tag as DownloadItem;
            viewItem.SubItems.Clear();
            viewItem.Text = downloadItem.Name;
            viewItem.SubItems.Add(downloadItem.CategoryName);
            viewItem.SubItems.Add(string.Format("{0} KB", downloadItem.Size));
            string playTime = string.Empty;
            // The play time column shows a fixed label for the item now in the bottom playing
            // panel, the short time if it was played today, and the short date otherwise; for
            // example, an item played today at 14:05 shows the time, and one played yesterday
            // shows only the date.
            if (Global.MainForm != null && Global.MainForm.bottomPlayingPanel.CurrentPlaying == downloadItem)
            {
                playTime = "正在播放";
            }
            else if (downloadItem.LastPlayedTime.Date == DateTime.Today)
            {
                playTime = downloadItem.LastPlayedTime.ToShortTimeString();
            }
            else
            {
                playTime = downloadItem.LastPlayedTime.ToShortDateString();
            }
            viewItem.SubItems.Add(playTime);
            viewItem.SubItems.Add(downloadItem.LocalFilePath);

            viewItem.ImageIndex = 0;

            // The tooltip repeats the five column texts, one per line, read back by each header's
            // index.
            viewItem.ToolTipText = string.Format("资料：{0}\n栏目：{1}\n大小：{2}\n播放时间：{3}\n文件路径：{4}",
                viewItem.SubItems[nameHeader.Index].Text, viewItem.SubItems[categoryHeader.Index].Text,
                viewItem.SubItems[sizeHeader.Index].Text, viewItem.SubItems[playTimeHeader.Index].Text,
                viewItem.SubItems[localPathHeader.Index].Text);
        }

        void AddDownloadItem(DownloadItem downloadItem)
        {
            ListViewItem viewItem = new ListViewItem();
            viewItem.Tag = downloadItem;
            DisplayListViewItem(viewItem);

            listView.Items.Add(viewItem);
        }

        #region Event Handlers

        /// <summary>
        /// Holds the direction set by the last sort menu click; it starts as SortOrder.None.
        /// </summary>
        SortOrder customSorting;

        private void sortButton_Click(object sender, EventArgs e)
        {
            // A negative Y offset equal to the menu's height opens the menu directly above the
            // button; the operation button uses the same offset.
            sortContextMenu.Show(sortButton, new System.Drawing.Point(0, -sortContextMenu.Size.Height));
        }

        void ClearSortChecked()
        {
            foreach (ToolStripMenuItem item in sortContextMenu.Items)
            {
                item.Checked = false;
            }
        }

        private void sortContextMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            // Clicking the item that is already checked flips the direction, and clicking another
            // item starts at ascending, so Size, Size, Size gives ascending, descending,
            // ascending. No item is checked at first, so the first click on play time sorts
            // ascending even though the default order is descending.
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
            // The menu item's Tag gives the key passed to the comparer: Name, CategoryName, Size
            // or LastPlayTime.
            listView.ListViewItemSorter = new DownloadItemComparer(menuItem.Tag as string, customSorting);
            ClearSortChecked();
            menuItem.Checked = true;
        }

        /// <summary>
        /// Returns the row's DownloadItem only when exactly one row is selected; no selection or
        /// several selected rows give null.
        /// </summary>
        DownloadItem SelectedDownloadItem
        {
            get
            {
                if (listView.SelectedItems.Count == 1)
                {
                    return listView.SelectedItems[0].Tag as DownloadItem;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Does nothing unless a single finished item is selected; the right panel is switched to
        /// playing mode before playback starts.
        /// </summary>
        void Play()
        {
            DownloadItem downloadItem = SelectedDownloadItem;
            if (downloadItem != null && downloadItem.Status == DownloadStatus.Finished)
            {
                //play it
                Global.MainForm.RightPanelMode = RightPanelMode.Playing;
                Global.MainForm.bottomPlayingPanel.Play(downloadItem);
            }
        }

        private void playContextMenuItem_Click(object sender, EventArgs e)
        {
            // Play runs inside Global.TryCatch here, as it does for double-click and the play
            // button.
            Global.TryCatch(delegate()
            {
                Play();
            });
        }

        private void listViewContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DownloadItem downloadItem = SelectedDownloadItem;
            // Uses the same rule as UpdateStates, so the menu entry and the play button agree.
            playContextMenuItem.Enabled = (downloadItem != null && downloadItem.Status == DownloadStatus.Finished);
        }

        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Global.TryCatch(delegate()
            {
                Play();
            });
        }

        private void operationButton_Click(object sender, EventArgs e)
        {
            listViewContextMenu.Show(operationButton, new System.Drawing.Point(0, - listViewContextMenu.Size.Height));
        }

        private void UpdateStates()
        {
            DownloadItem downloadItem = SelectedDownloadItem;

            playButton.Enabled = (downloadItem != null && downloadItem.Status == DownloadStatus.Finished);
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateStates();
        }

        private void playButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate()
            {
                Play();
            });
        }

        #endregion

        #endregion
    }
}
