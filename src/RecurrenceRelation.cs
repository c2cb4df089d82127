/*
 * Holds the start and end bounds shared by recurrence rules and leaves date matching to
 * subclasses. Subclasses call HappensWithinRange to apply both bounds inclusively. A DateTime with
 * zero ticks marks an unset value: an unset start is replaced by a fixed default on read, and a
 * zero end date means no end. The helpers also build English ordinals for rule text.
 */
namespace Activity_Scheduler
{
	using System;
	using System.Text;

    [Serializable]
	public abstract class RecurrenceRelation
	{

		#region Private Fields

		private DateTime startDate;
		private DateTime endDate;
		
		#endregion

		#region Public Methods

		public abstract bool HappensOn(DateTime startDay, DateTime someDay);

		public void UseEndDate(DateTime endDate) {
			this.endDate = endDate;
		}

		public void UseNoEndDate() {
			endDate = new DateTime(0);
		}

		public bool UsesEndDate()
		{
			// Zero ticks is also the value of a never-assigned field, so a new instance uses no
			// end date.
			if (endDate.Ticks == 0) { return false; }
			return true;
		}

        #endregion

        #region Properties

        public DateTime StartDate
		{
			get
			{
				MakeSureStartDateIsOK();
				return startDate;
			}

			set
			{
				startDate = value;
			}
		}

		public DateTime EndDate {
			get { return endDate; }
			set { endDate = value; }
		}

        #endregion

        #region Helper Methods

        protected bool HappensWithinRange(DateTime someDay) {
			// Reads through StartDate rather than the field so that an unset start date is
			// defaulted first.
			if (someDay < StartDate) { return false; }
			if (UsesEndDate() && someDay > EndDate) { return false; }
			return true;
		}

		private void MakeSureStartDateIsOK() {
			if (startDate.Ticks == 0) {
				startDate = new DateTime(2007,1,1);
			}
		}

		protected string GetOrdinalString(int value)
		{
			StringBuilder b = new StringBuilder();
			// For -1 the number is dropped so the text reads "last", while other negatives print
			// their absolute value, for example -2 gives "2nd to last".
			if (value != -1) { b.Append(Math.Abs(value)); }
			b.Append(GetOrdinalSuffix(value));
			return b.ToString();
		}
		
		protected string GetOrdinalSuffix(int value)
		{
			// For example, -3 becomes "rd" plus " to last".
			if (value < -1) { return GetOrdinalSuffix(-value) + " to last"; }
			if (value == -1) { return "last"; }
			switch (value)
			{
				case 0: return "th";
				case 1: return "st";
				case 2: return "nd";
				case 3: return "rd";
				case 4:	case 5:	case 6:	case 7:	case 8:	case 9:	case 10: case 11: case 12: case 13 : return "th";
				// Values above 13 use their last digit, so 22 gives "nd" and 27 gives "th".
				default: return GetOrdinalSuffix(value % 10);
			}
		}

		#endregion
	}
}
