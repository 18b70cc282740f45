namespace Prilevo.English.Listening.Client {
    public partial class TopAdPanel {
        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker adGetWorker;
        private System.Windows.Forms.Timer adShowTimer;
        private System.Windows.Forms.PictureBox adPictureBox;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.adGetWorker = new System.ComponentModel.BackgroundWorker();
            this.adShowTimer = new System.Windows.Forms.Timer(this.components);
            this.adPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.adPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // adGetWorker
            // 
            this.adGetWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.adGetWorker_DoWork);
            this.adGetWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.adGetWorker_RunWorkerCompleted);
            // 
            // adShowTimer
            // 
            this.adShowTimer.Interval = 1000;
            this.adShowTimer.Tick += new System.EventHandler(this.adShowTimer_Tick);
            // 
            // adPictureBox
            // 
            this.adPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.adPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.adPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adPictureBox.Image = global::Prilevo.English.Listening.Client.Properties.Resources.DefaultAd;
            this.adPictureBox.Location = new System.Drawing.Point(0, 0);
            this.adPictureBox.Name = "adPictureBox";
            this.adPictureBox.Size = new System.Drawing.Size(702, 100);
            this.adPictureBox.TabIndex = 1;
            this.adPictureBox.TabStop = false;
            this.adPictureBox.Tag = "http://www.adportal.example";
            this.adPictureBox.Click += new System.EventHandler(this.adPictureBox_Click);
            // 
            // TopAdPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.adPictureBox);
            this.Name = "TopAdPanel";
            this.Size = new System.Drawing.Size(702, 100);
            ((System.ComponentModel.ISupportInitialize)(this.adPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
