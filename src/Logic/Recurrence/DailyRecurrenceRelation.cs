using System;

namespace Activity_Scheduler.Logic.Recurrence
{
	[Serializable()]
	public class DailyRecurrenceRelation : RecurrenceRelation, ICloneable
	{
		private int numDays;

		public DailyRecurrenceRelation()
		{
			numDays = 1;
		}

		public override bool HappensOn(DateTime startDay, DateTime someDay)
		{
			if (!HappensWithinRange(someDay))
				return false;

			// Whole days from the start day; every numDays-th day matches.
			return (someDay.Date - startDay.Date).Days % numDays == 0;
		}

		public override string ToString()
		{
			if (numDays == 1)
				return "Every day";
			return "Every " + numDays + " days";
		}

		///<summary>
		/// How many days between each activity occurrence.
		/// </summary>
		public int NumDays
		{
			get { return numDays; }
			set { numDays = value; }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
