namespace Prilevo.English.Listening.Client
{
    partial class RightPlayingPanel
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
            // The components container owns the tooltip, the translation timer and both context
            // menus, so disposing it releases them with the panel.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RightPlayingPanel));
            this.topPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
            this.hideTextButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.showTextButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.captionLabel = new System.Windows.Forms.Label();
            this.bottomPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
            this.tipLabel = new System.Windows.Forms.Label();
            this.nextSentenceButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.prevSentenceButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.textModeButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.playingModeButton = new Prilevo.Windows.UI.Skin.SkinButton();
            this.playingModeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.continueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sentenceBySentenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.textModeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fullTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textSentenceBySentenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lyricsBox = new Prilevo.English.Listening.Client.Controls.LyricsDisplayBox();
            this.translationTimer = new System.Windows.Forms.Timer(this.components);
            this.topPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.playingModeContextMenu.SuspendLayout();
            this.textModeContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.BackColor = System.Drawing.Color.FromArgb(219, 222, 231);
            this.topPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("topPanel.BackgroundImage")));
            this.topPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.topPanel.Controls.Add(this.hideTextButton);
            this.topPanel.Controls.Add(this.showTextButton);
            this.topPanel.Controls.Add(this.captionLabel);
            this.topPanel.DisableBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.TopBar_Play_D;
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.HighlightBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.TopBar_Play_H;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.NormalBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.TopBar_Play;
            this.topPanel.SelectedBackgroundBitmap = null;
            this.topPanel.Size = new System.Drawing.Size(608, 21);
            this.topPanel.SkinResizable = true;
            this.topPanel.TabIndex = 0;
            this.topPanel.XResizePosition = 165;
            this.topPanel.YResizePosition = 200;
            // 
            // hideTextButton
            // 
            this.hideTextButton.BackColor = System.Drawing.Color.Transparent;
            this.hideTextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.hideTextButton.InitialLocation = new System.Drawing.Point(221, 0);
            this.hideTextButton.InitialSize = new System.Drawing.Size(30, 21);
            this.hideTextButton.Location = new System.Drawing.Point(221, 0);
            this.hideTextButton.Name = "hideTextButton";
            this.hideTextButton.Size = new System.Drawing.Size(30, 21);
            this.hideTextButton.TabIndex = 3;
            this.hideTextButton.UseVisualStyleBackColor = false;
            this.hideTextButton.Click += new System.EventHandler(this.hideTextButton_Click);
            // 
            // showTextButton
            // 
            this.showTextButton.BackColor = System.Drawing.Color.Transparent;
            this.showTextButton.Enabled = false;
            this.showTextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.showTextButton.InitialLocation = new System.Drawing.Point(191, 0);
            this.showTextButton.InitialSize = new System.Drawing.Size(31, 21);
            this.showTextButton.Location = new System.Drawing.Point(191, 0);
            this.showTextButton.Name = "showTextButton";
            this.showTextButton.Size = new System.Drawing.Size(31, 21);
            this.showTextButton.TabIndex = 2;
            this.showTextButton.UseVisualStyleBackColor = false;
            this.showTextButton.Click += new System.EventHandler(this.showTextButton_Click);
            // 
            // captionLabel
            // 
            this.captionLabel.AutoSize = true;
            this.captionLabel.BackColor = System.Drawing.Color.Transparent;
            this.captionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.captionLabel.ForeColor = System.Drawing.Color.White;
            this.captionLabel.Location = new System.Drawing.Point(3, 3);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new System.Drawing.Size(127, 13);
            this.captionLabel.TabIndex = 1;
            this.captionLabel.Text = "当前没有播放任何资料";
            this.captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackColor = System.Drawing.Color.FromArgb(219, 222, 231);
            this.bottomPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bottomPanel.BackgroundImage")));
            this.bottomPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bottomPanel.Controls.Add(this.tipLabel);
            this.bottomPanel.Controls.Add(this.nextSentenceButton);
            this.bottomPanel.Controls.Add(this.prevSentenceButton);
            this.bottomPanel.Controls.Add(this.textModeButton);
            this.bottomPanel.Controls.Add(this.playingModeButton);
            this.bottomPanel.DisableBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.BottomBar_List_D;
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.HighlightBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.BottomBar_Play_H;
            this.bottomPanel.Location = new System.Drawing.Point(0, 421);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.NormalBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.BottomBar_Play;
            this.bottomPanel.SelectedBackgroundBitmap = null;
            this.bottomPanel.Size = new System.Drawing.Size(608, 21);
            this.bottomPanel.SkinResizable = true;
            this.bottomPanel.TabIndex = 1;
            this.bottomPanel.XResizePosition = 165;
            this.bottomPanel.YResizePosition = 200;
            // 
            // tipLabel
            // 
            this.tipLabel.BackColor = System.Drawing.Color.Transparent;
            this.tipLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.tipLabel.ForeColor = System.Drawing.Color.White;
            this.tipLabel.Location = new System.Drawing.Point(169, 0);
            this.tipLabel.Name = "tipLabel";
            this.tipLabel.Size = new System.Drawing.Size(83, 20);
            this.tipLabel.TabIndex = 11;
            this.tipLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nextSentenceButton
            // 
            this.nextSentenceButton.BackColor = System.Drawing.Color.Transparent;
            this.nextSentenceButton.Enabled = false;
            this.nextSentenceButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.nextSentenceButton.InitialLocation = new System.Drawing.Point(292, 0);
            this.nextSentenceButton.InitialSize = new System.Drawing.Size(33, 21);
            this.nextSentenceButton.Location = new System.Drawing.Point(292, 0);
            this.nextSentenceButton.Name = "nextSentenceButton";
            this.nextSentenceButton.Size = new System.Drawing.Size(33, 21);
            this.nextSentenceButton.TabIndex = 8;
            this.nextSentenceButton.UseVisualStyleBackColor = false;
            this.nextSentenceButton.Click += new System.EventHandler(this.nextSentenceButton_Click);
            // 
            // prevSentenceButton
            // 
            this.prevSentenceButton.BackColor = System.Drawing.Color.Transparent;
            this.prevSentenceButton.Enabled = false;
            this.prevSentenceButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.prevSentenceButton.InitialLocation = new System.Drawing.Point(259, 0);
            this.prevSentenceButton.InitialSize = new System.Drawing.Size(32, 21);
            this.prevSentenceButton.Location = new System.Drawing.Point(259, 0);
            this.prevSentenceButton.Name = "prevSentenceButton";
            this.prevSentenceButton.Size = new System.Drawing.Size(32, 21);
            this.prevSentenceButton.TabIndex = 7;
            this.prevSentenceButton.UseVisualStyleBackColor = false;
            this.prevSentenceButton.Click += new System.EventHandler(this.prevSentenceButton_Click);
            // 
            // textModeButton
            // 
            this.textModeButton.BackColor = System.Drawing.Color.Transparent;
            this.textModeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.textModeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.textModeButton.ForeColor = System.Drawing.Color.White;
            this.textModeButton.InitialLocation = new System.Drawing.Point(81, 0);
            this.textModeButton.InitialSize = new System.Drawing.Size(82, 21);
            this.textModeButton.Location = new System.Drawing.Point(81, 0);
            this.textModeButton.Name = "textModeButton";
            this.textModeButton.Size = new System.Drawing.Size(82, 21);
            this.textModeButton.TabIndex = 1;
            this.textModeButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.textModeButton.UseVisualStyleBackColor = false;
            this.textModeButton.Click += new System.EventHandler(this.textModeButton_Click);
            this.textModeButton.MouseEnter += new System.EventHandler(this.textModeButton_MouseEnter);
            this.textModeButton.MouseLeave += new System.EventHandler(this.textModeButton_MouseLeave);
            // 
            // playingModeButton
            // 
            this.playingModeButton.BackColor = System.Drawing.Color.Transparent;
            this.playingModeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.playingModeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.playingModeButton.ForeColor = System.Drawing.Color.White;
            this.playingModeButton.InitialLocation = new System.Drawing.Point(1, 0);
            this.playingModeButton.InitialSize = new System.Drawing.Size(78, 21);
            this.playingModeButton.Location = new System.Drawing.Point(1, 0);
            this.playingModeButton.Name = "playingModeButton";
            this.playingModeButton.Size = new System.Drawing.Size(78, 21);
            this.playingModeButton.TabIndex = 0;
            this.playingModeButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.playingModeButton.UseVisualStyleBackColor = false;
            this.playingModeButton.Click += new System.EventHandler(this.playingModeButton_Click);
            this.playingModeButton.MouseEnter += new System.EventHandler(this.playingModeButton_MouseEnter);
            this.playingModeButton.MouseLeave += new System.EventHandler(this.playingModeButton_MouseLeave);
            // 
            // playingModeContextMenu
            // 
            this.playingModeContextMenu.BackColor = System.Drawing.Color.FromArgb(219, 222, 231);
            this.playingModeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.continueMenuItem,
            this.sentenceBySentenceMenuItem});
            this.playingModeContextMenu.Name = "playModeContextMenu";
            this.playingModeContextMenu.Size = new System.Drawing.Size(123, 48);
            // 
            // continueMenuItem
            // 
            this.continueMenuItem.Name = "continueMenuItem";
            this.continueMenuItem.Size = new System.Drawing.Size(122, 22);
            this.continueMenuItem.Text = "连续播放";
            this.continueMenuItem.Click += new System.EventHandler(this.continueMenuItem_Click);
            // 
            // sentenceBySentenceMenuItem
            // 
            this.sentenceBySentenceMenuItem.Name = "sentenceBySentenceMenuItem";
            this.sentenceBySentenceMenuItem.Size = new System.Drawing.Size(122, 22);
            this.sentenceBySentenceMenuItem.Text = "逐句播放";
            this.sentenceBySentenceMenuItem.Click += new System.EventHandler(this.sentenceBySentenceMenuItem_Click);
            // 
            // textModeContextMenu
            // 
            this.textModeContextMenu.BackColor = System.Drawing.Color.FromArgb(219, 222, 231);
            this.textModeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fullTextMenuItem,
            this.textSentenceBySentenceMenuItem});
            this.textModeContextMenu.Name = "playModeContextMenu";
            this.textModeContextMenu.Size = new System.Drawing.Size(123, 48);
            // 
            // fullTextMenuItem
            // 
            this.fullTextMenuItem.Name = "fullTextMenuItem";
            this.fullTextMenuItem.Size = new System.Drawing.Size(122, 22);
            this.fullTextMenuItem.Text = "全文文稿";
            this.fullTextMenuItem.Click += new System.EventHandler(this.fullTextMenuItem_Click);
            // 
            // textSentenceBySentenceMenuItem
            // 
            this.textSentenceBySentenceMenuItem.Name = "textSentenceBySentenceMenuItem";
            this.textSentenceBySentenceMenuItem.Size = new System.Drawing.Size(122, 22);
            this.textSentenceBySentenceMenuItem.Text = "逐句文稿";
            this.textSentenceBySentenceMenuItem.Click += new System.EventHandler(this.textSentenceBySentenceMenuItem_Click);
            // 
            // lyricsBox
            // 
            this.lyricsBox.BackColor = System.Drawing.Color.FromArgb(59, 80, 101);
            this.lyricsBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lyricsBox.FocusColor = System.Drawing.Color.FromArgb(8, 196, 255);
            this.lyricsBox.FocusSentenceIndex = -1;
            this.lyricsBox.FocusTime = ((uint)(0u));
            this.lyricsBox.FollowingMode = false;
            this.lyricsBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lyricsBox.ForeColor = System.Drawing.Color.White;
            this.lyricsBox.Location = new System.Drawing.Point(3, 27);
            this.lyricsBox.Lyrics = "";
            this.lyricsBox.MaxLength = 0;
            this.lyricsBox.Name = "lyricsBox";
            this.lyricsBox.ReadOnly = true;
            this.lyricsBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.lyricsBox.SentenceBySentence = false;
            this.lyricsBox.Size = new System.Drawing.Size(605, 388);
            this.lyricsBox.TabIndex = 2;
            this.lyricsBox.Text = "";
            this.lyricsBox.FocusSentenceIndexChanged += new System.EventHandler(this.lyricsBox_FocusSentenceIndexChanged);
            this.lyricsBox.MouseLeave += new System.EventHandler(this.lyricsBox_MouseLeave);
            this.lyricsBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lyricsBox_MouseMove);
            // 
            // translationTimer
            // 
            this.translationTimer.Interval = 600;
            this.translationTimer.Tick += new System.EventHandler(this.translationTimer_Tick);
            // 
            // RightPlayingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lyricsBox);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "RightPlayingPanel";
            this.Size = new System.Drawing.Size(608, 442);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.playingModeContextMenu.ResumeLayout(false);
            this.textModeContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Prilevo.Windows.UI.Skin.SkinPanel topPanel;
        private Prilevo.Windows.UI.Skin.SkinPanel bottomPanel;
        internal System.Windows.Forms.Label captionLabel;
        private Prilevo.Windows.UI.Skin.SkinButton playingModeButton;
        private System.Windows.Forms.ContextMenuStrip playingModeContextMenu;
        private System.Windows.Forms.ToolStripMenuItem continueMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sentenceBySentenceMenuItem;
        private System.Windows.Forms.ToolTip toolTip;
        private Prilevo.Windows.UI.Skin.SkinButton textModeButton;
        private System.Windows.Forms.ContextMenuStrip textModeContextMenu;
        private System.Windows.Forms.ToolStripMenuItem fullTextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textSentenceBySentenceMenuItem;
        /// <summary>
        /// The designer sets FocusSentenceIndex to -1, so no sentence has focus until text is
        /// loaded.
        /// </summary>
        internal Controls.LyricsDisplayBox lyricsBox;
        private Prilevo.Windows.UI.Skin.SkinButton showTextButton;
        private Prilevo.Windows.UI.Skin.SkinButton hideTextButton;
        protected Prilevo.Windows.UI.Skin.SkinButton nextSentenceButton;
        protected Prilevo.Windows.UI.Skin.SkinButton prevSentenceButton;
        /// <summary>
        /// Its 600 ms interval is the hover delay before a translation lookup, and mouse moves
        /// restart it.
        /// </summary>
        private System.Windows.Forms.Timer translationTimer;
        protected System.Windows.Forms.Label tipLabel;
    }
}
