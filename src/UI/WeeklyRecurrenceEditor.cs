/*
 * Edits a weekly recurrence on a working copy of the relation: the copy seeds a week-count spinner
 * limited to 1 to 52 and seven day check boxes, each edit raises FieldChanged, and GetRecurrence
 * writes the controls back into that copy and returns it.
 */
using System;
using System.Windows.Forms;
using Activity_Scheduler.Logic.Recurrence;

namespace Activity_Scheduler.UI
{
	public class WeeklyRecurrenceEditor : RecurrenceEditor
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numWeeksUpDown;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Indexed by DayOfWeek.
		/// </summary>
		private System.Windows.Forms.CheckBox[] dayCheckBoxes;
		private WeeklyRecurrenceRelation relation;

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.numWeeksUpDown = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.dayCheckBoxes = new System.Windows.Forms.CheckBox[7];
			((System.ComponentModel.ISupportInitialize)(this.numWeeksUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 7);
			this.label1.Name = "label1";
			this.label1.Text = "Every";
			// 
			// numWeeksUpDown
			// 
			this.numWeeksUpDown.Location = new System.Drawing.Point(50, 5);
			this.numWeeksUpDown.Maximum = new decimal(52);
			this.numWeeksUpDown.Minimum = new decimal(1);
			this.numWeeksUpDown.Name = "numWeeksUpDown";
			this.numWeeksUpDown.Size = new System.Drawing.Size(50, 20);
			this.numWeeksUpDown.TabIndex = 0;
			this.numWeeksUpDown.Value = new decimal(relation.NumWeeks);
			this.numWeeksUpDown.ValueChanged += new System.EventHandler(this.FieldChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(106, 7);
			this.label2.Name = "label2";
			this.label2.Text = "week(s) on:";
			// 
			// dayCheckBoxes
			// 
			for (int i = 0; i < 7; i++) {
				this.dayCheckBoxes[i] = new System.Windows.Forms.CheckBox();
				this.dayCheckBoxes[i].Location = new System.Drawing.Point(3 + i * 46, 35);
				this.dayCheckBoxes[i].Size = new System.Drawing.Size(46, 20);
				this.dayCheckBoxes[i].TabIndex = 1 + i;
				this.dayCheckBoxes[i].Text = ((DayOfWeek) i).ToString().Substring(0, 3);
				this.dayCheckBoxes[i].Checked = relation.HappensOnDay((DayOfWeek) i);
				this.dayCheckBoxes[i].CheckedChanged += new System.EventHandler(this.FieldChanged);
				this.Controls.Add(this.dayCheckBoxes[i]);
			}
			// 
			// WeeklyRecurrenceEditor
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numWeeksUpDown);
			this.Controls.Add(this.label2);
			this.Name = "WeeklyRecurrenceEditor";
			this.Size = new System.Drawing.Size(330, 90);
			((System.ComponentModel.ISupportInitialize)(this.numWeeksUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public WeeklyRecurrenceEditor(WeeklyRecurrenceRelation relation)
		{
			this.relation = (WeeklyRecurrenceRelation) relation.Clone();
			// The relation is set first because InitializeComponent reads it to fill the controls.
			InitializeComponent();
		}

		/// <summary>
		/// A new relation on the date's day of the week.
		/// </summary>
		public WeeklyRecurrenceEditor(DateTime date)
		{
			this.relation = new WeeklyRecurrenceRelation(date.DayOfWeek);
			InitializeComponent();
		}

		public override RecurrenceRelation GetRecurrence()
		{
			relation.NumWeeks = (int) numWeeksUpDown.Value;
			for (int i = 0; i < 7; i++)
				relation.SetDay((DayOfWeek) i, dayCheckBoxes[i].Checked);
			return relation;
		}
	}
}
