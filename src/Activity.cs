using System;

namespace Activity_Scheduler
{
	/// <summary>
	/// One entry on the calendar. A one-time activity happens on its Date; a recurring one starts
	/// on its Date and repeats as its Recurrence says.
	/// </summary>
	[Serializable()]
	public class Activity
	{
		private string title = "";
		private string time = "";
		private string cost = "";
		private string location = "";
		private string details = "";
		private string image = "";
		private string calendar = "";
		private DateTime date = DateTime.Today;
		private RecurrenceRelation recurrence;

		public bool HappensOn(DateTime day)
		{
			if (recurrence == null)
				return date.Date == day.Date;
			return recurrence.HappensOn(date.Date, day.Date);
		}

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public string Time
		{
			get { return time; }
			set { time = value; }
		}

		public string Cost
		{
			get { return cost; }
			set { cost = value; }
		}

		public string Location
		{
			get { return location; }
			set { location = value; }
		}

		public string Details
		{
			get { return details; }
			set { details = value; }
		}

		///<summary>
		/// The image library's file name, or "" for none.
		/// </summary>
		public string Image
		{
			get { return image; }
			set { image = value; }
		}

		///<summary>
		/// The name of the calendar the activity belongs to.
		/// </summary>
		public string Calendar
		{
			get { return calendar; }
			set { calendar = value; }
		}

		public DateTime Date
		{
			get { return date; }
			set { date = value; }
		}

		///<summary>
		/// Null when the activity happens only once.
		/// </summary>
		public RecurrenceRelation Recurrence
		{
			get { return recurrence; }
			set { recurrence = value; }
		}
	}
}
