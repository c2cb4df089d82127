/*
 * Runs the main window, where the day picked in the month calendar drives both the activity list
 * and the month painted on the panel, and both are rebuilt together by RefreshActivities.
 * Activities live in the ScheduleManager singleton: adding, editing and deleting go through it,
 * and edits set its OutOfDate flag, which the closing handler checks before offering to save.
 * Export and printing work over the whole selected range, from SelectionStart to SelectionEnd. The
 * constructor registers the form for animation frames and the closing handler unregisters it, so
 * FrameChanged can arrive from another thread while the window is open.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Activity_Scheduler.Core;

namespace Activity_Scheduler.UI
{
	/// <summary>
	/// The main window: a month calendar to pick days with, the selected day's activities, and
	/// the selected month drawn by CalendarPainter.
	/// </summary>
	public class ActivitySchedulerForm : System.Windows.Forms.Form, IAnimationListener
	{
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
		/// <summary>
		/// SelectionStart is the current day for the list, the painted month and new activities,
		/// while the span up to SelectionEnd, at most 366 days, feeds export and printing.
		/// </summary>
		private System.Windows.Forms.MonthCalendar monthCalendar;
		/// <summary>
		/// Items are the Activity objects themselves, shown by their Title, so the handlers cast
		/// selected items straight back to Activity.
		/// </summary>
		private System.Windows.Forms.ListBox activityListBox;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Panel calendarPanel;

		private void InitializeComponent()
		{
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem("&File");
			this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Tools");
			this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Help");
			this.monthCalendar = new System.Windows.Forms.MonthCalendar();
			this.activityListBox = new System.Windows.Forms.ListBox();
			this.addButton = new System.Windows.Forms.Button();
			this.editButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.calendarPanel = new System.Windows.Forms.Panel();
			this.menuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.fileMenuItem.DropDownItems.Add("&Save", null, new System.EventHandler(this.saveMenuItem_Click));
			this.fileMenuItem.DropDownItems.Add("Export to &HTML...", null, new System.EventHandler(this.exportMenuItem_Click));
			this.fileMenuItem.DropDownItems.Add("Print &Day...", null, new System.EventHandler(this.printDayMenuItem_Click));
			this.fileMenuItem.DropDownItems.Add("Print &Week...", null, new System.EventHandler(this.printWeekMenuItem_Click));
			this.fileMenuItem.DropDownItems.Add("Print &Month...", null, new System.EventHandler(this.printMonthMenuItem_Click));
			this.fileMenuItem.DropDownItems.Add("E&xit", null, new System.EventHandler(this.exitMenuItem_Click));
			this.toolsMenuItem.DropDownItems.Add("&Define Calendars...", null, new System.EventHandler(this.defineCalendarsMenuItem_Click));
			this.toolsMenuItem.DropDownItems.Add("&Import Image...", null, new System.EventHandler(this.importImageMenuItem_Click));
			this.helpMenuItem.DropDownItems.Add("&Help Topics", null, new System.EventHandler(this.helpTopicsMenuItem_Click));
			this.helpMenuItem.DropDownItems.Add("&Web Site", null, new System.EventHandler(this.webSiteMenuItem_Click));
			this.helpMenuItem.DropDownItems.Add("&Contact", null, new System.EventHandler(this.contactMenuItem_Click));
			this.helpMenuItem.DropDownItems.Add("D&onate", null, new System.EventHandler(this.donateMenuItem_Click));
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileMenuItem, this.toolsMenuItem, this.helpMenuItem });
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.TabIndex = 0;
			// 
			// monthCalendar
			// 
			this.monthCalendar.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8);
			this.monthCalendar.Location = new System.Drawing.Point(9, 33);
			this.monthCalendar.MaxSelectionCount = 366;
			this.monthCalendar.Name = "monthCalendar";
			this.monthCalendar.TabIndex = 1;
			this.monthCalendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar_DateChanged);
			// 
			// activityListBox
			// 
			this.activityListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.activityListBox.DisplayMember = "Title";
			this.activityListBox.IntegralHeight = false;
			this.activityListBox.Location = new System.Drawing.Point(9, 210);
			this.activityListBox.Name = "activityListBox";
			this.activityListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.activityListBox.Size = new System.Drawing.Size(227, 320);
			this.activityListBox.TabIndex = 2;
			this.activityListBox.DoubleClick += new System.EventHandler(this.editButton_Click);
			// 
			// addButton
			// 
			this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.addButton.Location = new System.Drawing.Point(9, 536);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(71, 23);
			this.addButton.TabIndex = 3;
			this.addButton.Text = "Add";
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// editButton
			// 
			this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.editButton.Location = new System.Drawing.Point(87, 536);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(71, 23);
			this.editButton.TabIndex = 4;
			this.editButton.Text = "Edit";
			this.editButton.UseVisualStyleBackColor = true;
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.deleteButton.Location = new System.Drawing.Point(165, 536);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(71, 23);
			this.deleteButton.TabIndex = 5;
			this.deleteButton.Text = "Delete";
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// calendarPanel
			// 
			this.calendarPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.calendarPanel.BackColor = System.Drawing.Color.White;
			this.calendarPanel.Location = new System.Drawing.Point(245, 33);
			this.calendarPanel.Name = "calendarPanel";
			this.calendarPanel.Size = new System.Drawing.Size(645, 526);
			this.calendarPanel.TabIndex = 6;
			this.calendarPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.calendarPanel_Paint);
			this.calendarPanel.Resize += new System.EventHandler(this.calendarPanel_Resize);
			// 
			// ActivitySchedulerForm
			// 
			this.ClientSize = new System.Drawing.Size(900, 568);
			this.Controls.Add(this.calendarPanel);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.activityListBox);
			this.Controls.Add(this.monthCalendar);
			this.Controls.Add(this.menuStrip);
			this.MainMenuStrip = this.menuStrip;
			this.Name = "ActivitySchedulerForm";
			this.Text = "Activity Scheduler";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ActivitySchedulerForm_FormClosing);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// InitializeComponent must run first, because RefreshActivities reads the calendar and
		/// fills the list box.
		/// </summary>
		public ActivitySchedulerForm()
		{
			InitializeComponent();
			this.Icon = ImageManager.Instance.GetApplicationIcon();
			RefreshActivities();
			ImageAnimatorProxy.Instance.Register(this);
		}

		/// <summary>
		/// Called off the UI thread, so the redraw is handed to it.
		/// </summary>
		public void FrameChanged(string file)
		{
			// BeginInvoke needs a window handle, so frames that arrive before the handle exists
			// are dropped.
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(calendarPanel.Invalidate));
		}

		/// <summary>
		/// Lists the selected day's activities again and redraws the month.
		/// </summary>
		private void RefreshActivities()
		{
			// Clearing first keeps the list from holding the previous day's activities.
			activityListBox.Items.Clear();
			foreach (Activity activity in ScheduleManager.Instance.FindActivities(monthCalendar.SelectionStart))
				activityListBox.Items.Add(activity);
			// Invalidate only queues a repaint, which calendarPanel_Paint then does for the month
			// of the new selection.
			calendarPanel.Invalidate();
		}

		private void monthCalendar_DateChanged(object sender, DateRangeEventArgs e)
		{
			RefreshActivities();
		}

		private void calendarPanel_Paint(object sender, PaintEventArgs e)
		{
			// Paints the month that contains SelectionStart, scaled to the panel's current client
			// area.
			new CalendarPainter().PaintMonth(monthCalendar.SelectionStart, e.Graphics, calendarPanel.ClientRectangle);
		}

		private void calendarPanel_Resize(object sender, EventArgs e)
		{
			// The painted grid is laid out from the panel's size, so the whole panel must be
			// redrawn, not just the newly exposed strip.
			calendarPanel.Invalidate();
		}

		private void addButton_Click(object sender, EventArgs e)
		{
			Activity activity = new Activity();
			// Date drops any time of day, so the activity is stored under a bare day.
			activity.Date = monthCalendar.SelectionStart.Date;
			ActivityForm form = new ActivityForm(activity);
			if (form.ShowDialog(this) == DialogResult.OK) {
				// The dialog fills in this new object, which reaches the schedule only when the
				// user confirms.
				ScheduleManager.Instance.AddActivity(activity);
				RefreshActivities();
			}
			form.Dispose();
		}

		private void editButton_Click(object sender, EventArgs e)
		{
			// A double-click on an empty part of the list also lands here, with nothing selected.
			if (activityListBox.SelectedItem == null)
				return;
			// The dialog works on the listed Activity itself, so after OK the schedule is only
			// flagged as changed rather than given the object again.
			ActivityForm form = new ActivityForm((Activity) activityListBox.SelectedItem);
			if (form.ShowDialog(this) == DialogResult.OK) {
				ScheduleManager.Instance.OutOfDate = true;
				RefreshActivities();
			}
			form.Dispose();
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			// Only the schedule is changed inside the loop, and the list box is rebuilt
			// afterwards, so SelectedItems stays unchanged while it is being iterated.
			foreach (Activity activity in activityListBox.SelectedItems)
				ScheduleManager.Instance.RemoveActivity(activity);
			RefreshActivities();
		}

		private void saveMenuItem_Click(object sender, EventArgs e)
		{
			ScheduleManager.Instance.Save();
		}

		private void exportMenuItem_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			// The dialog opens at the last export folder, and the choice is stored only when the
			// user confirms.
			dialog.SelectedPath = ApplicationConfiguration.Instance.ExportToHtmlDirectory;
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;
			ApplicationConfiguration.Instance.ExportToHtmlDirectory = dialog.SelectedPath;
			ExportToHtml(dialog.SelectedPath, monthCalendar.SelectionStart, monthCalendar.SelectionEnd);
		}

		/// <summary>
		/// Writes a page for each month from start to end, each linked to its neighbours among
		/// them, and the image library into images/ under the names the pages link to.
		/// </summary>
		internal static void ExportToHtml(string directory, DateTime start, DateTime end)
		{
			// For a selection from 15 January to 2 March this gives 1 January, 1 February and 1
			// March, which makes three pages.
			List<DateTime> months = GetMonths(start, end);
			HTMLCalendarBuilder builder = new HTMLCalendarBuilder();
			for (int i = 0; i < months.Count; i++) {
				// The two flags are true only when the list has a month before, and a month after,
				// this one, so the first page gets no backward link and the last none forward.
				File.WriteAllText(Path.Combine(directory, HTMLCalendarBuilder.GetCalendarFileName(months[i])),
					builder.Build(months[i], i > 0, i < months.Count - 1));
			}
			string imageDirectory = Path.Combine(directory, "images");
			// CreateDirectory does nothing when the folder already exists, so exporting again into
			// the same place works.
			Directory.CreateDirectory(imageDirectory);
			foreach (string image in ImageManager.Instance.GetImages()) {
				ImageUtility.SaveImage(ImageManager.Instance.LoadImage(image),
					Path.Combine(imageDirectory, HTMLCalendarBuilder.GetWebImage(image)));
			}
		}

		/// <summary>
		/// The first day of each month from start's to end's.
		/// </summary>
		private static List<DateTime> GetMonths(DateTime start, DateTime end)
		{
			List<DateTime> months = new List<DateTime>();
			// Counting from the first of start's month means the end month's first day is never
			// later than end, so that month is always included.
			for (DateTime month = new DateTime(start.Year, start.Month, 1); month <= end; month = month.AddMonths(1))
				months.Add(month);
			return months;
		}

		/// <summary>
		/// Prints the selected activities of the day, or else all of its activities.
		/// </summary>
		private void printDayMenuItem_Click(object sender, EventArgs e)
		{
			if (activityListBox.SelectedItems.Count == 0) {
				new DayPrinter(monthCalendar.SelectionStart, (short) 1);
				return;
			}
			// The selection is copied into a List because that is what DayPrinter takes.
			List<Activity> activities = new List<Activity>();
			foreach (Activity activity in activityListBox.SelectedItems)
				activities.Add(activity);
			new DayPrinter(monthCalendar.SelectionStart, activities);
		}

		private void printWeekMenuItem_Click(object sender, EventArgs e)
		{
			Print(true);
		}

		private void printMonthMenuItem_Click(object sender, EventArgs e)
		{
			Print(false);
		}

		private void Print(bool weeks)
		{
			PrintDialog dialog = new PrintDialog();
			dialog.Document = new PrintDocument();
			// This handler is subscribed before PrintCalendar gets the document, so on each page
			// it sets the units ahead of any PrintPage handler attached afterwards.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
				dialog.Document.PrintPage += new PrintPageEventHandler(UnixPrintPage);
			if (dialog.ShowDialog(this) == DialogResult.OK)
				PrintCalendar(dialog.Document, dialog.PrinterSettings.Copies, monthCalendar.SelectionStart, monthCalendar.SelectionEnd, weeks);
		}

		/// <summary>
		/// Mono places text on a printer page as if its unit were points, while lines follow the
		/// page unit. Drawing in points, scaled back to hundredths of an inch, puts both in the same
		/// place; the text comes out at 72% of its size. Every page shares one Graphics, so the scale is
		/// set anew.
		/// </summary>
		private static void UnixPrintPage(object sender, PrintPageEventArgs e)
		{
			e.Graphics.PageUnit = System.Drawing.GraphicsUnit.Point;
			// ScaleTransform multiplies the current transform, so without this reset the second
			// page would be drawn at 0.72 × 0.72 = 0.5184, and each later page smaller still.
			e.Graphics.ResetTransform();
			e.Graphics.ScaleTransform(0.72f, 0.72f);
		}

		/// <summary>
		/// Prints a page for each week, or each month, that the days from start to end touch. A
		/// week's page is given the first of its days in that span.
		/// </summary>
		internal static void PrintCalendar(PrintDocument document, short copies, DateTime start, DateTime end, bool weeks)
		{
			List<DateTime> pages;
			if (weeks) {
				pages = new List<DateTime>();
				// Pages step from the Sunday that starts start's week: for a selection from
				// Wednesday the 10th to Tuesday the 23rd, the steps are the 7th, then the 14th and
				// the 21st, and the first page is moved up to the 10th.
				for (DateTime day = start.Date.AddDays(-(int) start.DayOfWeek); day <= end; day = day.AddDays(7))
					pages.Add(day < start ? start.Date : day);
			} else
				pages = GetMonths(start, end);
			CalendarPrinter printer = new CalendarPrinter(document, pages);
			printer.PrintWeeks = weeks;
			printer.StartPrint(copies);
		}

		private void exitMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void defineCalendarsMenuItem_Click(object sender, EventArgs e)
		{
			new CalendarDefinitionForm();
			// Runs after the form's constructor returns, so the list and the panel are rebuilt
			// from whatever the schedule then holds.
			RefreshActivities();
		}

		private void importImageMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "Images|*.png;*.gif;*.jpg;*.jpeg;*.bmp|All files|*.*";
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				ImageManager.Instance.ImportImage(dialog.FileName);
				calendarPanel.Invalidate();
			}
		}

		private void helpTopicsMenuItem_Click(object sender, EventArgs e)
		{
			HelpUtility.ShowHelpTopic(this, "index.htm");
		}

		private void webSiteMenuItem_Click(object sender, EventArgs e)
		{
			UrlLauncher.Launch(ApplicationConfiguration.Instance.WebUrl);
		}

		private void contactMenuItem_Click(object sender, EventArgs e)
		{
			UrlLauncher.Launch(ApplicationConfiguration.Instance.ContactUrl);
		}

		private void donateMenuItem_Click(object sender, EventArgs e)
		{
			UrlLauncher.Launch(ApplicationConfiguration.Instance.DonateUrl);
		}

		/// <summary>
		/// Unsaved changes are offered for saving; Cancel keeps the window open.
		/// </summary>
		private void ActivitySchedulerForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The question is asked only when there are unsaved changes, and No closes without
			// saving.
			if (ScheduleManager.Instance.OutOfDate) {
				DialogResult result = MessageBox.Show("Save the changes to your schedule?", "Question",
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (result == DialogResult.Cancel) {
					e.Cancel = true;
					return;
				}
				if (result == DialogResult.Yes)
					ScheduleManager.Instance.Save();
			}
			// This is reached only when the close goes ahead, so a cancelled close keeps the form
			// registered for frames.
			ImageAnimatorProxy.Instance.Unregister(this);
		}
	}
}
