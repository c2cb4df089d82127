using System;
using System.Text;

namespace Activity_Scheduler.Logic.Recurrence
{
	[Serializable()]
	public class WeekBasedMonthlyRecurrenceRelation : RecurrenceRelation, ICloneable
	{
		/// <summary>
		/// 1 to 4 counts from the start of the month; -1 means the last.
		/// </summary>
		private int weekNumber;
		private DayOfWeek day;
		private int numMonths;

		public WeekBasedMonthlyRecurrenceRelation(int weekNumber, DayOfWeek day)
		{
			this.weekNumber = weekNumber;
			this.day = day;
			numMonths = 1;
		}

		public override bool HappensOn(DateTime startDay, DateTime someDay)
		{
			if (!HappensWithinRange(someDay))
				return false;

			if (someDay.DayOfWeek != day)
				return false;

			// Weeks are counted as HolidayRecurrenceRelation counts them: days 1 to 7 are week
			// 1, and the last seven days of the month are week -1.
			int someDayWeekNumber;
			if (weekNumber < 0)
				someDayWeekNumber = -((DateTime.DaysInMonth(someDay.Year, someDay.Month) - someDay.Day) / 7 + 1);
			else
				someDayWeekNumber = (someDay.Day - 1) / 7 + 1;
			if (someDayWeekNumber != weekNumber)
				return false;

			int months = (someDay.Year - startDay.Year) * 12 + someDay.Month - startDay.Month;
			return months % numMonths == 0;
		}

		public override string ToString()
		{
			StringBuilder b = new StringBuilder();
			b.Append("The ");
			b.Append(GetOrdinalString(weekNumber));
			b.Append(" ");
			b.Append(day);
			b.Append(" of every ");
			if (numMonths == 1)
				b.Append("month");
			else if (numMonths == 2)
				b.Append("other month");
			else
				b.Append(numMonths + " months");
			return b.ToString();
		}

		public int WeekNumber
		{
			get { return weekNumber; }
			set { weekNumber = value; }
		}

		public DayOfWeek Day
		{
			get { return day; }
			set { day = value; }
		}

		///<summary>
		/// How many months between each activity occurrence.
		/// </summary>
		public int NumMonths
		{
			get { return numMonths; }
			set { numMonths = value; }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
