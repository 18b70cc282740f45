/*
 * Fetches ad pages once in the background and rotates them as a clickable banner. Initialize
 * starts the rotation timer and, when connected, not yet loaded and not already fetching, runs the
 * worker. The worker replaces the shared ad list in Global.AdManager and saves it. Each timer tick
 * shows the next ad's image, stores its click target in the picture box Tag and resets the
 * interval from that ad's duration.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Prilevo.English.Listening.Client.Common;
using Prilevo.English.Listening.Client.Common.PortalWS;
using Prilevo.Util;
using Prilevo.English.Listening.Client.Properties;

namespace Prilevo.English.Listening.Client {
    public partial class TopAdPanel : UserControl {
        private bool adLoaded = false;
        /// <summary>
        /// Index of the next ad to show; it wraps to 0 once it reaches the list length, which also
        /// covers a shorter list after a reload.
        /// </summary>
        private int currentAd = 0;

        public TopAdPanel() {
            InitializeComponent();
        }

        internal void Initialize() {
            adShowTimer.Start();

            // The IsBusy check stops a repeated Initialize from starting the worker a second time
            // while it is still running.
            if (!adLoaded && Global.Connected && !adGetWorker.IsBusy) {
                adGetWorker.RunWorkerAsync();
            }
        }
        private void adGetWorker_DoWork(object sender, DoWorkEventArgs e) {
            AdPage[] ads = Global.Service.GetAllAdPages();
            // The tick handler skips display while the worker is busy, so the list is not read
            // during this rebuild.
            Global.AdManager.AdPages.Clear();
            foreach (var ad in ads) {
                Global.AdManager.AdPages.Add(ad);
            }

            Global.SaveAdPages();
        }

        private void adGetWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            TryCatch.RunBG(delegate() {
                // On failure adLoaded stays false, so a later Initialize call fetches again.
                if (e.Error != null) {
                    return;
                }

                adLoaded = true;
                currentAd = 0;
            });
        }

        private void adShowTimer_Tick(object sender, EventArgs e) {
            TryCatch.RunBG(delegate() {
                if (!adGetWorker.IsBusy && Global.AdManager.AdPages.Count > 0) {
                    if (currentAd >= Global.AdManager.AdPages.Count) {
                        currentAd = 0;
                    }

                    adPictureBox.ImageLocation = Global.AdManager.AdPages[currentAd].ImageUrl;
                    adPictureBox.Tag = Global.AdManager.AdPages[currentAd].ClickUrl;
                    int interval = Global.AdManager.AdPages[currentAd].Duration;
                    // A duration outside 2 to 10 seconds falls back to 2; for example, 15 becomes
                    // 2, giving a 2000 ms interval.
                    if (interval < 2 || interval > 10) {
                        interval = 2;
                    }

                    adShowTimer.Interval = interval * 1000;
                    currentAd++;
                }
            });
        }

        private void adPictureBox_Click(object sender, EventArgs e) {
            string link = adPictureBox.Tag as string;
            Uri uri;
            // Only an absolute http or https link is opened.
            if (!string.IsNullOrEmpty(link)
                && Uri.TryCreate(link, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)) {
                Global.OpenUrl(uri.AbsoluteUri);
            }
        }
    }
}
