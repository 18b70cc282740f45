namespace Prilevo.English.Listening.Client
{
    partial class RightListPanel
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RightListPanel));
            this.listView = new System.Windows.Forms.ListView();
            this.largeImageList = new System.Windows.Forms.ImageList(this.components);
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.bottomPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
            this.operationButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.pageLabel = new System.Windows.Forms.Label();
            this.sortButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.nextPageButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.prevPageButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.topPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
            this.playButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.downloadButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.upFolderButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.detailButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.largeIconButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.captionLabel = new System.Windows.Forms.Label();
            this.bottomPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(80)))), ((int)(((byte)(101)))));
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.listView.ForeColor = System.Drawing.Color.White;
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.HideSelection = false;
            this.listView.LargeImageList = this.largeImageList;
            this.listView.Location = new System.Drawing.Point(3, 27);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.ShowItemToolTips = true;
            this.listView.Size = new System.Drawing.Size(652, 389);
            this.listView.SmallImageList = this.smallImageList;
            this.listView.TabIndex = 5;
            this.listView.UseCompatibleStateImageBehavior = false;
            // 
            // largeImageList
            // 
            this.largeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.largeImageList.ImageSize = new System.Drawing.Size(51, 32);
            this.largeImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // smallImageList
            // 
            this.smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.smallImageList.ImageSize = new System.Drawing.Size(22, 14);
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bottomPanel.BackgroundImage")));
            this.bottomPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bottomPanel.Controls.Add(this.operationButton);
            this.bottomPanel.Controls.Add(this.pageLabel);
            this.bottomPanel.Controls.Add(this.sortButton);
            this.bottomPanel.Controls.Add(this.nextPageButton);
            this.bottomPanel.Controls.Add(this.prevPageButton);
            this.bottomPanel.DisableBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.BottomBar_List_D;
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.HighlightBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.BottomBar_List_H;
            this.bottomPanel.Location = new System.Drawing.Point(0, 422);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.NormalBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.BottomBar_List;
            this.bottomPanel.SelectedBackgroundBitmap = null;
            this.bottomPanel.Size = new System.Drawing.Size(655, 21);
            this.bottomPanel.SkinResizable = true;
            this.bottomPanel.TabIndex = 4;
            this.bottomPanel.XResizePosition = 165;
            this.bottomPanel.YResizePosition = 200;
            // 
            // operationButton
            // 
            this.operationButton.BackColor = System.Drawing.Color.Transparent;
            this.operationButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.operationButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.operationButton.ForeColor = System.Drawing.Color.White;
            this.operationButton.InitialLocation = new System.Drawing.Point(81, 0);
            this.operationButton.InitialSize = new System.Drawing.Size(80, 21);
            this.operationButton.Location = new System.Drawing.Point(81, 0);
            this.operationButton.Name = "operationButton";
            this.operationButton.Size = new System.Drawing.Size(80, 21);
            this.operationButton.TabIndex = 11;
            this.operationButton.Text = "操作";
            this.operationButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.operationButton.UseVisualStyleBackColor = false;
            this.operationButton.MouseLeave += new System.EventHandler(this.operationButton_MouseLeave);
            this.operationButton.MouseEnter += new System.EventHandler(this.operationButton_MouseEnter);
            // 
            // pageLabel
            // 
            this.pageLabel.BackColor = System.Drawing.Color.Transparent;
            this.pageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.pageLabel.ForeColor = System.Drawing.Color.White;
            this.pageLabel.Location = new System.Drawing.Point(210, 0);
            this.pageLabel.Name = "pageLabel";
            this.pageLabel.Size = new System.Drawing.Size(40, 20);
            this.pageLabel.TabIndex = 10;
            this.pageLabel.Text = "分页";
            this.pageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sortButton
            // 
            this.sortButton.BackColor = System.Drawing.Color.Transparent;
            this.sortButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sortButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.sortButton.ForeColor = System.Drawing.Color.White;
            this.sortButton.InitialLocation = new System.Drawing.Point(1, 0);
            this.sortButton.InitialSize = new System.Drawing.Size(77, 21);
            this.sortButton.Location = new System.Drawing.Point(1, 0);
            this.sortButton.Name = "sortButton";
            this.sortButton.Size = new System.Drawing.Size(77, 21);
            this.sortButton.TabIndex = 8;
            this.sortButton.Text = "排序";
            this.sortButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.sortButton.UseVisualStyleBackColor = false;
            this.sortButton.MouseLeave += new System.EventHandler(this.sortButton_MouseLeave);
            this.sortButton.MouseEnter += new System.EventHandler(this.sortButton_MouseEnter);
            // 
            // nextPageButton
            // 
            this.nextPageButton.BackColor = System.Drawing.Color.Transparent;
            this.nextPageButton.Enabled = false;
            this.nextPageButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.nextPageButton.InitialLocation = new System.Drawing.Point(292, 0);
            this.nextPageButton.InitialSize = new System.Drawing.Size(33, 21);
            this.nextPageButton.Location = new System.Drawing.Point(292, 0);
            this.nextPageButton.Name = "nextPageButton";
            this.nextPageButton.Size = new System.Drawing.Size(33, 21);
            this.nextPageButton.TabIndex = 6;
            this.nextPageButton.UseVisualStyleBackColor = false;
            // 
            // prevPageButton
            // 
            this.prevPageButton.BackColor = System.Drawing.Color.Transparent;
            this.prevPageButton.Enabled = false;
            this.prevPageButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.prevPageButton.InitialLocation = new System.Drawing.Point(259, 0);
            this.prevPageButton.InitialSize = new System.Drawing.Size(32, 21);
            this.prevPageButton.Location = new System.Drawing.Point(259, 0);
            this.prevPageButton.Name = "prevPageButton";
            this.prevPageButton.Size = new System.Drawing.Size(32, 21);
            this.prevPageButton.TabIndex = 5;
            this.prevPageButton.UseVisualStyleBackColor = false;
            // 
            // topPanel
            // 
            this.topPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("topPanel.BackgroundImage")));
            this.topPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.topPanel.Controls.Add(this.playButton);
            this.topPanel.Controls.Add(this.downloadButton);
            this.topPanel.Controls.Add(this.upFolderButton);
            this.topPanel.Controls.Add(this.detailButton);
            this.topPanel.Controls.Add(this.largeIconButton);
            this.topPanel.Controls.Add(this.captionLabel);
            this.topPanel.DisableBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.TopBar_List_D;
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.HighlightBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.TopBar_List_H;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.NormalBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.TopBar_List;
            this.topPanel.SelectedBackgroundBitmap = null;
            this.topPanel.Size = new System.Drawing.Size(655, 21);
            this.topPanel.SkinResizable = true;
            this.topPanel.TabIndex = 3;
            this.topPanel.XResizePosition = 80;
            this.topPanel.YResizePosition = 200;
            // 
            // playButton
            // 
            this.playButton.BackColor = System.Drawing.Color.Transparent;
            this.playButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.playButton.InitialLocation = new System.Drawing.Point(130, 0);
            this.playButton.InitialSize = new System.Drawing.Size(28, 21);
            this.playButton.Location = new System.Drawing.Point(130, 0);
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(28, 21);
            this.playButton.TabIndex = 5;
            this.playButton.UseVisualStyleBackColor = false;
            // 
            // downloadButton
            // 
            this.downloadButton.BackColor = System.Drawing.Color.Transparent;
            this.downloadButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.downloadButton.InitialLocation = new System.Drawing.Point(97, 0);
            this.downloadButton.InitialSize = new System.Drawing.Size(30, 21);
            this.downloadButton.Location = new System.Drawing.Point(97, 0);
            this.downloadButton.Name = "downloadButton";
            this.downloadButton.Size = new System.Drawing.Size(30, 21);
            this.downloadButton.TabIndex = 4;
            this.downloadButton.UseVisualStyleBackColor = false;
            // 
            // upFolderButton
            // 
            this.upFolderButton.BackColor = System.Drawing.Color.Transparent;
            this.upFolderButton.Enabled = false;
            this.upFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.upFolderButton.InitialLocation = new System.Drawing.Point(161, 0);
            this.upFolderButton.InitialSize = new System.Drawing.Size(28, 21);
            this.upFolderButton.Location = new System.Drawing.Point(161, 0);
            this.upFolderButton.Name = "upFolderButton";
            this.upFolderButton.Size = new System.Drawing.Size(28, 21);
            this.upFolderButton.TabIndex = 3;
            this.upFolderButton.UseVisualStyleBackColor = false;
            // 
            // detailButton
            // 
            this.detailButton.BackColor = System.Drawing.Color.Transparent;
            this.detailButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.detailButton.InitialLocation = new System.Drawing.Point(222, 0);
            this.detailButton.InitialSize = new System.Drawing.Size(29, 21);
            this.detailButton.Location = new System.Drawing.Point(222, 0);
            this.detailButton.Name = "detailButton";
            this.detailButton.Size = new System.Drawing.Size(29, 21);
            this.detailButton.TabIndex = 2;
            this.detailButton.UseVisualStyleBackColor = false;
            this.detailButton.Click += new System.EventHandler(this.detailButton_Click);
            // 
            // largeIconButton
            // 
            this.largeIconButton.BackColor = System.Drawing.Color.Transparent;
            this.largeIconButton.Enabled = false;
            this.largeIconButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.largeIconButton.InitialLocation = new System.Drawing.Point(192, 0);
            this.largeIconButton.InitialSize = new System.Drawing.Size(28, 21);
            this.largeIconButton.Location = new System.Drawing.Point(192, 0);
            this.largeIconButton.Name = "largeIconButton";
            this.largeIconButton.Size = new System.Drawing.Size(28, 21);
            this.largeIconButton.TabIndex = 1;
            this.largeIconButton.UseVisualStyleBackColor = false;
            this.largeIconButton.Click += new System.EventHandler(this.largeIconButton_Click);
            // 
            // captionLabel
            // 
            this.captionLabel.AutoSize = true;
            this.captionLabel.BackColor = System.Drawing.Color.Transparent;
            this.captionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.captionLabel.ForeColor = System.Drawing.Color.White;
            this.captionLabel.Location = new System.Drawing.Point(3, 4);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new System.Drawing.Size(31, 13);
            this.captionLabel.TabIndex = 0;
            this.captionLabel.Text = "列表";
            this.captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RightListPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "RightListPanel";
            this.Size = new System.Drawing.Size(655, 443);
            this.bottomPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Windows.UI.Skin.SkinPanel bottomPanel;
        private Windows.UI.Skin.SkinPanel topPanel;
        private Windows.UI.Skin.SkinButton detailButton;
        private Windows.UI.Skin.SkinButton largeIconButton;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label captionLabel;
        protected System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ImageList smallImageList;
        protected Windows.UI.Skin.SkinButton upFolderButton;
        protected Windows.UI.Skin.SkinButton nextPageButton;
        protected Windows.UI.Skin.SkinButton prevPageButton;
        private System.Windows.Forms.ImageList largeImageList;
        protected Windows.UI.Skin.SkinButton sortButton;
        protected System.Windows.Forms.Label pageLabel;
        protected Windows.UI.Skin.SkinButton playButton;
        protected Windows.UI.Skin.SkinButton downloadButton;
        protected Windows.UI.Skin.SkinButton operationButton;

    }
}
