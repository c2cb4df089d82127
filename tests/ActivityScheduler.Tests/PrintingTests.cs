/*
 * Checks printing and export: pages are counted through an in-memory preview controller rather
 * than a printer, a private week-number helper is compared with the calendar grid, and the HTML
 * export is read back for month links and copied images.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Activity_Scheduler;
using Activity_Scheduler.UI;
using Xunit;

namespace ActivityScheduler.Tests
{
	public class PrintingTests : Fixture
	{
		private static int PreviewPages(DateTime start, DateTime end, bool weeks)
		{
			PrintDocument document = new PrintDocument();
			PreviewPrintController controller = new PreviewPrintController();
			document.PrintController = controller;
			ActivitySchedulerForm.PrintCalendar(document, 1, start, end, weeks);
			// Each previewed page adds one entry, so the length is the page count.
			return controller.GetPreviewPageInfo().Length;
		}

		[Fact]
		public void WeeksAndMonthsOfTheSelectionArePrintedAPageEach()
		{
			Fixture.NewSchedule();
			// Both week ranges run Sunday to Saturday: two whole weeks give 2 pages and four give
			// 4; the month range touches three months, so 3.
			Assert.Equal(2, PreviewPages(new DateTime(2026, 12, 27), new DateTime(2027, 1, 9), true));
			Assert.Equal(4, PreviewPages(new DateTime(2026, 12, 13), new DateTime(2027, 1, 9), true));
			Assert.Equal(3, PreviewPages(new DateTime(2026, 11, 20), new DateTime(2027, 1, 5), false));
		}

		[Fact]
		public void AWeekPageShowsTheCalendarRowOfItsDate()
		{
			MethodInfo getWeekNumber = typeof(CalendarPrinter).GetMethod("GetWeekNumber", BindingFlags.NonPublic | BindingFlags.Instance);
			CalendarPrinter printer = new CalendarPrinter(new PrintDocument(), null);
			// One month starting on a Tuesday, one starting on a Sunday that fills exactly four
			// rows, and one starting on a Friday that needs six.
			foreach (DateTime month in new[] { new DateTime(2026, 12, 1), new DateTime(2015, 2, 1), new DateTime(2026, 5, 1) }) {
				Activity_Scheduler.Calendar calendar = new Activity_Scheduler.Calendar(month);
				// Row 0 is skipped because week rows are numbered from 1; days of neighbouring
				// months sharing a row are not checked.
				for (int row = 1; row < calendar.NumRows; row++) {
					for (int column = 0; column < 7; column++) {
						DateTime date = calendar.GetDate(column, row);
						if (date.Month == month.Month)
							Assert.Equal(row, getWeekNumber.Invoke(printer, new object[] { date }));
					}
				}
			}
		}

		[Fact]
		public void DayIsPrintedThroughItsPreview()
		{
			Fixture.NewSchedule();
			Fixture.AddActivity("Dentist", new DateTime(2026, 12, 14), null);
			int pages = 0;
			Fixture.WhenOpen<PrintPreviewDialog>(preview => {
				PreviewPrintController controller = new PreviewPrintController();
				preview.Document.PrintController = controller;
				preview.Document.Print();
				pages = controller.GetPreviewPageInfo().Length;
				preview.Close();
			});
			// Building the DayPrinter opens the preview the queued handler waits for; the handler
			// reprints into its own controller to count pages, then closes the preview.
			new DayPrinter(new DateTime(2026, 12, 14), (short) 1);
			Assert.Equal(1, pages);
		}

		[Fact]
		public void ExportWritesLinkedMonthsAndTheImagesTheyShow()
		{
			Fixture.NewSchedule();
			Fixture.AddActivity("Harvest", new DateTime(2026, 11, 26), null).Image = "Turkey-1.png";
			string folder = Fixture.NewFolder();
			ActivitySchedulerForm.ExportToHtml(folder, new DateTime(2026, 11, 20), new DateTime(2026, 12, 5));

			string november = File.ReadAllText(Path.Combine(folder, HTMLCalendarBuilder.GetCalendarFileName(new DateTime(2026, 11, 1))));
			string december = File.ReadAllText(Path.Combine(folder, HTMLCalendarBuilder.GetCalendarFileName(new DateTime(2026, 12, 1))));
			// Each month page links only to the other exported month, never to one outside the
			// range.
			Assert.Contains("<a href=\"" + HTMLCalendarBuilder.GetCalendarFileName(new DateTime(2026, 12, 1)) + "\">", november);
			Assert.DoesNotContain("<a href=\"" + HTMLCalendarBuilder.GetCalendarFileName(new DateTime(2026, 10, 1)) + "\">", november);
			Assert.Contains("<a href=\"" + HTMLCalendarBuilder.GetCalendarFileName(new DateTime(2026, 11, 1)) + "\">", december);
			Assert.DoesNotContain("<a href=\"" + HTMLCalendarBuilder.GetCalendarFileName(new DateTime(2027, 1, 1)) + "\">", december);
			Assert.Contains("src=\"images/Turkey-1.png\"", november);
			Assert.Equal(2, Directory.GetFiles(folder, "*.html").Length);
			// Every available image is copied in web form, not only the one the Harvest activity
			// shows.
			foreach (string image in ImageManager.Instance.GetImages())
				Assert.True(File.Exists(Path.Combine(folder, "images", HTMLCalendarBuilder.GetWebImage(image))), image);
		}
	}
}
