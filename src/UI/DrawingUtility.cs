/*
 * Draws an image unscaled, centring it on each axis where the box is larger, and placing it at the
 * box's edge otherwise.
 */
using System.Drawing;

namespace Activity_Scheduler.UI
{
	public class DrawingUtility
	{
		public static void DrawImageWithoutDistortion(Graphics graphics, Image img, float x, float y, float width, float height)
		{
			float left = x;
			if (img.Width < width)
				left = x + (width / 2) - (img.Width / 2);
			float top = y;
			if (img.Height < height)
				top = y + (height / 2) - (img.Height / 2);
			graphics.DrawImage(
				img,
				left,
				top,
				img.Width,
				img.Height);
		}

		public static void DrawImageWithoutDistortion(Graphics graphics, Image img, Rectangle rectangle)
		{
			DrawImageWithoutDistortion(graphics, img, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		}
	}
}
