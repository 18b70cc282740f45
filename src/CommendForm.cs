/*
 * Takes a friend's mail address and an editable message in a fixed-size dialog. On Send, it builds
 * a mailto URI with the fixed subject and the message as body and hands it to Global.OpenUrl. Send
 * is the AcceptButton and Cancel the CancelButton, so Enter and Escape work from the single-line
 * box. The dialog gets OK only when the lambda passed to Global.TryCatch reaches its last line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Prilevo.English.Listening.Client.Common;

namespace Prilevo.English.Listening.Client
{
    /// <summary>
    /// Recommends the program to a friend through the user's own mail program.
    /// </summary>
    public class CommendForm : Form
    {
        /// <summary>
        /// Mail subject; Send percent-escapes it like every other part of the URI.
        /// </summary>
        private const string Subject = "推荐你使用英棒听力";

        private Label addressLabel;
        private Label messageLabel;
        /// <summary>
        /// Internal rather than private, so other code in the assembly can read or fill the two
        /// boxes directly.
        /// </summary>
        internal TextBox addressTextBox;
        internal TextBox messageTextBox;
        private Button sendButton;
        private Button cancelButton;

        public CommendForm()
        {
            Text = "推荐给朋友";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Font = SystemFonts.MessageBoxFont;
            ClientSize = new Size(380, 250);

            addressLabel = new Label();
            addressLabel.Location = new Point(12, 14);
            addressLabel.Size = new Size(356, 20);
            addressLabel.Text = "朋友的邮箱地址：";

            addressTextBox = new TextBox();
            addressTextBox.Location = new Point(12, 36);
            addressTextBox.Size = new Size(356, 22);

            messageLabel = new Label();
            messageLabel.Location = new Point(12, 68);
            messageLabel.Size = new Size(356, 20);
            messageLabel.Text = "推荐内容：";

            messageTextBox = new TextBox();
            messageTextBox.Location = new Point(12, 90);
            messageTextBox.Size = new Size(356, 110);
            messageTextBox.Multiline = true;
            // Without AcceptsReturn, Enter here would press the AcceptButton (Send) instead of
            // starting a new line.
            messageTextBox.AcceptsReturn = true;
            messageTextBox.ScrollBars = ScrollBars.Vertical;
            messageTextBox.Text = "我正在使用英棒听力练习英语听力，推荐你也试试：http://www.listening-portal.example";

            sendButton = new Button();
            sendButton.Location = new Point(212, 212);
            sendButton.Size = new Size(75, 28);
            sendButton.Text = "发送";
            sendButton.Click += sendButton_Click;

            cancelButton = new Button();
            cancelButton.Location = new Point(293, 212);
            cancelButton.Size = new Size(75, 28);
            cancelButton.Text = "取消";
            // This DialogResult closes the modal dialog with Cancel without any click handler.
            cancelButton.DialogResult = DialogResult.Cancel;

            Controls.Add(addressLabel);
            Controls.Add(addressTextBox);
            Controls.Add(messageLabel);
            Controls.Add(messageTextBox);
            Controls.Add(sendButton);
            Controls.Add(cancelButton);
            AcceptButton = sendButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Opens a new mail to the friend in the mail program, the way links open in the browser.
        /// An empty address is refused and the dialog stays open.
        /// </summary>
        internal void Send()
        {
            // Trimmed, so an address of only spaces counts as empty; the trimmed text, not the raw
            // box text, goes into the URI.
            string address = addressTextBox.Text.Trim();
            if (address == string.Empty)
            {
                MessageBox.Show(this, "请输入朋友的邮箱地址", "英棒听力", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Global.TryCatch(() =>
            {
                // Uri.EscapeDataString turns reserved characters into %XX, so a body containing
                // "a&b" becomes "a%26b" and cannot end the body early or start a new field.
                Global.OpenUrl("mailto:" + Uri.EscapeDataString(address) + "?subject=" + Uri.EscapeDataString(Subject) + "&body=" + Uri.EscapeDataString(messageTextBox.Text));
                // Setting DialogResult closes the dialog with OK; if OpenUrl throws, this line is
                // skipped.
                DialogResult = DialogResult.OK;
            });
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            Send();
        }
    }
}
