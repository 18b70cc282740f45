using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Prilevo.Windows.UI
{
    /// <summary>
    /// Finds another running copy of this program and brings it forward.
    /// </summary>
    public static class OneInstance
    {
        private const int SW_SHOW = 5;
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        private static bool IsWindows
        {
            get
            {
                PlatformID platform = Environment.OSVersion.Platform;
                return platform == PlatformID.Win32NT || platform == PlatformID.Win32Windows;
            }
        }

        /// <summary>
        /// Returns another process with the same name running the same executable, or null.
        /// Under Mono on Linux the process is "mono" and the executable one of its arguments, and
        /// Mono names its own process after the assembly but others "mono-sgen", so there the
        /// name (comm) and command line are read from /proc instead.
        /// </summary>
        public static Process GetRunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Assembly entry = Assembly.GetEntryAssembly();
            string exePath = Path.GetFullPath(entry != null ? entry.Location : current.MainModule.FileName);
            bool useProc = !IsWindows && File.Exists("/proc/" + current.Id + "/cmdline");
            string name = useProc ? ReadProcFile(current.Id, "comm") : current.ProcessName;

            Process[] processes = useProc ? Process.GetProcesses() : Process.GetProcessesByName(name);
            foreach (Process process in processes)
            {
                if (process.Id == current.Id)
                {
                    continue;
                }
                try
                {
                    bool same = useProc
                        ? ReadProcFile(process.Id, "comm") == name && CommandLineRuns(process.Id, exePath)
                        : String.Equals(Path.GetFullPath(process.MainModule.FileName), exePath, StringComparison.OrdinalIgnoreCase);
                    if (same)
                    {
                        return process;
                    }
                }
                catch (Exception)
                {
                    // A process that exited or cannot be inspected is skipped.
                }
            }
            return null;
        }

        private static string ReadProcFile(int pid, string file)
        {
            return File.ReadAllText("/proc/" + pid + "/" + file).Trim();
        }

        /// <summary>
        /// Whether an argument of the process's command line is exePath. The arguments are
        /// separated by NUL characters; relative ones are resolved against the process's working
        /// directory.
        /// </summary>
        private static bool CommandLineRuns(int pid, string exePath)
        {
            string[] args = File.ReadAllText("/proc/" + pid + "/cmdline").Split('\0');
            string cwd = ReadLink("/proc/" + pid + "/cwd");
            foreach (string arg in args)
            {
                if (arg.Length == 0 || arg.StartsWith("-"))
                {
                    continue;
                }
                string path = arg;
                if (!Path.IsPathRooted(path))
                {
                    if (cwd == null)
                    {
                        continue;
                    }
                    path = Path.Combine(cwd, path);
                }
                if (Path.GetFullPath(path) == exePath)
                {
                    return true;
                }
            }
            return false;
        }

        private static string ReadLink(string path)
        {
            try
            {
                byte[] buffer = new byte[4096];
                int length = readlink(path, buffer, buffer.Length);
                return length > 0 ? Encoding.UTF8.GetString(buffer, 0, length) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Shows and activates the instance's main window on Windows. Elsewhere there is no
        /// portable way to do it, and nothing is done.
        /// </summary>
        public static void HandleRunningInstance(Process instance)
        {
            if (instance == null || !IsWindows)
            {
                return;
            }
            IntPtr handle = instance.MainWindowHandle;
            if (handle == IntPtr.Zero)
            {
                return;
            }
            // A minimized window is restored; a maximized one stays maximized.
            ShowWindowAsync(handle, IsIconic(handle) ? SW_RESTORE : SW_SHOW);
            SetForegroundWindow(handle);
        }
    }
}
