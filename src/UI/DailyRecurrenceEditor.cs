/*
 * Edits the day interval of a daily recurrence on its own relation object, and writes the spin box
 * value back into that object when GetRecurrence is called.
 */
using System;
using System.Windows.Forms;
using Activity_Scheduler.Logic.Recurrence;

namespace Activity_Scheduler.UI
{
	public class DailyRecurrenceEditor : RecurrenceEditor
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numDaysUpDown;
		private System.Windows.Forms.Label label2;
		private DailyRecurrenceRelation relation;

		/// <summary>
		/// Reads relation.NumDays, so each constructor must assign relation before calling this.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.numDaysUpDown = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numDaysUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 7);
			this.label1.Name = "label1";
			this.label1.Text = "Every";
			// 
			// numDaysUpDown
			// 
			this.numDaysUpDown.Location = new System.Drawing.Point(50, 5);
			this.numDaysUpDown.Maximum = new decimal(365);
			this.numDaysUpDown.Minimum = new decimal(1);
			this.numDaysUpDown.Name = "numDaysUpDown";
			this.numDaysUpDown.Size = new System.Drawing.Size(50, 20);
			this.numDaysUpDown.TabIndex = 0;
			this.numDaysUpDown.Value = new decimal(relation.NumDays);
			this.numDaysUpDown.ValueChanged += new System.EventHandler(this.FieldChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(106, 7);
			this.label2.Name = "label2";
			this.label2.Text = "day(s)";
			// 
			// DailyRecurrenceEditor
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numDaysUpDown);
			this.Controls.Add(this.label2);
			this.Name = "DailyRecurrenceEditor";
			this.Size = new System.Drawing.Size(330, 90);
			((System.ComponentModel.ISupportInitialize)(this.numDaysUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public DailyRecurrenceEditor(DailyRecurrenceRelation relation)
		{
			this.relation = (DailyRecurrenceRelation) relation.Clone();
			InitializeComponent();
		}

		public DailyRecurrenceEditor(DateTime date)
		{
			this.relation = new DailyRecurrenceRelation();
			InitializeComponent();
		}

		public override RecurrenceRelation GetRecurrence()
		{
			// The spin box keeps the interval between 1 and 365.
			relation.NumDays = (int) numDaysUpDown.Value;
			return relation;
		}
	}
}
