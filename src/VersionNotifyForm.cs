/*
 * Shows a modal notice of a newer client version, with its change log and, when ForceInstall is
 * set, a red warning that cancelling ends the program. The caller sets Version, UpdateLog,
 * DownloadUrl and ForceInstall after construction and before showing the form, and OnLoad copies
 * them into the controls. The download button opens DownloadUrl and closes the form with OK;
 * Cancel or Esc closes it with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Prilevo.English.Listening.Client.Common;

namespace Prilevo.English.Listening.Client
{
    /// <summary>
    /// Tells the user a new client version exists. OK means the download page was opened;
    /// MainForm decides whether the program closes.
    /// </summary>
    public class VersionNotifyForm : Form
    {
        private Label versionLabel;
        private Label logLabel;
        private TextBox updateLogTextBox;
        private Label forceInstallLabel;
        private Button downloadButton;
        private Button cancelButton;

        public VersionNotifyForm()
        {
            Text = "版本更新";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Font = SystemFonts.MessageBoxFont;
            ClientSize = new Size(400, 290);

            versionLabel = new Label();
            versionLabel.Location = new Point(12, 12);
            versionLabel.Size = new Size(376, 22);
            // Derived from the form's message box font set above, so this line has to follow that
            // assignment.
            versionLabel.Font = new Font(Font, FontStyle.Bold);

            logLabel = new Label();
            logLabel.Location = new Point(12, 40);
            logLabel.Size = new Size(376, 20);
            logLabel.Text = "更新内容：";

            updateLogTextBox = new TextBox();
            updateLogTextBox.Location = new Point(12, 62);
            updateLogTextBox.Size = new Size(376, 150);
            updateLogTextBox.Multiline = true;
            updateLogTextBox.ReadOnly = true;
            // A read-only box would otherwise be greyed; the Window background keeps it looking
            // like normal text while still blocking edits.
            updateLogTextBox.BackColor = SystemColors.Window;
            updateLogTextBox.ScrollBars = ScrollBars.Vertical;

            forceInstallLabel = new Label();
            forceInstallLabel.Location = new Point(12, 220);
            forceInstallLabel.Size = new Size(376, 20);
            forceInstallLabel.ForeColor = Color.Red;
            forceInstallLabel.Text = "此版本为必须更新，取消将退出程序";
            // Stays hidden until OnLoad reads ForceInstall.
            forceInstallLabel.Visible = false;

            downloadButton = new Button();
            downloadButton.Location = new Point(208, 252);
            downloadButton.Size = new Size(90, 28);
            downloadButton.Text = "下载新版本";
            downloadButton.Click += downloadButton_Click;

            cancelButton = new Button();
            cancelButton.Location = new Point(308, 252);
            cancelButton.Size = new Size(80, 28);
            cancelButton.Text = "取消";
            // Cancel closes only through its DialogResult and has no click handler.
            cancelButton.DialogResult = DialogResult.Cancel;

            Controls.Add(versionLabel);
            Controls.Add(logLabel);
            Controls.Add(updateLogTextBox);
            Controls.Add(forceInstallLabel);
            Controls.Add(downloadButton);
            Controls.Add(cancelButton);
            // Enter triggers the download, and Esc cancels.
            AcceptButton = downloadButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Plain auto-properties with no change handling, so setting them after the form has loaded
        /// does not update the texts.
        /// </summary>
        public string Version { get; set; }

        public string UpdateLog { get; set; }

        public string DownloadUrl { get; set; }

        public bool ForceInstall { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            // The properties are set after construction, so the texts are filled here.
            versionLabel.Text = string.Format("发现新版本 {0}", Version);
            // The web service delivers bare LF line ends; a TextBox only breaks lines on CR LF.
            updateLogTextBox.Text = (UpdateLog ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");
            forceInstallLabel.Visible = ForceInstall;
            // Focus starts on the download button, so Enter downloads at once.
            ActiveControl = downloadButton;
            // Called after the controls are filled, so Load handlers see the final texts.
            base.OnLoad(e);
        }

        private void downloadButton_Click(object sender, EventArgs e)
        {
            // If the page cannot be opened, the message shows and the dialog stays open.
            Global.TryCatch(() =>
            {
                Global.OpenUrl(DownloadUrl);
                // Set only after OpenUrl returns, so an OK result always follows a completed open
                // call.
                DialogResult = DialogResult.OK;
            });
        }
    }
}
