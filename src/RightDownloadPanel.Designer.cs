namespace Prilevo.English.Listening.Client
{
    partial class RightDownloadPanel
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RightDownloadPanel));
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.categoryHeader = new System.Windows.Forms.ColumnHeader();
            this.sizeHeader = new System.Windows.Forms.ColumnHeader();
            this.statusHeader = new System.Windows.Forms.ColumnHeader();
            this.percentHeader = new System.Windows.Forms.ColumnHeader();
            this.listViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.playContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redownloadContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadWorker = new System.ComponentModel.BackgroundWorker();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.sortContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sortNameContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortCategoryNameContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortCreateTimeContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSizeContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortStatusContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortPercentContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.localPathHeader = new System.Windows.Forms.ColumnHeader();
            this.listViewContextMenu.SuspendLayout();
            this.sortContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader,
            this.categoryHeader,
            this.sizeHeader,
            this.statusHeader,
            this.percentHeader,
            this.localPathHeader});
            this.listView.ContextMenuStrip = this.listViewContextMenu;
            this.listView.MultiSelect = true;
            this.listView.SmallImageList = this.imageList;
            this.listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            // 
            // upFolderButton
            // 
            this.upFolderButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("upFolderButton.BackgroundImage")));
            this.upFolderButton.FlatAppearance.BorderSize = 0;
            // 
            // nextPageButton
            // 
            this.nextPageButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("nextPageButton.BackgroundImage")));
            this.nextPageButton.FlatAppearance.BorderSize = 0;
            // 
            // prevPageButton
            // 
            this.prevPageButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("prevPageButton.BackgroundImage")));
            this.prevPageButton.FlatAppearance.BorderSize = 0;
            // 
            // sortButton
            // 
            this.sortButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sortButton.BackgroundImage")));
            this.sortButton.FlatAppearance.BorderSize = 0;
            this.sortButton.Click += new System.EventHandler(this.sortButton_Click);
            // 
            // playButton
            // 
            this.playButton.FlatAppearance.BorderSize = 0;
            this.playButton.Click += new System.EventHandler(this.playButton_Click);
            // 
            // downloadButton
            // 
            this.downloadButton.FlatAppearance.BorderSize = 0;
            this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
            // 
            // operationButton
            // 
            this.operationButton.FlatAppearance.BorderSize = 0;
            this.operationButton.Click += new System.EventHandler(this.operationButton_Click);
            // 
            // nameHeader
            // 
            this.nameHeader.Tag = "Name";
            this.nameHeader.Text = "名称";
            this.nameHeader.Width = 100;
            // 
            // categoryHeader
            // 
            this.categoryHeader.Tag = "Category";
            this.categoryHeader.Text = "栏目";
            this.categoryHeader.Width = 200;
            // 
            // sizeHeader
            // 
            this.sizeHeader.Tag = "Size";
            this.sizeHeader.Text = "大小";
            // 
            // statusHeader
            // 
            this.statusHeader.Tag = "Status";
            this.statusHeader.Text = "状态";
            // 
            // percentHeader
            // 
            this.percentHeader.Tag = "Percent";
            this.percentHeader.Text = "完成百分比";
            // 
            // listViewContextMenu
            // 
            this.listViewContextMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(222)))), ((int)(((byte)(231)))));
            this.listViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playContextMenuItem,
            this.downloadContextMenuItem,
            this.redownloadContextMenuItem,
            this.stopContextMenuItem,
            this.deleteContextMenuItem});
            this.listViewContextMenu.Name = "listViewContextMenu";
            this.listViewContextMenu.Size = new System.Drawing.Size(123, 114);
            this.listViewContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.listViewContextMenu_Opening);
            // 
            // playContextMenuItem
            // 
            this.playContextMenuItem.Name = "playContextMenuItem";
            this.playContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.playContextMenuItem.Text = "播放";
            this.playContextMenuItem.Click += new System.EventHandler(this.playContextMenuItem_Click);
            // 
            // downloadContextMenuItem
            // 
            this.downloadContextMenuItem.Name = "downloadContextMenuItem";
            this.downloadContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.downloadContextMenuItem.Text = "下载";
            this.downloadContextMenuItem.Click += new System.EventHandler(this.downloadContextMenuItem_Click);
            // 
            // redownloadContextMenuItem
            // 
            this.redownloadContextMenuItem.Name = "redownloadContextMenuItem";
            this.redownloadContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.redownloadContextMenuItem.Text = "重新下载";
            this.redownloadContextMenuItem.Click += new System.EventHandler(this.redownloadContextMenuItem_Click);
            // 
            // stopContextMenuItem
            // 
            this.stopContextMenuItem.Name = "stopContextMenuItem";
            this.stopContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.stopContextMenuItem.Text = "停止";
            this.stopContextMenuItem.Click += new System.EventHandler(this.stopContextMenuItem_Click);
            // 
            // deleteContextMenuItem
            // 
            this.deleteContextMenuItem.Name = "deleteContextMenuItem";
            this.deleteContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.deleteContextMenuItem.Text = "删除";
            this.deleteContextMenuItem.Click += new System.EventHandler(this.deleteContextMenuItem_Click);
            // 
            // downloadWorker
            // 
            this.downloadWorker.WorkerReportsProgress = true;
            this.downloadWorker.WorkerSupportsCancellation = true;
            this.downloadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.downloadWorker_DoWork);
            this.downloadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.downloadWorker_RunWorkerCompleted);
            this.downloadWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.downloadWorker_ProgressChanged);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // sortContextMenu
            // 
            this.sortContextMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(222)))), ((int)(((byte)(231)))));
            this.sortContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortNameContextMenuItem,
            this.sortCategoryNameContextMenuItem,
            this.sortCreateTimeContextMenuItem,
            this.sortSizeContextMenuItem,
            this.sortStatusContextMenuItem,
            this.sortPercentContextMenuItem});
            this.sortContextMenu.Name = "sortContextMenu";
            this.sortContextMenu.Size = new System.Drawing.Size(123, 136);
            // 
            // sortNameContextMenuItem
            // 
            this.sortNameContextMenuItem.Name = "sortNameContextMenuItem";
            this.sortNameContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.sortNameContextMenuItem.Tag = "Name";
            this.sortNameContextMenuItem.Text = "资料名称";
            this.sortNameContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // sortCategoryNameContextMenuItem
            // 
            this.sortCategoryNameContextMenuItem.Name = "sortCategoryNameContextMenuItem";
            this.sortCategoryNameContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.sortCategoryNameContextMenuItem.Tag = "CategoryName";
            this.sortCategoryNameContextMenuItem.Text = "栏目";
            this.sortCategoryNameContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // sortCreateTimeContextMenuItem
            // 
            this.sortCreateTimeContextMenuItem.Name = "sortCreateTimeContextMenuItem";
            this.sortCreateTimeContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.sortCreateTimeContextMenuItem.Tag = "CreateTime";
            this.sortCreateTimeContextMenuItem.Text = "产生时间";
            this.sortCreateTimeContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // sortSizeContextMenuItem
            // 
            this.sortSizeContextMenuItem.Name = "sortSizeContextMenuItem";
            this.sortSizeContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.sortSizeContextMenuItem.Tag = "Size";
            this.sortSizeContextMenuItem.Text = "大小";
            this.sortSizeContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // sortStatusContextMenuItem
            // 
            this.sortStatusContextMenuItem.Name = "sortStatusContextMenuItem";
            this.sortStatusContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.sortStatusContextMenuItem.Tag = "Status";
            this.sortStatusContextMenuItem.Text = "状态";
            this.sortStatusContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // sortPercentContextMenuItem
            // 
            this.sortPercentContextMenuItem.Name = "sortPercentContextMenuItem";
            this.sortPercentContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.sortPercentContextMenuItem.Tag = "FinishedPercent";
            this.sortPercentContextMenuItem.Text = "完成率";
            this.sortPercentContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // localPathHeader
            // 
            this.localPathHeader.Text = "文件路径";
            this.localPathHeader.Width = 200;
            // 
            // RightDownloadPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.Name = "RightDownloadPanel";
            this.Controls.SetChildIndex(this.listView, 0);
            this.listViewContextMenu.ResumeLayout(false);
            this.sortContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ColumnHeader nameHeader;
        private System.Windows.Forms.ColumnHeader categoryHeader;
        private System.Windows.Forms.ColumnHeader sizeHeader;
        private System.Windows.Forms.ColumnHeader statusHeader;
        private System.Windows.Forms.ContextMenuStrip listViewContextMenu;
        private System.Windows.Forms.ToolStripMenuItem downloadContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redownloadContextMenuItem;
        private System.ComponentModel.BackgroundWorker downloadWorker;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripMenuItem deleteContextMenuItem;
        private System.Windows.Forms.ContextMenuStrip sortContextMenu;
        private System.Windows.Forms.ToolStripMenuItem sortNameContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortCategoryNameContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortSizeContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortStatusContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortPercentContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortCreateTimeContextMenuItem;
        private System.Windows.Forms.ColumnHeader localPathHeader;
        private System.Windows.Forms.ColumnHeader percentHeader;
    }
}
