using System;

namespace Activity_Scheduler
{
	[Serializable()]
	public class MonthlyRecurrenceRelation: RecurrenceRelation, ICloneable
	{
		private int dayNum;
		private int numMonths;

		public MonthlyRecurrenceRelation()
		{
			dayNum = 1;
			numMonths = 1;
		}

		public MonthlyRecurrenceRelation(int dayNum)
		{
			this.dayNum = dayNum;
			numMonths = 1;
		}

		public override bool HappensOn(DateTime startDay, DateTime someDay)
		{
			if(!HappensWithinRange(someDay))
				return false;
			
			if(someDay.Day != dayNum)
				return false;
			
			// Count back to figure out if correct month.
			DateTime day = new DateTime(startDay.Year, startDay.Month, 1);
			int count;
			// Counts month steps from the 1st of startDay's month until the last 1st on or before
			// someDay. For example, Jan 10 to Mar 15 gives count 2, which matches when numMonths
			// is 2. A someDay in or before startDay's month gives count 0, which always matches.
			for(count = 0; day.AddMonths(1) <= someDay; count++)
				day = day.AddMonths(1);

			return (count % numMonths == 0);
		}
		public override string ToString()
		{
			string strDescription = "Day " + dayNum + " of every ";
			if(numMonths == 1)
				strDescription += "month";
			else if (numMonths == 2)
				strDescription += "other month";
			else
				strDescription += numMonths + " months";

			return strDescription;
		}

		///<summary>
		/// The day number that the activity occurs on.
		/// </summary>
		public int DayNumber
		{
			get { return dayNum; }
			set { dayNum = value; }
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
			// Both fields are ints, so the copy shares no state with the original.
			return MemberwiseClone();
		}

	}
}
