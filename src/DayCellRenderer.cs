using System;
using System.Collections.Generic;
using System.Drawing;
using Activity_Scheduler.Core;
using Activity_Scheduler.UI;

namespace Activity_Scheduler
{
	/// <summary>
	/// Draws a day's activities downward from (XOrigin, YOrigin) within Width: the day number,
	/// then for each activity its image, its title in its calendar's colour, its time, cost and
	/// location.
	/// </summary>
	class DayCellRenderer
	{
		private const int ThumbnailSize = 32;
		// Made once: every cell of every repaint and printed page draws with them.
		private static readonly Font font = new Font(FontFamily.GenericSansSerif, 8);
		private static readonly Font smallFont = new Font(FontFamily.GenericSansSerif, 7);

		private Graphics graphics;
		private float width = 100;
		private bool renderDate = true;
		private float xOrigin;
		private float yOrigin;

		public DayCellRenderer(Graphics graphics)
		{
			this.graphics = graphics;
		}

		/// <summary>
		/// Returns the y just below what was drawn.
		/// </summary>
		public float Render(DateTime date, List<Activity> activities)
		{
			float y = yOrigin;

			if (renderDate)
				y = DrawText(date.Day.ToString(), font, Brushes.Red, y);

			foreach (Activity act in activities) {
				if (act.Image.Length > 0) {
					try {
						// An animated image is drawn whole, so the frames that ImageAnimatorProxy
						// advances show; a still one as a thumbnail.
						Image image = ImageManager.Instance.LoadImage(act.Image);
						if (!ImageAnimator.CanAnimate(image))
							image = ImageManager.Instance.LoadImage(act.Image, ThumbnailSize, ThumbnailSize);
						DrawingUtility.DrawImageWithoutDistortion(graphics, image, xOrigin, y, width, image.Height);
						y += image.Height;
					} catch (ImageNotFoundException e) {
						Console.WriteLine(e.Message);
					}
				}

				Color color = ApplicationConfiguration.Instance.GetCalendarColor(act.Calendar);
				if (color == ApplicationConfiguration.Instance.NoColor)
					color = Color.Black;
				using (Brush brush = new SolidBrush(color)) {
					y = DrawText(act.Title, font, brush, y);
				}
				y = DrawText(act.Time, smallFont, Brushes.Black, y);
				y = DrawText(act.Cost, smallFont, Brushes.DarkGreen, y);
				y = DrawText(act.Location, smallFont, Brushes.Black, y);
			}
			return y;
		}

		/// <summary>
		/// Draws the text wrapped to Width at y, and returns the y below it; empty text takes no
		/// room.
		/// </summary>
		private float DrawText(string text, Font font, Brush brush, float y)
		{
			if (text.Length == 0)
				return y;
			SizeF size = graphics.MeasureString(text, font, (int) width);
			// No height is given, so nothing is clipped: under Mono a printer page clips a measured
			// height away.
			graphics.DrawString(text, font, brush, new RectangleF(xOrigin, y, width, 0));
			return y + size.Height;
		}

		public float Width
		{
			get { return width; }
			set { width = value; }
		}

		public bool RenderDate
		{
			get { return renderDate; }
			set { renderDate = value; }
		}

		public float XOrigin
		{
			get { return xOrigin; }
			set { xOrigin = value; }
		}

		public float YOrigin
		{
			get { return yOrigin; }
			set { yOrigin = value; }
		}
	}
}
