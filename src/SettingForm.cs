/*
 * Builds a fixed-layout modal dialog for the display, paging, translation and download-folder
 * options held in Global.Settings. The constructor lays out the controls through the AddCaption,
 * AddSwatch and AddButton helpers. LoadFromSettings then copies the stored values into the four
 * private fields and the controls. The colour, font and folder buttons change only this local
 * state through their pickers. OK checks the folder and calls ApplyToSettings, which copies
 * everything back and sets DialogResult; Cancel or Esc closes without writing. The controls must
 * exist before LoadFromSettings runs, because the property setters write into them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Prilevo.English.Listening.Client.Common;

namespace Prilevo.English.Listening.Client
{
    /// <summary>
    /// Edits Global.Settings. The dialog works on its own copy of the values; only OK writes them
    /// back.
    /// </summary>
    public class SettingForm : Form
    {
        /// <summary>
        /// Working copies of the colours and font. The properties below keep each one in step with
        /// its swatch or label, and ApplyToSettings reads them back from here.
        /// </summary>
        private Color textBackColor;
        private Color textForeColor;
        private Color textFocusColor;
        private Font textFont;

        /// <summary>
        /// Value controls: the three panels and the font label only display the private fields
        /// above, while the up-down, combo box and text box hold their settings directly.
        /// </summary>
        internal Panel backColorPanel;
        internal Panel foreColorPanel;
        internal Panel focusColorPanel;
        internal Label fontLabel;
        internal NumericUpDown pageSizeUpDown;
        internal ComboBox translationModeComboBox;
        internal TextBox downloadDirectoryTextBox;
        private Button backColorButton;
        private Button foreColorButton;
        private Button focusColorButton;
        private Button fontButton;
        private Button browseButton;
        private Button defaultButton;
        private Button okButton;
        private Button cancelButton;

        public SettingForm()
        {
            Text = "设置";
            // A fixed border with no maximize or minimize button keeps the hand-placed layout at
            // its 420 by 300 client size.
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Child controls that set no font of their own take this one.
            Font = SystemFonts.MessageBoxFont;
            ClientSize = new Size(420, 300);

            // Three columns: a caption at x 15, the value at x 130 and its button at x 320.
            AddCaption("原文背景颜色：", 15);
            // The swatch sits at the caption's y, and the button 2 pixels higher (13 against 15),
            // because the 28-pixel button is taller than the 22-pixel swatch.
            backColorPanel = AddSwatch(15);
            backColorButton = AddButton("选择…", 320, 13, backColorButton_Click);

            AddCaption("原文文字颜色：", 45);
            foreColorPanel = AddSwatch(45);
            foreColorButton = AddButton("选择…", 320, 43, foreColorButton_Click);

            AddCaption("当前句颜色：", 75);
            focusColorPanel = AddSwatch(75);
            focusColorButton = AddButton("选择…", 320, 73, focusColorButton_Click);

            AddCaption("原文字体：", 105);
            fontLabel = new Label();
            fontLabel.Location = new Point(130, 108);
            fontLabel.Size = new Size(185, 20);
            // AutoEllipsis cuts a long font name inside the 185-pixel width, so the text ends at x
            // 315 and stays clear of the button at x 320.
            fontLabel.AutoEllipsis = true;
            Controls.Add(fontLabel);
            fontButton = AddButton("选择…", 320, 103, fontButton_Click);

            AddCaption("每页显示条数：", 140);
            pageSizeUpDown = new NumericUpDown();
            pageSizeUpDown.Location = new Point(130, 137);
            pageSizeUpDown.Size = new Size(80, 22);
            // The 1 to 1000 range is why LoadFromSettings clamps the stored page size before
            // assigning it.
            pageSizeUpDown.Minimum = 1;
            pageSizeUpDown.Maximum = 1000;
            pageSizeUpDown.DecimalPlaces = 0;
            pageSizeUpDown.Increment = 1;
            Controls.Add(pageSizeUpDown);

            // The items follow the order of TranslationMode, so the index is the enum value.
            AddCaption("翻译方式：", 172);
            translationModeComboBox = new ComboBox();
            translationModeComboBox.Location = new Point(130, 169);
            translationModeComboBox.Size = new Size(120, 22);
            // DropDownList rules out typed text, so SelectedIndex is the only value the dialog
            // reads.
            translationModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            translationModeComboBox.Items.AddRange(new object[] { "不翻译", "单词翻译", "句子翻译" });
            Controls.Add(translationModeComboBox);

            AddCaption("下载目录：", 205);
            downloadDirectoryTextBox = new TextBox();
            downloadDirectoryTextBox.Location = new Point(130, 202);
            downloadDirectoryTextBox.Size = new Size(185, 22);
            Controls.Add(downloadDirectoryTextBox);
            browseButton = AddButton("浏览…", 320, 200, browseButton_Click);

            // A 2-pixel-high label with a 3D border draws the rule above the button row.
            Label line = new Label();
            line.Location = new Point(15, 245);
            line.Size = new Size(390, 2);
            line.BorderStyle = BorderStyle.Fixed3D;
            Controls.Add(line);

            defaultButton = AddButton("恢复默认", 15, 260, defaultButton_Click);
            okButton = AddButton("确定", 230, 260, okButton_Click);
            // Cancel gets no click handler: its DialogResult alone closes the modal dialog,
            // leaving Global.Settings untouched.
            cancelButton = AddButton("取消", 320, 260, null);
            cancelButton.DialogResult = DialogResult.Cancel;
            // Enter runs okButton_Click, including its folder check, and Esc acts as Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;

            // Runs last, because its property setters write into the controls created above.
            LoadFromSettings();
        }

        internal Color TextBackColor
        {
            get { return textBackColor; }
            set
            {
                textBackColor = value;
                // The swatch shows the colour at full opacity (alpha 255), while the field keeps
                // the colour's own alpha, so ApplyToSettings writes back the unaltered value.
                backColorPanel.BackColor = Color.FromArgb(255, value);
            }
        }

        internal Color TextForeColor
        {
            get { return textForeColor; }
            set
            {
                textForeColor = value;
                // Same pattern as TextBackColor, for the text colour swatch.
                foreColorPanel.BackColor = Color.FromArgb(255, value);
            }
        }

        internal Color TextFocusColor
        {
            get { return textFocusColor; }
            set
            {
                textFocusColor = value;
                // Same pattern, for the current-sentence colour swatch.
                focusColorPanel.BackColor = Color.FromArgb(255, value);
            }
        }

        internal Font TextFont
        {
            get { return textFont; }
            set
            {
                textFont = value;
                // Shows the name and then the point size, so a 9-point font reads as its Name
                // followed by 9. Callers must pass a non-null font, because value.Name is read
                // here.
                fontLabel.Text = string.Format("{0}，{1}磅", value.Name, value.SizeInPoints);
            }
        }

        /// <summary>
        /// Puts the defaults declared in Settings into the dialog. Settings itself changes only on OK.
        /// </summary>
        internal void RestoreDefaults()
        {
            TextBackColor = Settings.DefaultTextBackColor;
            TextForeColor = Settings.DefaultTextForeColor;
            TextFocusColor = Settings.DefaultTextFocusColor;
            TextFont = Settings.DefaultTextFont;
            // Assigning Value outside 1 to 1000 throws, so Settings.DefaultPageSize has to stay in
            // that range.
            pageSizeUpDown.Value = Settings.DefaultPageSize;
            // Unlike the other fields, the mode default comes from TranslationMode.None rather
            // than from a Settings constant.
            translationModeComboBox.SelectedIndex = (int)TranslationMode.None;
            downloadDirectoryTextBox.Text = Settings.DefaultDownloadDirectory;
        }

        /// <summary>
        /// Writes the dialog's values to Global.Settings and ends the dialog with OK.
        /// </summary>
        internal void ApplyToSettings()
        {
            // Writes into the shared Global.Settings instance, so other readers of Global.Settings
            // see the new values once OK is pressed.
            Settings settings = Global.Settings;
            settings.TextBackColor = TextBackColor;
            settings.TextForeColor = TextForeColor;
            settings.TextFocusColor = TextFocusColor;
            settings.TextFont = TextFont;
            settings.PageSize = (int)pageSizeUpDown.Value;
            // Math.Max turns a SelectedIndex of -1 (nothing selected) into 0, the first item, so
            // no value below the enum's range is stored.
            settings.TranslationMode = (TranslationMode)Math.Max(0, translationModeComboBox.SelectedIndex);
            // Trimmed the same way okButton_Click trims it, so the stored folder is the text that
            // passed the emptiness check.
            settings.DownloadDirectory = downloadDirectoryTextBox.Text.Trim();
            // Setting DialogResult on a modally shown form closes it and makes ShowDialog return
            // OK.
            DialogResult = DialogResult.OK;
        }

        private void LoadFromSettings()
        {
            Settings settings = Global.Settings;
            TextBackColor = settings.TextBackColor;
            TextForeColor = settings.TextForeColor;
            TextFocusColor = settings.TextFocusColor;
            TextFont = settings.TextFont;
            // A value outside the control's range would throw, so a stored one is clamped.
            pageSizeUpDown.Value = Math.Max(1, Math.Min(1000, settings.PageSize));
            int mode = (int)settings.TranslationMode;
            // A mode outside the item range, such as 5 or -1, falls back to index 0 instead of
            // throwing from SelectedIndex.
            translationModeComboBox.SelectedIndex = mode >= 0 && mode < translationModeComboBox.Items.Count ? mode : 0;
            // A null DownloadDirectory shows as an empty box, which OK then refuses.
            downloadDirectoryTextBox.Text = settings.DownloadDirectory;
        }

        private void AddCaption(string text, int y)
        {
            Label label = new Label();
            // Captions start 3 pixels below the row's y so their text lines up with the 22-pixel
            // controls beside them. The 112-pixel width ends at x 127, before the value column at
            // x 130.
            label.Location = new Point(15, y + 3);
            label.Size = new Size(112, 20);
            label.Text = text;
            Controls.Add(label);
        }

        private Panel AddSwatch(int y)
        {
            // The panel has no content; the colour properties set its BackColor, which is all it
            // shows.
            Panel panel = new Panel();
            panel.Location = new Point(130, y);
            panel.Size = new Size(60, 22);
            panel.BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(panel);
            return panel;
        }

        private Button AddButton(string text, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.Location = new Point(x, y);
            button.Size = new Size(85, 28);
            button.Text = text;
            // A null handler leaves the button unwired, which the Cancel button relies on. Every
            // button is 85 by 28.
            if (click != null)
            {
                button.Click += click;
            }
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Returns the colour picked in a ColorDialog, or the given one when the dialog is cancelled.
        /// </summary>
        private Color ChooseColor(Color color)
        {
            // The dialog is disposed on both paths, including the early return inside the using
            // block.
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = color;
                // FullOpen shows the custom-colour section at once, with the current colour
                // preselected.
                dialog.FullOpen = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    return dialog.Color;
                }
            }
            return color;
        }

        private void backColorButton_Click(object sender, EventArgs e)
        {
            // Passing in the current colour means a cancelled picker keeps it unchanged.
            Global.TryCatch(() => { TextBackColor = ChooseColor(TextBackColor); });
        }

        private void foreColorButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() => { TextForeColor = ChooseColor(TextForeColor); });
        }

        private void focusColorButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() => { TextFocusColor = ChooseColor(TextFocusColor); });
        }

        private void fontButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                using (FontDialog dialog = new FontDialog())
                {
                    dialog.Font = TextFont;
                    // ShowEffects false hides the strikeout, underline and colour options, so only
                    // face, style and size can be chosen.
                    dialog.ShowEffects = false;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        TextFont = dialog.Font;
                    }
                }
            });
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(() =>
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    dialog.Description = "选择下载目录";
                    // Opens the browser at the typed path, trimmed the same way OK trims it.
                    dialog.SelectedPath = downloadDirectoryTextBox.Text.Trim();
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // Only a confirmed folder replaces the text; cancelling keeps whatever
                        // path was typed.
                        downloadDirectoryTextBox.Text = dialog.SelectedPath;
                    }
                }
            });
        }

        private void defaultButton_Click(object sender, EventArgs e)
        {
            // Fills the controls only. Pressing Cancel afterwards still discards the defaults.
            RestoreDefaults();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Downloads need a folder, so an empty one is refused and the dialog stays open.
            if (downloadDirectoryTextBox.Text.Trim() == string.Empty)
            {
                // Owned by this dialog, so the warning is modal over it and focus returns here.
                MessageBox.Show(this, "请选择下载目录", "英棒听力", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // ApplyToSettings runs only after the folder check, so a refused OK changes no
            // setting.
            Global.TryCatch(() => { ApplyToSettings(); });
        }
    }
}
