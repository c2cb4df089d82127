using System;
using System.Windows.Forms;
using System.Drawing;

namespace Activity_Scheduler.UI
{
    public class FormUtility
    {
        #region PositionFunctions
        public static void CenterFormAtMouse(Form form)
        {
            form.StartPosition = FormStartPosition.Manual;
            // Centres on the cursor: mouse (500,400) with a 200x100 form gives left 400, top 350.
            form.Left = Control.MousePosition.X - (form.Width / 2);
            form.Top = Control.MousePosition.Y - (form.Height / 2);

            // Make sure form is on the screen under the mouse
            Rectangle area = Screen.FromPoint(Control.MousePosition).WorkingArea;
            form.Left = Math.Max(form.Left, area.Left);
            form.Top = Math.Max(form.Top, area.Top);
            // Pulls the right and bottom edges inside the working area: width 1024, form 300, left
            // 900 gives min(1200,1024)-300 = 724. This runs after the left and top clamp, so it
            // wins when the form is larger than the area.
            form.Left = Math.Min(form.Left + form.Width, area.Right) - form.Width;
            form.Top = Math.Min(form.Top + form.Height, area.Bottom) - form.Height;
        }
        #endregion

        #region DimAreaFunctions
        /// <summary>
        /// Dims the specified control until the next event.
        /// Note that this currently cheats by using a GroupBox.
        /// This means you can never dim a GroupBox itself.
        /// </summary>
        /// <param name="control">Control to dim until the next event</param>
        public static void DimArea(Control control)
        {
            // Create a semi-transparent panel of the same size as control.
            Control dimPanel = new GroupBox();
            // The 1x1 bitmap is tiled. Alpha 128 gives a half-transparent fill in the control's
            // back colour.
            dimPanel.BackgroundImage = new Bitmap(1, 1);
            ((Bitmap)dimPanel.BackgroundImage).SetPixel(0, 0, Color.FromArgb(128, control.BackColor));

            // Move it to the foreground, centered in the control of choice
            dimPanel.Location = control.Location;
            dimPanel.Size = control.Size;

            // Needs control.Parent to be non-null. Sharing the parent puts Location in the same
            // coordinates.
            control.Parent.Controls.Add(dimPanel);
            dimPanel.Visible = true;
            dimPanel.BringToFront();
        }
        #endregion
    }
}
