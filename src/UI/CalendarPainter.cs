using System;
using System.Drawing;
using Activity_Scheduler.Core;

namespace Activity_Scheduler.UI
{
	/// <summary>
	/// Paints a month, or some of its weeks, into a rectangle: a title with the month, the year
	/// and the month's two decorations, the weekday headings, and a cell for each day.
	/// </summary>
	class CalendarPainter
	{
		private bool highlightToday = true;

		public bool HighlightToday
		{
			get { return highlightToday; }
			set { highlightToday = value; }
		}

		public void PaintMonth(DateTime month, Graphics graphics, RectangleF bounds)
		{
			PaintWeeks(month, graphics, bounds, 1, new Calendar(month).NumRows - 1);
		}

		/// <summary>
		/// Paints the rows firstWeek to lastWeek of the month's Calendar, row 1 being its first
		/// row of dates.
		/// </summary>
		public void PaintWeeks(DateTime month, Graphics graphics, RectangleF bounds, int firstWeek, int lastWeek)
		{
			Calendar cal = new Calendar(month);
			Font titleFont = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold);
			Font headingFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
			float titleHeight = Math.Max(titleFont.Height, 40);
			float cellWidth = bounds.Width / cal.NumColumns;
			float top = bounds.Y + titleHeight + headingFont.Height;
			float cellHeight = (bounds.Bottom - top) / (lastWeek - firstWeek + 1);

			// Title between the month's two decorations
			string[] decorations = ApplicationConfiguration.Instance.MonthlyDecorations[month.Month];
			DrawDecoration(graphics, decorations[0], bounds.X, bounds.Y, titleHeight);
			DrawDecoration(graphics, decorations[1], bounds.Right - titleHeight, bounds.Y, titleHeight);
			DrawCentered(graphics, month.ToString("MMMM yyyy"), titleFont, new RectangleF(bounds.X, bounds.Y, bounds.Width, titleHeight));

			for (int column = 0; column < cal.NumColumns; column++) {
				float x = bounds.X + column * cellWidth;
				DrawCentered(graphics, cal.GetDayOfWeek(column), headingFont, new RectangleF(x, bounds.Y + titleHeight, cellWidth, headingFont.Height));

				for (int row = firstWeek; row <= lastWeek; row++) {
					DateTime date = cal.GetDate(column, row);
					RectangleF cell = new RectangleF(x, top + (row - firstWeek) * cellHeight, cellWidth, cellHeight);
					if (date.Month != month.Month)
						graphics.FillRectangle(Brushes.LightGray, cell);
					else if (highlightToday && date == DateTime.Today)
						graphics.FillRectangle(Brushes.LightYellow, cell);
					graphics.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);

					graphics.SetClip(cell);
					DayCellRenderer renderer = new DayCellRenderer(graphics);
					renderer.Width = cellWidth - 2;
					renderer.XOrigin = cell.X + 1;
					renderer.YOrigin = cell.Y + 1;
					renderer.Render(date, ScheduleManager.Instance.FindActivities(date));
					graphics.ResetClip();
				}
			}
			titleFont.Dispose();
			headingFont.Dispose();
		}

		/// <summary>
		/// Centres the text by measuring it: a layout rectangle's alignment lands in the wrong
		/// place on a printer page under Mono.
		/// </summary>
		private void DrawCentered(Graphics graphics, string text, Font font, RectangleF area)
		{
			SizeF size = graphics.MeasureString(text, font);
			graphics.DrawString(text, font, Brushes.Black, area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2);
		}

		private void DrawDecoration(Graphics graphics, string name, float x, float y, float size)
		{
			try {
				Image image = ImageManager.Instance.LoadImage(name, (int) size, (int) size);
				DrawingUtility.DrawImageWithoutDistortion(graphics, image, x, y, size, size);
			} catch (ImageNotFoundException e) {
				Console.WriteLine(e.Message);
			}
		}
	}
}
