/*
 * Modal dialog for adding, deleting, reordering and coloring the calendars that ScheduleManager
 * holds. The constructor fills a delete combo box and an order list box from
 * ScheduleManager.Instance.Calendars and then shows itself. Adding and deleting go to
 * ScheduleManager at once and are then copied into both lists. The arrow buttons change only the
 * list box until Save sends its whole order back. A chosen color is stored at once in
 * ApplicationConfiguration under the calendar's name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Activity_Scheduler
{
	public class CalendarDefinitionForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.TextBox newCalendarTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox deleteCalendarComboBox;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button doneButton;
		private System.Windows.Forms.ListBox calendarListBox;
		private System.Windows.Forms.Button upButton;
		private System.Windows.Forms.Button downButton;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button saveOrderButton;
		private System.Windows.Forms.Button helpButton;
		private Activity_Scheduler.UI.ColorPreviewButton calendarColorPreviewButton;
		private Button noColorButton;

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the three group boxes and the buttons, and connects every click and help handler
		/// used below.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.addButton = new System.Windows.Forms.Button();
			this.newCalendarTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.deleteButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.deleteCalendarComboBox = new System.Windows.Forms.ComboBox();
			this.doneButton = new System.Windows.Forms.Button();
			this.calendarListBox = new System.Windows.Forms.ListBox();
			this.upButton = new System.Windows.Forms.Button();
			this.downButton = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.noColorButton = new System.Windows.Forms.Button();
			this.calendarColorPreviewButton = new Activity_Scheduler.UI.ColorPreviewButton();
			this.saveOrderButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.addButton);
			this.groupBox1.Controls.Add(this.newCalendarTextBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(241, 53);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Add New Calendar";
			// 
			// addButton
			// 
			this.addButton.Location = new System.Drawing.Point(177, 18);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(54, 23);
			this.addButton.TabIndex = 2;
			this.addButton.Text = "Add";
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// newCalendarTextBox
			// 
			this.newCalendarTextBox.Location = new System.Drawing.Point(50, 20);
			this.newCalendarTextBox.Name = "newCalendarTextBox";
			this.newCalendarTextBox.Size = new System.Drawing.Size(121, 20);
			this.newCalendarTextBox.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.deleteButton);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.deleteCalendarComboBox);
			this.groupBox2.Location = new System.Drawing.Point(12, 71);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(241, 51);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Delete Existing Calendar";
			// 
			// deleteButton
			// 
			this.deleteButton.Location = new System.Drawing.Point(177, 17);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(54, 23);
			this.deleteButton.TabIndex = 2;
			this.deleteButton.Text = "Delete";
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Name:";
			// 
			// deleteCalendarComboBox
			// 
			this.deleteCalendarComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.deleteCalendarComboBox.FormattingEnabled = true;
			this.deleteCalendarComboBox.Location = new System.Drawing.Point(50, 19);
			this.deleteCalendarComboBox.Name = "deleteCalendarComboBox";
			this.deleteCalendarComboBox.Size = new System.Drawing.Size(121, 21);
			this.deleteCalendarComboBox.TabIndex = 0;
			// 
			// doneButton
			// 
			this.doneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.doneButton.Location = new System.Drawing.Point(180, 286);
			this.doneButton.Name = "doneButton";
			this.doneButton.Size = new System.Drawing.Size(75, 23);
			this.doneButton.TabIndex = 3;
			this.doneButton.Text = "Done";
			this.doneButton.UseVisualStyleBackColor = true;
			this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
			// 
			// calendarListBox
			// 
			this.calendarListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.calendarListBox.FormattingEnabled = true;
			this.calendarListBox.Location = new System.Drawing.Point(9, 19);
			this.calendarListBox.Name = "calendarListBox";
			this.calendarListBox.Size = new System.Drawing.Size(162, 121);
			this.calendarListBox.TabIndex = 4;
			this.calendarListBox.SelectedIndexChanged += new System.EventHandler(this.calendarListBox_SelectedIndexChanged);
			// 
			// upButton
			// 
			this.upButton.Image = global::Activity_Scheduler.Properties.Resources.arrow_up;
			this.upButton.Location = new System.Drawing.Point(177, 19);
			this.upButton.Name = "upButton";
			this.upButton.Size = new System.Drawing.Size(26, 26);
			this.upButton.TabIndex = 5;
			this.upButton.UseVisualStyleBackColor = true;
			this.upButton.Click += new System.EventHandler(this.upButton_Click);
			// 
			// downButton
			// 
			this.downButton.Image = global::Activity_Scheduler.Properties.Resources.arrow_down;
			this.downButton.Location = new System.Drawing.Point(177, 51);
			this.downButton.Name = "downButton";
			this.downButton.Size = new System.Drawing.Size(26, 26);
			this.downButton.TabIndex = 6;
			this.downButton.UseVisualStyleBackColor = true;
			this.downButton.Click += new System.EventHandler(this.downButton_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox3.Controls.Add(this.noColorButton);
			this.groupBox3.Controls.Add(this.calendarColorPreviewButton);
			this.groupBox3.Controls.Add(this.saveOrderButton);
			this.groupBox3.Controls.Add(this.calendarListBox);
			this.groupBox3.Controls.Add(this.upButton);
			this.groupBox3.Controls.Add(this.downButton);
			this.groupBox3.Location = new System.Drawing.Point(12, 128);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(241, 152);
			this.groupBox3.TabIndex = 7;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Rearrange Calendars";
			// 
			// noColorButton
			// 
			this.noColorButton.Location = new System.Drawing.Point(213, 83);
			this.noColorButton.Name = "noColorButton";
			this.noColorButton.Size = new System.Drawing.Size(22, 23);
			this.noColorButton.TabIndex = 9;
			this.noColorButton.Text = "X";
			this.noColorButton.UseVisualStyleBackColor = true;
			this.noColorButton.Click += new System.EventHandler(this.noColorButton_Click);
			// 
			// calendarColorPreviewButton
			// 
			this.calendarColorPreviewButton.Color = System.Drawing.Color.White;
			this.calendarColorPreviewButton.InsideSpacing = 4;
			this.calendarColorPreviewButton.Location = new System.Drawing.Point(177, 83);
			this.calendarColorPreviewButton.Name = "calendarColorPreviewButton";
			this.calendarColorPreviewButton.Size = new System.Drawing.Size(33, 23);
			this.calendarColorPreviewButton.TabIndex = 8;
			this.calendarColorPreviewButton.UseVisualStyleBackColor = true;
			this.calendarColorPreviewButton.Click += new System.EventHandler(this.calendarColorPreviewButton_Click);
			// 
			// saveOrderButton
			// 
			this.saveOrderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.saveOrderButton.Location = new System.Drawing.Point(177, 120);
			this.saveOrderButton.Name = "saveOrderButton";
			this.saveOrderButton.Size = new System.Drawing.Size(54, 23);
			this.saveOrderButton.TabIndex = 7;
			this.saveOrderButton.Text = "Save";
			this.saveOrderButton.UseVisualStyleBackColor = true;
			this.saveOrderButton.Click += new System.EventHandler(this.saveOrderButton_Click);
			// 
			// helpButton
			// 
			this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.helpButton.Image = global::Activity_Scheduler.Properties.Resources.help;
			this.helpButton.Location = new System.Drawing.Point(151, 286);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(23, 23);
			this.helpButton.TabIndex = 8;
			this.helpButton.UseVisualStyleBackColor = true;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// CalendarDefinitionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(269, 321);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.doneButton);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "CalendarDefinitionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Define Calendars";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CalendarDefinitionForm_HelpRequested);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public CalendarDefinitionForm()
		{
			InitializeComponent();
			this.Icon = ImageManager.Instance.GetApplicationIcon();

			foreach (string calendarName in ScheduleManager.Instance.Calendars) {
				deleteCalendarComboBox.Items.Add(calendarName);
				calendarListBox.Items.Add(calendarName);
			}
			// Selecting index 0 needs at least one calendar. The selection also runs
			// calendarListBox_SelectedIndexChanged, which sets the button states and the color
			// preview.
			calendarListBox.SelectedIndex = 0;
			// The form shows itself modally, so `new CalendarDefinitionForm()` returns only after
			// the dialog has been closed.
			this.ShowDialog();
		}

		/// <summary>
		/// Nothing here checks the name, so whatever text was typed is passed on once confirmed,
		/// including an empty one. The lists on this form take the new name, so Save keeps it.
		/// </summary>
		private void addButton_Click(object sender, System.EventArgs e)
		{
			DialogResult result;
			result = MessageBox.Show("Are you sure you want to add a calendar named \""
					+ newCalendarTextBox.Text + "\"?",
					"Question",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);
			if (result == DialogResult.Yes) {
				ScheduleManager.Instance.AddCalendar(newCalendarTextBox.Text);
				// Skips a name that is already listed, so the same name never appears twice in
				// either list.
				if (!calendarListBox.Items.Contains(newCalendarTextBox.Text)) {
					calendarListBox.Items.Add(newCalendarTextBox.Text);
					deleteCalendarComboBox.Items.Add(newCalendarTextBox.Text);
				}
			}
		}

		/// <summary>
		/// The combo box is a drop-down list, so the text is one of the listed names, or empty when
		/// nothing is picked. A deleted name leaves the lists on this form, so Save can't bring it
		/// back.
		/// </summary>
		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			DialogResult result;
			result = MessageBox.Show("Are you sure you want to delete the calendar named \""
					+ deleteCalendarComboBox.Text + "\"?",
					"Question",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);
			if (result == DialogResult.Yes) {
				string name = deleteCalendarComboBox.Text;
				ScheduleManager.Instance.DeleteCalendar(name);
				// The name leaves the lists only when ScheduleManager no longer reports it, so a
				// delete it refuses leaves the form unchanged.
				if (!ScheduleManager.Instance.Calendars.Contains(name)) {
					calendarListBox.Items.Remove(name);
					deleteCalendarComboBox.Items.Remove(name);
				}
			}
		}

		private void doneButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Returns null unless exactly one item is selected, and the color handlers pass that
		/// result straight to ApplicationConfiguration.
		/// </summary>
		private string GetSelectedCalendar()
		{
			if (calendarListBox.SelectedItems.Count != 1) {
				return null;
			} else {
				return (string) calendarListBox.SelectedItems[0];
			}
		}

		private void calendarListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Disables everything and resets the preview first, so no selection leaves all four
			// buttons off.
			upButton.Enabled = false;
			downButton.Enabled = false;
			calendarColorPreviewButton.Enabled = false;
			noColorButton.Enabled = false;

			calendarColorPreviewButton.Color = ApplicationConfiguration.Instance.NoColor;

			if (calendarListBox.SelectedItems.Count != 1) {
				return;
			}

			calendarColorPreviewButton.Enabled = true;
			noColorButton.Enabled = true;

			// Example with three calendars: index 0 enables only Down, index 2 enables only Up,
			// and index 1 enables both.
			if (calendarListBox.SelectedIndex > 0) {
				upButton.Enabled = true;
			}
			if (calendarListBox.SelectedIndex < (calendarListBox.Items.Count - 1)) {
				downButton.Enabled = true;
			}

			// The preview shows the stored color, or NoColor for a calendar that has none.
			calendarColorPreviewButton.Color = ApplicationConfiguration.Instance.GetCalendarColor(GetSelectedCalendar());
		}

		private void upButton_Click(object sender, System.EventArgs e)
		{
			int index2 = calendarListBox.SelectedIndex;
			int index1 = calendarListBox.SelectedIndex - 1;
			SwapCalendars(index1, index2);
			// Selecting the moved item again runs the selection handler, which resets the arrow
			// buttons for its new position.
			calendarListBox.SelectedIndex = index1;
		}

		private void downButton_Click(object sender, System.EventArgs e)
		{
			int index1 = calendarListBox.SelectedIndex;
			int index2 = calendarListBox.SelectedIndex + 1;
			SwapCalendars(index1, index2);
			calendarListBox.SelectedIndex = index2;
		}

		/// <summary>
		/// Changes only the items in the list box. ScheduleManager's order changes only when Save
		/// is pressed.
		/// </summary>
		private void SwapCalendars(int index1, int index2)
		{
			string temp = (string) calendarListBox.Items[index1];
			calendarListBox.Items[index1] = calendarListBox.Items[index2];
			calendarListBox.Items[index2] = temp;
		}

		private void saveOrderButton_Click(object sender, System.EventArgs e)
		{
			DialogResult result;
			result = MessageBox.Show("Are you sure you want to rearrange the calendars?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result != DialogResult.Yes) {
				return;
			}

			List<string> calendarList = new List<string>();
			foreach (string calendar in calendarListBox.Items) {
				calendarList.Add(calendar);
			}
			// Sends the full list box order, including any names added or removed while the dialog
			// was open.
			ScheduleManager.Instance.SetCalendarsOrder(calendarList);
		}

		private void ShowHelp()
		{
			HelpUtility.ShowHelpTopic(this, "DefiningCalendars.htm");
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			this.ShowHelp();
		}

		private void CalendarDefinitionForm_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			this.ShowHelp();
		}

		void calendarColorPreviewButton_Click(object sender, EventArgs e)
		{
			ColorDialog dialog = new ColorDialog();
			dialog.Color = calendarColorPreviewButton.Color;
			if (dialog.ShowDialog() == DialogResult.OK) {
				// The color is saved to the configuration file as soon as the user clicks OK,
				// separately from the Save button.
				ApplicationConfiguration.Instance.SetCalendarColor(GetSelectedCalendar(), dialog.Color);
				calendarColorPreviewButton.Color = dialog.Color;
			}
			dialog.Dispose();
		}
		void noColorButton_Click(object sender, EventArgs e)
		{
			// Stores NoColor as the calendar's value, which later reads back the same as a
			// calendar that never had a color.
			ApplicationConfiguration.Instance.SetCalendarColor(GetSelectedCalendar(), ApplicationConfiguration.Instance.NoColor);
			calendarColorPreviewButton.Color = ApplicationConfiguration.Instance.NoColor;
		}
	}
}
