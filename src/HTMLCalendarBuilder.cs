/*
 * Builds a complete HTML month calendar as one string. It has a style block, a header naming the
 * previous, current and next months, and a bordered table. The table's first row holds weekday
 * names, and each later row holds one cell per date taken from Calendar. A generated-at footer
 * ends the page. Each day cell lists the activities ScheduleManager finds for that date. Dates
 * outside the month are shaded gray. Header links use GetCalendarFileName, so neighbouring pages
 * only resolve if they are saved under those names.
 */
using System;
using System.Collections.Generic;

namespace Activity_Scheduler
{
  class HTMLCalendarBuilder
  {
    public HTMLCalendarBuilder()
    {
    }

    public string Build( DateTime month, bool prevIsLink, bool nextIsLink )
    {
      Calendar cal = new Calendar(month);
      string s = "";

      // Calendar code
      s += BuildStyleCode();
      s += BuildMonthHeader(month, prevIsLink, nextIsLink);
      s += "<table border=\"1\">\n";
      for (int i = 0; i < cal.NumRows; i++)
      {
        s += "  <tr>\n";

        for (int j = 0; j < cal.NumColumns; j++)
        {
          // Row 0 of the Calendar grid is the weekday header. GetDate takes the column first, then
          // the row.
          if( i == 0 )
          {
            s += "    <th>";
            s += cal.GetDayOfWeek(j);
            s += "</th>\n";
          }
          else
          {
            s += "    <td valign=\"top\" width=\"14.3%\"";
            // Only the month number is compared, so spill-over days from the adjoining months get
            // the gray background.
            s += (cal.GetDate(j, i).Month == month.Month ? "" : " bgcolor=\"#eeeeee\"");
            s += ">\n";
            s += BuildDayHTML(cal.GetDate(j, i));
            s += "    </td>\n";
          }
        }

        s += "  </tr>\n";
      }
      s += "</table>\n";

      // The timestamp makes each call's output different, even for unchanged data.
      s += "Generated at <I>" + DateTime.Now.ToString() + "</I> by Activity Scheduler " + ApplicationConfiguration.Instance.GetVersion() + "<BR>\n";
      return s;
    }

    private string BuildDayHTML( DateTime date )
    {
      string s = "";
      s += Span(date.Day.ToString(), "dayNum") + "<br>\n";
      List<Activity> acts = ScheduleManager.Instance.FindActivities(date);
      foreach (Activity act in acts)
      {
        s += BuildActivityHTML(act);
      }

      // Add some padding
      if (acts.Count == 0)
      {
        // Four line breaks keep empty days about as tall as days with an entry.
        s += "<br><br><br><br>\n";
      }

      return s;
    }

    private string BuildActivityHTML( Activity a )
    {
      string s = "";
      // Details become a hover tooltip. Ampersands and double quotes are escaped so the quoted
      // attribute is not cut short.
      s += "<div title=\"" + a.Details.Replace("&", "&amp;").Replace("\"", "&quot;") + "\">\n";

      // Image
      if (a.Image.Length > 0)
      {
        s += " <table border=\"0\" width=\"100%\">";
        s += " <tr>\n";
        string filename = GetWebImage(a.Image);
        s += " <td>";
        s += " <img src=\"images/" + filename + "\" class=\"activityImage\">";
        s += " </td>\n";
        s += " <td>";
      }

      s += "  <table border=\"0\" width=\"100%\">";
      // Title
      s += "<tr><td colspan=\"2\">" + Span(Escape(a.Title), "activityTitle") + "</td></tr>\n";

      // Time and Cost
      if (a.Time.Length > 0 || a.Cost.Length > 0)
      {
        s += "<tr>";
        if (a.Time.Length > 0)
        {
          s += "<td align=\"left\">" + Span(Escape(a.Time), "activityTime") + "</td>\n";
        }
        if (a.Cost.Length > 0)
        {
          s += "<td align=\"right\">" + Span(Escape(a.Cost), "activityCost") + "</td>\n";
        }
        s += "</tr>";
      }

      // Location
      if (a.Location.Length > 0)
      {
        s += "<tr><td colspan=\"2\">" + Span(Escape(a.Location), "activityLocation") + "</td></tr>\n";
      }
      s += "  </table>\n";

      if (a.Image.Length > 0)
      {
        s += " </table>";
      }

      s += "</div>\n";
      return s;
    }

    /// <summary>
    /// Only a lowercase ".wmf" ending is matched, so "party.wmf" becomes "party.gif" while
    /// "party.WMF" is returned unchanged.
    /// </summary>
    public static string GetWebImage( string imageFile )
    {
      // Convert if WMF
      if (imageFile.EndsWith(".wmf") )
      {
        return imageFile.Replace(".wmf", ".gif");
      }
      return imageFile;
    }

    private string Escape(string text)
    {
      string s = text;

      // The ampersand is replaced first; doing it later would turn the "&" in "&lt;" into
      // "&amp;lt;".
      s = s.Replace("&", "&amp;");
      s = s.Replace("<", "&lt;");
      s = s.Replace(">", "&gt;");

      // Escaped string formatting
      s = s.Replace("\r\n", "<br>");
      s = s.Replace("\n", "<br>");

      return s;
    }

    /// <summary>
    /// The text is inserted as-is, so callers pass text already run through Escape.
    /// </summary>
    private string Span(string html, string className)
    {
      return "<span class=\"" + className + "\">" + html + "</span>";
    }

    private string BuildStyleCode()
    {
      string s = "";
      s += "<style type=\"text/css\">\n";
      s += "  .dayNum           { color: red }\n";
      s += "  .activityImage    { height: 40; width: 40; }\n";
      s += "  .activityTitle    { font-size: 0.9em }\n";
      s += "  .activityTime     { font-size: 0.7em }\n";
      s += "  .activityCost     { font-size: 0.7em; color: darkgreen }\n";
      s += "  .activityLocation { font-size: 0.7em }\n";
      s += "  .monthName        { font-size: 2.0em }\n";
      s += "</style>\n";
      return s;
    }

    private string BuildMonthHeader(DateTime month, bool prevIsLink, bool nextIsLink)
    {
      string s = "";
      s += "<table width=\"100%\">";
      s += "  <tr>\n";
      s += "    <td align=\"center\">";
      if (prevIsLink)
      {
        s += "<a href=\"" + GetCalendarFileName(month.AddMonths(-1)) + "\">";
      }
      // The neighbouring month's name is shown either way; the flags only decide whether it is
      // wrapped in a link.
      s += month.AddMonths(-1).ToString("MMMM");
      if (prevIsLink)
      {
        s += "</A>";
      }
      s += "</td>\n";

      s += "    <td width=\"80%\" align=\"center\" class=\"monthName\">" + month.ToString("MMMM") + "</td>\n";

      s += "    <td align=\"center\">";
      if (nextIsLink)
      {
        s += "<a href=\"" + GetCalendarFileName(month.AddMonths(1)) + "\">";
      }
      s += month.AddMonths(1).ToString("MMMM");
      if (nextIsLink)
      {
        s += "</A>";
      }
      s += "</td>\n";
      s += "  </tr>\n";
      s += "</table>";
      return s;
    }

    public static string GetCalendarFileName(DateTime month)
    {
      // The full month name is followed by the four-digit year, so a March page is named "March"
      // plus its year plus ".html". The name depends on the current culture's month names.
      return month.ToString("MMMMyyyy") + ".html";
    }
  }
}
