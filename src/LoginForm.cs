/*
 * Builds a fixed-size sign-in dialog whose name and auto-login fields start from the saved
 * settings. It then signs in through Global.Service.Login or signs out through
 * Global.Service.Logout. Both paths leave their outcome in LoginUser, PurchasedMaterialIds and
 * AutoLogin, which the owner reads after ShowDialog returns. A cancelled dialog leaves those
 * properties at their defaults. A failed login keeps the dialog open with the server's message,
 * while a failed logout still clears the local state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Prilevo.English.Listening.Client.Common;
using Prilevo.English.Listening.Client.Common.PortalWS;

namespace Prilevo.English.Listening.Client
{
    /// <summary>
    /// Sign-in dialog. OK with a LoginUser means signed in; OK with a null LoginUser means signed
    /// out (TopUserPanel.Login reads it that way).
    /// </summary>
    public class LoginForm : Form
    {
        private Label userNameLabel;
        private Label passwordLabel;
        /// <summary>
        /// Internal, so other code in the assembly can read or fill the inputs without clicking
        /// through the dialog.
        /// </summary>
        internal TextBox userNameTextBox;
        internal TextBox passwordTextBox;
        internal CheckBox autoLoginCheckBox;
        private Button loginButton;
        private Button cancelButton;
        private Button logoutButton;

        public LoginForm()
        {
            Text = "登录";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Font = SystemFonts.MessageBoxFont;
            ClientSize = new Size(300, 160);

            userNameLabel = new Label();
            userNameLabel.Location = new Point(20, 23);
            userNameLabel.Size = new Size(62, 20);
            userNameLabel.Text = "用户名：";

            userNameTextBox = new TextBox();
            userNameTextBox.Location = new Point(85, 20);
            userNameTextBox.Size = new Size(190, 22);

            passwordLabel = new Label();
            passwordLabel.Location = new Point(20, 55);
            passwordLabel.Size = new Size(62, 20);
            passwordLabel.Text = "密码：";

            passwordTextBox = new TextBox();
            passwordTextBox.Location = new Point(85, 52);
            passwordTextBox.Size = new Size(190, 22);
            // PasswordChar only masks what is shown; Text still holds the plain password.
            passwordTextBox.PasswordChar = '*';

            autoLoginCheckBox = new CheckBox();
            autoLoginCheckBox.Location = new Point(85, 82);
            autoLoginCheckBox.Size = new Size(120, 22);
            autoLoginCheckBox.Text = "自动登录";

            // Signing out is only offered while someone is signed in.
            logoutButton = new Button();
            logoutButton.Location = new Point(20, 120);
            logoutButton.Size = new Size(75, 28);
            logoutButton.Text = "注销";
            // Read once here, so the button does not change if Global.CurrentUser changes while
            // the dialog is open.
            logoutButton.Visible = Global.CurrentUser != null;
            logoutButton.Click += logoutButton_Click;

            loginButton = new Button();
            loginButton.Location = new Point(119, 120);
            loginButton.Size = new Size(75, 28);
            loginButton.Text = "登录";
            loginButton.Click += loginButton_Click;

            cancelButton = new Button();
            cancelButton.Location = new Point(200, 120);
            cancelButton.Size = new Size(75, 28);
            cancelButton.Text = "取消";
            cancelButton.DialogResult = DialogResult.Cancel;

            Controls.Add(userNameLabel);
            Controls.Add(userNameTextBox);
            Controls.Add(passwordLabel);
            Controls.Add(passwordTextBox);
            Controls.Add(autoLoginCheckBox);
            Controls.Add(logoutButton);
            Controls.Add(loginButton);
            Controls.Add(cancelButton);
            // Enter in any box runs loginButton_Click, and Escape closes with Cancel.
            AcceptButton = loginButton;
            CancelButton = cancelButton;

            // Only the name and the check box are restored; the password box always starts empty.
            userNameTextBox.Text = Global.Settings.UserName;
            autoLoginCheckBox.Checked = Global.Settings.AutoLogin;
            // With the name already filled in, typing starts in the password box.
            if (userNameTextBox.Text != string.Empty)
            {
                ActiveControl = passwordTextBox;
            }
        }

        /// <summary>
        /// The signed-in user, with Password set to what was typed; null after signing out.
        /// </summary>
        public User LoginUser { get; private set; }

        /// <summary>
        /// Taken from the check box on a successful login, false after logout, and left false on
        /// Cancel.
        /// </summary>
        public bool AutoLogin { get; private set; }

        /// <summary>
        /// Null until a login or logout completes, and an empty array after logout.
        /// </summary>
        public int[] PurchasedMaterialIds { get; private set; }

        internal void DoLogin()
        {
            // The name is trimmed but the password is not, so spaces in a password are sent as
            // typed.
            string userName = userNameTextBox.Text.Trim();
            string password = passwordTextBox.Text;
            if (userName == string.Empty || password == string.Empty)
            {
                MessageBox.Show(this, "请输入用户名和密码", "英棒听力", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            User user;
            int[] ids;
            try
            {
                // The out ids come from the same SOAP response as the user.
                user = Global.Service.Login(userName, password, out ids);
            }
            catch (Exception ex)
            {
                // A wrong password arrives as an exception with a readable message. The dialog
                // stays open for another try.
                MessageBox.Show(this, ex.Message, "英棒听力", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The service does not return the password; TopUserPanel stores it for auto-login.
            user.Password = password;
            // All three results are set before DialogResult, so they are ready once ShowDialog
            // returns OK.
            LoginUser = user;
            PurchasedMaterialIds = ids;
            AutoLogin = autoLoginCheckBox.Checked;
            DialogResult = DialogResult.OK;
        }

        internal void DoLogout()
        {
            try
            {
                Global.Service.Logout();
            }
            catch (Exception ex)
            {
                // The user is signed out locally even when the server call fails.
                MessageBox.Show(this, ex.Message, "英棒听力", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoginUser = null;
            // An empty array rather than null, so code reading the ids after logout can iterate
            // them without a null check.
            PurchasedMaterialIds = new int[0];
            // Signing out also turns auto-login off.
            AutoLogin = false;
            DialogResult = DialogResult.OK;
        }

        private void loginButton_Click(object sender, EventArgs e)
        {
            DoLogin();
        }

        private void logoutButton_Click(object sender, EventArgs e)
        {
            DoLogout();
        }
    }
}
