/*
 * Runs the borderless main window. The constructor starts a splash screen on a second thread, then
 * loads settings, ad pages, the login, downloads and the panels, picks the right-hand view, and
 * finally sets a flag that lets the splash close. OnResize stacks the caption, ad, user and split
 * areas from the top and pins the player panel to the bottom. The split container's resize
 * handlers keep the collapsible left panel and the one visible right-hand panel sized. Window
 * state, the splitter width and the login are shared through Global; settings are written as the
 * window changes and saved on exit.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using Prilevo.Util;
using Prilevo.Windows.UI;
using Prilevo.Windows.UI.Skin;
using Prilevo.Media;
using Prilevo.English.Listening.Client.Properties;
using Prilevo.English.Listening.Client.Common;
using Prilevo.English.Listening.Client.Controls;

namespace Prilevo.English.Listening.Client
{
    public partial class MainForm : BorderlessForm
    {
        /// <summary>
        /// Change this only through the RightPanelMode property, which keeps panel visibility and
        /// sizing in step. The setter acts only on a change, so a startup mode equal to this
        /// field's default value leaves the designer's visibility untouched.
        /// </summary>
        private RightPanelMode rightPanelMode;
        /// <summary>
        /// Set when a required update closes the window, so FormClosing skips the exit
        /// confirmation.
        /// </summary>
        private bool forceClose = false;
        /// <summary>
        /// Polled by ShowSplash's loop and set at the end of the constructor; the splash stays up
        /// until then.
        /// </summary>
        private bool mainFormStarted = false;
        /// <summary>
        /// Last non-zero left panel width, kept so splitButton can expand a collapsed panel to its
        /// earlier size.
        /// </summary>
        private int leftPanelWidth;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on the thread the constructor starts. It pumps that thread's messages with DoEvents
        /// until mainFormStarted is true, then hides the splash and disposes it through the using
        /// block.
        /// </summary>
        private void ShowSplash()
        {
            using (var f = new SplashForm())
            {
                f.Show();
                while (!mainFormStarted)
                {
                    Application.DoEvents();
                }
                f.Hide();
            }
        }

        /// <summary>
        /// Global.MainForm is assigned before anything else, and the closing handler later uses it
        /// as the owner of its confirmation box.
        /// </summary>
        public MainForm()
        {
            Global.MainForm = this;
            InitializeComponent();
            // Connection state is read once here, before the inspector starts, so the login, the
            // left panel load and the version check depend on this first reading.
            Global.Connected = internetConnectionInspector.Connected;
            // The splash runs on its own thread while this thread does the slow loading below.
            new Thread(new ThreadStart(ShowSplash)).Start();
            Global.TryCatch(delegate()
            {
                CaptionControl = captionPanel;
                BorderWidth = 6;

                toolTip.SetToolTip(menuButton, "菜单");
                toolTip.SetToolTip(minimizeButton, "最小化");
                toolTip.SetToolTip(closeButton, "关闭");
                toolTip.SetToolTip(captionButton, "欢迎访问英棒学习网(www.listening-portal.example)");

                // The left side may shrink to the split button's width, which lets the left panel
                // collapse to zero while the button stays visible. The right side keeps at least
                // 400 pixels.
                splitContainer.Panel1MinSize = splitPanel.Width;
                splitContainer.Panel2MinSize = 400;

                Caption = string.Format("英棒听力 {0}", Global.ClientVersion);
                // Settings are loaded before ApplySettings and the panels' ApplySettings calls,
                // which read Global.Settings.
                Global.LoadSettings();
                ApplySettings();
                rightResourcePanel.ApplySettings();
                rightPlayingPanel.ApplySettings();

                Global.DebugTime("Load ad page start");
                Global.LoadAdPages();
                Global.DebugTime("Load ad page end");

                Global.DebugTime("Login start");
                Login();
                Global.DebugTime("Login end");

                Global.DebugTime("Load download start");
                Global.LoadDownloadSettings();
                Global.DebugTime("Load download end");

                topAdPanel.Initialize();
                bottomPlayingPanel.Initialize();
                rightPlayingPanel.Initialize();
                rightDownloadPanel.Initialize();
                rightHistoryPanel.Initialize();
                // The left panel and the first resource query run only when connected, and their
                // exceptions are swallowed, so a failed load still leaves the rest of the window
                // usable.
                if (Global.Connected)
                {
                    Global.DebugTime("Initialize left panel start");
                    try
                    {
                        leftPanel.Initialize();
                        rightResourcePanel.Query(0);
                    }
                    catch { }
                    Global.DebugTime("Initialize left panel end");
                }
                // Pending download items open the download view. Otherwise the resource view is
                // shown and the resource section of the left panel is expanded.
                if (Global.DownloadManager.DownloadItems.Count > 0)
                {
                    RightPanelMode = RightPanelMode.Download;
                }
                else
                {
                    RightPanelMode = RightPanelMode.Resource;
                    leftPanel.ResourceExpand = true;
                }
                // Started only after the panels are initialized, because its change handler calls
                // into topAdPanel and rightDownloadPanel.
                internetConnectionInspector.Start();
                UpdateStates();
            });
            mainFormStarted = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Under Mono the split panels report no size before the form is shown, so the panels
            // in them are laid out again at the applied settings' sizes.
            splitContainer_Panel1_Resize(splitContainer.Panel1, e);
            // Panel2OnResize sizes only the panel of the mode chosen in the constructor.
            Panel2OnResize();
            Activate();
            Global.TryCatch(delegate()
            {
                if (Global.Connected)
                {
                    CheckClientVersion();
                }
            });
        }

        /// <summary>
        /// Returns false only when it closed the window for an update. It returns true when
        /// offline, when the service call throws, when the versions match, or when the user
        /// declines an optional update. Any difference in version, not only a higher one, shows the
        /// notice.
        /// </summary>
        private bool CheckClientVersion()
        {
            if (Global.Connected)
            {
                Common.PortalWS.ClientVersion ver = null;
                try
                {
                    ver = Global.Service.GetLatestVersion(Global.ClientVersion);
                }
                catch (Exception)
                {
                    return true;
                }
                if (ver.Version != Global.ClientVersion)
                {
                    using (VersionNotifyForm vnf = new VersionNotifyForm())
                    {
                        vnf.Version = ver.Version;
                        vnf.UpdateLog = ver.UpdateLog;
                        vnf.DownloadUrl = ver.DownloadUrl;
                        vnf.ForceInstall = ver.ForceInstall > 0;
                        // A forced update closes the window even if the dialog is cancelled.
                        // forceClose makes FormClosing skip the exit prompt.
                        if (vnf.ShowDialog() == DialogResult.OK || ver.ForceInstall > 0)
                        {
                            forceClose = true;
                            Close();
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Logs in with the saved credentials only when auto-login is on and a connection exists.
        /// The service fills Global.PurchasedMaterialIds through the out parameter. Any failure is
        /// ignored, which leaves CurrentUser as it was.
        /// </summary>
        private void Login()
        {
            if (Global.Connected && Global.Settings.AutoLogin)
            {
                try
                {
                    Global.CurrentUser = Global.Service.Login(Global.Settings.UserName, Global.Settings.Password, out Global.PurchasedMaterialIds);
                    Global.Settings.UserId = Global.CurrentUser.UserId;
                    topUserPanel.UpdateUserStates();
                }
                catch { }
            }
        }

        /// <summary>
        /// Refreshes the maximize tooltip and the login menu text. Call it after the window state
        /// or the current user changes.
        /// </summary>
        internal void UpdateStates()
        {
            if (WindowState == FormWindowState.Maximized)
            {
                toolTip.SetToolTip(maximizeButton, "恢复正常大小");
            }
            else
            {
                toolTip.SetToolTip(maximizeButton, "最大化");
            }

            if (Global.CurrentUser != null)
            {
                loginMenuItem.Text = "切换用户/注销";
            }
            else
            {
                loginMenuItem.Text = "登录";
            }
        }

        /// <summary>
        /// Setting Size fires OnResize, which stretches splitContainer to Width - 6, and the saved
        /// splitter width is checked against that. For example, a 1000-wide window allows saved
        /// widths from 1 to 993; a saved 0 or 994 is ignored and the designer's 295 stays.
        /// </summary>
        private void ApplySettings()
        {
            if (Global.Settings.Maximized)
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                WindowState = FormWindowState.Normal;
                Size = Global.Settings.WindowSize;
            }
            if (Global.Settings.LeftPanelWidth > 0 && Global.Settings.LeftPanelWidth < splitContainer.Width)
            {
                splitContainer.SplitterDistance = Global.Settings.LeftPanelWidth;
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void minimizeButton_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void maximizeButton_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
            }
            else
            {
                WindowState = FormWindowState.Maximized;
            }
            UpdateStates();
        }

        internal string Caption
        {
            get
            {
                return Text;
            }

            set
            {
                Text = value;
                captionLabel.Text = value;
            }
        }

        private void captionPanel_DoubleClick(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
            }
            else
            {
                WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// State is saved only when the window is visible and not minimized, so resizes during
        /// construction or while minimized don't overwrite the saved size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (Visible && WindowState != FormWindowState.Minimized)
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    Global.Settings.Maximized = true;
                    Global.Settings.WindowSize = this.Size;
                }
                else if (WindowState == FormWindowState.Normal)
                {
                    Global.Settings.Maximized = false;
                    Global.Settings.WindowSize = this.Size;
                }
            }
            if (Width > 0 && Height > 0)
            {
                // With the designer heights in an 800x600 window, the caption sits at y 3, the ad
                // panel at 30, the user panel at 130 and the split container at 177. The player
                // panel sits at 600 - 101 - 3 = 496, which leaves the split container 496 - 177 =
                // 319 high.
                int x = 3, y = 3, w = Width - 6;
                captionPanel.Location = new Point(x, y);
                captionPanel.Width = w;
                y += captionPanel.Height;
                topAdPanel.Location = new Point(x, y);
                topAdPanel.Width = w;
                y += topAdPanel.Height;
                topUserPanel.Location = new Point(x, y);
                topUserPanel.Width = w;
                y += topUserPanel.Height;
                splitContainer.Location = new Point(x, y);
                splitContainer.Width = w;
                bottomPlayingPanel.Location = new Point(x, Height - bottomPlayingPanel.Height - 3);
                bottomPlayingPanel.Width = w;
                splitContainer.Height = bottomPlayingPanel.Location.Y - y;
            }
            base.OnResize(e);
        }

        /// <summary>
        /// If the left panel is showing, the splitter moves to the button's width, which collapses
        /// the left panel to 0. Otherwise the splitter moves to the remembered width plus the
        /// button's width, for example 290 + 5 = 295.
        /// </summary>
        private void splitButton_Click(object sender, EventArgs e)
        {
            if (leftPanel.Width > 0)
            {
                splitContainer.SplitterDistance = splitPanel.Width;
            }
            else
            {
                splitContainer.SplitterDistance = leftPanelWidth + splitPanel.Width;
            }
        }

        /// <summary>
        /// The width is recorded only while the window is visible, so layout during construction
        /// doesn't replace the saved value. The button strip sits on the right edge of Panel1,
        /// centred vertically, and the left panel takes the rest; a 295-wide Panel1 with a 5-wide
        /// strip gives a 290-wide left panel. At width 0 the strip switches to the expand images.
        /// </summary>
        private void splitContainer_Panel1_Resize(object sender, EventArgs e)
        {
            if (Visible)
            {
                Global.Settings.LeftPanelWidth = splitContainer.Panel1.Width;
            }
            splitPanel.Location = new Point(splitContainer.Panel1.Width - splitPanel.Width, splitContainer.Panel1.Height / 2 - splitPanel.Height / 2);
            leftPanel.Width = splitContainer.Panel1.Width - splitPanel.Width;
            if (leftPanel.Width > 0)
            {
                leftPanelWidth = leftPanel.Width;
                splitPanel.HighlightBackgroundBitmap = Resources.SplitButton_Back_H;
                splitPanel.NormalBackgroundBitmap = Resources.SplitButton_Back;
            }
            else
            {
                splitPanel.HighlightBackgroundBitmap = Resources.SplitButton_Expand_H;
                splitPanel.NormalBackgroundBitmap = Resources.SplitButton_Expand;
            }
        }

        internal RightPanelMode RightPanelMode
        {
            get
            {
                return rightPanelMode;
            }
            // Shows exactly one of the four right-hand panels and then sizes it to fill Panel2.
            set
            {
                if (rightPanelMode != value)
                {
                    rightPanelMode = value;
                    rightPlayingPanel.Visible = rightPanelMode == RightPanelMode.Playing;
                    rightDownloadPanel.Visible = rightPanelMode == RightPanelMode.Download;
                    rightHistoryPanel.Visible = rightPanelMode == RightPanelMode.History;
                    rightResourcePanel.Visible = rightPanelMode == RightPanelMode.Resource;
                    Panel2OnResize();
                }

            }
        }

        /// <summary>
        /// Only the current mode's panel is moved to the origin and made to fill Panel2; hidden
        /// panels keep their old bounds until their mode is chosen. A mode outside the four cases
        /// changes nothing.
        /// </summary>
        private void Panel2OnResize()
        {
            Control panel = null;
            switch (RightPanelMode)
            {
                case RightPanelMode.Playing:
                    panel = rightPlayingPanel;
                    break;
                case RightPanelMode.Download:
                    panel = rightDownloadPanel;
                    break;
                case RightPanelMode.History:
                    panel = rightHistoryPanel;
                    break;
                case RightPanelMode.Resource:
                    panel = rightResourcePanel;
                    break;
            }
            if (panel != null)
            {
                panel.Location = new Point(0, 0);
                panel.Width = splitContainer.Panel2.Width;
                panel.Height = splitContainer.Panel2.Height;
            }
        }

        private void splitContainer_Panel2_Resize(object sender, EventArgs e)
        {
            // Resize layout is passed to TryCatch.RunBG rather than run directly.
            TryCatch.RunBG(delegate ()
            {
                Panel2OnResize();
            });
        }

        /// <summary>
        /// Asks for confirmation unless forceClose is set; the default button is Cancel. On OK, the
        /// shutdown work is passed to TryCatch.RunBG: it logs out if a user is signed in, saves
        /// settings, stops the inspector and the downloads, then stops and releases the player.
        /// Cancel keeps the window open through e.Cancel.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (forceClose || MessageBox.Show(Global.MainForm, "确定退出英棒听力？", "英棒听力", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                TryCatch.RunBG(delegate ()
                {
                    if (Global.Connected && Global.CurrentUser != null)
                    {
                        try
                        {
                            Global.Service.Logout();
                        }
                        catch { }
                    }
                    Global.SaveSettings();
                    internetConnectionInspector.Stop();
                    rightDownloadPanel.StopDownload();
                    bottomPlayingPanel.StopPlay();
                    bottomPlayingPanel.ReleasePlayer();
                });
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void menuButton_Click(object sender, EventArgs e)
        {
            // Opens the menu directly under the menu button.
            mainMenu.Show(menuButton, 0, menuButton.Height);
        }

        /// <summary>
        /// Updates the shared connection flag. On reconnect it reloads the ad panel and resumes
        /// downloads; a lost connection triggers nothing more here.
        /// </summary>
        private void internetConnectionInspector_ConnectionStatusChanged(object sender, EventArgs e)
        {
            TryCatch.RunBG(delegate ()
            {
                Global.Connected = internetConnectionInspector.Connected;
                if (Global.Connected)
                {
                    topAdPanel.Initialize();
                    rightDownloadPanel.StartDownload();
                }
            });
        }

        /// <summary>
        /// While the search box has focus, every key goes to the base handler so typing works.
        /// Otherwise Space and Back always go to the player panel. Left and Right also go to the
        /// player panel, and Up, Down and Tab go to the playing list, but only in Playing mode.
        /// Handled keys return true so no control receives them.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!topUserPanel.SearchBoxFocused)
            {
                if (keyData == Keys.Space || keyData == Keys.Back)
                {
                    Global.TryCatch(delegate ()
                    {
                        bottomPlayingPanel.ProcessShortcutKey(keyData);
                    });
                    return true;
                }
                if (RightPanelMode == RightPanelMode.Playing)
                {
                    if (keyData == Keys.Left || keyData == Keys.Right)
                    {
                        Global.TryCatch(delegate ()
                        {
                            bottomPlayingPanel.ProcessShortcutKey(keyData);
                        });
                        return true;
                    }
                    else if (keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Tab)
                    {
                        Global.TryCatch(delegate ()
                        {
                            rightPlayingPanel.ProcessShortcutKey(keyData);
                        });
                        return true;
                    }
                }
                return base.ProcessCmdKey(ref msg, keyData);

            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Only an OK result saves settings and reapplies them to the resource and playing panels;
        /// the window's own ApplySettings is not run again.
        /// </summary>
        private void settingsMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate ()
            {
                using (SettingForm sf = new SettingForm())
                {
                    if (sf.ShowDialog(this) == DialogResult.OK)
                    {
                        Global.SaveSettings();
                        rightResourcePanel.ApplySettings();
                        rightPlayingPanel.ApplySettings();
                    }
                }
            });
        }

        private void loginMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate ()
            {
                // UpdateStates runs after this so the login menu text reflects the new or removed
                // user.
                topUserPanel.Login(string.Empty);
            });
            UpdateStates();
        }

        private void captionButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate ()
            {
                Global.OpenUrl("http://www.listening-portal.example");
            });
        }

        private void visitSiteMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate () { Global.OpenUrl("http://www.listening-portal.example"); });
        }

        private void helpMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate () { Global.OpenUrl("http://www.listening-portal.example/help.html"); });
        }

        private void feedBackMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the page through PortalServiceFactory.OpenUrlWithCookies, unlike the other
            // links, which use Global.OpenUrl.
            Global.TryCatch(delegate () { PortalServiceFactory.OpenUrlWithCookies("http://www.listening-portal.example/FeedbackForm.aspx"); });
        }

        private void dutyMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate () { Global.OpenUrl("http://www.listening-portal.example/duty.html"); });
        }
    }
}
