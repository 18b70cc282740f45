/*
 * Tests the client's user-facing features. They cover the settings dialog and how its values are
 * applied, saved and kept across restarts, hover translation in the lyrics box, and sign-in, user
 * switching, logout and auto-login. They also cover buying paid material, links and the recommend
 * mail handed to the system, and the TripleDESEncrypt round trip. Each UI body runs inside Ui.Run
 * and reaches private handlers by name through Ui.Call and Ui.Field. Dialogs scopes answer each
 * dialog with one function per dialog, in the order the dialogs appear, and record what was shown.
 * SignIn builds the login answer, SettingsFile reads the saved XML back, and Opened catches what
 * the client asks the system to open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Prilevo.English.Listening.Client;
using Prilevo.English.Listening.Client.Common;
using Prilevo.English.Listening.Client.Common.PortalWS;
using Prilevo.Util.Encrypt;
using Xunit;

namespace ClientTests
{
    [Collection("Client")]
    public class UserTests
    {
        /// <summary>
        /// Rereads Settings.xml from the data directory on every use, so each assert sees what was
        /// last written to disk rather than the in-memory settings.
        /// </summary>
        private static string SettingsFile
        {
            get { return File.ReadAllText(Path.Combine(Global.DataDirectory, "Settings.xml")); }
        }

        /// <summary>
        /// Reads the Text of a control held in a non-public field of target, for controls the tests
        /// can't reach directly.
        /// </summary>
        private static string Text(object target, string control)
        {
            return Ui.Field<Control>(target, control).Text;
        }

        /// <summary>
        /// Fills the sign-in dialog and signs in with its own login code.
        /// </summary>
        private static Func<Form, DialogResult> SignIn(string name, string password, bool autoLogin = false)
        {
            return form =>
            {
                var login = (LoginForm)form;
                login.userNameTextBox.Text = name;
                login.passwordTextBox.Text = password;
                login.autoLoginCheckBox.Checked = autoLogin;
                login.DoLogin();
                // Returning None leaves the dialog's result to DoLogin, which the login test shows
                // setting OK on success.
                return DialogResult.None;
            };
        }

        [Fact]
        public void ConfirmedSettingsApplyAtOnceAreSavedAndKeptAfterARestartAndCancelKeepsThem()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                // The query fills the resource list so the page size change can be seen: 12 items
                // before the dialog, 5 after it.
                form.rightResourcePanel.Query(111111);
                ListView list = Ui.Field<ListView>(form.rightResourcePanel, "listView");
                Assert.Equal(12, list.Items.Count);
                string folder = Path.Combine(Ui.DownloadDirectory, "mine");
                var font = new Font(FontFamily.GenericSerif, 14);
                using (var dialogs = new Dialogs(f =>
                {
                    var s = (SettingForm)f;
                    s.TextBackColor = Color.Black;
                    s.TextForeColor = Color.Yellow;
                    s.TextFont = font;
                    s.pageSizeUpDown.Value = 5;
                    s.translationModeComboBox.SelectedIndex = (int)TranslationMode.Sentence;
                    s.downloadDirectoryTextBox.Text = folder;
                    // Applying from inside the answer and returning None closes the dialog without
                    // OK, so the asserts below show that ApplyToSettings alone applies, saves and
                    // refreshes the lists.
                    s.ApplyToSettings();
                    return DialogResult.None;
                }))
                {
                    Ui.Call(form, "settingsMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "SettingForm" }, dialogs.Seen);
                }

                var box = form.rightPlayingPanel.lyricsBox;
                // Colors are compared by ToArgb because a named Color and an unnamed one with the
                // same ARGB value are not Equal.
                Assert.Equal(Color.Black.ToArgb(), box.BackColor.ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), box.ForeColor.ToArgb());
                Assert.Equal(font.Name, box.Font.Name);
                Assert.Equal(14f, box.Font.Size);
                Assert.Equal(5, list.Items.Count);
                Assert.Equal(folder, Global.Settings.DownloadDirectory);
                // Each value is checked in the saved XML text; the back color is stored as its
                // ARGB integer.
                Assert.Contains("<PageSize>5</PageSize>", SettingsFile);
                Assert.Contains("<TranslationMode>Sentence</TranslationMode>", SettingsFile);
                Assert.Contains("<DownloadDirectory>" + folder + "</DownloadDirectory>", SettingsFile);
                Assert.Contains("<TextBackColorRGB>" + Color.Black.ToArgb() + "</TextBackColorRGB>", SettingsFile);

                // Dropping the in-memory settings and building a new window acts as a restart, so
                // every value below must be read back from Settings.xml.
                Global.Settings = new Settings();
                var next = new MainForm();
                next.Show();
                Ui.Pump(300);
                box = next.rightPlayingPanel.lyricsBox;
                Assert.Equal(Color.Black.ToArgb(), box.BackColor.ToArgb());
                Assert.Equal(font.Name, box.Font.Name);
                Assert.Equal(TranslationMode.Sentence, Ui.Field<TranslationMode>(next.rightPlayingPanel, "translationMode"));
                Assert.Equal(5, Ui.Field<int>(next.rightResourcePanel, "pageSize"));
                Assert.Equal(folder, Global.Settings.DownloadDirectory);

                decimal shown = 0;
                // The cancelled dialog must show the saved page size of 5. It changes the back
                // color and page size before cancelling, yet the settings, the lyrics box and the
                // file must stay as they were.
                using (new Dialogs(f =>
                {
                    var s = (SettingForm)f;
                    shown = s.pageSizeUpDown.Value;
                    s.TextBackColor = Color.White;
                    s.pageSizeUpDown.Value = 7;
                    return DialogResult.Cancel;
                }))
                {
                    Ui.Call(next, "settingsMenuItem_Click", null, EventArgs.Empty);
                }
                Assert.Equal(5, shown);
                Assert.Equal(5, Global.Settings.PageSize);
                Assert.Equal(Color.Black.ToArgb(), box.BackColor.ToArgb());
                Assert.Contains("<PageSize>5</PageSize>", SettingsFile);
                // The first window keeps its paging: 12 items at 5 per page make page 1 of 3.
                Assert.Equal("1/3", Text(form.rightResourcePanel, "pageLabel"));
            });
        }

        [Fact]
        public void SettingDialogRestoresDefaultsClampsThePageSizeAndRequiresAFolder()
        {
            Ui.Run(() =>
            {
                // A stored page size of 0 lies below the up-down's minimum of 1, so the dialog
                // shows 1 and assigning 0 throws.
                Global.Settings.PageSize = 0;
                Global.Settings.TextBackColor = Color.Black;
                Global.Settings.TranslationMode = TranslationMode.Word;
                using (var form = new SettingForm())
                {
                    Assert.Equal(1, form.pageSizeUpDown.Value);
                    Assert.Equal(1, form.pageSizeUpDown.Minimum);
                    Assert.Throws<ArgumentOutOfRangeException>(() => form.pageSizeUpDown.Value = 0);

                    // RestoreDefaults fills only the dialog's fields; Global.Settings keeps its
                    // black back color because nothing has been applied.
                    form.RestoreDefaults();
                    Assert.Equal(Settings.DefaultTextBackColor, form.TextBackColor);
                    Assert.Equal(Settings.DefaultTextForeColor, form.TextForeColor);
                    Assert.Equal(Settings.DefaultTextFocusColor, form.TextFocusColor);
                    Assert.Same(Settings.DefaultTextFont, form.TextFont);
                    Assert.Equal(Settings.DefaultPageSize, form.pageSizeUpDown.Value);
                    Assert.Equal((int)TranslationMode.None, form.translationModeComboBox.SelectedIndex);
                    Assert.Equal(Settings.DefaultDownloadDirectory, form.downloadDirectoryTextBox.Text);
                    Assert.Equal(Color.Black.ToArgb(), Global.Settings.TextBackColor.ToArgb());

                    // A blank folder fails the OK check with one message. The dialog result stays
                    // None and the page size stays 0, so nothing was applied.
                    form.downloadDirectoryTextBox.Text = " ";
                    using (var dialogs = new Dialogs())
                    {
                        Ui.Call(form, "okButton_Click", null, EventArgs.Empty);
                        Assert.Equal(new[] { "英棒听力: 请选择下载目录" }, dialogs.Seen);
                    }
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    Assert.Equal(0, Global.Settings.PageSize);
                }
            });
        }

        [Fact]
        public void HoverTranslatesTheWordOrTheSentenceAndNoneLooksNothingUp()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                form.RightPanelMode = RightPanelMode.Playing;
                RightPlayingPanel panel = form.rightPlayingPanel;
                panel.TextDisplayMode = TextDisplayMode.FullText;
                var box = panel.lyricsBox;
                box.Lyrics = "The man wants to buy a ticket. Choose the best answer.";
                Ui.Pump(100);
                // hoverAt moves the mouse, notes whether the move started translationTimer, waits
                // up to three seconds for the timer to stop, and returns that flag, a space and
                // the tooltip text.
                var timer = Ui.Field<Timer>(panel, "translationTimer");
                Control tip = Ui.Field<Control>(Ui.Field<ToolTip>(panel, "toolTip"), "tooltip_window");
                Func<Point, string> hoverAt = point =>
                {
                    Ui.Call(panel, "lyricsBox_MouseMove", box, new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0));
                    bool started = timer.Enabled;
                    Ui.WaitUntil(() => !timer.Enabled, 3000, false);
                    Ui.Pump(100);
                    return started + " " + tip.Text;
                };
                Func<string, string> hover = word =>
                {
                    // The point lies two pixels inside the word's second character, so the mouse
                    // rests on the word itself.
                    Point point = box.GetPositionFromCharIndex(box.Text.IndexOf(word) + 1);
                    return hoverAt(new Point(point.X + 2, point.Y + 2));
                };

                Global.Settings.TranslationMode = TranslationMode.Word;
                panel.ApplySettings();
                // Right of a line's end and below the text lie outside every sentence.
                Point lineEnd = box.GetPositionFromCharIndex(box.Text.IndexOf('\n'));
                // A started timer with an empty tip means a lookup ran but found no word or
                // sentence at that point.
                Assert.Equal("True ", hoverAt(new Point(lineEnd.X + 40, lineEnd.Y + 2)));
                Assert.Equal("True ", hoverAt(new Point(5, box.Height - 5)));
                // Word mode translates only the word under the mouse; the leading spaces and
                // trailing tag are part of the expected tooltip text.
                Assert.Equal("True     票 [Google翻译]", hover("ticket"));

                Global.Settings.TranslationMode = TranslationMode.Sentence;
                panel.ApplySettings();
                // Sentence mode translates the whole sentence holding the hovered word, here the
                // second sentence.
                Assert.Equal("True     选择这最好的答案. [Google翻译]", hover("best"));

                Global.Settings.TranslationMode = TranslationMode.None;
                panel.ApplySettings();
                // With None the move never starts the timer, so only the False prefix is checked.
                Assert.StartsWith("False ", hover("man"));
            });
        }

        [Fact]
        public void LoginFormSignsInWithTheServerAndRefusesAWrongPasswordOrAnEmptyName()
        {
            Ui.Run(() =>
            {
                using (var login = new LoginForm())
                using (var dialogs = new Dialogs())
                {
                    // A blank name is refused before any sign-in, then a wrong password is
                    // refused. Each shows one message and leaves no user and no dialog result.
                    login.userNameTextBox.Text = " ";
                    login.passwordTextBox.Text = "alice123";
                    login.DoLogin();
                    login.userNameTextBox.Text = "alice";
                    login.passwordTextBox.Text = "wrong";
                    login.DoLogin();
                    Assert.Equal(new[] { "英棒听力: 请输入用户名和密码", "英棒听力: 用户名或密码错误" }, dialogs.Seen);
                    Assert.Equal(DialogResult.None, login.DialogResult);
                    Assert.Null(login.LoginUser);

                    // The right password sets OK and fills LoginUser from the server's answer
                    // without another message, so the seen count stays at two.
                    login.passwordTextBox.Text = "alice123";
                    login.DoLogin();
                    Assert.Equal(DialogResult.OK, login.DialogResult);
                    Assert.Equal(1, login.LoginUser.UserId);
                    Assert.Equal("爱丽丝", login.LoginUser.NickName);
                    Assert.Equal(100, login.LoginUser.Balance);
                    Assert.Equal("alice123", login.LoginUser.Password);
                    Assert.Empty(login.PurchasedMaterialIds);
                    Assert.Equal(2, dialogs.Seen.Count);
                }
            });
        }

        [Fact]
        public void SwitchingUserAsksFirstAndReloadsTheDownloadsAndLogoutForgetsTheStoredLogin()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                using (var dialogs = new Dialogs(SignIn("alice", "alice123")))
                {
                    // Login(string.Empty) opens the login dialog and returns true once the answer
                    // has signed in; without auto-login no name is kept in the settings.
                    Assert.True(form.topUserPanel.Login(string.Empty));
                    Assert.Equal(new[] { "LoginForm" }, dialogs.Seen);
                }
                Assert.Equal("alice", Global.CurrentUser.UserName);
                Assert.Equal("爱丽丝", Text(form.topUserPanel, "loginButton"));
                Assert.Equal("100", form.topUserPanel.balanceLabel.Text);
                Assert.False(Global.Settings.AutoLogin);
                Assert.Equal(string.Empty, Global.Settings.UserName);
                // A download saved for the first user lets the switch show that it leaves the list
                // but stays in the downloads file named with user id 1.
                Global.DownloadManager.DownloadItems.Add(new DownloadItem { MaterialId = 1001, Name = "城市花园", Status = DownloadStatus.Stop });
                Global.SaveDownloadSettings();

                string title = null;
                // The first answer accepts the warning about stopping playback. The second records
                // the login dialog's title and signs in another user with auto-login.
                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.OK), f => { title = f.Text; return SignIn("bob", "bob123", true)(f); }))
                {
                    Ui.Call(form, "loginMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "英棒听力: 切换用户或注销将停止当前的播放并重新载入下载及播放记录，是否确定？", "LoginForm" }, dialogs.Seen);
                }
                Assert.Equal("切换用户/注销", title);
                Assert.Equal("bob", Global.CurrentUser.UserName);
                Assert.Equal("bob", Text(form.topUserPanel, "loginButton"));
                Assert.Equal("5", form.topUserPanel.balanceLabel.Text);
                Assert.Equal("切换用户/注销", Ui.Field<ToolStripMenuItem>(form, "loginMenuItem").Text);
                // After the switch the manager and the download list are empty, while the first
                // user's file still holds its item.
                Assert.Empty(Global.DownloadManager.DownloadItems);
                Assert.Empty(Ui.Field<ListView>(form.rightDownloadPanel, "listView").Items);
                Assert.Contains("城市花园", File.ReadAllText(Path.Combine(Global.DataDirectory, "Downloads_1.xml")));
                // With auto-login the password is kept in the settings for the next start.
                Assert.True(Global.Settings.AutoLogin);
                Assert.Equal("bob123", Global.Settings.Password);

                // DoLogout clears the current user and the stored login, and the saved file
                // records auto-login as off.
                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.OK), f => { ((LoginForm)f).DoLogout(); return DialogResult.None; }))
                {
                    Ui.Call(form, "loginMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal(2, dialogs.Seen.Count);
                }
                Assert.Null(Global.CurrentUser);
                Assert.False(Global.Settings.AutoLogin);
                Assert.Equal(string.Empty, Global.Settings.UserName);
                Assert.Equal(string.Empty, Global.Settings.Password);
                Assert.Contains("<AutoLogin>false</AutoLogin>", SettingsFile);
                Assert.Equal("点击登录", Text(form.topUserPanel, "loginButton"));
                Assert.Equal("登录", Ui.Field<ToolStripMenuItem>(form, "loginMenuItem").Text);
            });
        }

        [Fact]
        public void AutoLoginKeepsThePasswordEncryptedAndSignsInAtTheNextStart()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                using (new Dialogs(SignIn("alice", "alice123", true)))
                {
                    Ui.Call(form, "loginMenuItem_Click", null, EventArgs.Empty);
                }
                Assert.Equal("切换用户/注销", Ui.Field<ToolStripMenuItem>(form, "loginMenuItem").Text);
                // The file holds the encrypted password and never the plain one.
                string file = SettingsFile;
                Assert.Contains("<AutoLogin>true</AutoLogin>", file);
                Assert.Contains("<UserName>alice</UserName>", file);
                Assert.Contains("<EncryptedPassword>" + Global.Settings.EncryptedPassword + "</EncryptedPassword>", file);
                Assert.DoesNotContain("alice123", file);

                // Fresh settings and no current user act as a restart; the new window must sign in
                // again from the stored name and encrypted password.
                Global.Settings = new Settings();
                Global.CurrentUser = null;
                MainForm next = Ui.StartMainForm();
                Assert.Equal("alice", Global.CurrentUser.UserName);
                Assert.Equal("爱丽丝", Text(next.topUserPanel, "loginButton"));
                Assert.Equal("切换用户/注销", Ui.Field<ToolStripMenuItem>(next, "loginMenuItem").Text);

                // A later sign-in without auto-login forgets the stored name and password.
                using (new Dialogs(Dialogs.Answer(DialogResult.OK), SignIn("bob", "bob123")))
                {
                    Ui.Call(next, "loginMenuItem_Click", null, EventArgs.Empty);
                }
                Assert.Equal("bob", Global.CurrentUser.UserName);
                Assert.Equal(string.Empty, Global.Settings.UserName);
                Assert.Equal(string.Empty, Global.Settings.Password);
                // Nothing of the earlier user remains in the saved file.
                Assert.DoesNotContain("alice", SettingsFile);
            });
        }

        [Fact]
        public void PaidMaterialNeedsALoginAndEnoughBalanceAndAFailedPurchaseAddsNothing()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                Material paid = Global.Service.GetMaterial(1007);
                const string price = "英棒听力: 本资料为付费资料，价格为20英棒，确认付费并下载？";
                string title = null;
                // Logged out, adding the paid item first opens the login dialog. Cancelling it
                // gives the login-needed message, and the add fails.
                using (var dialogs = new Dialogs(f => { title = f.Text; return DialogResult.Cancel; }))
                {
                    Assert.False(form.rightDownloadPanel.AddDownload(paid, false));
                    Assert.Equal(new[] { "LoginForm", "英棒听力: 本资料为付费资料，登录后才能下载" }, dialogs.Seen);
                }
                Assert.Equal("请登录后下载付费资料", title);

                // Signing in from that dialog leads straight to the price question. This user's
                // balance is 5, below the price of 20, so confirming ends in the balance message.
                using (var dialogs = new Dialogs(SignIn("bob", "bob123"), Dialogs.Answer(DialogResult.OK)))
                {
                    Assert.False(form.rightDownloadPanel.AddDownload(paid, false));
                    Assert.Equal(new[] { "LoginForm", price, "英棒听力: 您的余额不足，请充值" }, dialogs.Seen);
                }

                using (new Dialogs(Dialogs.Answer(DialogResult.OK), SignIn("alice", "alice123")))
                {
                    // Switching to the user with a balance of 100 needs the warning answered
                    // first.
                    form.topUserPanel.Login(string.Empty);
                }
                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.OK)))
                {
                    // The price is confirmed but the payment step fails, so no item is added and
                    // the balance stays 100.
                    Assert.False(form.rightDownloadPanel.AddDownload(paid, false));
                    Assert.Equal(new[] { price, "英棒听力: 支付服务不可用，购买未完成" }, dialogs.Seen);
                }
                Assert.Empty(Global.DownloadManager.DownloadItems);
                Assert.Equal(100, Global.CurrentUser.Balance);

                // The price column, the fourth subitem, shows the price until the id is in
                // Global.PurchasedMaterialIds; the same query then shows the paid label.
                form.rightResourcePanel.Query(21);
                Func<string> priceColumn = () => Ui.Field<ListView>(form.rightResourcePanel, "listView").Items.Cast<ListViewItem>()
                    .Single(i => i.Text == "四级听力模拟题").SubItems[3].Text;
                Assert.Equal("20 英棒", priceColumn());
                Global.PurchasedMaterialIds = new[] { 1007 };
                form.rightResourcePanel.Query(21);
                Assert.Equal("已付费", priceColumn());
            });
        }

        /// <summary>
        /// Runs the body with a recording xdg-open first on PATH and returns what it was handed.
        /// </summary>
        private static string[] Opened(Action body)
        {
            // A fresh folder per call keeps each call's record apart.
            string folder = Path.Combine(Path.GetTempPath(), "EnglishListeningTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string record = Path.Combine(folder, "opened.txt");
            // The script appends its first argument as one line of the record file, so every open
            // leaves exactly one line.
            File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + record + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(folder, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // With the folder first on PATH, this xdg-open is found before any other; the finally
            // block restores PATH even when body throws.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                body();
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // An open may land after body returns, so this waits for a first line without failing
            // if none comes, then pumps so later opens can land too.
            Ui.WaitUntil(() => File.Exists(record) && File.ReadAllLines(record).Length > 0, mustHappen: false);
            Ui.Pump(500);
            // Sorting keeps the asserts independent of the order the opens ran in; with no record
            // file the result is empty.
            return File.Exists(record) ? File.ReadAllLines(record).OrderBy(line => line).ToArray() : new string[0];
        }

        [Fact]
        public void LinksOpenTheirPagesWithTheSystemWithoutAnError()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.OK)))
                {
                    string[] opened = Opened(() =>
                    {
                        // Every link handler of the window and of the top user panel is called by
                        // name. None may show a dialog, and together they open nine pages, two of
                        // them the same.
                        foreach (string item in new[] { "captionButton_Click", "visitSiteMenuItem_Click", "helpMenuItem_Click", "feedBackMenuItem_Click", "dutyMenuItem_Click" })
                        {
                            Ui.Call(form, item, null, EventArgs.Empty);
                        }
                        foreach (string button in new[] { "helpButton_Click", "feedBackButton_Click", "personalButton_Click", "visitSiteButton_Click" })
                        {
                            Ui.Call(form.topUserPanel, button, null, EventArgs.Empty);
                        }
                    });
                    Assert.Empty(dialogs.Seen);
                    Assert.Equal(new[]
                    {
                        "http://www.listening-portal.example",
                        "http://www.listening-portal.example",
                        "http://www.listening-portal.example/duty.html",
                        "http://www.listening-portal.example/FeedbackForm.aspx",
                        "http://www.listening-portal.example/help.html",
                        "http://www.study-portal.example",
                        "http://www.study-portal.example/FeedbackForm.aspx",
                        "http://www.study-portal.example/help.html",
                        "http://www.study-portal.example/ProfileForm.aspx",
                    }, opened);
                }
            });
        }

        [Fact]
        public void RecommendingRefusesAnEmptyAddressAndHandsThePreparedMailOn()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.StartMainForm();
                DialogResult afterEmpty = DialogResult.Ignore, afterSend = DialogResult.Ignore;
                // Sent after the answer returns: the answering timer does not tick inside its own tick.
                using (var dialogs = new Dialogs(f =>
                {
                    f.BeginInvoke((Action)(() =>
                    {
                        var commend = (CommendForm)f;
                        // The empty address shows one message and leaves the result None. The
                        // quoted name with two addresses sets OK and hands exactly one mailto URL
                        // to the system.
                        commend.Send();
                        afterEmpty = f.DialogResult;
                        commend.addressTextBox.Text = "\"Tom Lee\" <tom@example.com>, ann@example.com";
                        commend.Send();
                        afterSend = f.DialogResult;
                    }));
                    return DialogResult.None;
                }))
                {
                    string[] opened = Opened(() => Ui.Call(form.topUserPanel, "commendButton_Click", null, EventArgs.Empty));
                    Assert.Equal(new[] { "CommendForm", "英棒听力: 请输入朋友的邮箱地址" }, dialogs.Seen);
                    string mail = Assert.Single(opened);
                    // The whole address, encoded like the subject, in the one URL the handler gets.
                    Assert.StartsWith("mailto:%22Tom%20Lee%22%20%3Ctom%40example.com%3E%2C%20ann%40example.com?subject=" + Uri.EscapeDataString("推荐你使用英棒听力") + "&body=", mail);
                    Assert.Contains(Uri.EscapeDataString("http://www.listening-portal.example"), mail);
                }
                Assert.Equal(DialogResult.None, afterEmpty);
                Assert.Equal(DialogResult.OK, afterSend);
            });
        }

        [Fact]
        public void TripleDesEncryptionRoundTripsOnlyWithTheSameKey()
        {
            // Encrypting must change the text, including its mixed-script part, and decrypting
            // with the same key must restore it.
            string secret = TripleDESEncrypt.Encrypt("alice123 听力", "key-1");
            Assert.NotEqual("alice123 听力", secret);
            Assert.Equal("alice123 听力", TripleDESEncrypt.Decrypt(secret, "key-1"));
            string other;
            // A wrong key may throw or return other text. Either way the result must differ from
            // the plain text, so the exception's type name is compared instead.
            try
            {
                other = TripleDESEncrypt.Decrypt(secret, "key-2");
            }
            catch (Exception ex)
            {
                other = ex.GetType().Name;
            }
            Assert.NotEqual("alice123 听力", other);
        }
    }
}
