using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Activity_Scheduler
{
	/// <summary>
	/// The schedule singleton: the named calendars in order and their activities, kept in
	/// schedule.dat in the data folder, plus the holidays read from the holiday folder, which are
	/// never saved with the schedule.
	/// </summary>
	public class ScheduleManager
	{
		[Serializable()]
		private class Schedule
		{
			public List<string> calendars = new List<string>();
			public List<Activity> activities = new List<Activity>();
		}

		private static ScheduleManager instance;

		private Schedule schedule;
		private List<Activity> holidays = new List<Activity>();
		private bool outOfDate;

		/// <summary>
		/// Locks the schedule file first, so a second running copy ends here with
		/// OtherAppFoundException or IOException.
		/// </summary>
		public static void CreateInstance()
		{
			instance = new ScheduleManager();
		}

		public static ScheduleManager Instance
		{
			get { return instance; }
		}

		public static bool InstanceCreated
		{
			get { return instance != null; }
		}

		private ScheduleManager()
		{
			FileUtility.Lock(ScheduleFile);
			if (File.Exists(ScheduleFile)) {
				using (FileStream stream = new FileStream(ScheduleFile, FileMode.Open)) {
					schedule = (Schedule) new BinaryFormatter().Deserialize(stream);
				}
			} else {
				schedule = new Schedule();
				schedule.calendars.Add("Default");
			}
			LoadHolidays();
		}

		private string ScheduleFile
		{
			get { return ApplicationConfiguration.Instance.GetDataDirectory() + "\\schedule.dat"; }
		}

		/// <summary>
		/// Each line of holidays.txt reads "Title;week;DayOfWeek;month", as in
		/// "Thanksgiving;4;Thursday;11".
		/// </summary>
		private void LoadHolidays()
		{
			string file = ApplicationConfiguration.Instance.HolidayDirectory + "\\holidays.txt";
			if (!File.Exists(file)) {
				Console.WriteLine("no holidays found at " + file);
				return;
			}
			foreach (string line in File.ReadAllLines(file)) {
				string[] fields = line.Split(';');
				if (fields.Length != 4)
					continue;
				Activity holiday = new Activity();
				holiday.Title = fields[0];
				holiday.Recurrence = new HolidayRecurrenceRelation(int.Parse(fields[1]),
					(DayOfWeek) Enum.Parse(typeof(DayOfWeek), fields[2]), int.Parse(fields[3]));
				holidays.Add(holiday);
			}
		}

		public List<string> Calendars
		{
			get { return schedule.calendars; }
		}

		public void AddCalendar(string name)
		{
			if (schedule.calendars.Contains(name))
				return;
			schedule.calendars.Add(name);
			outOfDate = true;
		}

		/// <summary>
		/// Deletes the calendar with its activities; the last calendar stays, so the list is never
		/// empty.
		/// </summary>
		public void DeleteCalendar(string name)
		{
			if (schedule.calendars.Count < 2 || !schedule.calendars.Remove(name))
				return;
			schedule.activities.RemoveAll(delegate(Activity a) { return a.Calendar == name; });
			outOfDate = true;
		}

		public void SetCalendarsOrder(List<string> calendars)
		{
			schedule.calendars = new List<string>(calendars);
			outOfDate = true;
		}

		public void AddActivity(Activity activity)
		{
			schedule.activities.Add(activity);
			outOfDate = true;
		}

		public void RemoveActivity(Activity activity)
		{
			schedule.activities.Remove(activity);
			outOfDate = true;
		}

		/// <summary>
		/// The day's holidays first, then its activities in the order of their calendars.
		/// </summary>
		public List<Activity> FindActivities(DateTime day)
		{
			List<Activity> found = holidays.FindAll(delegate(Activity a) { return a.HappensOn(day); });
			foreach (string calendar in schedule.calendars) {
				foreach (Activity activity in schedule.activities) {
					if (activity.Calendar == calendar && activity.HappensOn(day))
						found.Add(activity);
				}
			}
			return found;
		}

		/// <summary>
		/// True while there are changes that Save has not written.
		/// </summary>
		public bool OutOfDate
		{
			get { return outOfDate; }
			set { outOfDate = value; }
		}

		public void Save()
		{
			using (FileStream stream = new FileStream(ScheduleFile, FileMode.Create)) {
				new BinaryFormatter().Serialize(stream, schedule);
			}
			outOfDate = false;
		}
	}
}
