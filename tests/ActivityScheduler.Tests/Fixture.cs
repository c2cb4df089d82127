using System;
using System.IO;
using System.Windows.Forms;
using Activity_Scheduler;
using Xunit;

// The program's managers are singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ActivityScheduler.Tests
{
	/// <summary>
	/// Runs the program's code as from its output folder, with its data in a fresh temporary
	/// folder, never the user's: every test class derives from it, so this is set up first.
	/// </summary>
	public abstract class Fixture
	{
		static Fixture()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// A new schedule in a new data folder.
		/// </summary>
		public static ScheduleManager NewSchedule()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
			ScheduleManager.CreateInstance();
			return ScheduleManager.Instance;
		}

		/// <summary>
		/// The schedule as the next start of the program reads it; this process's lock goes first.
		/// </summary>
		public static ScheduleManager Restart()
		{
			File.Delete(DataFile("schedule.dat.lock"));
			ScheduleManager.CreateInstance();
			return ScheduleManager.Instance;
		}

		public static string DataFile(string name)
		{
			return Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "Activity Scheduler", name);
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T) parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Runs the action on the next dialog of type T, or of the named type, that opens, from the
		/// dialog's own message loop, the way a person's clicks reach it.
		/// </summary>
		public static void WhenOpen<T>(Action<T> action, string typeName = null) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate {
				foreach (Form form in Application.OpenForms) {
					if (form is T && form.Visible && (typeName == null || form.GetType().Name == typeName)) {
						timer.Stop();
						action((T) form);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Answers the next message box with the given button.
		/// </summary>
		public static void Answer(DialogResult answer)
		{
			WhenOpen<Form>(box => box.DialogResult = answer, "MessageBoxForm");
		}

		public static Activity AddActivity(string title, DateTime date, RecurrenceRelation recurrence)
		{
			Activity activity = new Activity();
			activity.Title = title;
			activity.Date = date;
			activity.Recurrence = recurrence;
			activity.Calendar = ScheduleManager.Instance.Calendars[0];
			ScheduleManager.Instance.AddActivity(activity);
			return activity;
		}
	}
}
