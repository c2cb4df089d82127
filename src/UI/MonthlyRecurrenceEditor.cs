/*
 * Edits a monthly recurrence that is either a fixed day number or the nth weekday of the month,
 * keeping one relation of each kind. The constructors fill both relations before
 * InitializeComponent, because that method reads them to set the fields. The radio buttons choose
 * which relation GetRecurrence fills in from the fields and returns, and both share the months
 * interval.
 */
using System;
using System.Windows.Forms;
using Activity_Scheduler.Logic.Recurrence;

namespace Activity_Scheduler.UI
{
	/// <summary>
	/// Edits both monthly kinds: a day number of the month, or the nth weekday of the month.
	/// </summary>
	public class MonthlyRecurrenceEditor : RecurrenceEditor
	{
		private System.Windows.Forms.RadioButton dayRadioButton;
		private System.Windows.Forms.NumericUpDown dayNumberUpDown;
		private System.Windows.Forms.RadioButton weekRadioButton;
		private System.Windows.Forms.ComboBox weekComboBox;
		private System.Windows.Forms.ComboBox dayOfWeekComboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numMonthsUpDown;
		private System.Windows.Forms.Label label2;
		private MonthlyRecurrenceRelation dayRelation;
		private WeekBasedMonthlyRecurrenceRelation weekRelation;

