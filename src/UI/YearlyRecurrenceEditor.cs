/*
 * Edits a yearly recurrence as a month and a day number: the relation, cloned or built from a
 * date, fills a month list and a 1-to-31 spinner, and GetRecurrence writes both back into that
 * object.
 */
using System;
using System.Windows.Forms;
using Activity_Scheduler.Logic.Recurrence;

namespace Activity_Scheduler.UI
{
	public class YearlyRecurrenceEditor : RecurrenceEditor
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox monthComboBox;
		private System.Windows.Forms.NumericUpDown dayNumberUpDown;
		private YearlyRecurrenceRelation relation;

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.monthComboBox = new System.Windows.Forms.ComboBox();
			this.dayNumberUpDown = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.dayNumberUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 7);
			this.label1.Name = "label1";
			this.label1.Text = "Every year on";
			// 
			// monthComboBox
			// 
			this.monthComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			for (int i = 1; i <= 12; i++)
				this.monthComboBox.Items.Add(new DateTime(2007, i, 1).ToString("MMMM"));
			this.monthComboBox.Location = new System.Drawing.Point(90, 5);
			this.monthComboBox.Name = "monthComboBox";
			this.monthComboBox.Size = new System.Drawing.Size(100, 21);
			this.monthComboBox.TabIndex = 0;
			this.monthComboBox.SelectedIndex = relation.MonthNumber - 1;
			this.monthComboBox.SelectedIndexChanged += new System.EventHandler(this.FieldChanged);
			// 
			// dayNumberUpDown
			// 
			this.dayNumberUpDown.Location = new System.Drawing.Point(196, 5);
			this.dayNumberUpDown.Maximum = new decimal(31);
			this.dayNumberUpDown.Minimum = new decimal(1);
			this.dayNumberUpDown.Name = "dayNumberUpDown";
			this.dayNumberUpDown.Size = new System.Drawing.Size(50, 20);
			this.dayNumberUpDown.TabIndex = 1;
			this.dayNumberUpDown.Value = new decimal(relation.DayNumber);
			this.dayNumberUpDown.ValueChanged += new System.EventHandler(this.FieldChanged);
			// 
			// YearlyRecurrenceEditor
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.monthComboBox);
			this.Controls.Add(this.dayNumberUpDown);
			this.Name = "YearlyRecurrenceEditor";
			this.Size = new System.Drawing.Size(330, 90);
			((System.ComponentModel.ISupportInitialize)(this.dayNumberUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public YearlyRecurrenceEditor(YearlyRecurrenceRelation relation)
		{
			this.relation = (YearlyRecurrenceRelation) relation.Clone();
			InitializeComponent();
		}

		public YearlyRecurrenceEditor(DateTime date)
		{
			this.relation = new YearlyRecurrenceRelation(date.Month, date.Day);
			InitializeComponent();
		}

		public override RecurrenceRelation GetRecurrence()
		{
			// List index 0 is month 1, undoing the MonthNumber - 1 used when the list was filled.
			relation.MonthNumber = monthComboBox.SelectedIndex + 1;
			relation.DayNumber = (int) dayNumberUpDown.Value;
			return relation;
		}
	}
}
