/*
 * Exercises the playing panel end to end on the UI thread through Ui.Run. Each test starts the
 * main window in playing mode, builds a local item with Item and plays it. It then drives the
 * panel as a user would: shortcut keys through ProcessCmdKey, raw WndProc messages for a mouse
 * click and for a Space whose target depends on focus, or private click handlers called by name.
 * Assertions read the WMp3Player held in the bottom panel's private player field, so positions and
 * statuses are checked against live playback and not only against labels. Every test changes
 * global settings and the shared download list, and the "Client" collection keeps these classes
 * from running in parallel with each other.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Prilevo.English.Listening.Client;
using Prilevo.English.Listening.Client.Common;
using Prilevo.Media;
using Xunit;

namespace ClientTests
{
    [Collection("Client")]
    public class PlayerTests
    {
        /// <summary>
        /// Three time-tagged lines at 0, 2.5 and 5 s, so sentence boundaries fall at 2500 and 5000
        /// ms, the values that the stepping and sentence-by-sentence tests check.
        /// </summary>
        private const string Timed = "[00:00.00]First sentence.\r\n[00:02.50]Second sentence.\r\n[00:05.00]Third sentence.\r\n";
        /// <summary>
        /// No time tags; the untimed test expects three sentences from this, split after "!" and at
        /// the line break as well as after the full stop.
        /// </summary>
        private const string Untimed = "First sentence. Second one!\r\nThird line";

        /// <summary>
        /// A local item (MaterialId 0): a silent MP3 of about 10 s and a GB2312 transcript.
        /// </summary>
        private static DownloadItem Item(string transcript)
        {
            // CreateDirectory does nothing when the directory already exists, so this is harmless
            // on every call after the first.
            Directory.CreateDirectory(Ui.DownloadDirectory);
            // A GUID name gives every call its own audio and transcript pair, so items made by
            // different tests never overwrite each other's files.
            string mp3 = Path.Combine(Ui.DownloadDirectory, Guid.NewGuid().ToString("N") + ".mp3");
            // One 417-byte frame, with only the first four bytes set and the rest zero, is written
            // 383 times below; the first test reads the result back as a length label of
            // "00:00:10".
            byte[] frame = new byte[417];
            frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x44;
            using (FileStream file = File.Create(mp3))
            {
                for (int i = 0; i < 383; i++)
                {
                    file.Write(frame, 0, frame.Length);
                }
            }
            // The transcript sits beside the audio with the same name and an .lrc extension.
            string text = Path.ChangeExtension(mp3, ".lrc");
            // Written in GB2312 rather than the UTF-8 that WriteAllText uses by default.
            File.WriteAllText(text, transcript, Encoding.GetEncoding("gb2312"));
            // Finished status and both local paths are set, so the item looks fully downloaded;
            // MaterialId keeps its default.
            var item = new DownloadItem { Name = "听力资料", CategoryName = "英语新闻", Status = DownloadStatus.Finished, LocalFilePath = mp3, OriginalTextFilePath = text };
            // Goes into the global download list; the first test later finds the item's row in the
            // history list by its Tag.
            Global.DownloadManager.DownloadItems.Add(item);
            return item;
        }

        private static MainForm Start()
        {
            MainForm form = Ui.StartMainForm();
            // The right side is switched to the playing panel before any test plays anything.
            form.RightPanelMode = RightPanelMode.Playing;
            return form;
        }

        /// <summary>
        /// A key as the window gets it.
        /// </summary>
        private static void Key(MainForm form, Keys key)
        {
            // ProcessCmdKey is reached by reflection with an empty Message, and the assert
            // requires the window to report the key as handled, so a key with no shortcut fails
            // the test at once.
            Assert.True((bool)Ui.Call(form, "ProcessCmdKey", new Message(), key));
        }

        /// <summary>
        /// A left click on the control as the window system hands it on.
        /// </summary>
        private static void MouseClick(Control control)
        {
            // Button down and then button up go straight to the control's WndProc at the same
            // point, so the control runs its own full click handling, focus included.
            Ui.Call(control, "WndProc", Message.Create(control.Handle, 0x201, (IntPtr)1, (IntPtr)0x50005));
            Ui.Call(control, "WndProc", Message.Create(control.Handle, 0x202, IntPtr.Zero, (IntPtr)0x50005));
        }

        /// <summary>
        /// Space pressed and released as the message loop hands it on: to the focused control,
        /// after the window's shortcut keys have seen it.
        /// </summary>
        private static void PressSpace(MainForm form)
        {
            // Walks down from the form, at each level taking the child that ContainsFocus, until
            // no child does; with nothing focused the form itself is the target.
            Control focused = form;
            while (focused.Controls.Cast<Control>().FirstOrDefault(c => c.ContainsFocus) is Control inner)
            {
                focused = inner;
            }
            // Key down and then key up. PreProcessControlMessage gives the window's shortcut
            // handling the first look, and only a message it does not report as processed reaches
            // the focused control.
            foreach (int message in new[] { 0x100, 0x101 })
            {
                Message m = Message.Create(focused.Handle, message, (IntPtr)Keys.Space, IntPtr.Zero);
                if (focused.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
                {
                    Ui.Call(focused, "WndProc", m);
                }
            }
        }

        private static void Click(object panel, string handler)
        {
            // Null sender and empty arguments, so only handlers that ignore both can be driven
            // this way.
            Ui.Call(panel, handler, null, EventArgs.Empty);
        }

        private static WMp3Player Player(MainForm form)
        {
            // The same instance is read throughout a test, so its Position and Status show the
            // playback as it happens.
            return Ui.Field<WMp3Player>(form.bottomPlayingPanel, "player");
        }

        [Fact]
        public void PlayShowsTimesPausesStepsFiveSecondsStopsAndKeepsTheVolumeInRange()
        {
            Ui.Run(() =>
            {
                MainForm form = Start();
                BottomPlayingPanel panel = form.bottomPlayingPanel;
                WMp3Player player = Player(form);
                DownloadItem item = Item(Timed);

                // Status, length label and history row are all checked synchronously, right after
                // Play, before any message pumping.
                panel.Play(item);
                Assert.Equal(PlayingStatus.Play, panel.PlayingStatus);
                Assert.Equal("00:00:10", Ui.Field<Label>(panel, "lengthLabel").Text);
                // Single fails on zero or several matching rows, so the played item must appear in
                // the history list exactly once.
                ListViewItem row = Ui.Field<ListView>(form.rightHistoryPanel, "listView").Items.Cast<ListViewItem>().Single(r => r.Tag == item);
                Assert.Equal("正在播放", row.SubItems[3].Text);
                // Pumps for up to 3 s until the position label reaches one second, which shows
                // that the label updates while playing.
                Ui.WaitUntil(() => Ui.Field<Label>(panel, "positionLabel").Text == "00:00:01", 3000);

                Key(form, Keys.Space);
                // Position is taken right after Space pauses playback and compared after 300 ms of
                // pumping; equal values show that pause really stops the clock.
                uint paused = player.Position;
                Ui.Pump(300);
                Assert.Equal(WMp3PlayerStatus.Pause, player.Status);
                Assert.Equal(paused, player.Position);

                // Paused, the 5 s steps are exact: clamped at 0 and at the length.
                Key(form, Keys.Left);
                // From about one second, a 5 s step back would reach a point before zero, so Left
                // stops at 0; Right then lands exactly on 5000.
                Assert.Equal(0u, player.Position);
                Key(form, Keys.Right);
                Assert.Equal(5000u, player.Position);
                Key(form, Keys.Space);
                // Resumes and waits until playback has moved clearly past the exact 5000 step.
                Ui.WaitUntil(() => player.Position > 5200, 2000);
                Assert.Equal(WMp3PlayerStatus.Play, player.Status);
                Key(form, Keys.Space);
                // Paused again above 5200: one 5 s step would pass the roughly 10 s length and is
                // clamped to Length, and the second step stays there.
                Key(form, Keys.Right);
                Key(form, Keys.Right);
                Assert.Equal(player.Length, player.Position);

                Click(panel, "stopButton_Click");
                Assert.Equal(PlayingStatus.Stop, panel.PlayingStatus);

                // One decrease gives 90 in both the setting and the player; two increases then
                // stop at 100, not 110.
                Click(panel, "volumeDecButton_Click");
                Assert.Equal(90u, Global.Settings.PlayVolume);
                Assert.Equal(90u, player.Volume);
                Click(panel, "volumeIncButton_Click");
                Click(panel, "volumeIncButton_Click");
                Assert.Equal(100u, Global.Settings.PlayVolume);
                // The slider is set straight to 5, so the next decrease would go below zero; it is
                // held at 0 in both the setting and the player.
                Ui.Field<Prilevo.Windows.UI.Skin.SkinSlider>(panel, "volumeSlider").Value = 5;
                Click(panel, "volumeDecButton_Click");
                Assert.Equal(0u, Global.Settings.PlayVolume);
                Assert.Equal(0u, player.Volume);

                // A clicked player button keeps no focus, so Space then only plays and does not
                // click the button a second time.
                MouseClick(Ui.Field<Button>(panel, "volumeIncButton"));
                // The click raises the volume from 0 to 10; Space then starts playing and the
                // volume stays at 10.
                PressSpace(form);
                Assert.Equal(PlayingStatus.Play, panel.PlayingStatus);
                Assert.Equal(10u, player.Volume);
            });
        }

        [Fact]
        public void RepeatLoopsInsideTheMarkedRangeAndBackspaceReturnsToWhereItBegan()
        {
            Ui.Run(() =>
            {
                MainForm form = Start();
                BottomPlayingPanel panel = form.bottomPlayingPanel;
                WMp3Player player = Player(form);
                panel.Play(Item(Timed));

                // The repeat start is marked near 1 s and the end near 2 s during live playback.
                Ui.WaitUntil(() => player.Position >= 1000, 3000);
                Click(panel, "repeatStartButton_Click");
                Ui.WaitUntil(() => player.Position >= 2000, 3000);
                Click(panel, "repeatEndButton_Click");
                uint start = Ui.Field<uint>(panel, "repeatingStart");
                uint end = Ui.Field<uint>(panel, "repeatingEnd");
                // The 900–1300 ms band allows for pumping lag around the nominal second; as uints,
                // an end below start would wrap around and fail the range.
                Assert.InRange(end - start, 900u, 1300u);
                // Playback moves past the marked range, so the point where Backspace is pressed
                // lies outside it.
                Ui.WaitUntil(() => player.Position >= 3000, 3000);

                // began is where repeating was switched on; the second Backspace must return to
                // it.
                uint began = player.Position;
                Key(form, Keys.Back);
                int restarts = 0;
                uint last = 0;
                // A 6 s window against a range of about one second leaves room for several loops.
                DateTime until = DateTime.Now.AddSeconds(6);
                while (DateTime.Now < until)
                {
                    Ui.Pump(20);
                    uint position = player.Position;
                    // Only positions taken while playing are checked; moments spent paused between
                    // loops are skipped.
                    if (player.Status == WMp3PlayerStatus.Play)
                    {
                        // Allows 100 ms past the end, because the jump back happens only after the
                        // end is reached.
                        Assert.InRange(position, start, end + 100);
                        // A drop in position can only be a jump back to the start of the range.
                        if (position < last)
                        {
                            restarts++;
                        }
                        last = position;
                    }
                }
                Assert.True(restarts >= 2, "restarts: " + restarts);

                Key(form, Keys.Back);
                // The second Backspace ends repeating, leaves the player not playing and returns
                // to within 100 ms of began.
                Assert.NotEqual(WMp3PlayerStatus.Play, player.Status);
                Assert.InRange(player.Position, began, began + 100);
                Assert.False(Ui.Field<bool>(panel, "repeatingMode"));
            });
        }

        [Fact]
        public void TimedTranscriptFollowsStepsSeekAndDisplayModesAndTabChangeTheText()
        {
            Ui.Run(() =>
            {
                MainForm form = Start();
                RightPlayingPanel right = form.rightPlayingPanel;
                var box = right.lyricsBox;
                WMp3Player player = Player(form);
                form.bottomPlayingPanel.Play(Item(Timed));

                // Sentence-by-sentence display shows only the sentences up to the focused one, so
                // index 0 shows the first line alone.
                Assert.Equal(0, box.FocusSentenceIndex);
                Assert.Equal("First sentence.", box.Text);
                // Focus moves to index 1 at 2.5 s; 4.5 s leaves a margin for pumping.
                Ui.WaitUntil(() => box.FocusSentenceIndex == 1, 4500);
                Assert.Equal("First sentence.\nSecond sentence.", box.Text);

                Key(form, Keys.Down);
                Assert.Equal(2, box.FocusSentenceIndex);
                // Down seeks to the next sentence's start, 5000 ms, and Up goes back to 2500; both
                // allow 200 ms of further playback.
                Assert.InRange(player.Position, 5000u, 5200u);
                Key(form, Keys.Up);
                Assert.Equal(1, box.FocusSentenceIndex);
                Assert.InRange(player.Position, 2500u, 2700u);

                Click(right, "fullTextMenuItem_Click");
                // The display mode is stored in the global settings, and full text shows all three
                // sentences.
                Assert.Equal(TextDisplayMode.FullText, Global.Settings.TextDisplayMode);
                Assert.Equal("First sentence.\nSecond sentence.\nThird sentence.", box.Text);
                Click(right, "textSentenceBySentenceMenuItem_Click");
                Assert.Equal("First sentence.\nSecond sentence.", box.Text);

                // Tab hides the lyrics and empties the box; a second Tab brings back the same
                // text.
                Key(form, Keys.Tab);
                Assert.False(right.LyricsVisible);
                Assert.Equal("", box.Text);
                Key(form, Keys.Tab);
                Assert.Equal("First sentence.\nSecond sentence.", box.Text);
            });
        }

        [Fact]
        public void LrcTagsGiveSortedTimedSentencesAndTheirEndTimes()
        {
            Ui.Run(() =>
            {
                MainForm form = Start();
                // Full text, so Text lists every sentence rather than only those up to the focus.
                form.rightPlayingPanel.TextDisplayMode = TextDisplayMode.FullText;
                var box = form.rightPlayingPanel.lyricsBox;

                // A header tag, a tag without text (a pause) and lines out of order.
                box.Lyrics = "[ti:News]\r\n[00:05.00]Third sentence.\r\n[00:00.00]First sentence.\r\n[00:04.00]\r\n[00:02.50]Second sentence.\r\n";

                Assert.True(box.Timestamped);
                Assert.Equal(3, box.SentenceCount);
                Assert.Equal("First sentence.\nSecond sentence.\nThird sentence.", box.Text);
                // Three sentences in time order but two values: the times where the second and
                // third begin. The header tag and the text-less tag at 4 s add neither a sentence
                // nor a time.
                Assert.Equal(new uint[] { 2500, 5000 }, box.GetSentenceTimes());
            });
        }

        [Fact]
        public void UntimedTranscriptIsShownInFullWithoutSentencePlayingAndStepsWithoutSeeking()
        {
            Ui.Run(() =>
            {
                MainForm form = Start();
                RightPlayingPanel right = form.rightPlayingPanel;
                WMp3Player player = Player(form);
                // The setting asks for sentence-by-sentence playing before the untimed item is
                // opened.
                Global.Settings.PlayingMode = PlayingMode.SentenceBySentence;

                // Dialogs answers every message box with OK and records the text it showed.
                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.OK)))
                {
                    form.bottomPlayingPanel.Play(Item(Untimed));
                    // Exactly one notice is shown, saying that the transcript has no timestamps
                    // and cannot follow playback.
                    Assert.Equal(new[] { "英棒听力: 因该资料的文稿没有时戳，文稿不能跟随播放进度" }, dialogs.Seen);
                }
                Assert.False(right.Timestamped);
                // With no timestamps the panel falls back to full text, and the playing mode drops
                // to Continue although the setting asked otherwise.
                Assert.Equal(TextDisplayMode.FullText, right.TextDisplayMode);
                Assert.Equal("First sentence.\nSecond one!\nThird line", right.lyricsBox.Text);
                Assert.Equal(PlayingMode.Continue, form.bottomPlayingPanel.PlayingMode);
                Assert.False(Ui.Field<ToolStripMenuItem>(right, "sentenceBySentenceMenuItem").Enabled);
                // The menu item is disabled, and calling its handler directly still leaves the
                // mode at Continue.
                Click(right, "sentenceBySentenceMenuItem_Click");
                Assert.Equal(PlayingMode.Continue, form.bottomPlayingPanel.PlayingMode);

                // Space pauses playback, so the position cannot move by itself; Down then moves
                // the focus to sentence 1 while the position stays where it was.
                Key(form, Keys.Space);
                uint position = player.Position;
                Assert.Equal(0, right.lyricsBox.FocusSentenceIndex);
                Key(form, Keys.Down);
                Assert.Equal(1, right.lyricsBox.FocusSentenceIndex);
                Assert.Equal(position, player.Position);
            });
        }

        [Fact]
        public void SentenceBySentencePlayingPausesAtEachSentenceEndWithItAsTheRepeatRange()
        {
            Ui.Run(() =>
            {
                MainForm form = Start();
                BottomPlayingPanel panel = form.bottomPlayingPanel;
                WMp3Player player = Player(form);
                Global.Settings.PlayingMode = PlayingMode.SentenceBySentence;
                panel.Play(Item(Timed));
                // For a timed transcript the panel takes its playing mode from the setting.
                Assert.Equal(PlayingMode.SentenceBySentence, panel.PlayingMode);

                Ui.WaitUntil(() => player.Status == WMp3PlayerStatus.Pause, 4000);
                // Playback pauses at the end of the first sentence: up to 50 ms early is allowed,
                // but never past 2500.
                Assert.InRange(player.Position, 2450u, 2500u);
                // The paused sentence, 0 to 2500, becomes the repeat range.
                Assert.Equal(0u, Ui.Field<uint>(panel, "repeatingStart"));
                Assert.Equal(2500u, Ui.Field<uint>(panel, "repeatingEnd"));

                // Space resumes playback at once; the next pause falls at about 5000, and the
                // repeat range moves to the second sentence, 2500 to 5000.
                Key(form, Keys.Space);
                Assert.Equal(WMp3PlayerStatus.Play, player.Status);
                Ui.WaitUntil(() => player.Status == WMp3PlayerStatus.Pause, 4000);
                Assert.InRange(player.Position, 4950u, 5000u);
                Assert.Equal(2500u, Ui.Field<uint>(panel, "repeatingStart"));
                Assert.Equal(5000u, Ui.Field<uint>(panel, "repeatingEnd"));
            });
        }

        [Fact]
        public void PlayingAFileDeletedFromDiskAsksToDownloadItAgain()
        {
            Ui.Run(() =>
            {
                MainForm form = Start();
                DownloadItem item = Item(Timed);
                // The audio is removed from disk while the item still says Finished and keeps its
                // path.
                File.Delete(item.LocalFilePath);

                using (var dialogs = new Dialogs(Dialogs.Answer(DialogResult.OK)))
                {
                    form.bottomPlayingPanel.Play(item);
                    // Exactly one message is shown, asking the user to download the file again.
                    Assert.Equal(new[] { "英棒听力: 资料文件已删除，请重新下载" }, dialogs.Seen);
                }
                // Nothing becomes the current item after a failed Play.
                Assert.Null(form.bottomPlayingPanel.CurrentPlaying);
            });
        }
    }
}
