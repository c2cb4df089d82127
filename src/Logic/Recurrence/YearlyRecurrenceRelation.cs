/*
 * Matches one fixed month and day each year, but only on days that the base class's
 * HappensWithinRange accepts. The start day plays no part in the match, and Clone makes a
 * memberwise copy.
 */
using System;

namespace Activity_Scheduler.Logic.Recurrence
{
	[Serializable()]
	public class YearlyRecurrenceRelation : RecurrenceRelation, ICloneable
	{
		private int monthNumber; // range 1..12
		private int dayNum;

		public YearlyRecurrenceRelation(int monthNumber, int dayNum)
		{
			this.monthNumber = monthNumber;
			this.dayNum = dayNum;
		}

		public override bool HappensOn(DateTime startDay, DateTime someDay)
		{
			if (!HappensWithinRange(someDay))
				return false;
			// The year is never compared, so a day number that some years lack, such as February
			// 29, matches only in the years that have it.
			return someDay.Month == monthNumber && someDay.Day == dayNum;
		}

		public override string ToString()
		{
			// Only the month name is used, so the fixed year has no effect.
			return "Every year on " + new DateTime(2007, monthNumber, 1).ToString("MMM") + " " + dayNum;
		}

		public int MonthNumber
		{
			get { return monthNumber; }
			set { monthNumber = value; }
		}

		public int DayNumber
		{
			get { return dayNum; }
			set { dayNum = value; }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
