/*
 * Runs the top strip of skinned buttons, the balance label and the search box. The constructor
 * sets tooltips and shows the current user, OnResize keeps the search box just left of the search
 * button, and each button handler opens a web page or a dialog inside Global.TryCatch. The search
 * box holds placeholder text, which Enter clears and Leave restores, and Search ignores both empty
 * input and the placeholder. Login runs the sign-in dialog and, on OK, stops playback and
 * downloads, rewrites the stored credentials, replaces Global.CurrentUser, reloads the right-hand
 * panels and refreshes this strip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Prilevo.English.Listening.Client.Common;
using Prilevo.Util;

namespace Prilevo.English.Listening.Client
{
	public partial class TopUserPanel : UserControl
	{
		/// <summary>
		/// Placeholder text, compared by value in Enter, Leave and Search, so typing exactly this
		/// text never starts a search.
		/// </summary>
		private string originalText;

		public TopUserPanel()
		{
			InitializeComponent();

			// Must come after InitializeComponent, because the designer sets the initial text.
			originalText = searchTextBox.Text;

			toolTip.SetToolTip(searchButton, "搜索资料");
            toolTip.SetToolTip(personalButton, "个人中心");
            toolTip.SetToolTip(visitSiteButton, "访问英棒学习网(www.study-portal.example)，获取更多软件及信息");
            toolTip.SetToolTip(helpButton, "帮助中心");
            toolTip.SetToolTip(feedBackButton, "欢迎提供意见或建议");
			toolTip.SetToolTip(balanceLabel, "您的英棒余额");
			toolTip.SetToolTip(commendButton, "把该软件推荐给朋友");

			// Reads Global.CurrentUser, so Global must be ready before this control is built.
			UpdateUserStates();
		}

		protected override void OnResize(EventArgs e)
		{
            // Only lays out when the control has a positive area.
            if (this.Width > 0 && this.Height > 0)
            {
                userPanel.Location = new Point(0, 0);
                userPanel.Size = this.Size;

                // With the search button at 571 and XResizePosition at 525, the box gets 571 - 525
                // - 10 = 36 pixels; the 200 cap applies only when the button sits much further
                // right.
                int width = searchButton.Location.X - userPanel.XResizePosition - 10;
                if (width > 200)
                {
                    width = 200;
                }
                searchTextBox.Width = width;
                // Keeps a 5-pixel gap before the button: 571 - 36 - 5 = 530.
                searchTextBox.Location = new Point(searchButton.Location.X - width - 5, searchTextBox.Location.Y);
            }

            base.OnResize(e);
		}

		private void searchTextBox_Enter(object sender, EventArgs e)
		{
			// Clears only while the placeholder is showing, so real text survives a refocus.
			if (searchTextBox.Text == originalText)
			{
				searchTextBox.Text = String.Empty;
				searchTextBox.ForeColor = SystemColors.WindowText;
			}
		}

		private void searchTextBox_Leave(object sender, EventArgs e)
		{
			if (searchTextBox.Text == String.Empty)
			{
				searchTextBox.Text = originalText;
				searchTextBox.ForeColor = SystemColors.InactiveCaptionText;
			}
		}

        private void Search()
        {
            // The key is trimmed first, so input made only of spaces counts as empty.
            string key = searchTextBox.Text.Trim();
            if (key != String.Empty && key != originalText)
            {
                // Switches the right panel to the resource view, then passes the key to its query.
                Global.MainForm.RightPanelMode = RightPanelMode.Resource;
                Global.MainForm.rightResourcePanel.Query(key);
            }
        }

		private void searchButton_Click(object sender, EventArgs e)
		{
            Global.TryCatch(() =>
            {
                Search();
            });
		}

		private void searchTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{			
            Global.TryCatch(() =>
            {
                // Only the Enter key searches; other keys reach the text box as usual.
                if (e.KeyChar == (char)Keys.Enter)
                {
                    Search();
                }
            });
		}


		private void loginButton_Click(object sender, EventArgs e)
		{
            Global.TryCatch(() =>
            {
                // An empty title lets Login choose one; UpdateStates runs whether the dialog was
                // confirmed or cancelled.
                Login(String.Empty);

                Global.MainForm.UpdateStates();
            });
		}

        internal bool Login(string formText)
        {
			// When a user is signed in, asks for confirmation first, with Cancel as the default
			// button; Cancel returns false before the dialog opens.
			if (Global.CurrentUser != null &&
				MessageBox.Show(Global.MainForm, "切换用户或注销将停止当前的播放并重新载入下载及播放记录，是否确定？", "英棒听力", 
					MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
					DialogResult.Cancel)
			{
				return false;
			}

            using (LoginForm loginForm = new LoginForm())
            {
                // The title comes from the caller's text if given, else a switch/sign-out title
                // when signed in, else a plain sign-in title.
                if (!String.IsNullOrEmpty(formText))
                {
                    loginForm.Text = formText;
                }
                else if (Global.CurrentUser != null)
                {
                    loginForm.Text = "切换用户/注销";
                }
                else
                {
                    loginForm.Text = "登录";
                }

                // Any result other than OK returns false and leaves all state unchanged.
                if (loginForm.ShowDialog(Global.MainForm) == System.Windows.Forms.DialogResult.OK)
                {
					// 不管是登录还是注销，都要停止播放，保证文件不被占用
					Global.MainForm.bottomPlayingPanel.Clear();
					// 不管是登录还是注销，都要停止下载
					Global.MainForm.rightDownloadPanel.StopDownload();

                    // A null LoginUser after OK means sign-out: auto-login and stored credentials
                    // are cleared, but UserId keeps its old value.
                    if (loginForm.LoginUser != null)
                    {
                        Global.Settings.AutoLogin = loginForm.AutoLogin;
                        // The name and password are stored only for auto-login, and cleared
                        // otherwise. The user id is stored on every sign-in.
                        if (loginForm.AutoLogin)
                        {
                            Global.Settings.UserName = loginForm.LoginUser.UserName;
                            Global.Settings.Password = loginForm.LoginUser.Password;
                        }
                        else
                        {
                            Global.Settings.UserName = String.Empty;
                            Global.Settings.Password = String.Empty;
                        }
                        Global.Settings.UserId = loginForm.LoginUser.UserId;
                    }
                    else
                    {
                        Global.Settings.AutoLogin = false;
                        Global.Settings.UserName = String.Empty;
                        Global.Settings.Password = String.Empty;
                    }

                    // Settings are saved before CurrentUser is replaced below.
                    Global.SaveSettings();

					// 如果有上个人下载记录，则清空，从头加载新的下载记录
					if (Global.CurrentUser != null)
					{
						Global.DownloadManager.DownloadItems.Clear();
					}

                    // On sign-out this becomes null; the download settings and panels reload only
                    // after these assignments, so they see the new user.
                    Global.CurrentUser = loginForm.LoginUser;
					Global.PurchasedMaterialIds = loginForm.PurchasedMaterialIds;

                    Global.LoadDownloadSettings();
                    Global.MainForm.rightDownloadPanel.Initialize();
                    Global.MainForm.rightHistoryPanel.Initialize();

					Global.MainForm.rightResourcePanel.RefreshItems();

                    UpdateUserStates();

                    return true;
                }
                else
                {
                    return false;
                }
            } // end of using
        }

		internal void UpdateUserStates()
		{
			if (Global.CurrentUser != null)
			{
				loginButton.Text = Global.CurrentUser.NickName;
				// Falls back to the user name when the nickname is empty.
				if (loginButton.Text == String.Empty)
				{
					loginButton.Text = Global.CurrentUser.UserName;
				}
				balanceLabel.Text = String.Format("{0}", Global.CurrentUser.Balance);
				toolTip.SetToolTip(loginButton, "切换用户/注销");
			}
			else
			{
                loginButton.Text = "点击登录";
				balanceLabel.Text = "0";
				toolTip.SetToolTip(loginButton, "登录英棒听力");
			}
		}

		private void helpButton_Click(object sender, EventArgs e)
		{
            Global.TryCatch(() =>
            {
                Global.OpenUrl("http://www.study-portal.example/help.html");
            });
		}

		private void feedBackButton_Click(object sender, EventArgs e)
		{
            Global.TryCatch(() =>
            {
                // The feedback and profile pages open through PortalServiceFactory with cookies,
                // while the help and site pages use Global.OpenUrl.
                PortalServiceFactory.OpenUrlWithCookies("http://www.study-portal.example/FeedbackForm.aspx");
            });
		}

		internal bool SearchBoxFocused
		{
			get
			{
				// Lets callers tell whether keystrokes are going to the search box.
				return searchTextBox.Focused;
			}
		}


        private void personalButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                PortalServiceFactory.OpenUrlWithCookies("http://www.study-portal.example/ProfileForm.aspx");
            });
        }

		private void visitSiteButton_Click(object sender, EventArgs e)
		{
            Global.TryCatch(() =>
            {
                Global.OpenUrl("http://www.study-portal.example");
            });
		}

		private void commendButton_Click(object sender, EventArgs e)
		{
            Global.TryCatch(() =>
            {
                using (CommendForm commendFrm = new CommendForm())
                {
                    // Modal with this control as owner; the using block disposes the form after it
                    // closes.
                    commendFrm.ShowDialog(this);
                }
            });
		}
	}
}
