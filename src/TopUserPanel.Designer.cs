namespace Prilevo.English.Listening.Client
{
	partial class TopUserPanel
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopUserPanel));
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.userPanel = new Prilevo.Windows.UI.Skin.SkinPanel();
			this.commendButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.visitSiteButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.loginButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.searchButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.personalButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.feedBackButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.helpButton = new Prilevo.Windows.UI.Skin.SkinButton();
			this.balanceLabel = new System.Windows.Forms.Label();
			this.searchTextBox = new System.Windows.Forms.TextBox();
			this.userPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// userPanel
			// 
			this.userPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("userPanel.BackgroundImage")));
			this.userPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.userPanel.Controls.Add(this.commendButton);
			this.userPanel.Controls.Add(this.visitSiteButton);
			this.userPanel.Controls.Add(this.loginButton);
			this.userPanel.Controls.Add(this.searchButton);
			this.userPanel.Controls.Add(this.personalButton);
			this.userPanel.Controls.Add(this.feedBackButton);
			this.userPanel.Controls.Add(this.helpButton);
			this.userPanel.Controls.Add(this.balanceLabel);
			this.userPanel.Controls.Add(this.searchTextBox);
			this.userPanel.DisableBackgroundBitmap = null;
			this.userPanel.HighlightBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.UserPanel_H;
			this.userPanel.Location = new System.Drawing.Point(0, 0);
			this.userPanel.Name = "userPanel";
			this.userPanel.NormalBackgroundBitmap = global::Prilevo.English.Listening.Client.Properties.Resources.UserPanel;
			this.userPanel.SelectedBackgroundBitmap = null;
			this.userPanel.Size = new System.Drawing.Size(750, 47);
			this.userPanel.SkinResizable = true;
			this.userPanel.TabIndex = 12;
			this.userPanel.XResizePosition = 525;
			this.userPanel.YResizePosition = 200;
			// 
			// commendButton
			// 
			this.commendButton.BackColor = System.Drawing.Color.Transparent;
			this.commendButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.commendButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.commendButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.commendButton.InitialLocation = new System.Drawing.Point(430, 1);
			this.commendButton.InitialSize = new System.Drawing.Size(88, 45);
			this.commendButton.Location = new System.Drawing.Point(430, 1);
			this.commendButton.Name = "commendButton";
			this.commendButton.Size = new System.Drawing.Size(88, 45);
			this.commendButton.TabIndex = 27;
			this.commendButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.commendButton.UseVisualStyleBackColor = false;
			this.commendButton.Click += new System.EventHandler(this.commendButton_Click);
			// 
			// visitSiteButton
			// 
			this.visitSiteButton.BackColor = System.Drawing.Color.Transparent;
			this.visitSiteButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.visitSiteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.visitSiteButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.visitSiteButton.InitialLocation = new System.Drawing.Point(140, 1);
			this.visitSiteButton.InitialSize = new System.Drawing.Size(117, 45);
			this.visitSiteButton.Location = new System.Drawing.Point(140, 1);
			this.visitSiteButton.Name = "visitSiteButton";
			this.visitSiteButton.Size = new System.Drawing.Size(117, 45);
			this.visitSiteButton.TabIndex = 26;
			this.visitSiteButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.visitSiteButton.UseVisualStyleBackColor = false;
			this.visitSiteButton.Click += new System.EventHandler(this.visitSiteButton_Click);
			// 
			// loginButton
			// 
			this.loginButton.BackColor = System.Drawing.Color.Transparent;
			this.loginButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.loginButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.loginButton.InitialLocation = new System.Drawing.Point(48, 5);
			this.loginButton.InitialSize = new System.Drawing.Size(90, 23);
			this.loginButton.Location = new System.Drawing.Point(48, 5);
			this.loginButton.Name = "loginButton";
			this.loginButton.Size = new System.Drawing.Size(90, 23);
			this.loginButton.TabIndex = 25;
			this.loginButton.Text = "点击登录";
			this.loginButton.UseVisualStyleBackColor = false;
			this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
			// 
			// searchButton
			// 
			this.searchButton.BackColor = System.Drawing.Color.Transparent;
			this.searchButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.searchButton.InitialLocation = new System.Drawing.Point(571, 12);
			this.searchButton.InitialSize = new System.Drawing.Size(27, 27);
			this.searchButton.Location = new System.Drawing.Point(571, 12);
			this.searchButton.Name = "searchButton";
			this.searchButton.Size = new System.Drawing.Size(27, 27);
			this.searchButton.TabIndex = 24;
			this.searchButton.UseVisualStyleBackColor = false;
			this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
			// 
			// personalButton
			// 
			this.personalButton.BackColor = System.Drawing.Color.Transparent;
			this.personalButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.personalButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.personalButton.InitialLocation = new System.Drawing.Point(11, 10);
			this.personalButton.InitialSize = new System.Drawing.Size(32, 32);
			this.personalButton.Location = new System.Drawing.Point(11, 10);
			this.personalButton.Name = "personalButton";
			this.personalButton.Size = new System.Drawing.Size(32, 32);
			this.personalButton.TabIndex = 22;
			this.personalButton.UseVisualStyleBackColor = false;
			this.personalButton.Click += new System.EventHandler(this.personalButton_Click);
			// 
			// feedBackButton
			// 
			this.feedBackButton.BackColor = System.Drawing.Color.Transparent;
			this.feedBackButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.feedBackButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.feedBackButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.feedBackButton.InitialLocation = new System.Drawing.Point(343, 1);
			this.feedBackButton.InitialSize = new System.Drawing.Size(88, 45);
			this.feedBackButton.Location = new System.Drawing.Point(343, 1);
			this.feedBackButton.Name = "feedBackButton";
			this.feedBackButton.Size = new System.Drawing.Size(88, 45);
			this.feedBackButton.TabIndex = 17;
			this.feedBackButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.feedBackButton.UseVisualStyleBackColor = false;
			this.feedBackButton.Click += new System.EventHandler(this.feedBackButton_Click);
			// 
			// helpButton
			// 
			this.helpButton.BackColor = System.Drawing.Color.Transparent;
			this.helpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.helpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.helpButton.InitialLocation = new System.Drawing.Point(257, 1);
			this.helpButton.InitialSize = new System.Drawing.Size(86, 45);
			this.helpButton.Location = new System.Drawing.Point(257, 1);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(86, 45);
			this.helpButton.TabIndex = 15;
			this.helpButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.helpButton.UseVisualStyleBackColor = false;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// balanceLabel
			// 
			this.balanceLabel.AutoSize = true;
			this.balanceLabel.BackColor = System.Drawing.Color.Transparent;
			this.balanceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.balanceLabel.ForeColor = System.Drawing.Color.Black;
			this.balanceLabel.Location = new System.Drawing.Point(67, 30);
			this.balanceLabel.Name = "balanceLabel";
			this.balanceLabel.Size = new System.Drawing.Size(13, 13);
			this.balanceLabel.TabIndex = 4;
			this.balanceLabel.Text = "0";
			// 
			// searchTextBox
			// 
			this.searchTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.searchTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.searchTextBox.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.searchTextBox.Location = new System.Drawing.Point(528, 16);
			this.searchTextBox.Name = "searchTextBox";
			this.searchTextBox.Size = new System.Drawing.Size(41, 20);
			this.searchTextBox.TabIndex = 0;
			this.searchTextBox.Text = "搜索资料";
			this.searchTextBox.Enter += new System.EventHandler(this.searchTextBox_Enter);
			this.searchTextBox.Leave += new System.EventHandler(this.searchTextBox_Leave);
			this.searchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchTextBox_KeyPress);
			// 
			// TopUserPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.userPanel);
			this.Name = "TopUserPanel";
			this.Size = new System.Drawing.Size(764, 47);
			this.userPanel.ResumeLayout(false);
			this.userPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		internal Prilevo.Windows.UI.Skin.SkinButton personalButton;
		internal System.Windows.Forms.Label balanceLabel;
		internal System.Windows.Forms.TextBox searchTextBox;
		private Prilevo.Windows.UI.Skin.SkinPanel userPanel;
		private Prilevo.Windows.UI.Skin.SkinButton feedBackButton;
		private Prilevo.Windows.UI.Skin.SkinButton helpButton;
		private Prilevo.Windows.UI.Skin.SkinButton searchButton;
		private System.Windows.Forms.ToolTip toolTip;
		private Prilevo.Windows.UI.Skin.SkinButton loginButton;
		private Prilevo.Windows.UI.Skin.SkinButton visitSiteButton;
		private Prilevo.Windows.UI.Skin.SkinButton commendButton;
	}
}
