using System;

namespace Activity_Scheduler
{
	/// <summary>
	/// The grid of one month: row 0 holds the weekday headings, and each later row one week,
	/// from the Sunday on or before the 1st to the week of the month's last day.
	/// </summary>
	public class Calendar
	{
		private DateTime firstDay;
		private int numRows;

		public Calendar(DateTime month)
		{
			DateTime first = new DateTime(month.Year, month.Month, 1);
			firstDay = first.AddDays(-(int) first.DayOfWeek);
			DateTime last = first.AddMonths(1).AddDays(-1);
			numRows = 1 + (last - firstDay).Days / 7 + 1;
		}

		public int NumColumns
		{
			get { return 7; }
		}

		public int NumRows
		{
			get { return numRows; }
		}

		public string GetDayOfWeek(int column)
		{
			return ((DayOfWeek) column).ToString();
		}

		/// <summary>
		/// Rows start at 1; the first and last rows hold days of the months beside it too.
		/// </summary>
		public DateTime GetDate(int column, int row)
		{
			return firstDay.AddDays((row - 1) * 7 + column);
		}
	}
}
