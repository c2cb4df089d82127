/*
 * Shows a print preview of one day's activities and prints it from there. Either constructor
 * stores the date and opens the preview right away. The second constructor also stores a fixed
 * activity list. The page handler draws the date heading in red, then for each activity a gray
 * separator, a title/time/location block drawn by DayCellRenderer, and any details text. The
 * vertical position y advances after each piece. Without a stored list, the activities are looked
 * up for the date each time a page is drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Activity_Scheduler
{
  class DayPrinter
  {
    private DateTime date;
    private List<Activity> activities;

    public DayPrinter( DateTime date, short numCopies )
    {
      this.date = date;
      StartPrinting(numCopies);
    }

    public DayPrinter( DateTime date, List<Activity> activities)
    {
      this.date = date;
      this.activities = activities;
      // A caller that passes its own list always gets a single copy.
      StartPrinting(1);
    }

    private void StartPrinting(short numCopies)
    {
      PrintDocument pd = new PrintDocument();
      pd.PrintPage += new PrintPageEventHandler(doc_PrintPage);
      pd.PrinterSettings.Copies = numCopies;
      PrintPreviewDialog preview = new PrintPreviewDialog();
      preview.Document = pd;
      preview.Width = 400;
      preview.Height = 600;
      // ShowDialog blocks, so the constructor returns only after the preview closes and both
      // objects have been disposed.
      preview.ShowDialog();
      preview.Dispose();
      pd.Dispose();
    }

    void doc_PrintPage(object sender, PrintPageEventArgs e)
    {
      List<Activity> acts;
      if( activities != null )
      {
        acts = activities;
      }
      else
      {
        // The page can be drawn more than once, for the preview and again when printing, so this
        // lookup runs on each pass.
        acts = ScheduleManager.Instance.FindActivities(date);
      }
      Brush brush = Brushes.Black;
      Brush dateBrush = Brushes.Red;
      Pen pen = new Pen( Brushes.Gray );
      Font font = new Font(FontFamily.GenericSansSerif, 8);
      Font detailFont = new Font(FontFamily.GenericSansSerif, 7);
      DayCellRenderer renderer = new DayCellRenderer(e.Graphics);
      // This width also sets where each separator line ends.
      renderer.Width = 150;
      renderer.RenderDate = false;
      float x = 1;
      float y = 1;

      // Render date label
      e.Graphics.DrawString(date.ToString("MMMM dd"), font, dateBrush, x, y);
      y += font.Height + 1;

      // Render activities
      foreach( Activity act in acts )
      {
        y += 1;

        // Separator
        e.Graphics.DrawLine( pen, x, y, renderer.Width, y);
        y += 2;

        // Title, time, location
        List<Activity> oneActivity = new List<Activity>();
        oneActivity.Add(act);
        renderer.XOrigin = x;
        renderer.YOrigin = y;
        // Render returns the y just below what it drew, and the next piece starts there.
        y = renderer.Render(date, oneActivity);

        // Details
        if( act.Details.Length > 0 )
        {
          e.Graphics.DrawString( act.Details, detailFont, brush, x, y );
          // Counts newlines by the length they remove: "a\nb\nc" has length 5 and 3 without
          // newlines, so count is 2 and three detail lines of height are added.
          int count = act.Details.Length - act.Details.Replace("\n", "").Length;
          y += detailFont.Height * (1 + count);
        }
      }
      pen.Dispose();
      font.Dispose();
      detailFont.Dispose();
    }
  }
}
