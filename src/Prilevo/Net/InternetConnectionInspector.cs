/*
 * Polls NetworkInterface.GetIsNetworkAvailable every two seconds on a Windows Forms timer. It
 * raises ConnectionStatusChanged only when the answer differs from the last one stored. The timer
 * ticks through the message loop of the thread that created it. Nothing is raised before Start or
 * after Stop.
 */
using System;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Prilevo.Net
{
    /// <summary>
    /// Watches the machine's network state and raises ConnectionStatusChanged on the UI thread
    /// when it changes.
    /// </summary>
    public class InternetConnectionInspector : Component
    {
        private readonly Timer timer = new Timer();
        /// <summary>
        /// Taken at construction, so the first tick raises the event only if the state changed
        /// since then.
        /// </summary>
        private bool connected = NetworkInterface.GetIsNetworkAvailable();

        public event EventHandler ConnectionStatusChanged;

        public InternetConnectionInspector()
        {
            // Two seconds, in milliseconds, between availability checks.
            timer.Interval = 2000;
            timer.Tick += delegate
            {
                bool available = NetworkInterface.GetIsNetworkAvailable();
                if (available != connected)
                {
                    // Stored before raising, so a handler reading Connected already sees the new
                    // state.
                    connected = available;
                    if (ConnectionStatusChanged != null)
                    {
                        ConnectionStatusChanged(this, EventArgs.Empty);
                    }
                }
            };
        }

        public bool Connected
        {
            get { return connected; }
        }

        public void Start()
        {
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
