using System;
using System.Drawing;
using System.Windows.Forms;

namespace Prilevo.English.Listening.Client
{
    /// <summary>
    /// Start-up screen. MainForm.ShowSplash shows it on its own thread while the main window loads.
    /// </summary>
    public class SplashForm : Form
    {
        private PictureBox pictureBox;
        private Label label;

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(40, 55, 70);
            ClientSize = new Size(400, 280);

            // Placeholder until a real splash picture exists: the picture's place in one colour.
            pictureBox = new PictureBox();
            pictureBox.Location = new Point(0, 0);
            pictureBox.Size = new Size(400, 250);
            pictureBox.BackColor = Settings.DefaultTextBackColor;

            label = new Label();
            label.Location = new Point(0, 250);
            label.Size = new Size(400, 30);
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.ForeColor = Color.White;
            label.Font = SystemFonts.MessageBoxFont;
            label.Text = "英棒听力 正在启动…";

            Controls.Add(pictureBox);
            Controls.Add(label);
        }
    }
}
