/*
 * Decides whether a date is the nth chosen weekday of a chosen month, such as the third Monday in
 * January, where a negative n counts back from the month's end. A date must first pass the base
 * class's start and end range check, then match the month, weekday and week number in that order.
 * ToString renders the rule as text like "The 2nd Sunday in May".
 */
namespace Activity_Scheduler
{
	using System;
	using System.Text;

    [Serializable]
	public class HolidayRecurrenceRelation : RecurrenceRelation
	{

		#region Private Fields

		/// <summary>
		/// Counts from the month's start when positive (1 is the first occurrence) and from its end
		/// when negative (-1 is the last occurrence).
		/// </summary>
		private int weekNumber;
		private DayOfWeek day;
		private int monthNumber; // range 1..12
		private bool doRelative;
		private DayOfWeek relativeDay;
		private int relativeWeekNumber;

        #endregion

        #region Constructors

        public HolidayRecurrenceRelation() {
			weekNumber = 1;
			day = DayOfWeek.Sunday;
			monthNumber = 1;
			doRelative = false;
			relativeDay = DayOfWeek.Sunday;
			relativeWeekNumber = 0;
		}

		public HolidayRecurrenceRelation(int weekNumber, DayOfWeek day, int monthNumber)
		{
			this.weekNumber = weekNumber;
			this.day = day;
			this.monthNumber = monthNumber;
			this.doRelative = false;
			this.relativeDay = DayOfWeek.Sunday;
			this.relativeWeekNumber = 0;
			if (monthNumber < 1 || monthNumber > 12) { throw new ArgumentOutOfRangeException("monthNumber must be between 1 and 12"); }
			// The limit is 1 + days/7 in a non-leap year, so every month allows up to 5: for
			// February 1 + 28/7 = 5, and for a 31-day month 1 + 31/7 = 5.
			if (weekNumber == 0 || Math.Abs(weekNumber) > 1 + DateTime.DaysInMonth(2007,monthNumber) / 7) { throw new ArgumentOutOfRangeException("weekNumber out of range");}
		}

		private HolidayRecurrenceRelation(int relativeWeekNumber, DayOfWeek relativeDay, int weekNumber, DayOfWeek day, int monthNumber) {
			this.weekNumber = weekNumber;
			this.day = day;
			this.monthNumber = monthNumber;
			this.doRelative = true;
			this.relativeDay = relativeDay;
			this.relativeWeekNumber = relativeWeekNumber;
		}

        #endregion

        #region Public Methods

        public override bool HappensOn(DateTime startDay, DateTime someDay)
		{
			// This also gives an unset start date its default before comparing.
			if (!HappensWithinRange(someDay)) { return false; }

			// If it's not the right month, return false
			if (someDay.Month != monthNumber) { return false; }

			// The case for a relative holiday	(Martin Luther King Day)
			if (doRelative) {
				if (someDay.DayOfWeek != relativeDay) { return false; }
				Console.WriteLine("HolidayRecurrenceRelation doesn't do nth tuesday after nth monday yet");
				return false;
			}

			// It's not a relative holiday

			// If the day of week is wrong, return false
			if (someDay.DayOfWeek != day) { return false; }

			// Determine someDay's week number
			int someDayWeekNumber;
			// Counts full weeks left after the day: in a 31-day month the 25th gives -((31-25)/7 +
			// 1) = -1 and the 24th gives -2.
			if (weekNumber < 0)
			{	someDayWeekNumber = -(
					(DateTime.DaysInMonth(someDay.Year, someDay.Month) - someDay.Day) / 7 // Total days left this month / 7
					+ 1);
			}
			else {
				// For example, the 15th gives (15-1)/7 + 1 = 3, and days 1 to 7 give week 1.
				someDayWeekNumber = (someDay.Day - 1) / 7 + 1;
			}
			if (someDayWeekNumber != weekNumber) { return false; }

			// Otherwise, return true
			return true;
		}

		public override string ToString()
		{
			if (doRelative) { return "Not supported"; }
			
			StringBuilder b = new StringBuilder();
			b.Append("The ");
			b.Append(GetOrdinalString(weekNumber));
			b.Append(" ");
			b.Append(day);
			b.Append(" in ");
			// Builds a date in the stored month only to format its abbreviated month name, which
			// follows the current culture.
			b.Append(new DateTime(2007,monthNumber,1).ToString("MMM"));
			return b.ToString();
		}

        public object Clone() {
			// Every field here and in the base class is a value type, so the copy shares no state
			// with this instance.
			return MemberwiseClone();
		}

		#endregion
	}
}
