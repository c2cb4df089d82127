using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Activity_Scheduler.Core;
using Activity_Scheduler.UI;

namespace Activity_Scheduler
{
	static class Program
	{
		/// <summary>
		/// Created at type load so it exists before any handler is registered and can still report
		/// failures thrown during startup.
		/// </summary>
		static UncaughtExceptionHandler handler = new UncaughtExceptionHandler();

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );

			try
			{
				// Only a real installation sends console output to StdOut.txt in the data folder;
				// otherwise it stays on the console.
				if ( ApplicationConfiguration.Instance.IsRealInstallation )
					Console.SetOut( new StreamWriter( ApplicationConfiguration.Instance.GetDataDirectory() + @"\StdOut.txt" ) { AutoFlush = true } );

				ScheduleManager.CreateInstance();
				UpdateManager.CreateInstance();

				// Handlers are attached only after both managers are created, so errors before
				// this point reach the catch blocks below instead.
				Application.ThreadException += new System.Threading.ThreadExceptionEventHandler( handler.OnThreadException );
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler( handler.OnUnhandledException );
				Application.Run( new ActivitySchedulerForm() );
			}
			catch ( OtherAppFoundException )
			{
				// the previous instance should be restored by the program
				// that detected the instance
			}
			catch ( IOException )
			{
				// we should only come here when another instance of our app is
				// already running
				MessageBox.Show( "Another instance of the Activity Scheduler is running.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
			catch ( Exception e )
			{
				handler.HandleException( e );
			}
			finally
			{
				// Runs on every exit path, including the early exits for another running instance.
				UpdateManager.DestroyInstance();
			}
		}
	}
}
