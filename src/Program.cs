/*
 * Starts the client only when OneInstance reports no running instance; otherwise it passes that
 * existing process to OneInstance.HandleRunningInstance and exits without showing a window.
 */
using System;
using System.Windows.Forms;
using Prilevo.Windows.UI;
using System.Diagnostics;
using Prilevo.Util;

namespace Prilevo.English.Listening.Client
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Process runningInstance = OneInstance.GetRunningInstance();
            if (runningInstance == null)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                MainForm mainForm = new MainForm();
                // The form may already be disposed when its constructor returns; in that case the
                // message loop is skipped and Main simply ends.
                if (!mainForm.IsDisposed)
                {
                    Application.Run(mainForm);
                }
            }
            else
            {
                OneInstance.HandleRunningInstance(runningInstance);
            }
        }
    }
}
