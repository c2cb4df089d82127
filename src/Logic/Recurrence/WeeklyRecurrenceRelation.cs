using System;
using System.Collections.Generic;

namespace Activity_Scheduler.Logic.Recurrence
{
	[Serializable()]
	public class WeeklyRecurrenceRelation : RecurrenceRelation, ICloneable
	{
		/// <summary>
		/// Indexed by DayOfWeek: true for each day of the week the activity happens on.
		/// </summary>
		private bool[] days;
		private int numWeeks;

		public WeeklyRecurrenceRelation(DayOfWeek day)
		{
			days = new bool[7];
			days[(int) day] = true;
			numWeeks = 1;
		}

		public override bool HappensOn(DateTime startDay, DateTime someDay)
		{
			if (!HappensWithinRange(someDay))
				return false;

			if (!days[(int) someDay.DayOfWeek])
				return false;

			// Weeks run Sunday to Saturday; count them from the start day's week.
			DateTime startWeek = startDay.Date.AddDays(-(int) startDay.DayOfWeek);
			DateTime someWeek = someDay.Date.AddDays(-(int) someDay.DayOfWeek);
			return ((someWeek - startWeek).Days / 7) % numWeeks == 0;
		}

		public override string ToString()
		{
			string strDescription = "Every ";
			if (numWeeks == 1)
				strDescription += "week";
			else if (numWeeks == 2)
				strDescription += "other week";
			else
				strDescription += numWeeks + " weeks";

			List<string> names = new List<string>();
			for (int i = 0; i < 7; i++) {
				if (days[i])
					names.Add(((DayOfWeek) i).ToString());
			}
			return strDescription + " on " + string.Join(", ", names.ToArray());
		}

		public bool HappensOnDay(DayOfWeek day)
		{
			return days[(int) day];
		}

		public void SetDay(DayOfWeek day, bool happens)
		{
			days[(int) day] = happens;
		}

		///<summary>
		/// How many weeks between each activity occurrence.
		/// </summary>
		public int NumWeeks
		{
			get { return numWeeks; }
			set { numWeeks = value; }
		}

		public object Clone()
		{
			// The day array is copied, so the copy can be edited without touching this one.
			WeeklyRecurrenceRelation copy = (WeeklyRecurrenceRelation) MemberwiseClone();
			copy.days = (bool[]) days.Clone();
			return copy;
		}
	}
}
