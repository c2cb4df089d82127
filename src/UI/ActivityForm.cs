/*
 * Edits one Activity in a dialog. The constructor copies the activity's fields, the schedule's
 * calendars and the image library's names into the controls. okButton_Click writes every field
 * back at once. The recurrence is held in its own field, so the recurrence dialog can replace it
 * any number of times before anything reaches the activity. The activity's date and the
 * recurrence's start date are kept in step both when a recurrence is chosen and when OK is
 * pressed. Cancel closes the dialog through its DialogResult and writes nothing.
 */
using System;
using System.Windows.Forms;

namespace Activity_Scheduler.UI
{
	/// <summary>
	/// Dialog for adding and editing an activity. The activity is changed only when OK is
	/// pressed.
	/// </summary>
	public class ActivityForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.TextBox titleTextBox;
		private System.Windows.Forms.Label dateLabel;
		private System.Windows.Forms.DateTimePicker dateTimePicker;
		private System.Windows.Forms.Label timeLabel;
		private System.Windows.Forms.TextBox timeTextBox;
		private System.Windows.Forms.Label costLabel;
		private System.Windows.Forms.TextBox costTextBox;
		private System.Windows.Forms.Label locationLabel;
		private System.Windows.Forms.TextBox locationTextBox;
		private System.Windows.Forms.Label calendarLabel;
		private System.Windows.Forms.ComboBox calendarComboBox;
		private System.Windows.Forms.Label imageLabel;
		private System.Windows.Forms.ComboBox imageComboBox;
		private System.Windows.Forms.Label detailsLabel;
		private System.Windows.Forms.TextBox detailsTextBox;
		private System.Windows.Forms.Button spellingButton;
		private System.Windows.Forms.Label spellingLabel;
		private System.Windows.Forms.Button recurrenceButton;
		private System.Windows.Forms.Label recurrenceLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private Activity activity;
		private RecurrenceRelation recurrence;