		private void InitializeComponent()
		{
			this.dayRadioButton = new System.Windows.Forms.RadioButton();
			this.dayNumberUpDown = new System.Windows.Forms.NumericUpDown();
			this.weekRadioButton = new System.Windows.Forms.RadioButton();
			this.weekComboBox = new System.Windows.Forms.ComboBox();
			this.dayOfWeekComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numMonthsUpDown = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dayNumberUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMonthsUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// dayRadioButton
			// 
			this.dayRadioButton.Location = new System.Drawing.Point(3, 5);
			this.dayRadioButton.Name = "dayRadioButton";
			this.dayRadioButton.Size = new System.Drawing.Size(54, 20);
			this.dayRadioButton.TabIndex = 0;
			this.dayRadioButton.Text = "Day";
			this.dayRadioButton.CheckedChanged += new System.EventHandler(this.FieldChanged);
			// 
			// dayNumberUpDown
			// 
			this.dayNumberUpDown.Location = new System.Drawing.Point(60, 5);
			this.dayNumberUpDown.Maximum = new decimal(31);
			this.dayNumberUpDown.Minimum = new decimal(1);
			this.dayNumberUpDown.Name = "dayNumberUpDown";
			this.dayNumberUpDown.Size = new System.Drawing.Size(50, 20);
			this.dayNumberUpDown.TabIndex = 1;
			this.dayNumberUpDown.Value = new decimal(dayRelation.DayNumber);
			this.dayNumberUpDown.ValueChanged += new System.EventHandler(this.FieldChanged);
			// 
			// weekRadioButton
			// 
			this.weekRadioButton.Location = new System.Drawing.Point(3, 32);
			this.weekRadioButton.Name = "weekRadioButton";
			this.weekRadioButton.Size = new System.Drawing.Size(54, 20);
			this.weekRadioButton.TabIndex = 2;
			this.weekRadioButton.Text = "The";
			// 
			// weekComboBox
			// 
			this.weekComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.weekComboBox.Items.AddRange(new object[] { "first", "second", "third", "fourth", "last" });
			this.weekComboBox.Location = new System.Drawing.Point(60, 31);
			this.weekComboBox.Name = "weekComboBox";
			this.weekComboBox.Size = new System.Drawing.Size(80, 21);
			this.weekComboBox.TabIndex = 3;
			this.weekComboBox.SelectedIndex = (weekRelation.WeekNumber < 0 ? 4 : weekRelation.WeekNumber - 1);
			this.weekComboBox.SelectedIndexChanged += new System.EventHandler(this.FieldChanged);
			// 
			// dayOfWeekComboBox
			// 
			this.dayOfWeekComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			for (int i = 0; i < 7; i++)
				this.dayOfWeekComboBox.Items.Add(((DayOfWeek) i).ToString());
			this.dayOfWeekComboBox.Location = new System.Drawing.Point(146, 31);
			this.dayOfWeekComboBox.Name = "dayOfWeekComboBox";
			this.dayOfWeekComboBox.Size = new System.Drawing.Size(100, 21);
			this.dayOfWeekComboBox.TabIndex = 4;
			this.dayOfWeekComboBox.SelectedIndex = (int) weekRelation.Day;
			this.dayOfWeekComboBox.SelectedIndexChanged += new System.EventHandler(this.FieldChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 62);
			this.label1.Name = "label1";
			this.label1.Text = "of every";
			// 
			// numMonthsUpDown
			// 
			this.numMonthsUpDown.Location = new System.Drawing.Point(60, 60);
			this.numMonthsUpDown.Maximum = new decimal(12);
			this.numMonthsUpDown.Minimum = new decimal(1);
			this.numMonthsUpDown.Name = "numMonthsUpDown";
			this.numMonthsUpDown.Size = new System.Drawing.Size(50, 20);
			this.numMonthsUpDown.TabIndex = 5;
			this.numMonthsUpDown.ValueChanged += new System.EventHandler(this.FieldChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(116, 62);
			this.label2.Name = "label2";
			this.label2.Text = "month(s)";
			// 
			// MonthlyRecurrenceEditor
			// 
			this.Controls.Add(this.dayRadioButton);
			this.Controls.Add(this.dayNumberUpDown);
			this.Controls.Add(this.weekRadioButton);
			this.Controls.Add(this.weekComboBox);
			this.Controls.Add(this.dayOfWeekComboBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numMonthsUpDown);
			this.Controls.Add(this.label2);
			this.Name = "MonthlyRecurrenceEditor";
			this.Size = new System.Drawing.Size(330, 90);
			((System.ComponentModel.ISupportInitialize)(this.dayNumberUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMonthsUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public MonthlyRecurrenceEditor(MonthlyRecurrenceRelation relation)
		{
			dayRelation = (MonthlyRecurrenceRelation) relation.Clone();
			weekRelation = new WeekBasedMonthlyRecurrenceRelation(1, DayOfWeek.Sunday);
			InitializeComponent();
			// Both radio buttons sit in the same container, so checking one unchecks the other,
			// and dayRadioButton's CheckedChanged then fires in either direction, which keeps the
			// description up to date without a handler on weekRadioButton.
			dayRadioButton.Checked = true;
			numMonthsUpDown.Value = new decimal(relation.NumMonths);
		}

		public MonthlyRecurrenceEditor(WeekBasedMonthlyRecurrenceRelation relation)
		{
			dayRelation = new MonthlyRecurrenceRelation();
			weekRelation = (WeekBasedMonthlyRecurrenceRelation) relation.Clone();
			InitializeComponent();
			weekRadioButton.Checked = true;
			numMonthsUpDown.Value = new decimal(relation.NumMonths);
		}

		/// <summary>
		/// New relations on the date's day number and on its weekday in its week of the month,
		/// the fifth week being the last.
		/// </summary>
		public MonthlyRecurrenceEditor(DateTime date)
		{
			// Day 15 gives 14 / 7 + 1 = 3, the third week; day 29 gives 5, which is stored as -1,
			// meaning the last week.
			int weekNumber = (date.Day - 1) / 7 + 1;
			dayRelation = new MonthlyRecurrenceRelation(date.Day);
			weekRelation = new WeekBasedMonthlyRecurrenceRelation(weekNumber > 4 ? -1 : weekNumber, date.DayOfWeek);
			InitializeComponent();
			dayRadioButton.Checked = true;
		}

		public override RecurrenceRelation GetRecurrence()
		{
			if (dayRadioButton.Checked) {
				dayRelation.DayNumber = (int) dayNumberUpDown.Value;
				dayRelation.NumMonths = (int) numMonthsUpDown.Value;
				return dayRelation;
			}
			// Combo index 4 means "last" and maps to -1, while the other indexes map to week
			// numbers 1 to 4; index 2, for example, gives week 3.
			weekRelation.WeekNumber = (weekComboBox.SelectedIndex == 4 ? -1 : weekComboBox.SelectedIndex + 1);
			// The combo was filled in DayOfWeek order starting at Sunday, so the index casts
			// directly to the weekday.
			weekRelation.Day = (DayOfWeek) dayOfWeekComboBox.SelectedIndex;
			weekRelation.NumMonths = (int) numMonthsUpDown.Value;
			return weekRelation;
		}
	}
}
