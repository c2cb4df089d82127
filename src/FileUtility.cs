using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Activity_Scheduler
{
    /// <summary>
    /// Single-instance support: the data file is claimed by writing this process's id into a
    /// companion lock file.
    /// </summary>
    public class FileUtility
    {
        #region DLL_FUNCTIONS

        private enum ShowWindowCommand : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11
        }

        [DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr Hwnd);

        [DllImport("User32.dll")]
        static extern bool ShowWindowAsync(IntPtr hWnd,
            ShowWindowCommand nCmdShow);

        #endregion

        /// <summary>
        /// Locks a file by creating a <code>File + ".lock"</code> in the same directory.
        /// If the process locked by the <code>.lock</code> file is Activity Scheduler,
        /// attempts to bring it to focus.
        /// Throws <code>OtherAppFoundException</code> if we found Activity Scheduler in another process;
        /// throws <code>IOException</code> if that process could not be brought to focus.
        /// </summary>
        /// <param name="path">The path to the file to be locked.</param>
        public static void Lock(string path)
        {
            string lockFile = GetLockFile(path);
            if (File.Exists(lockFile))
            {
                string lockPid = File.ReadAllText(lockFile);
                // int.Parse throws FormatException on an empty or non-numeric lock file, and
                // nothing here catches it.
                int pid = int.Parse(lockPid);
                Console.WriteLine("lock file contains pid " + pid);

                try
                {
                    // GetProcessById throws ArgumentException when no process has this id, which
                    // is handled below as a stale lock.
                    Process otherProcess = Process.GetProcessById(pid);
                    // Check if it's the same process
                    if (GetCanonicalProcessName(otherProcess.ProcessName) == GetCanonicalProcessName())
                    {
                        // Yup, it's Ourselves.
                        bool success = (ShowWindowAsync(otherProcess.MainWindowHandle, ShowWindowCommand.SW_RESTORE)
                            && SetForegroundWindow(otherProcess.MainWindowHandle));
                        // && short-circuits, so SetForegroundWindow runs only if ShowWindowAsync
                        // returned true.
                        if (success)
                            throw new OtherAppFoundException();

                        // This IOException is not caught by the ArgumentException handler, so it
                        // leaves Lock before the lock file is rewritten.
                        throw new IOException("File " + BaseName(path) 
                            + " is locked by process " + pid);
                    }
                }
                catch (ArgumentException)
                {
                    // Means the process we sent wasn't active, so just ignore it.
                }
            }

            // Overwrites any existing lock file, including one naming a live process with a
            // different name.
            File.WriteAllText(lockFile, Process.GetCurrentProcess().Id.ToString());
            Console.WriteLine("process " + Process.GetCurrentProcess().Id + " successfully locked file");
        }

        /// <summary>
        /// Get the basename of this path.
        /// </summary>
        /// <param name="path">Path to get basename of</param>
        /// <returns>Basename of the path</returns>
        public static string BaseName(string path)
        {
            // Splits at the last backslash or slash: "dir/data.xml" gives "data.xml".
            int lastIndexOf = path.LastIndexOfAny(new char[] { '\\', '/' });
            if (lastIndexOf >= 0)
                return path.Substring(lastIndexOf + 1);
            else
                return path;
        }

        private static string GetLockFile(string otherPath)
        {
            // For example, "C:\data\plan.xml" gives "C:\data\plan.xml.lock".
            return otherPath + ".lock";
        }

        private static string GetCanonicalProcessName()
        {
            return GetCanonicalProcessName(Process.GetCurrentProcess().ProcessName);
        }

        private static string GetCanonicalProcessName(string procName)
        {
            // "Scheduler.vshost" becomes "Scheduler", so a copy under the Visual Studio host
            // matches a normal run.
            return procName.Replace(".vshost", "");
        }
    }
}