		private void InitializeComponent()
		{
			this.titleLabel = new System.Windows.Forms.Label();
			this.titleTextBox = new System.Windows.Forms.TextBox();
			this.dateLabel = new System.Windows.Forms.Label();
			this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.timeLabel = new System.Windows.Forms.Label();
			this.timeTextBox = new System.Windows.Forms.TextBox();
			this.costLabel = new System.Windows.Forms.Label();
			this.costTextBox = new System.Windows.Forms.TextBox();
			this.locationLabel = new System.Windows.Forms.Label();
			this.locationTextBox = new System.Windows.Forms.TextBox();
			this.calendarLabel = new System.Windows.Forms.Label();
			this.calendarComboBox = new System.Windows.Forms.ComboBox();
			this.imageLabel = new System.Windows.Forms.Label();
			this.imageComboBox = new System.Windows.Forms.ComboBox();
			this.detailsLabel = new System.Windows.Forms.Label();
			this.detailsTextBox = new System.Windows.Forms.TextBox();
			this.spellingButton = new System.Windows.Forms.Button();
			this.spellingLabel = new System.Windows.Forms.Label();
			this.recurrenceButton = new System.Windows.Forms.Button();
			this.recurrenceLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// the labels, one a row
			// 
			this.titleLabel.Location = new System.Drawing.Point(12, 15);
			this.titleLabel.Text = "Title:";
			this.dateLabel.Location = new System.Drawing.Point(12, 41);
			this.dateLabel.Text = "Date:";
			this.timeLabel.Location = new System.Drawing.Point(12, 67);
			this.timeLabel.Text = "Time:";
			this.costLabel.Location = new System.Drawing.Point(12, 93);
			this.costLabel.Text = "Cost:";
			this.locationLabel.Location = new System.Drawing.Point(12, 119);
			this.locationLabel.Text = "Location:";
			this.calendarLabel.Location = new System.Drawing.Point(12, 145);
			this.calendarLabel.Text = "Calendar:";
			this.imageLabel.Location = new System.Drawing.Point(12, 171);
			this.imageLabel.Text = "Image:";
			this.detailsLabel.Location = new System.Drawing.Point(12, 197);
			this.detailsLabel.Text = "Details:";
			foreach (Label label in new Label[] { titleLabel, dateLabel, timeLabel, costLabel, locationLabel, calendarLabel, imageLabel, detailsLabel }) {
				label.AutoSize = true;
				this.Controls.Add(label);
			}
			// 
			// titleTextBox
			// 
			this.titleTextBox.Location = new System.Drawing.Point(88, 12);
			this.titleTextBox.Name = "titleTextBox";
			this.titleTextBox.Size = new System.Drawing.Size(366, 20);
			this.titleTextBox.TabIndex = 0;
			// 
			// dateTimePicker
			// 
			this.dateTimePicker.Location = new System.Drawing.Point(88, 38);
			this.dateTimePicker.Name = "dateTimePicker";
			this.dateTimePicker.Size = new System.Drawing.Size(230, 20);
			this.dateTimePicker.TabIndex = 1;
			// 
			// timeTextBox
			// 
			this.timeTextBox.Location = new System.Drawing.Point(88, 64);
			this.timeTextBox.Name = "timeTextBox";
			this.timeTextBox.Size = new System.Drawing.Size(366, 20);
			this.timeTextBox.TabIndex = 2;
			// 
			// costTextBox
			// 
			this.costTextBox.Location = new System.Drawing.Point(88, 90);
			this.costTextBox.Name = "costTextBox";
			this.costTextBox.Size = new System.Drawing.Size(366, 20);
			this.costTextBox.TabIndex = 3;
			// 
			// locationTextBox
			// 
			this.locationTextBox.Location = new System.Drawing.Point(88, 116);
			this.locationTextBox.Name = "locationTextBox";
			this.locationTextBox.Size = new System.Drawing.Size(366, 20);
			this.locationTextBox.TabIndex = 4;
			// 
			// calendarComboBox
			// 
			this.calendarComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.calendarComboBox.Location = new System.Drawing.Point(88, 142);
			this.calendarComboBox.Name = "calendarComboBox";
			this.calendarComboBox.Size = new System.Drawing.Size(160, 21);
			this.calendarComboBox.TabIndex = 5;
			// 
			// imageComboBox
			// 
			this.imageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.imageComboBox.Location = new System.Drawing.Point(88, 168);
			this.imageComboBox.Name = "imageComboBox";
			this.imageComboBox.Size = new System.Drawing.Size(160, 21);
			this.imageComboBox.TabIndex = 6;
			// 
			// detailsTextBox
			// 
			this.detailsTextBox.Location = new System.Drawing.Point(88, 194);
			this.detailsTextBox.Multiline = true;
			this.detailsTextBox.Name = "detailsTextBox";
			this.detailsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.detailsTextBox.Size = new System.Drawing.Size(366, 80);
			this.detailsTextBox.TabIndex = 7;
			// 
			// spellingButton
			// 
			this.spellingButton.Location = new System.Drawing.Point(88, 280);
			this.spellingButton.Name = "spellingButton";
			this.spellingButton.Size = new System.Drawing.Size(90, 23);
			this.spellingButton.TabIndex = 8;
			this.spellingButton.Text = "Spelling";
			this.spellingButton.UseVisualStyleBackColor = true;
			this.spellingButton.Click += new System.EventHandler(this.spellingButton_Click);
			// 
			// spellingLabel
			// 
			this.spellingLabel.Location = new System.Drawing.Point(184, 284);
			this.spellingLabel.Name = "spellingLabel";
			this.spellingLabel.Size = new System.Drawing.Size(270, 17);
			// 
			// recurrenceButton
			// 
			this.recurrenceButton.Location = new System.Drawing.Point(88, 309);
			this.recurrenceButton.Name = "recurrenceButton";
			this.recurrenceButton.Size = new System.Drawing.Size(90, 23);
			this.recurrenceButton.TabIndex = 9;
			this.recurrenceButton.Text = "Recurrence...";
			this.recurrenceButton.UseVisualStyleBackColor = true;
			this.recurrenceButton.Click += new System.EventHandler(this.recurrenceButton_Click);
			// 
			// recurrenceLabel
			// 
			this.recurrenceLabel.Location = new System.Drawing.Point(184, 313);
			this.recurrenceLabel.Name = "recurrenceLabel";
			this.recurrenceLabel.Size = new System.Drawing.Size(270, 17);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(300, 345);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 10;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(381, 345);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 11;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// ActivityForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(470, 380);
			this.Controls.Add(this.titleTextBox);
			this.Controls.Add(this.dateTimePicker);
			this.Controls.Add(this.timeTextBox);
			this.Controls.Add(this.costTextBox);
			this.Controls.Add(this.locationTextBox);
			this.Controls.Add(this.calendarComboBox);
			this.Controls.Add(this.imageComboBox);
			this.Controls.Add(this.detailsTextBox);
			this.Controls.Add(this.spellingButton);
			this.Controls.Add(this.spellingLabel);
			this.Controls.Add(this.recurrenceButton);
			this.Controls.Add(this.recurrenceLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActivityForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Activity";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public ActivityForm(Activity activity)
		{
			InitializeComponent();
			this.Icon = ImageManager.Instance.GetApplicationIcon();
			this.activity = activity;
			// recurrenceButton_Click replaces this field, and the activity's Recurrence property
			// is set from it only in okButton_Click.
			this.recurrence = activity.Recurrence;

			titleTextBox.Text = activity.Title;
			dateTimePicker.Value = activity.Date.Date;
			timeTextBox.Text = activity.Time;
			costTextBox.Text = activity.Cost;
			locationTextBox.Text = activity.Location;
			detailsTextBox.Text = activity.Details;
			calendarComboBox.Items.AddRange(ScheduleManager.Instance.Calendars.ToArray());
			// IndexOf gives -1 for a calendar name that is not in the list, so Math.Max falls back
			// to the first calendar.
			calendarComboBox.SelectedIndex = Math.Max(0, calendarComboBox.Items.IndexOf(activity.Calendar));
			imageComboBox.Items.Add("(none)");
			imageComboBox.Items.AddRange(ImageManager.Instance.GetImages());
			// Index 0 is the "(none)" entry, so an image name not found among the library's images
			// gives -1 and selects it.
			imageComboBox.SelectedIndex = Math.Max(0, imageComboBox.Items.IndexOf(activity.Image));
			ShowRecurrence();
		}

		private void ShowRecurrence()
		{
			recurrenceLabel.Text = (recurrence == null ? "None" : recurrence.ToString());
		}

		/// <summary>
		/// The edited relation is kept only when the recurrence dialog's OK is pressed; a recurring
		/// activity's date becomes the relation's start date.
		/// </summary>
		private void recurrenceButton_Click(object sender, EventArgs e)
		{
			RecurrenceEditorForm form = new RecurrenceEditorForm(recurrence, dateTimePicker.Value.Date);
			if (form.ShowDialog(this) == DialogResult.OK) {
				recurrence = form.GetRecurrenceRelation();
				if (recurrence != null)
					dateTimePicker.Value = recurrence.StartDate.Date;
				ShowRecurrence();
			}
			form.Dispose();
		}

		private void spellingButton_Click(object sender, EventArgs e)
		{
			SpellChecker.SpellCheckResult result = SpellChecker.Check(detailsTextBox.Text);
			detailsTextBox.Text = result.correctedText;
			spellingLabel.Text = result.errorCount + " spelling error(s)";
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			activity.Title = titleTextBox.Text;
			activity.Date = dateTimePicker.Value.Date;
			activity.Time = timeTextBox.Text;
			activity.Cost = costTextBox.Text;
			activity.Location = locationTextBox.Text;
			activity.Details = detailsTextBox.Text;
			activity.Calendar = (string) calendarComboBox.SelectedItem;
			// The "(none)" entry at index 0 is stored as an empty name, which DayCellRenderer
			// skips because it draws an image only when the name has a length.
			activity.Image = (imageComboBox.SelectedIndex > 0 ? (string) imageComboBox.SelectedItem : "");
			activity.Recurrence = recurrence;
			// The start date follows the date picker, so a date changed by hand after choosing the
			// recurrence still moves the day the repetition starts from.
			if (recurrence != null)
				recurrence.StartDate = activity.Date;
			DialogResult = DialogResult.OK;
		}
	}
}
