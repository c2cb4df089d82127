/*
 * Prints one page per month in a list by handling the print document's page event. Each page draws
 * the month, or only the week row containing that month's date when week mode is set, with a
 * timestamp footer. StartPrint resets the page index before printing, and each page advances it
 * until the list is used up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Activity_Scheduler.UI
{
	class CalendarPrinter
	{
		private PrintDocument document;
		private List<DateTime> monthsToPrint;
		private int nextMonthToPrint;
		private bool printWeeks;

		public CalendarPrinter( PrintDocument document, List<DateTime> months )
		{
			this.document = document;
			this.monthsToPrint = months;
			this.nextMonthToPrint = 0;
			this.printWeeks = false;

			document.PrintPage += new PrintPageEventHandler( document_PrintPage );
		}

		public void StartPrint( short numCopies )
		{
			Console.WriteLine( "CalendarPrinter.StartPrint(), " + monthsToPrint.Count + " months" );

			document.PrinterSettings.Copies = numCopies;
			nextMonthToPrint = 0;
			document.Print();
		}

		void document_PrintPage( object sender, PrintPageEventArgs e )
		{
			// A new pass on the same document that does not go through StartPrint starts again
			// from the first month.
			if ( nextMonthToPrint == monthsToPrint.Count )
				nextMonthToPrint = 0;

			DateTime month = monthsToPrint[nextMonthToPrint];
			Font font = new Font( FontFamily.GenericSansSerif, 7 );

			// leave room to print a date string
			Rectangle bounds = e.MarginBounds;
			// The strip taken off the bottom is where the footer is drawn.
			bounds.Height -= font.Height;

			CalendarPainter painter = new CalendarPainter();
			painter.HighlightToday = false;
			if (printWeeks) {
				int weekNum = GetWeekNumber(month);
				painter.PaintWeeks(month, e.Graphics, new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height), weekNum, weekNum);
			} else
				painter.PaintMonth( month, e.Graphics, new RectangleF( bounds.X, bounds.Y, bounds.Width, bounds.Height ) );

			// print a date string
			string dateString = "Printed on " + DateTime.Now.ToString();
			e.Graphics.DrawString( dateString, font, Brushes.Black, bounds.X + 10, bounds.Y + bounds.Height );
			font.Dispose();

			nextMonthToPrint++;
			e.HasMorePages = nextMonthToPrint < monthsToPrint.Count;
		}
		
		/// <summary>
		/// Counts 7-day steps back from the date until before the Sunday on or before the 1st,
		/// which gives the date's Calendar row: the first week is 1, the next 2.
		/// </summary>
		private int GetWeekNumber(DateTime date) {
			DateTime firstDayOfMonth = new DateTime(date.Year, date.Month, 1);
			firstDayOfMonth = firstDayOfMonth.AddDays(-(int)firstDayOfMonth.DayOfWeek);
			int weekNum = 0;
			DateTime current = date;
			// If the 1st is a Wednesday, the start is the Sunday three days earlier; for the 10th
			// the loop steps to the 3rd (row 1), then before the start (row 2).
			while (current >= firstDayOfMonth) {
				current = current.AddDays(-7);
				weekNum++;
			}
			return weekNum;
		}
		
		public bool PrintWeeks {
			set {
				printWeeks = value;
			}
		}

	} // class CalendarPrinter

} // namespace Activity_Scheduler.UI
