/*
 * Shows a colour as a filled rectangle inside a button, and each setter invalidates the button so
 * a change is drawn at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Activity_Scheduler.UI
{
	/// <summary>
	/// A button that shows a colour, painted inside its border at InsideSpacing pixels.
	/// </summary>
	public class ColorPreviewButton : Button
	{
		private Color color = Color.White;
		private int insideSpacing = 4;

		public Color Color
		{
			get { return color; }
			set {
				color = value;
				Invalidate();
			}
		}

		public int InsideSpacing
		{
			get { return insideSpacing; }
			set {
				insideSpacing = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// For a 75×23 button with a spacing of 4, the fill covers the rectangle at (4, 4) that
			// is 67×15.
			Rectangle inside = new Rectangle(insideSpacing, insideSpacing, Width - 2 * insideSpacing, Height - 2 * insideSpacing);
			// A disabled button shows the system Control colour instead, and the brush is disposed
			// after each paint.
			using (Brush brush = new SolidBrush(Enabled ? color : SystemColors.Control)) {
				e.Graphics.FillRectangle(brush, inside);
			}
		}
	}
}
