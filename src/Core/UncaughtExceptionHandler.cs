/*
 * Logs any uncaught exception to a text file on the desktop, tells the user, offers to save the
 * schedule if there are unsaved changes, and then exits the application. OnThreadException and
 * OnUnhandledException both pass the exception to HandleException, which appends to the log before
 * showing ShowThreadExceptionDialog. If the dialog or the save throws, a fatal-error box is shown
 * instead.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace Activity_Scheduler.Core
{
    class UncaughtExceptionHandler
    {
        public UncaughtExceptionHandler()
        {
        }

        public void OnThreadException(object sender, ThreadExceptionEventArgs t)
        {
            HandleException(t.Exception);
        }

        public void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            HandleException((Exception)args.ExceptionObject);
        }

        private string ExceptionLog
        {
            get
            {
                return "ActivitySchedulerErrorLog.txt";
            }
        }

        private string ExceptionLogPath
        {
            get
            {
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + @"\" + ExceptionLog;
            }
        }

        public void HandleException(Exception e)
        {
            DialogResult result = DialogResult.No;

            // Append mode keeps entries from earlier crashes. The log is written before the dialog
            // so the file named in the message already exists.
            TextWriter tw = new StreamWriter(ExceptionLogPath, true);
            tw.WriteLine("--------------------------------");
            tw.WriteLine("Uncaught Exception: ");
            tw.WriteLine(e);
            tw.WriteLine(e.StackTrace);
            tw.Close();

            try
            {
                // InstanceCreated is checked first, so the && short-circuit keeps Instance from
                // being read when no instance exists.
                bool saveAvailable = ScheduleManager.InstanceCreated && ScheduleManager.Instance.OutOfDate;
                result = ShowThreadExceptionDialog(saveAvailable);
                if (result == DialogResult.Yes)
                {
                    ScheduleManager.Instance.Save();
                }
            }
            catch (Exception)
            {
                try
                {
                    MessageBox.Show("Fatal Error Closing Activity Scheduler",
                    "Fatal Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
                }
                finally
                {
                    // The finally block still calls Exit even if the fatal message box itself
                    // throws.
                    Application.Exit();
                }
            }

            // Reached on both the normal path and the catch path, so the application exits either
            // way.
            Application.Exit();
        }

        private DialogResult ShowThreadExceptionDialog(bool saveOption)
        {
            string errorMsg = "An error occurred; please contact help@support.example and attach the\n";

            errorMsg = errorMsg + ExceptionLog + "\n";
            errorMsg = errorMsg + "file that has been created on your Desktop.  The Activity Scheduler will now exit.";
            // Without a save option only an OK button is shown, so the result never equals Yes and
            // Save is skipped.
            if (saveOption)
            {
                errorMsg = errorMsg + "\n\nWould you like to save first?";
                return MessageBox.Show(errorMsg,
                    "Activity Scheduler Error",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Stop);
            }
            else
            {
                return MessageBox.Show(errorMsg,
                    "Activity Scheduler Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
            }
        }
    }
}
