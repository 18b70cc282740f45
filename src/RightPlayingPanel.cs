/*
 * Drives the lyrics area of the playback view: it loads an item's text file into lyricsBox, keeps
 * the playing and text display modes in step with the bottom playing panel and the saved settings,
 * and moves sentence focus in both directions, seeking the audio when the text carries timestamps.
 * UpdateStates is the single place where buttons, menu checks and labels are refreshed, and every
 * mode or visibility setter calls it. Hovering over the text starts translationTimer; when it
 * fires, the word or line under the cursor is translated and shown in a tooltip.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Prilevo.Windows.UI.Skin;
using Prilevo.English.Listening.Client.Common;
using Prilevo.English.Listening.Client.Properties;
using System.IO;
using System.Drawing;
using Prilevo.Util;
using System.Globalization;
using Prilevo.English.Listening.Client.Controls;
using Prilevo.Web.ThirdParty;
using Prilevo.Util.Encrypt;

namespace Prilevo.English.Listening.Client
{
    public partial class RightPlayingPanel : UserControl
    {
        public RightPlayingPanel()
        {
            // toolTip is created inside InitializeComponent, so the tooltip texts can only be
            // attached after this call.
            InitializeComponent();

            toolTip.SetToolTip(playingModeButton, "播放模式");
            toolTip.SetToolTip(textModeButton, "文稿显示模式");
            toolTip.SetToolTip(showTextButton, "显示文稿");
            toolTip.SetToolTip(hideTextButton, "隐藏文稿");
            toolTip.SetToolTip(nextSentenceButton, "后一句");
            toolTip.SetToolTip(prevSentenceButton, "前一句");
        }

        internal void Initialize()
        {
            // Each setter refreshes the UI, so the panel starts in sentence-by-sentence text mode
            // with the text shown.
            TextDisplayMode = TextDisplayMode.SentenceBySentence;
            LyricsVisible = true;

            UpdateStates();
        }

        internal void ApplySettings()
        {
            lyricsBox.BackColor = Global.Settings.TextBackColor;
            lyricsBox.ForeColor = Global.Settings.TextForeColor;
            // Only timestamped text gets a distinct focus color; untimestamped text uses the
            // normal fore color, so no sentence looks highlighted.
            if (lyricsBox.Timestamped)
            {
                lyricsBox.FocusColor = Global.Settings.TextFocusColor;
            }
            else
            {
                lyricsBox.FocusColor = Global.Settings.TextForeColor;
            }
            lyricsBox.Font = Global.Settings.TextFont;

            // The cached translation mode changes only here, so new settings affect hover
            // translation only after ApplySettings runs.
            translationMode = Global.Settings.TranslationMode;
        }

        protected override void OnResize(EventArgs e)
        {
            // Skipped at zero size, e.g. when minimized, so no negative height is given to
            // lyricsBox.
            if (Height > 0 && Width > 0)
            {
                int x = 0;
                int y = 0;

                y += topPanel.Height;
                lyricsBox.Location = new Point(x, y);
                lyricsBox.Width = Width;
                // Fills the gap between the two 21-pixel bars: at height 442 the box is 442 - 21 -
                // 21 = 400 high.
                lyricsBox.Height = Height - y - bottomPanel.Height;

                // Keeps the tip label's right edge 5 pixels left of the previous-sentence button:
                // 259 - 83 - 5 = 171.
                tipLabel.Location = new Point(prevSentenceButton.Location.X - tipLabel.Width - 5, tipLabel.Location.Y);
            }

            base.OnResize(e);
        }

        private void playingModeButton_Click(object sender, EventArgs e)
        {
            // A negative Y equal to the menu height opens the menu upward, above the bottom bar.
            playingModeContextMenu.Show(playingModeButton, new Point(0, -playingModeContextMenu.Size.Height));
        }

        private void textModeButton_Click(object sender, EventArgs e)
        {
            textModeContextMenu.Show(textModeButton, new Point(0, -textModeContextMenu.Size.Height));
        }

        /// <summary>
        /// Sentence-by-sentence playing is offered only for timestamped text. The sentence buttons
        /// also need timestamps or sentence-by-sentence text mode, plus a neighbour: with
        /// FocusSentenceIndex -1 and 3 sentences, next is enabled (0 &lt; 3) and previous is not;
        /// at index 2, next is disabled (3 &lt; 3 fails).
        /// </summary>
        private void UpdateStates()
        {
            tipLabel.Text = LyricsVisible ? "文稿显示" : "文稿隐藏";

            sentenceBySentenceMenuItem.Enabled = lyricsBox.Timestamped;
            continueMenuItem.Checked = PlayingMode == PlayingMode.Continue;
            sentenceBySentenceMenuItem.Checked = PlayingMode == PlayingMode.SentenceBySentence;
            playingModeButton.Text = PlayingMode == PlayingMode.SentenceBySentence ? "逐句播放" : "连续播放";

            fullTextMenuItem.Checked = TextDisplayMode == TextDisplayMode.FullText;
            textSentenceBySentenceMenuItem.Checked = TextDisplayMode == TextDisplayMode.SentenceBySentence;
            textModeButton.Text = TextDisplayMode == TextDisplayMode.SentenceBySentence ? "逐句文稿" : "全文文稿";

            showTextButton.Enabled = !LyricsVisible;
            hideTextButton.Enabled = LyricsVisible;

            nextSentenceButton.Enabled = (lyricsBox.Timestamped || TextDisplayMode == TextDisplayMode.SentenceBySentence) && lyricsBox.FocusSentenceIndex + 1 < lyricsBox.SentenceCount;
            prevSentenceButton.Enabled = (lyricsBox.Timestamped || TextDisplayMode == TextDisplayMode.SentenceBySentence) && lyricsBox.FocusSentenceIndex > 0;
        }

        internal void Clear()
        {
            lyricsBox.Lyrics = string.Empty;
            captionLabel.Text = "当前没有播放任何资料";

            UpdateStates();
        }

        /// <summary>
        /// Holds no state of its own; the bottom playing panel owns the mode and this panel only
        /// mirrors it in its controls.
        /// </summary>
        internal PlayingMode PlayingMode
        {
            get
            {
                return Global.MainForm.bottomPlayingPanel.PlayingMode;
            }
            set
            {
                Global.MainForm.bottomPlayingPanel.PlayingMode = value;
                UpdateStates();
            }
        }

        TextDisplayMode textDisplayMode;
        internal TextDisplayMode TextDisplayMode
        {
            get
            {
                return textDisplayMode;
            }
            set
            {
                textDisplayMode = value;
                // Following mode is switched on in both modes; only SentenceBySentence on the box
                // differs.
                if (textDisplayMode == TextDisplayMode.SentenceBySentence)
                {
                    lyricsBox.FollowingMode = true;
                    lyricsBox.SentenceBySentence = true;
                }
                else
                {
                    lyricsBox.FollowingMode = true;
                    lyricsBox.SentenceBySentence = false;
                }

                UpdateStates();
            }
        }

        internal bool LyricsVisible
        {
            get
            {
                return lyricsBox.LyricsVisible;
            }
            set
            {
                lyricsBox.LyricsVisible = value;
                UpdateStates();
            }
        }

        /// <summary>
        /// Does nothing for a null item or an unfinished download, so the previous text stays. A
        /// positive MaterialId means a UTF-8 file decrypted with a key built from
        /// MaterialId.GetHashCode() in invariant culture; any other id is read as gb2312 text. An
        /// empty path leaves the lyrics empty.
        /// </summary>
        internal void ShowLyrics(DownloadItem downloadItem)
        {
            if (downloadItem != null && downloadItem.Status == DownloadStatus.Finished)
            {
                try
                {
                    string lyrics = string.Empty;
                    if (!string.IsNullOrEmpty(downloadItem.OriginalTextFilePath))
                    {
                        if (downloadItem.MaterialId > 0)
                        {
                            lyrics = File.ReadAllText(downloadItem.OriginalTextFilePath, Encoding.UTF8);

                            lyrics = TripleDESEncrypt.Decrypt(lyrics, downloadItem.MaterialId.GetHashCode().ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            lyrics = File.ReadAllText(downloadItem.OriginalTextFilePath, Encoding.GetEncoding("gb2312"));
                        }
                    }
                    // If reading or decrypting throws, the box is emptied instead, so no earlier
                    // item's text stays; the modes below are still applied.
                    lyricsBox.Lyrics = lyrics;
                }
                catch
                {
                    lyricsBox.Lyrics = string.Empty;
                }

                // The saved modes are applied only after the lyrics are set, because the code
                // below relies on Timestamped, which depends on the loaded text.
                PlayingMode = Global.Settings.PlayingMode;
                TextDisplayMode = Global.Settings.TextDisplayMode;

                if (lyricsBox.Timestamped)
                {
                    lyricsBox.FocusColor = Global.Settings.TextFocusColor;
                }
                else
                {
                    lyricsBox.FocusColor = Global.Settings.TextForeColor;
                    // Untimestamped text has no play position to follow, so focus starts on the
                    // first sentence, and both modes fall back to continuous and full text.
                    // Global.Settings is not written, so the user's saved choice still applies to
                    // the next timestamped item.
                    if (lyricsBox.SentenceCount > 0)
                    {
                        lyricsBox.FocusSentenceIndex = 0;
                    }
                    if (PlayingMode == PlayingMode.SentenceBySentence)
                    {
                        PlayingMode = PlayingMode.Continue;
                    }
                    if (TextDisplayMode == TextDisplayMode.SentenceBySentence)
                    {
                        TextDisplayMode = TextDisplayMode.FullText;
                    }
                }

                captionLabel.Text = string.Format("{0} - {1}", downloadItem.CategoryName, downloadItem.Name);

                UpdateStates();
            }
        }

        /// <summary>
        /// Only a timestamped box in following mode has its focus moved by the play position; other
        /// text ignores the call.
        /// </summary>
        internal void Focus(uint position, uint length)
        {
            if (lyricsBox.FollowingMode && lyricsBox.Timestamped)
            {
                lyricsBox.FocusTime = position;
            }
        }

        internal uint[] GetSentenceTimes()
        {
            return lyricsBox.GetSentenceTimes();
        }

        internal bool Timestamped
        {
            get
            {
                return lyricsBox.Timestamped;
            }
        }

        /// <summary>
        /// Writing the mode to Global.Settings lets ShowLyrics restore it for the next item.
        /// </summary>
        private void continueMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate()
            {
                PlayingMode = PlayingMode.Continue;
                Global.Settings.PlayingMode = PlayingMode;
            });
        }

        private void sentenceBySentenceMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate()
            {
                // Repeats the Timestamped check that also disables this menu item, so
                // untimestamped text never enters or saves sentence-by-sentence playing.
                if (lyricsBox.Timestamped)
                {
                    PlayingMode = PlayingMode.SentenceBySentence;
                    Global.Settings.PlayingMode = PlayingMode;
                }
            });
        }

        private void fullTextMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate()
            {
                TextDisplayMode = TextDisplayMode.FullText;
                Global.Settings.TextDisplayMode = TextDisplayMode;
            });
        }

        private void textSentenceBySentenceMenuItem_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate()
            {
                TextDisplayMode = TextDisplayMode.SentenceBySentence;
                Global.Settings.TextDisplayMode = TextDisplayMode;
            });
        }

        private void showTextButton_Click(object sender, EventArgs e)
        {
            LyricsVisible = true;
        }

        private void hideTextButton_Click(object sender, EventArgs e)
        {
            LyricsVisible = false;
        }

        /// <summary>
        /// Up and Down step through sentences and Tab toggles the text; any other key is ignored.
        /// </summary>
        internal void ProcessShortcutKey(Keys key)
        {
            if (key == Keys.Up)
            {
                PrevSentence();
            }
            else if (key == Keys.Down)
            {
                NextSentence();
            }
            else if (key == Keys.Tab)
            {
                LyricsVisible = !LyricsVisible;
            }
        }

        /// <summary>
        /// Moves focus one sentence back when one exists. States are refreshed before seeking, and
        /// on timestamped text the bottom panel seeks to lyricsBox.FocusTime as read after the
        /// index change.
        /// </summary>
        private void PrevSentence()
        {
            if (lyricsBox.FocusSentenceIndex > 0)
            {
                lyricsBox.FocusSentenceIndex -= 1;

                UpdateStates();

                if (lyricsBox.Timestamped)
                {
                    Global.MainForm.bottomPlayingPanel.Seek(lyricsBox.FocusTime);
                }
            }
        }

        private void prevSentenceButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate()
            {
                PrevSentence();
            });
        }

        /// <summary>
        /// Mirrors PrevSentence: with 5 sentences, index 3 may move to 4, but index 4 stops because
        /// 5 &lt; 5 fails.
        /// </summary>
        private void NextSentence()
        {
            if (lyricsBox.FocusSentenceIndex + 1 < lyricsBox.SentenceCount)
            {
                lyricsBox.FocusSentenceIndex += 1;

                UpdateStates();

                if (lyricsBox.Timestamped)
                {
                    Global.MainForm.bottomPlayingPanel.Seek(lyricsBox.FocusTime);
                }
            }
        }

        private void nextSentenceButton_Click(object sender, EventArgs e)
        {
            Global.TryCatch(delegate()
            {
                NextSentence();
            });
        }

        /// <summary>
        /// Keeps buttons in step when focus changes inside the box rather than through this panel.
        /// </summary>
        private void lyricsBox_FocusSentenceIndexChanged(object sender, EventArgs e)
        {
            UpdateStates();
        }

        TranslationMode translationMode = TranslationMode.None;
        Point translationPoint;
        /// <summary>
        /// Each move stores the point, hides any tooltip and restarts the timer, so translation
        /// fires only after the cursor has rested for the timer interval (600 ms). With mode None
        /// the timer stays stopped.
        /// </summary>
        private void lyricsBox_MouseMove(object sender, MouseEventArgs e)
        {
            TryCatch.RunBG(delegate()
            {
                translationPoint = e.Location;

                translationTimer.Stop();
                toolTip.Hide(lyricsBox);
                if (translationMode != TranslationMode.None)
                {
                    translationTimer.Start();
                }
            });
        }

        private void translationTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so one pause gives one translation, not a repeat on every interval.
            translationTimer.Stop();

            TryCatch.RunBG(delegate()
            {
                int index = lyricsBox.GetCharIndexFromPosition(translationPoint);
                int sentenceIndex = lyricsBox.GetSentenceIndex(index);
                // A negative index means the point is not over a sentence; hidden sentences are
                // skipped too, so hidden text is never translated.
                if (sentenceIndex >= 0 && lyricsBox.IsSentenceVisible(sentenceIndex))
                {
                    string text = string.Empty;
                    if (translationMode == TranslationMode.Sentence)
                    {
                        text = lyricsBox.GetLine(index);
                    }
                    else if (translationMode == TranslationMode.Word)
                    {
                        text = lyricsBox.GetWord(index);
                    }

                    // Translation is attempted only with non-empty text and a connection; any
                    // failure is ignored, so no tooltip appears. A result stays visible for 5000
                    // ms.
                    if (!string.IsNullOrEmpty(text) && Global.Connected)
                    {
                        try
                        {
                            string translation = GoogleTranslation.Translate(text, "en", "zh-CN");
                            toolTip.Show("    " + translation + " [Google翻译]", lyricsBox, translationPoint, 5000);
                        }
                        catch
                        {
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Stops a pending translation once the cursor leaves the text.
        /// </summary>
        private void lyricsBox_MouseLeave(object sender, EventArgs e)
        {
            translationTimer.Stop();
        }

        /// <summary>
        /// Text turns black while hovered and returns to white on leave; textModeButton does the
        /// same.
        /// </summary>
        private void playingModeButton_MouseEnter(object sender, EventArgs e)
        {
            playingModeButton.ForeColor = Color.Black;
        }

        private void playingModeButton_MouseLeave(object sender, EventArgs e)
        {
            playingModeButton.ForeColor = Color.White;
        }

        private void textModeButton_MouseEnter(object sender, EventArgs e)
        {
            textModeButton.ForeColor = Color.Black;
        }

        private void textModeButton_MouseLeave(object sender, EventArgs e)
        {
            textModeButton.ForeColor = Color.White;
        }
    }
}
