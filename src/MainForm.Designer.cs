using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Prilevo.Net;
using Prilevo.Windows.UI.Skin;
using Prilevo.English.Listening.Client.Properties;
using Prilevo.English.Listening.Client.Controls;

namespace Prilevo.English.Listening.Client
{
    partial class MainForm
    {
        private IContainer components;
        internal SkinButton closeButton;
        internal SkinButton maximizeButton;
        internal SkinButton minimizeButton;
        internal RightPlayingPanel rightPlayingPanel;
        internal RightDownloadPanel rightDownloadPanel;
        internal RightHistoryPanel rightHistoryPanel;
        internal RightResourcePanel rightResourcePanel;
        internal LeftPanel leftPanel;
        internal SkinPanel splitPanel;
        internal SkinButton splitButton;
        internal SplitContainer splitContainer;
        internal BottomPlayingPanel bottomPlayingPanel;
        internal TopUserPanel topUserPanel;
        private Label captionLabel;
        private SkinPanel captionPanel;
        internal SkinButton menuButton;
        private ToolTip toolTip;
        private InternetConnectionInspector internetConnectionInspector;
        private ContextMenuStrip mainMenu;
        private ToolStripMenuItem settingsMenuItem;
        private ToolStripMenuItem loginMenuItem;
        private ToolStripMenuItem visitSiteMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem feedBackMenuItem;
        private SkinButton captionButton;
        private TopAdPanel topAdPanel;
        private ToolStripMenuItem dutyMenuItem;

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.splitContainer = new SplitContainer();
            this.splitPanel = new SkinPanel();
            this.splitButton = new SkinButton();
            this.leftPanel = new LeftPanel();
            this.rightResourcePanel = new RightResourcePanel();
            this.rightHistoryPanel = new RightHistoryPanel();
            this.rightDownloadPanel = new RightDownloadPanel();
            this.rightPlayingPanel = new RightPlayingPanel();
            this.toolTip = new ToolTip(this.components);
            this.internetConnectionInspector = new InternetConnectionInspector();
            this.mainMenu = new ContextMenuStrip(this.components);
            this.loginMenuItem = new ToolStripMenuItem();
            this.visitSiteMenuItem = new ToolStripMenuItem();
            this.helpMenuItem = new ToolStripMenuItem();
            this.feedBackMenuItem = new ToolStripMenuItem();
            this.settingsMenuItem = new ToolStripMenuItem();
            this.captionPanel = new SkinPanel();
            this.captionButton = new SkinButton();
            this.menuButton = new SkinButton();
            this.captionLabel = new Label();
            this.closeButton = new SkinButton();
            this.maximizeButton = new SkinButton();
            this.minimizeButton = new SkinButton();
            this.topUserPanel = new TopUserPanel();
            this.topAdPanel = new TopAdPanel();
            this.bottomPlayingPanel = new BottomPlayingPanel();
            this.dutyMenuItem = new ToolStripMenuItem();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.splitPanel.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.captionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.FixedPanel = FixedPanel.Panel1;
            this.splitContainer.Location = new Point(3, 183);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.BackColor = Color.FromArgb(219, 222, 231);
            this.splitContainer.Panel1.BackgroundImageLayout = ImageLayout.None;
            this.splitContainer.Panel1.Controls.Add(this.splitPanel);
            this.splitContainer.Panel1.Controls.Add(this.leftPanel);
            this.splitContainer.Panel1.Resize += new System.EventHandler(this.splitContainer_Panel1_Resize);
            this.splitContainer.Panel2.Controls.Add(this.rightResourcePanel);
            this.splitContainer.Panel2.Controls.Add(this.rightHistoryPanel);
            this.splitContainer.Panel2.Controls.Add(this.rightDownloadPanel);
            this.splitContainer.Panel2.Controls.Add(this.rightPlayingPanel);
            this.splitContainer.Panel2.Resize += new System.EventHandler(this.splitContainer_Panel2_Resize);
            this.splitContainer.Size = new Size(785, 277);
            this.splitContainer.SplitterDistance = 295;
            this.splitContainer.SplitterWidth = 3;
            this.splitContainer.TabIndex = 9;
            // 
            // splitPanel
            // 
            this.splitPanel.BackgroundImage = ((Image)(resources.GetObject("splitPanel.BackgroundImage")));
            this.splitPanel.BackgroundImageLayout = ImageLayout.None;
            this.splitPanel.Controls.Add(this.splitButton);
            this.splitPanel.DisableBackgroundBitmap = null;
            this.splitPanel.HighlightBackgroundBitmap = Resources.SplitButton_Back_H;
            this.splitPanel.Location = new Point(276, 112);
            this.splitPanel.Name = "splitPanel";
            this.splitPanel.NormalBackgroundBitmap = Resources.SplitButton_Back;
            this.splitPanel.SelectedBackgroundBitmap = null;
            this.splitPanel.Size = new Size(5, 48);
            this.splitPanel.SkinResizable = false;
            this.splitPanel.TabIndex = 1;
            this.splitPanel.XResizePosition = 0;
            this.splitPanel.YResizePosition = 0;
            // 
            // splitButton
            // 
            this.splitButton.BackColor = Color.Transparent;
            this.splitButton.BackgroundImageLayout = ImageLayout.None;
            this.splitButton.FlatStyle = FlatStyle.Flat;
            this.splitButton.InitialLocation = new Point(0, 0);
            this.splitButton.InitialSize = new Size(5, 48);
            this.splitButton.Location = new Point(0, 0);
            this.splitButton.Name = "splitButton";
            this.splitButton.Size = new Size(5, 48);
            this.splitButton.TabIndex = 0;
            this.splitButton.UseVisualStyleBackColor = false;
            this.splitButton.Click += new System.EventHandler(this.splitButton_Click);
            // 
            // leftPanel
            // 
            this.leftPanel.Dock = DockStyle.Left;
            this.leftPanel.Location = new Point(0, 0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new Size(271, 277);
            this.leftPanel.TabIndex = 0;
            // 
            // rightResourcePanel
            // 
            this.rightResourcePanel.BackColor = Color.Transparent;
            this.rightResourcePanel.Caption = "资料列表";
            this.rightResourcePanel.Location = new Point(234, 156);
            this.rightResourcePanel.Margin = new Padding(48, 22, 48, 22);
            this.rightResourcePanel.Name = "rightResourcePanel";
            this.rightResourcePanel.Size = new Size(241, 105);
            this.rightResourcePanel.TabIndex = 3;
            // 
            // rightHistoryPanel
            // 
            this.rightHistoryPanel.BackColor = Color.Transparent;
            this.rightHistoryPanel.Caption = "播放历史";
            this.rightHistoryPanel.Location = new Point(234, 17);
            this.rightHistoryPanel.Margin = new Padding(48, 22, 48, 22);
            this.rightHistoryPanel.Name = "rightHistoryPanel";
            this.rightHistoryPanel.Size = new Size(241, 133);
            this.rightHistoryPanel.TabIndex = 2;
            // 
            // rightDownloadPanel
            // 
            this.rightDownloadPanel.BackColor = Color.Transparent;
            this.rightDownloadPanel.Caption = "下载记录";
            this.rightDownloadPanel.Location = new Point(3, 17);
            this.rightDownloadPanel.Margin = new Padding(48, 22, 48, 22);
            this.rightDownloadPanel.Name = "rightDownloadPanel";
            this.rightDownloadPanel.Size = new Size(225, 133);
            this.rightDownloadPanel.TabIndex = 1;
            // 
            // rightPlayingPanel
            // 
            this.rightPlayingPanel.BackColor = Color.Transparent;
            this.rightPlayingPanel.Location = new Point(3, 156);
            this.rightPlayingPanel.Name = "rightPlayingPanel";
            this.rightPlayingPanel.Size = new Size(225, 105);
            this.rightPlayingPanel.TabIndex = 0;
            // 
            // internetConnectionInspector
            // 
            this.internetConnectionInspector.ConnectionStatusChanged += new System.EventHandler(this.internetConnectionInspector_ConnectionStatusChanged);
            // 
            // mainMenu
            // 
            this.mainMenu.BackColor = Color.FromArgb(219, 222, 231);
            this.mainMenu.Items.AddRange(new ToolStripItem[] {
                this.loginMenuItem,
                this.visitSiteMenuItem,
                this.helpMenuItem,
                this.feedBackMenuItem,
                this.dutyMenuItem,
                this.settingsMenuItem});
            this.mainMenu.Name = "contextMenu";
            this.mainMenu.Size = new Size(171, 158);
            // 
            // loginMenuItem
            // 
            this.loginMenuItem.Name = "loginMenuItem";
            this.loginMenuItem.Size = new Size(170, 22);
            this.loginMenuItem.Text = "登录...";
            this.loginMenuItem.Click += new System.EventHandler(this.loginMenuItem_Click);
            // 
            // visitSiteMenuItem
            // 
            this.visitSiteMenuItem.Name = "visitSiteMenuItem";
            this.visitSiteMenuItem.Size = new Size(170, 22);
            this.visitSiteMenuItem.Text = "访问英棒学习网...";
            this.visitSiteMenuItem.Click += new System.EventHandler(this.visitSiteMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new Size(170, 22);
            this.helpMenuItem.Text = "帮助中心...";
            this.helpMenuItem.Click += new System.EventHandler(this.helpMenuItem_Click);
            // 
            // feedBackMenuItem
            // 
            this.feedBackMenuItem.Name = "feedBackMenuItem";
            this.feedBackMenuItem.Size = new Size(170, 22);
            this.feedBackMenuItem.Text = "填写反馈...";
            this.feedBackMenuItem.Click += new System.EventHandler(this.feedBackMenuItem_Click);
            // 
            // settingsMenuItem
            // 
            this.settingsMenuItem.Name = "settingsMenuItem";
            this.settingsMenuItem.Size = new Size(170, 22);
            this.settingsMenuItem.Text = "设置...";
            this.settingsMenuItem.Click += new System.EventHandler(this.settingsMenuItem_Click);
            // 
            // captionPanel
            // 
            this.captionPanel.BackgroundImage = ((Image)(resources.GetObject("captionPanel.BackgroundImage")));
            this.captionPanel.BackgroundImageLayout = ImageLayout.None;
            this.captionPanel.Controls.Add(this.captionButton);
            this.captionPanel.Controls.Add(this.menuButton);
            this.captionPanel.Controls.Add(this.captionLabel);
            this.captionPanel.Controls.Add(this.closeButton);
            this.captionPanel.Controls.Add(this.maximizeButton);
            this.captionPanel.Controls.Add(this.minimizeButton);
            this.captionPanel.DisableBackgroundBitmap = null;
            this.captionPanel.HighlightBackgroundBitmap = Resources.CaptionBar_H;
            this.captionPanel.Location = new Point(2, 1);
            this.captionPanel.Name = "captionPanel";
            this.captionPanel.NormalBackgroundBitmap = Resources.CaptionBar;
            this.captionPanel.SelectedBackgroundBitmap = null;
            this.captionPanel.Size = new Size(600, 27);
            this.captionPanel.SkinResizable = true;
            this.captionPanel.TabIndex = 7;
            this.captionPanel.XResizePosition = 500;
            this.captionPanel.YResizePosition = 200;
            this.captionPanel.DoubleClick += new System.EventHandler(this.captionPanel_DoubleClick);
            // 
            // captionButton
            // 
            this.captionButton.BackColor = Color.Transparent;
            this.captionButton.FlatStyle = FlatStyle.Flat;
            this.captionButton.InitialLocation = new Point(10, 0);
            this.captionButton.InitialSize = new Size(25, 25);
            this.captionButton.Location = new Point(10, 0);
            this.captionButton.Name = "captionButton";
            this.captionButton.Size = new Size(25, 25);
            this.captionButton.TabIndex = 5;
            this.captionButton.UseVisualStyleBackColor = false;
            this.captionButton.Click += new System.EventHandler(this.captionButton_Click);
            // 
            // menuButton
            // 
            this.menuButton.BackColor = Color.Transparent;
            this.menuButton.BackgroundImageLayout = ImageLayout.None;
            this.menuButton.FlatStyle = FlatStyle.Flat;
            this.menuButton.InitialLocation = new Point(506, 3);
            this.menuButton.InitialSize = new Size(18, 18);
            this.menuButton.Location = new Point(506, 3);
            this.menuButton.Name = "menuButton";
            this.menuButton.Size = new Size(18, 18);
            this.menuButton.TabIndex = 4;
            this.menuButton.UseVisualStyleBackColor = false;
            this.menuButton.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // captionLabel
            // 
            this.captionLabel.AutoSize = true;
            this.captionLabel.BackColor = Color.Transparent;
            this.captionLabel.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(134)));
            this.captionLabel.Location = new Point(41, 5);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new Size(72, 16);
            this.captionLabel.TabIndex = 3;
            this.captionLabel.Text = "英棒听力";
            // 
            // closeButton
            // 
            this.closeButton.BackColor = Color.Transparent;
            this.closeButton.BackgroundImageLayout = ImageLayout.None;
            this.closeButton.FlatStyle = FlatStyle.Flat;
            this.closeButton.InitialLocation = new Point(565, 3);
            this.closeButton.InitialSize = new Size(18, 18);
            this.closeButton.Location = new Point(565, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(18, 18);
            this.closeButton.TabIndex = 2;
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // maximizeButton
            // 
            this.maximizeButton.BackColor = Color.Transparent;
            this.maximizeButton.BackgroundImageLayout = ImageLayout.None;
            this.maximizeButton.FlatStyle = FlatStyle.Flat;
            this.maximizeButton.InitialLocation = new Point(546, 3);
            this.maximizeButton.InitialSize = new Size(18, 18);
            this.maximizeButton.Location = new Point(546, 3);
            this.maximizeButton.Name = "maximizeButton";
            this.maximizeButton.Size = new Size(18, 18);
            this.maximizeButton.TabIndex = 1;
            this.maximizeButton.UseVisualStyleBackColor = false;
            this.maximizeButton.Click += new System.EventHandler(this.maximizeButton_Click);
            // 
            // minimizeButton
            // 
            this.minimizeButton.BackColor = Color.Transparent;
            this.minimizeButton.BackgroundImageLayout = ImageLayout.None;
            this.minimizeButton.FlatStyle = FlatStyle.Flat;
            this.minimizeButton.InitialLocation = new Point(526, 3);
            this.minimizeButton.InitialSize = new Size(18, 18);
            this.minimizeButton.Location = new Point(526, 3);
            this.minimizeButton.Name = "minimizeButton";
            this.minimizeButton.Size = new Size(18, 18);
            this.minimizeButton.TabIndex = 0;
            this.minimizeButton.UseVisualStyleBackColor = false;
            this.minimizeButton.Click += new System.EventHandler(this.minimizeButton_Click);
            // 
            // topUserPanel
            // 
            this.topUserPanel.BackColor = Color.Transparent;
            this.topUserPanel.Location = new Point(0, 130);
            this.topUserPanel.Name = "topUserPanel";
            this.topUserPanel.Size = new Size(680, 47);
            this.topUserPanel.TabIndex = 14;
            // 
            // topAdPanel
            // 
            this.topAdPanel.Location = new Point(0, 29);
            this.topAdPanel.Name = "topAdPanel";
            this.topAdPanel.Size = new Size(702, 100);
            this.topAdPanel.TabIndex = 15;
            // 
            // bottomPlayingPanel
            // 
            this.bottomPlayingPanel.BackColor = Color.Transparent;
            this.bottomPlayingPanel.Location = new Point(12, 466);
            this.bottomPlayingPanel.Name = "bottomPlayingPanel";
            this.bottomPlayingPanel.Size = new Size(750, 101);
            this.bottomPlayingPanel.TabIndex = 13;
            // 
            // dutyMenuItem
            // 
            this.dutyMenuItem.Name = "dutyMenuItem";
            this.dutyMenuItem.Size = new Size(170, 22);
            this.dutyMenuItem.Text = "免责声明...";
            this.dutyMenuItem.Click += new System.EventHandler(this.dutyMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(88, 88, 88);
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.topUserPanel);
            this.Controls.Add(this.topAdPanel);
            this.Controls.Add(this.bottomPlayingPanel);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.captionPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(800, 600);
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "英棒听力";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.splitPanel.ResumeLayout(false);
            this.mainMenu.ResumeLayout(false);
            this.captionPanel.ResumeLayout(false);
            this.captionPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
