/*
 * Bottom control strip of the listening player: it wraps a WMp3Player and drives its transport
 * buttons, its volume and progress sliders, an A-B repeat range and a sentence-by-sentence mode.
 * The host must call Initialize before anything else, because the constructor only builds the
 * controls and every state refresh reads the player. Play(DownloadItem) opens a file, loads its
 * lyrics and sentence timestamps from the main form's playing panel, then starts a background
 * worker. That worker polls the player every 10 ms to pause at sentence ends or to stop at the
 * repeat end. A one-second timer calls UpdateStates, which refreshes buttons and labels and
 * restarts a stopped repeat from its start, so the worker and the timer together form the repeat
 * loop over the shared fields playingItem, repeatingMode, the repeat range and TimeIndex.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Media;
using System.IO;
using Prilevo.Util;
using Prilevo.Net;
using Prilevo.English.Listening.Client.Common;
using Prilevo.Media;
using Prilevo.Windows.UI.Skin;

namespace Prilevo.English.Listening.Client
{
  public class BottomPlayingPanel : UserControl
  {
    private System.ComponentModel.IContainer components;
    private SkinPanel playingPanel;
    private System.Windows.Forms.Label lengthLabel;
    private System.Windows.Forms.Label positionLabel;
    private SkinSlider progressSlider;
    private SkinSlider volumeSlider;
    private SkinButton volumeIncButton;
    private SkinButton volumeDecButton;
    private SkinButton repeatEndButton;
    private SkinButton repeatButton;
    private SkinButton repeatStartButton;
    private SkinButton forward5Button;
    private SkinButton stopButton;
    private SkinButton pauseButton;
    private SkinButton playButton;
    private SkinButton back5Button;
    private System.Windows.Forms.Timer playingTimer;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Label repeatEndLabel;
    private System.Windows.Forms.Label repeatStartLabel;
    private System.Windows.Forms.Label repeatLabel;
    private System.ComponentModel.BackgroundWorker sentenceWorker;
    private System.Windows.Forms.Label shortcutLabel;

    /// <summary>
    /// Created only in Initialize; until then UpdateStates and the other members that read it
    /// cannot run.
    /// </summary>
    private WMp3Player player;
    /// <summary>
    /// The item now loaded; null means nothing is loaded, and most members check it first and then
    /// do nothing or disable the controls.
    /// </summary>
    private DownloadItem playingItem;
    /// <summary>
    /// True while the A-B range loops; seeking, the 5-second jumps, the progress slider and the
    /// sentence pauses are all blocked while it is set.
    /// </summary>
    private bool repeatingMode;
    /// <summary>
    /// Sentence end times in milliseconds from the lyrics panel; set to an empty array when the
    /// lyrics carry no timestamps, so the worker's scan finds nothing.
    /// </summary>
    private uint[] sentenceTimes;

    /// <summary>
    /// 释放资源
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here; the player is released separately by
      // ReleasePlayer.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and wires each button and slider event to its handler; the worker is
    /// made cancellable, which Play and ReleasePlayer rely on when they wait for it to end.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BottomPlayingPanel));
      this.playingTimer = new System.Windows.Forms.Timer(this.components);
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.sentenceWorker = new System.ComponentModel.BackgroundWorker();
      this.playingPanel = new SkinPanel();
      this.shortcutLabel = new System.Windows.Forms.Label();
      this.repeatLabel = new System.Windows.Forms.Label();
      this.repeatEndLabel = new System.Windows.Forms.Label();
      this.repeatStartLabel = new System.Windows.Forms.Label();
      this.lengthLabel = new System.Windows.Forms.Label();
      this.positionLabel = new System.Windows.Forms.Label();
      this.progressSlider = new SkinSlider();
      this.volumeSlider = new SkinSlider();
      this.volumeIncButton = new SkinButton();
      this.volumeDecButton = new SkinButton();
      this.repeatEndButton = new SkinButton();
      this.repeatButton = new SkinButton();
      this.repeatStartButton = new SkinButton();
      this.forward5Button = new SkinButton();
      this.stopButton = new SkinButton();
      this.pauseButton = new SkinButton();
      this.playButton = new SkinButton();
      this.back5Button = new SkinButton();
      this.playingPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // playingTimer
      // 
      this.playingTimer.Interval = 1000;
      this.playingTimer.Tick += new System.EventHandler(this.playingTimer_Tick);
      // 
      // sentenceWorker
      // 
      this.sentenceWorker.WorkerSupportsCancellation = true;
      this.sentenceWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.sentenceWorker_DoWork);
      // 
      // playingPanel
      // 
      this.playingPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("playingPanel.BackgroundImage")));
      this.playingPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.playingPanel.Controls.Add(this.shortcutLabel);
      this.playingPanel.Controls.Add(this.repeatLabel);
      this.playingPanel.Controls.Add(this.repeatEndLabel);
      this.playingPanel.Controls.Add(this.repeatStartLabel);
      this.playingPanel.Controls.Add(this.lengthLabel);
      this.playingPanel.Controls.Add(this.positionLabel);
      this.playingPanel.Controls.Add(this.progressSlider);
      this.playingPanel.Controls.Add(this.volumeSlider);
      this.playingPanel.Controls.Add(this.volumeIncButton);
      this.playingPanel.Controls.Add(this.volumeDecButton);
      this.playingPanel.Controls.Add(this.repeatEndButton);
      this.playingPanel.Controls.Add(this.repeatButton);
      this.playingPanel.Controls.Add(this.repeatStartButton);
      this.playingPanel.Controls.Add(this.forward5Button);
      this.playingPanel.Controls.Add(this.stopButton);
      this.playingPanel.Controls.Add(this.pauseButton);
      this.playingPanel.Controls.Add(this.playButton);
      this.playingPanel.Controls.Add(this.back5Button);
      this.playingPanel.DisableBackgroundBitmap = Properties.Resources.PlayPanel_D;
      this.playingPanel.HighlightBackgroundBitmap = Properties.Resources.PlayPanel_H;
      this.playingPanel.Location = new System.Drawing.Point(0, 0);
      this.playingPanel.Name = "playingPanel";
      this.playingPanel.NormalBackgroundBitmap = Properties.Resources.PlayPanel;
      this.playingPanel.SelectedBackgroundBitmap = null;
      this.playingPanel.Size = new System.Drawing.Size(800, 101);
      this.playingPanel.SkinResizable = true;
      this.playingPanel.TabIndex = 9;
      this.playingPanel.XResizePosition = 595;
      this.playingPanel.YResizePosition = 200;
      // 
      // shortcutLabel
      // 
      this.shortcutLabel.AutoSize = true;
      this.shortcutLabel.BackColor = System.Drawing.Color.Transparent;
      this.shortcutLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
      this.shortcutLabel.ForeColor = System.Drawing.Color.White;
      this.shortcutLabel.Location = new System.Drawing.Point(649, 8);
      this.shortcutLabel.Name = "shortcutLabel";
      this.shortcutLabel.Size = new System.Drawing.Size(139, 78);
      this.shortcutLabel.TabIndex = 20;
      this.shortcutLabel.Text = "[快捷键]\r\n空格键：播放或暂停\r\nTAB 键：显示或隐藏文稿\r\n左右键：后退或前进5秒\r\n上下键：后退或前进一句\r\n退格键：开始或退出复读";
      // 
      // repeatLabel
      // 
      this.repeatLabel.BackColor = System.Drawing.Color.Transparent;
      this.repeatLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
      this.repeatLabel.ForeColor = System.Drawing.Color.FromArgb(8, 196, 255);
      this.repeatLabel.Location = new System.Drawing.Point(12, 10);
      this.repeatLabel.Name = "repeatLabel";
      this.repeatLabel.Size = new System.Drawing.Size(21, 18);
      this.repeatLabel.TabIndex = 19;
      this.repeatLabel.Text = "R";
      this.repeatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // repeatEndLabel
      // 
      this.repeatEndLabel.BackColor = System.Drawing.Color.Transparent;
      this.repeatEndLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
      this.repeatEndLabel.ForeColor = System.Drawing.Color.White;
      this.repeatEndLabel.Location = new System.Drawing.Point(531, 81);
      this.repeatEndLabel.Name = "repeatEndLabel";
      this.repeatEndLabel.Size = new System.Drawing.Size(50, 13);
      this.repeatEndLabel.TabIndex = 18;
      this.repeatEndLabel.Text = "00:00:00";
      this.repeatEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // repeatStartLabel
      // 
      this.repeatStartLabel.BackColor = System.Drawing.Color.Transparent;
      this.repeatStartLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
      this.repeatStartLabel.ForeColor = System.Drawing.Color.White;
      this.repeatStartLabel.Location = new System.Drawing.Point(445, 81);
      this.repeatStartLabel.Name = "repeatStartLabel";
      this.repeatStartLabel.Size = new System.Drawing.Size(50, 13);
      this.repeatStartLabel.TabIndex = 17;
      this.repeatStartLabel.Text = "00:00:00";
      this.repeatStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lengthLabel
      // 
      this.lengthLabel.BackColor = System.Drawing.Color.Transparent;
      this.lengthLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
      this.lengthLabel.ForeColor = System.Drawing.Color.White;
      this.lengthLabel.Location = new System.Drawing.Point(537, 14);
      this.lengthLabel.Name = "lengthLabel";
      this.lengthLabel.Size = new System.Drawing.Size(49, 13);
      this.lengthLabel.TabIndex = 16;
      this.lengthLabel.Text = "00:00:00";
      this.lengthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // positionLabel
      // 
      this.positionLabel.BackColor = System.Drawing.Color.Transparent;
      this.positionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
      this.positionLabel.ForeColor = System.Drawing.Color.White;
      this.positionLabel.Location = new System.Drawing.Point(29, 14);
      this.positionLabel.Name = "positionLabel";
      this.positionLabel.Size = new System.Drawing.Size(51, 13);
      this.positionLabel.TabIndex = 15;
      this.positionLabel.Text = "00:00:00";
      this.positionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // progressSlider
      // 
      this.progressSlider.InitialLocation = new System.Drawing.Point(86, 13);
      this.progressSlider.InitialSize = new System.Drawing.Size(445, 16);
      this.progressSlider.Location = new System.Drawing.Point(86, 13);
      this.progressSlider.Name = "progressSlider";
      this.progressSlider.Size = new System.Drawing.Size(445, 16);
      this.progressSlider.TabIndex = 13;
      this.progressSlider.ThumbDisabledBitmap = null;
      this.progressSlider.ThumbHighlightBitmap = Properties.Resources.ProgressButton_H;
      this.progressSlider.ThumbNormalBitmap = Properties.Resources.ProgressButton;
      this.progressSlider.MouseDown += new System.Windows.Forms.MouseEventHandler(this.progressSlider_MouseDown);
      this.progressSlider.MouseClick += new System.Windows.Forms.MouseEventHandler(this.progressSlider_MouseClick);
      this.progressSlider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.progressSlider_MouseUp);
      // 
      // volumeSlider
      // 
      this.volumeSlider.InitialLocation = new System.Drawing.Point(67, 52);
      this.volumeSlider.InitialSize = new System.Drawing.Size(60, 7);
      this.volumeSlider.Location = new System.Drawing.Point(67, 52);
      this.volumeSlider.Name = "volumeSlider";
      this.volumeSlider.Size = new System.Drawing.Size(60, 7);
      this.volumeSlider.TabIndex = 12;
      this.volumeSlider.ThumbDisabledBitmap = null;
      this.volumeSlider.ThumbHighlightBitmap = null;
      this.volumeSlider.ThumbNormalBitmap = null;
      this.volumeSlider.ValueChanged += new System.EventHandler(this.volumeSlider_ValueChanged);
      // 
      // volumeIncButton
      // 
      this.volumeIncButton.BackColor = System.Drawing.Color.Transparent;
      this.volumeIncButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.volumeIncButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.volumeIncButton.InitialLocation = new System.Drawing.Point(131, 45);
      this.volumeIncButton.InitialSize = new System.Drawing.Size(21, 21);
      this.volumeIncButton.Location = new System.Drawing.Point(131, 45);
      this.volumeIncButton.Name = "volumeIncButton";
      this.volumeIncButton.Size = new System.Drawing.Size(21, 21);
      this.volumeIncButton.TabIndex = 11;
      this.volumeIncButton.UseVisualStyleBackColor = false;
      this.volumeIncButton.Click += new System.EventHandler(this.volumeIncButton_Click);
      // 
      // volumeDecButton
      // 
      this.volumeDecButton.BackColor = System.Drawing.Color.Transparent;
      this.volumeDecButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.volumeDecButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.volumeDecButton.InitialLocation = new System.Drawing.Point(44, 45);
      this.volumeDecButton.InitialSize = new System.Drawing.Size(21, 21);
      this.volumeDecButton.Location = new System.Drawing.Point(44, 45);
      this.volumeDecButton.Name = "volumeDecButton";
      this.volumeDecButton.Size = new System.Drawing.Size(21, 21);
      this.volumeDecButton.TabIndex = 10;
      this.volumeDecButton.UseVisualStyleBackColor = false;
      this.volumeDecButton.Click += new System.EventHandler(this.volumeDecButton_Click);
      // 
      // repeatEndButton
      // 
      this.repeatEndButton.BackColor = System.Drawing.Color.Transparent;
      this.repeatEndButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.repeatEndButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.repeatEndButton.InitialLocation = new System.Drawing.Point(534, 37);
      this.repeatEndButton.InitialSize = new System.Drawing.Size(47, 39);
      this.repeatEndButton.Location = new System.Drawing.Point(534, 37);
      this.repeatEndButton.Name = "repeatEndButton";
      this.repeatEndButton.Size = new System.Drawing.Size(47, 39);
      this.repeatEndButton.TabIndex = 7;
      this.repeatEndButton.UseVisualStyleBackColor = false;
      this.repeatEndButton.Click += new System.EventHandler(this.repeatEndButton_Click);
      // 
      // repeatButton
      // 
      this.repeatButton.BackColor = System.Drawing.Color.Transparent;
      this.repeatButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.repeatButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.repeatButton.InitialLocation = new System.Drawing.Point(495, 37);
      this.repeatButton.InitialSize = new System.Drawing.Size(39, 39);
      this.repeatButton.Location = new System.Drawing.Point(495, 37);
      this.repeatButton.Name = "repeatButton";
      this.repeatButton.Size = new System.Drawing.Size(39, 39);
      this.repeatButton.TabIndex = 6;
      this.repeatButton.UseVisualStyleBackColor = false;
      this.repeatButton.Click += new System.EventHandler(this.repeatButton_Click);
      // 
      // repeatStartButton
      // 
      this.repeatStartButton.BackColor = System.Drawing.Color.Transparent;
      this.repeatStartButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.repeatStartButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.repeatStartButton.InitialLocation = new System.Drawing.Point(448, 37);
      this.repeatStartButton.InitialSize = new System.Drawing.Size(47, 39);
      this.repeatStartButton.Location = new System.Drawing.Point(448, 37);
      this.repeatStartButton.Name = "repeatStartButton";
      this.repeatStartButton.Size = new System.Drawing.Size(47, 39);
      this.repeatStartButton.TabIndex = 5;
      this.repeatStartButton.UseVisualStyleBackColor = false;
      this.repeatStartButton.Click += new System.EventHandler(this.repeatStartButton_Click);
      // 
      // forward5Button
      // 
      this.forward5Button.BackColor = System.Drawing.Color.Transparent;
      this.forward5Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.forward5Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.forward5Button.InitialLocation = new System.Drawing.Point(362, 34);
      this.forward5Button.InitialSize = new System.Drawing.Size(43, 43);
      this.forward5Button.Location = new System.Drawing.Point(362, 34);
      this.forward5Button.Name = "forward5Button";
      this.forward5Button.Size = new System.Drawing.Size(43, 43);
      this.forward5Button.TabIndex = 4;
      this.forward5Button.UseVisualStyleBackColor = false;
      this.forward5Button.Click += new System.EventHandler(this.forward5Button_Click);
      // 
      // stopButton
      // 
      this.stopButton.BackColor = System.Drawing.Color.Transparent;
      this.stopButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.stopButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.stopButton.InitialLocation = new System.Drawing.Point(317, 34);
      this.stopButton.InitialSize = new System.Drawing.Size(43, 43);
      this.stopButton.Location = new System.Drawing.Point(317, 34);
      this.stopButton.Name = "stopButton";
      this.stopButton.Size = new System.Drawing.Size(43, 43);
      this.stopButton.TabIndex = 3;
      this.stopButton.UseVisualStyleBackColor = false;
      this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
      // 
      // pauseButton
      // 
      this.pauseButton.BackColor = System.Drawing.Color.Transparent;
      this.pauseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.pauseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.pauseButton.InitialLocation = new System.Drawing.Point(272, 34);
      this.pauseButton.InitialSize = new System.Drawing.Size(43, 43);
      this.pauseButton.Location = new System.Drawing.Point(272, 34);
      this.pauseButton.Name = "pauseButton";
      this.pauseButton.Size = new System.Drawing.Size(43, 43);
      this.pauseButton.TabIndex = 2;
      this.pauseButton.UseVisualStyleBackColor = false;
      this.pauseButton.Click += new System.EventHandler(this.pauseButton_Click);
      // 
      // playButton
      // 
      this.playButton.BackColor = System.Drawing.Color.Transparent;
      this.playButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.playButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.playButton.InitialLocation = new System.Drawing.Point(227, 34);
      this.playButton.InitialSize = new System.Drawing.Size(43, 43);
      this.playButton.Location = new System.Drawing.Point(227, 34);
      this.playButton.Name = "playButton";
      this.playButton.Size = new System.Drawing.Size(43, 43);
      this.playButton.TabIndex = 1;
      this.playButton.UseVisualStyleBackColor = false;
      this.playButton.Click += new System.EventHandler(this.playButton_Click);
      // 
      // back5Button
      // 
      this.back5Button.BackColor = System.Drawing.Color.Transparent;
      this.back5Button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.back5Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.back5Button.InitialLocation = new System.Drawing.Point(181, 34);
      this.back5Button.InitialSize = new System.Drawing.Size(43, 43);
      this.back5Button.Location = new System.Drawing.Point(181, 34);
      this.back5Button.Name = "back5Button";
      this.back5Button.Size = new System.Drawing.Size(43, 43);
      this.back5Button.TabIndex = 0;
      this.back5Button.UseVisualStyleBackColor = false;
      this.back5Button.Click += new System.EventHandler(this.back5Button_Click);
      // 
      // BottomPlayingPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.playingPanel);
      this.Name = "BottomPlayingPanel";
      this.Size = new System.Drawing.Size(800, 101);
      this.playingPanel.ResumeLayout(false);
      this.playingPanel.PerformLayout();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public BottomPlayingPanel()
    {
      // Tooltips are set after InitializeComponent because the buttons must exist first; the stop
      // button's tooltip is later swapped while a repeat runs.
      InitializeComponent();
      this.toolTip.SetToolTip(this.playButton, "播放");
      this.toolTip.SetToolTip(this.pauseButton, "暂停");
      this.toolTip.SetToolTip(this.stopButton, "停止");
      this.toolTip.SetToolTip(this.volumeIncButton, "提高音量");
      this.toolTip.SetToolTip(this.volumeDecButton, "降低音量");
      this.toolTip.SetToolTip(this.repeatStartButton, "设置复读起点");
      this.toolTip.SetToolTip(this.repeatEndButton, "设置复读终点");
      this.toolTip.SetToolTip(this.repeatButton, "复读");
      this.toolTip.SetToolTip(this.back5Button, "后退5秒");
      this.toolTip.SetToolTip(this.forward5Button, "前进5秒");
    }

    /// <summary>
    /// 初始化
    /// </summary>
    internal void Initialize()
    {
      // Volume comes from the saved settings and is mirrored onto the slider; setting the slider
      // raises ValueChanged, which writes the same value back to the player.
      player = new WMp3Player();
      player.Volume = Global.Settings.PlayVolume;
      this.volumeSlider.Value = (int)player.Volume;
      // Starting the timer begins the once-per-second UpdateStates calls; UpdateStates stops it
      // again whenever the player is not playing.
      playingTimer.Enabled = true;
      UpdateStates();
    }

    /// <summary>
    /// 调整窗口大小
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      // A zero size, as when the window is minimised, is skipped so the skinned panel is never
      // sized to nothing.
      if (this.Width > 0 && this.Height > 0)
      {
        this.playingPanel.Location = new System.Drawing.Point(0, 0);
        this.playingPanel.Size = this.Size;
        // Keeps the shortcut help 5 pixels from the right edge, at its original height, as the
        // panel widens or narrows.
        this.shortcutLabel.Location = new Point(this.playingPanel.Width - this.shortcutLabel.Width - 5, this.shortcutLabel.Location.Y);
      }
      base.OnResize(e);
    }

    /// <summary>
    /// 把毫秒数转换成时间字符串
    /// </summary>
    private string MsToTime(uint ms)
    {
      // Integer division truncates, so 3725999 ms gives sec 3725, min 62, ss 5, hour 1, mm 2 and
      // the text "01:02:05"; hours are not capped at 24.
      int sec = (int)(ms / 1000);
      int min = sec / 60;
      int ss = sec % 60;
      int hour = min / 60;
      int mm = min % 60;
      return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, mm, ss);
    }

    /// <summary>
    /// 正在播放的资料
    /// </summary>
    internal DownloadItem CurrentPlaying
    {
      get { return playingItem; }
    }

    /// <summary>
    /// Index of the next timestamp the worker scans from; it is reset to 0 after every seek so the
    /// scan restarts at the first sentence.
    /// </summary>
    private int timeIndex;

    /// <summary>
    /// 文稿时戳的序数
    /// </summary>
    internal int TimeIndex 
    {
      get
      {
        return this.timeIndex;
      }
      set
      {
        // Writes are serialised on this control's lock because both the UI thread and the sentence
        // worker assign the index; reads take no lock.
        lock (this)
        {
          this.timeIndex = value;
        }
      }
    }

    /// <summary>
    /// 清空
    /// </summary>
    internal void Clear()
    {
      // Stopping first leaves repeat mode and restores the position before the file is closed;
      // UpdateStates then sees a null item, disables the controls and blanks the labels.
      StopPlay();
      this.player.CloseFile();
      Global.MainForm.rightPlayingPanel.Clear();
      Global.MainForm.rightResourcePanel.RefreshItems();
      this.playingItem = null;
      UpdateStates();
    }
    
    /// <summary>
    /// 播放
    /// </summary>
    internal void Play(DownloadItem downloadItem)
    {
      // Choosing a different item reloads everything; choosing the loaded item again only restarts
      // playback if it is not already playing.
      if (this.playingItem != downloadItem)
      {
        // The old item is stopped before the existence check, so a missing file still leaves the
        // previous item stopped.
        StopPlay();
        if (System.IO.File.Exists(downloadItem.LocalFilePath))
        {
          this.player.OpenFile(downloadItem.LocalFilePath);
          // Lyrics are shown before Timestamped and GetSentenceTimes are read below, so those
          // calls see the new item's lyrics.
          Global.MainForm.rightPlayingPanel.ShowLyrics(downloadItem);
          this.playingItem = downloadItem;
          downloadItem.LastPlayed = true;
          downloadItem.LastPlayedTime = DateTime.Now;
          if (downloadItem.MaterialId > 0)
          {
            Global.DownloadManager.AddPlayHistory(downloadItem.MaterialId);
          }
          Global.SaveDownloadSettings();
          Global.MainForm.rightHistoryPanel.LoadHistoryItems();
          Global.MainForm.rightDownloadPanel.RefreshDownloadItems();
          Global.MainForm.rightResourcePanel.RefreshItems();
          // The previous worker must end before the new one starts, because RunWorkerAsync on a
          // busy BackgroundWorker throws; pumping messages keeps the window responsive while
          // waiting.
          this.sentenceWorker.CancelAsync();
          while (this.sentenceWorker.IsBusy) Application.DoEvents();
          // A repeat range from the old file has no meaning for the new one, so it is cleared.
          this.repeatingMode = false;
          this.repeatingStart = 0;
          this.repeatingEnd = 0;
          if (Global.MainForm.rightPlayingPanel.Timestamped)
          {
            this.sentenceTimes = Global.MainForm.rightPlayingPanel.GetSentenceTimes();
          }
          else
          {
            MessageBox.Show(Global.MainForm, "因该资料的文稿没有时戳，文稿不能跟随播放进度", "英棒听力", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.sentenceTimes = new uint[0];
          }
          // Playback starts before the worker, and the worker gets the times array as its argument
          // instead of reading the field.
          this.player.Play();
          this.playingTimer.Start();
          UpdateStates();
          this.sentenceWorker.RunWorkerAsync(this.sentenceTimes);
        }
        else
        {
          MessageBox.Show(Global.MainForm, "资料文件已删除，请重新下载", "英棒听力", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
      }
      else
      {
        // Play is called here even for a paused player, while the private Play uses Resume in that
        // case.
        if (this.player.Status != WMp3PlayerStatus.Play)
        {
          this.player.Play();
          this.playingTimer.Start();
          UpdateStates();
        }
      }
    }

    /// <summary>
    /// 改变播放位置
    /// </summary>
    internal void Seek(uint position)
    {
      if (this.playingItem != null)
      {
        // Seeks are ignored during a repeat and when the target is at or past the end; the
        // controls are refreshed either way.
        if (!this.repeatingMode && position < this.player.Length)
        {
          WMp3PlayerStatus status = this.player.Status;
          this.player.Seek(position);
          TimeIndex = 0;
          // The status is read before the seek, and playback is re-issued only when the player was
          // playing before it.
          if (status == WMp3PlayerStatus.Play)
          {
            this.player.Play();
            this.playingTimer.Start();
          }
        }
        UpdateStates();
      }
    }

    private PlayingMode playingMode;
    
    /// <summary>
    /// 播放模式
    /// </summary>
    internal PlayingMode PlayingMode
    {
      get { return this.playingMode; }
      set { this.playingMode = value; }
    }

    /// <summary>
    /// 播放状态
    /// </summary>
    internal PlayingStatus PlayingStatus
    {
      get
      {
        if (this.playingItem != null)
        {
          // Any status other than Play or Pause, including Closed, is reported as Stop.
          switch (this.player.Status)
          {
            case WMp3PlayerStatus.Play: return PlayingStatus.Play;
            case WMp3PlayerStatus.Pause: return PlayingStatus.Pause;
            default: return PlayingStatus.Stop;
          }
        }
        else
        {
          return PlayingStatus.Stop;
        }
      }
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    internal void StopPlay()
    {
      if (this.playingItem != null)
      {
        // Stop is skipped when the player already reports Closed.
        if (this.player.Status != WMp3PlayerStatus.Closed)
        {
          this.player.Stop();
        }

        // Leaving repeat mode returns to the position saved when the repeat began, so the listener
        // resumes where they were; the worker stops looping because it checks repeatingMode.
        if (this.repeatingMode)
        {
          this.player.Seek(this.currentPosition);
          this.repeatingMode = false;
          this.toolTip.SetToolTip(this.stopButton, "停止");
        }
        else
        {
          // Outside repeat mode the sentence scan restarts from the first timestamp.
          TimeIndex = 0;
        }
        UpdateStates();
      }
    }

    /// <summary>
    /// 释放播放器
    /// </summary>
    internal void ReleasePlayer()
    {
      // Order matters: stop, wait for the worker to end, then dispose the player, since the
      // worker's task reads the player on every pass.
      StopPlay();
      if (this.sentenceWorker.IsBusy)
      {
        this.sentenceWorker.CancelAsync();
        while (this.sentenceWorker.IsBusy) Application.DoEvents();
      }
      if (this.player != null)
      {
        this.player.Dispose();
      }
    }

    /// <summary>
    /// 计时器，显示播放时间（以及其它状态）
    /// </summary>
    private void playingTimer_Tick(object sender, EventArgs e)
    {
      // Runs once per second while enabled; in repeat mode this is what notices the stopped player
      // and starts the next pass.
      TryCatch.RunBG(new TryCatch.CodeToRun( //playingTimer_Tick
        delegate
        {
          UpdateStates();
        }
        ));
    }

    /// <summary>
    /// 复读标签的颜色（自定义颜色）
    /// </summary>
    private static readonly Color RepeatLabelColor = Color.FromArgb(8, 196, 255);

    /// <summary>
    /// 更新各按钮的状态
    /// </summary>
    private void UpdateStates()
    {
      // Repeat loop: the worker stops the player at repeatingEnd, and on the next tick this sees
      // Closed while repeatingMode is set, seeks back to repeatingStart and plays again.
      WMp3PlayerStatus status = this.player.Status;
      if ( this.repeatingMode && status == WMp3PlayerStatus.Closed)
      {
        this.player.Seek(this.repeatingStart);
        this.player.Play();
        this.playingTimer.Start();
        status = this.player.Status;
      }
      // The timer runs only during playback, so pausing or stopping also stops the periodic
      // refresh.
      if (status != WMp3PlayerStatus.Play)
      {
        this.playingTimer.Stop();
      }
      // Play is offered when stopped or paused, Pause only while playing, and Stop while playing
      // or paused; every control is disabled when no item is loaded.
      this.playButton.Enabled = this.playingItem != null && (status == WMp3PlayerStatus.Closed || status == WMp3PlayerStatus.Pause);
      this.pauseButton.Enabled = this.playingItem != null && status == WMp3PlayerStatus.Play;
      this.stopButton.Enabled = this.playingItem != null && (status == WMp3PlayerStatus.Play || status == WMp3PlayerStatus.Pause);
      this.back5Button.Enabled = this.playingItem != null && !this.repeatingMode;
      this.forward5Button.Enabled = this.playingItem != null && !this.repeatingMode;
      this.progressSlider.Enabled = this.playingItem != null && !this.repeatingMode;

      this.repeatLabel.Visible = this.playingItem != null && this.repeatingMode;
      if (this.repeatLabel.Visible)
      {
        // Toggling the color on each call makes the R label flash, about once per second while the
        // timer runs.
        if (this.repeatLabel.ForeColor == RepeatLabelColor)
        {
          this.repeatLabel.ForeColor = Color.White;
        }
        else
        {
          this.repeatLabel.ForeColor = RepeatLabelColor;
        }
      }

      if (this.playingItem != null)
      {
        uint length = player.Length;
        uint position = player.Position;
        if (this.repeatingMode)
        {
          this.repeatStartButton.Enabled = false;
          this.repeatEndButton.Enabled = false;
          this.repeatButton.Enabled = false;
        }
        else
        {
          // Repeat needs a non-empty range; in sentence-by-sentence mode the worker sets the
          // range, so the manual start and end buttons are disabled.
          this.repeatButton.Enabled = this.repeatingEnd > this.repeatingStart;
          this.repeatStartButton.Enabled = playingMode != PlayingMode.SentenceBySentence;
          // The end button is enabled only past the start point, matching the check in
          // repeatEndButton_Click.
          this.repeatEndButton.Enabled = playingMode != PlayingMode.SentenceBySentence && position > this.repeatingStart;
          this.repeatStartLabel.Text = MsToTime(this.repeatingStart);
          this.repeatEndLabel.Text = MsToTime(this.repeatingEnd);
        }
        this.lengthLabel.Text = MsToTime(length);
        this.positionLabel.Text = MsToTime(position);
        // A length of 0 would divide by zero, so the slider is simply set to 0.
        if (length > 0)
        {
          // The slider shows a percentage: position 30000 of length 120000 gives 25; the lyrics
          // panel is also told the position so it can follow playback.
          this.progressSlider.Value = (int)((position * 100) / length);
          Global.MainForm.rightPlayingPanel.Focus(position, length);
        }
        else
        {
          this.progressSlider.Value = 0;
        }
      }
      else
      {
        this.repeatButton.Enabled = false;
        this.repeatStartButton.Enabled = false;
        this.repeatEndButton.Enabled = false;
        this.repeatStartLabel.Text = String.Empty;
        this.repeatEndLabel.Text = String.Empty;
        this.lengthLabel.Text = String.Empty;
        this.positionLabel.Text = String.Empty;
      }
    }

    /// <summary>
    /// 暂停播放
    /// </summary>
    private void Pause()
    {
      // Pause acts only while playing; in other states it just refreshes the controls.
      if (this.playingItem != null)
      {
        if (this.player.Status == WMp3PlayerStatus.Play)
        {
          this.player.Pause();
        }
        UpdateStates();
      }
    }

    /// <summary>
    /// 播放
    /// </summary>
    private void Play()
    {
      if (this.playingItem != null)
      {
        WMp3PlayerStatus status = this.player.Status;
        // A stopped (Closed) player starts with Play and a paused one continues with Resume; a
        // playing one is left as it is.
        if (status == WMp3PlayerStatus.Closed)
        {
          this.player.Play();
          this.playingTimer.Start();
        }
        else if (status == WMp3PlayerStatus.Pause)
        {
          this.player.Resume();
          this.playingTimer.Start();
        }
        UpdateStates();
      }
    }

    /// <summary>
    /// 后退5秒
    /// </summary>
    private void Back5()
    {
      if (this.playingItem != null && !this.repeatingMode)
      {
        WMp3PlayerStatus status = this.player.Status;
        uint position = this.player.Position;
        // Clamps at the start: 12000 ms becomes 7000, while 3200 becomes 0 instead of wrapping the
        // unsigned value.
        if (position > 5000)
        {
          position -= 5000;
        }
        else
        {
          position = 0;
        }
        this.player.Seek(position);
        TimeIndex = 0;
        if (status == WMp3PlayerStatus.Play)
        {
          this.player.Play();
          this.playingTimer.Start();
        }
        UpdateStates();
      }
    }

    /// <summary>
    /// 快捷键
    /// </summary>
    internal void ProcessShortcutKey(Keys key)
    {
      // Only Space, Left, Right and Backspace are handled here, and none of them act when no item
      // is loaded.
      if (this.playingItem != null)
      {
        if (key == Keys.Space)
        {
          if (this.player.Status == WMp3PlayerStatus.Play)
          {
            Pause();
          }
          else
          {
            Play();
          }
        }
        else if (key == Keys.Left)
        {
          Back5();
        }
        else if (key == Keys.Right)
        {
          Forward5();
        }
        else if (key == Keys.Back)
        {
          // Backspace toggles repeat: it ends an active repeat through StopPlay, which returns to
          // the saved position, or starts one over the current range.
          if (this.repeatingMode)
          {
            StopPlay();
          }
          else
          {
            Repeat();
          }
        }
      }
    }
    
    private void playButton_Click(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //playButton_Click
        delegate
        {
          Play();
        }
        ));
    }

    private void pauseButton_Click(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //pauseButton_Click
        delegate
        {
          Pause();
        }
        ));
    }

    private void stopButton_Click(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //stopButton_Click
        delegate
        {
          StopPlay();
        }
        ));
    }

    private void volumeDecButton_Click(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //volumeDecButton_Click
        delegate
        {
          // Steps down by 10 with a floor of 0, so 35 becomes 25 and 7 becomes 0; the slider
          // change updates the player through ValueChanged, and the value is then saved.
          if (this.volumeSlider.Value > 10)
          {
            this.volumeSlider.Value -= 10;
          }
          else
          {
            this.volumeSlider.Value = 0;
          }
          Global.Settings.PlayVolume = (uint)this.volumeSlider.Value;
        }
        ));
    }

    private void volumeIncButton_Click(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //volumeIncButton_Click
        delegate
        {
          // Steps up by 10 with a cap of 100, so 85 becomes 95 and 93 becomes 100.
          if (this.volumeSlider.Value < 90)
          {
            this.volumeSlider.Value += 10;
          }
          else
          {
            this.volumeSlider.Value = 100;
          }
          Global.Settings.PlayVolume = (uint)this.volumeSlider.Value;
        }
        ));
    }

    private void volumeSlider_ValueChanged(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //volumeSlider_ValueChanged
        delegate
        {
          // Values outside 0 to 100 are not passed to the player.
          if (this.volumeSlider.Value >= 0 && this.volumeSlider.Value <= 100)
          {
            this.player.Volume = (uint)this.volumeSlider.Value;
          }
        }
        ));
    }

    private void back5Button_Click(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //back5Button_Click
        delegate
        {
          Back5();
        }
        ));
    }

    /// <summary>
    /// 前进5秒
    /// </summary>
    private void Forward5()
    {
      if (this.playingItem != null && !this.repeatingMode)
      {
        WMp3PlayerStatus status = this.player.Status;
        uint position = this.player.Position;
        uint length = this.player.Length;
        // Clamps at the end: with length 60000, 50000 becomes 55000 while 57000 becomes 60000.
        if (position + 5000 < length)
        {
          position += 5000;
        }
        else
        {
          position = length;
        }
        this.player.Seek(position);
        TimeIndex = 0;
        if (status == WMp3PlayerStatus.Play)
        {
          this.player.Play();
          this.playingTimer.Start();
        }
        UpdateStates();
      }
    }

    private void forward5Button_Click(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //forward5Button_Click
        delegate
        {
          Forward5();
        }
        ));
    }

    /// <summary>
    /// Position saved when a repeat starts and restored by StopPlay when the repeat ends.
    /// </summary>
    private uint currentPosition;
    /// <summary>
    /// Repeat range in milliseconds, set by the buttons below or by the worker in sentence mode; it
    /// is usable only when the end exceeds the start.
    /// </summary>
    private uint repeatingStart;
    private uint repeatingEnd;
    private void repeatStartButton_Click(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //repeatStartButton_Click
        delegate
        {
          // The start is taken from the current position, and the player is told to play if it is
          // not playing, so the listener can go on to mark the end.
          if (this.playingItem != null && !this.repeatingMode && playingMode != PlayingMode.SentenceBySentence)
          {
            this.repeatingStart = this.player.Position;
            if (this.player.Status != WMp3PlayerStatus.Play)
            {
              this.player.Play();
              this.playingTimer.Start();
            }
          }
          UpdateStates();
        }
        ));
    }

    private void repeatEndButton_Click(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //repeatEndButton_Click
        delegate
        {
          if (this.playingItem != null && !this.repeatingMode && playingMode != PlayingMode.SentenceBySentence)
          {
            // An end at or before the start is ignored, leaving the previous end unchanged.
            if (this.player.Position > this.repeatingStart)
            {
              this.repeatingEnd = this.player.Position;
            }
            UpdateStates();
          }
        }
        ));
    }

    /// <summary>
    /// 执行复读
    /// </summary>
    private void Repeat()
    {
      // A repeat starts only with a non-empty range that lies within the file; otherwise nothing
      // changes.
      if (this.playingItem != null && !this.repeatingMode
          && this.repeatingEnd > this.repeatingStart)
      {
        uint length = this.player.Length;
        if (this.repeatingStart < length && this.repeatingEnd <= length)
        {
          this.repeatingMode = true;
          // The current position is saved before jumping to the range start so that StopPlay can
          // return to it.
          this.currentPosition = this.player.Position;
          this.player.Seek(this.repeatingStart);
          this.player.Play();
          this.playingTimer.Start();
          UpdateStates();
          this.toolTip.SetToolTip(this.stopButton, "停止复读");
        }
      }
    }

    private void repeatButton_Click(object sender, EventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //repeatButton_Click
        delegate
        {
          Repeat();
        }
        ));
    }

    /// <summary>
    /// 根据滑块位置计算播放时间位置
    /// </summary>
    private void CalculatePosition()
    {
      WMp3PlayerStatus status = this.player.Status;
      uint length = this.player.Length;
      // Maps the slider value back to a time: value 25 with Maximum 100 and length 120000 gives
      // 30000 ms; multiplying before dividing keeps precision.
      uint position = (uint)this.progressSlider.Value * length / (uint)this.progressSlider.Maximum;
      this.player.Seek(position);
      TimeIndex = 0;
      if (status == WMp3PlayerStatus.Play)
      {
        this.player.Play();
        this.playingTimer.Start();
      }
      UpdateStates();
    }

    private void progressSlider_MouseClick(object sender, MouseEventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //progressSlider_MouseClick
        delegate
        {
          // Only a single left click seeks; a double click is ignored here.
          if (this.progressSlider.Enabled && e.Button == MouseButtons.Left && e.Clicks == 1
            && this.playingItem != null && !this.repeatingMode)
          {
            CalculatePosition();
          }
        }
        ));
    }

    private void progressSlider_MouseUp(object sender, MouseEventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //progressSlider_MouseUp
        delegate
        {
          if (this.progressSlider.Enabled && e.Button == MouseButtons.Left
            && this.playingItem != null && !this.repeatingMode)
          {
            CalculatePosition();
          }
        }
        ));
    }

    private void progressSlider_MouseDown(object sender, MouseEventArgs e)
    {
      Global.TryCatch(new TryCatch.CodeToRun( //progressSlider_MouseDown
        delegate
        {
          if (this.progressSlider.Enabled && e.Button == MouseButtons.Left
            && this.playingItem != null && !this.repeatingMode)
          {
            // Stopping the timer while the thumb is held keeps UpdateStates from resetting the
            // slider under the drag; the later seek restarts the timer if the player was playing.
            this.playingTimer.Stop();
          }
        }
        ));
    }

    /// <summary>
    /// 分句后台任务
    /// </summary>
    private void sentenceWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      // The task is built once and then run again every 10 ms until the worker is cancelled.
      TryCatch.CodeToRun taskPlay = null;
      uint[] times = (uint[])e.Argument;
      // Resets the scan index for the new file's timestamps.
      this.TimeIndex = 0;
      // The chime is loaded by a relative path; a failure to play it is swallowed below so the
      // pause still takes effect.
      SoundPlayer sound = new SoundPlayer("chimes.wav");
      while (!this.sentenceWorker.CancellationPending)
      {
        if (taskPlay == null)
        {
          taskPlay = delegate
          {
            WMp3PlayerStatus status = this.player.Status;
            if (!this.repeatingMode)
            {
              // Outside sentence mode the index is held at 0, so switching into sentence mode
              // scans from the first timestamp.
              if (this.playingMode == PlayingMode.SentenceBySentence)
              {
                if (status == WMp3PlayerStatus.Play)
                {
                  uint position = this.player.Position;
                  // Scans from TimeIndex: with times {4000, 9000}, TimeIndex 1 and position 8970,
                  // the position lies between 8950 and 9000, so playback pauses, the range becomes
                  // 4000 to 9000 and TimeIndex becomes 2.
                  for (int i = this.TimeIndex; i < times.Length; i++)
                  {
                    // The 50 ms window is five times the 10 ms sleep, so a running player normally
                    // passes several polls inside it.
                    if (position > times[i] - 50 && position < times[i])
                    {
                      this.player.Pause();
                      // The range set here is the sentence just heard, from the previous timestamp
                      // (or 0 for the first sentence) to this one, so Repeat replays it.
                      this.repeatingStart = (i > 0 ? times[i - 1] : 0);
                      this.repeatingEnd = times[i];
                      // Moving the index past this timestamp keeps the same boundary from pausing
                      // again after the listener resumes.
                      this.TimeIndex = i + 1;
                      try
                      {
                        sound.Play();
                      }
                      catch
                      {
                        // ignored.
                      }
                      break;
                    }
                  }
                }
              }
              else
              {
                this.TimeIndex = 0;
              }
            }
            else
            {
              // In repeat mode the worker only stops the player at or past repeatingEnd; the
              // timer's UpdateStates call then restarts from repeatingStart.
              if (status == WMp3PlayerStatus.Play)
              {
                uint position = this.player.Position;
                if (position >= this.repeatingEnd)
                {
                  this.player.Stop();
                }
              }
            }
          };
        }
        // Each pass hands the task to TryCatch.RunBG and then sleeps 10 ms.
        TryCatch.RunBG(taskPlay);
        System.Threading.Thread.Sleep(10);
      }
      // The chime is disposed once the loop exits on cancellation.
      sound.Dispose();
    }
  }
}
