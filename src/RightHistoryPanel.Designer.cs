namespace Prilevo.English.Listening.Client
{
    partial class RightHistoryPanel
    {
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RightHistoryPanel));
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.categoryHeader = new System.Windows.Forms.ColumnHeader();
            this.sizeHeader = new System.Windows.Forms.ColumnHeader();
            this.playTimeHeader = new System.Windows.Forms.ColumnHeader();
            this.sortContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sortNameContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortCategoryNameContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSizeContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortPlayTimeContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.playContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.localPathHeader = new System.Windows.Forms.ColumnHeader();
            this.sortContextMenu.SuspendLayout();
            this.listViewContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader,
            this.categoryHeader,
            this.sizeHeader,
            this.playTimeHeader,
            this.localPathHeader});
            this.listView.ContextMenuStrip = this.listViewContextMenu;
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
            this.downloadButton.Enabled = false;
            this.downloadButton.FlatAppearance.BorderSize = 0;
            // 
            // operationButton
            // 
            this.operationButton.FlatAppearance.BorderSize = 0;
            this.operationButton.Click += new System.EventHandler(this.operationButton_Click);
            // 
            // nameHeader
            // 
            this.nameHeader.Tag = "Name";
            this.nameHeader.Text = "Name";
            this.nameHeader.Width = 100;
            // 
            // categoryHeader
            // 
            this.categoryHeader.Tag = "Category";
            this.categoryHeader.Text = "Category";
            this.categoryHeader.Width = 200;
            // 
            // sizeHeader
            // 
            this.sizeHeader.Tag = "Size";
            this.sizeHeader.Text = "Size";
            // 
            // playTimeHeader
            // 
            this.playTimeHeader.Tag = "PlayTime";
            this.playTimeHeader.Text = "Play Time";
            this.playTimeHeader.Width = 100;
            // 
            // sortContextMenu
            // 
            this.sortContextMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(222)))), ((int)(((byte)(231)))));
            this.sortContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortNameContextMenuItem,
            this.sortCategoryNameContextMenuItem,
            this.sortSizeContextMenuItem,
            this.sortPlayTimeContextMenuItem});
            this.sortContextMenu.Name = "sortContextMenu";
            this.sortContextMenu.Size = new System.Drawing.Size(123, 92);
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
            // sortSizeContextMenuItem
            // 
            this.sortSizeContextMenuItem.Name = "sortSizeContextMenuItem";
            this.sortSizeContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.sortSizeContextMenuItem.Tag = "Size";
            this.sortSizeContextMenuItem.Text = "大小";
            this.sortSizeContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // sortPlayTimeContextMenuItem
            // 
            this.sortPlayTimeContextMenuItem.Name = "sortPlayTimeContextMenuItem";
            this.sortPlayTimeContextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.sortPlayTimeContextMenuItem.Tag = "LastPlayTime";
            this.sortPlayTimeContextMenuItem.Text = "播放时间";
            this.sortPlayTimeContextMenuItem.Click += new System.EventHandler(this.sortContextMenuItem_Click);
            // 
            // listViewContextMenu
            // 
            this.listViewContextMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(222)))), ((int)(((byte)(231)))));
            this.listViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playContextMenuItem});
            this.listViewContextMenu.Name = "listViewContextMenu";
            this.listViewContextMenu.Size = new System.Drawing.Size(99, 26);
            this.listViewContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.listViewContextMenu_Opening);
            // 
            // playContextMenuItem
            // 
            this.playContextMenuItem.Name = "playContextMenuItem";
            this.playContextMenuItem.Size = new System.Drawing.Size(98, 22);
            this.playContextMenuItem.Text = "播放";
            this.playContextMenuItem.Click += new System.EventHandler(this.playContextMenuItem_Click);
            // 
            // localPathHeader
            // 
            this.localPathHeader.Text = "文件路径";
            this.localPathHeader.Width = 200;
            // 
            // RightHistoryPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.Name = "RightHistoryPanel";
            this.Controls.SetChildIndex(this.listView, 0);
            this.sortContextMenu.ResumeLayout(false);
            this.listViewContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ColumnHeader nameHeader;
        private System.Windows.Forms.ColumnHeader sizeHeader;
        private System.Windows.Forms.ColumnHeader playTimeHeader;
        private System.Windows.Forms.ContextMenuStrip sortContextMenu;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem sortNameContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortCategoryNameContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortSizeContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortPlayTimeContextMenuItem;
        private System.Windows.Forms.ContextMenuStrip listViewContextMenu;
        private System.Windows.Forms.ToolStripMenuItem playContextMenuItem;
        private System.Windows.Forms.ColumnHeader localPathHeader;
        private System.Windows.Forms.ColumnHeader categoryHeader;

    }
}
