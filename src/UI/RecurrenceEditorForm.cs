#region Using directives

using System;
using System.Windows.Forms;
using Activity_Scheduler.Logic.Recurrence;

#endregion

namespace Activity_Scheduler.UI
{
    /// <summary>
    /// Summary description for RecurrenceEditorForm.
    /// </summary>
    public class RecurrenceEditorForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel radioPanel;
        private System.Windows.Forms.RadioButton yearlyRadioButton;
        private System.Windows.Forms.RadioButton monthlyRadioButton;
        private System.Windows.Forms.RadioButton weeklyRadioButton;
        private System.Windows.Forms.RadioButton noneRadioButton;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.RadioButton dailyRadioButton;
        private System.Windows.Forms.Panel editorPanel;
        private System.Windows.Forms.DateTimePicker endDateTimePicker;
        private System.Windows.Forms.RadioButton endByRadioButton;
        private System.Windows.Forms.RadioButton noEndDateRadioButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker startDateTimePicker;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox recurrenceDetailsGroupBox;
        private System.Windows.Forms.GroupBox recurrenceRangeGroupBox;
        private System.Windows.Forms.Button helpButton;
        // Start date of activity being recurrence
        private DateTime date;

        /// <summary>
        /// Gets the recurrence of the current activity
        /// Will be null when not set
        /// </summary>
        private RecurrenceRelation recurrence;

        private RecurrenceEditor currentEditor;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            radioPanel = new System.Windows.Forms.Panel();
            dailyRadioButton = new System.Windows.Forms.RadioButton();
            yearlyRadioButton = new System.Windows.Forms.RadioButton();
            monthlyRadioButton = new System.Windows.Forms.RadioButton();
            weeklyRadioButton = new System.Windows.Forms.RadioButton();
            noneRadioButton = new System.Windows.Forms.RadioButton();
            descriptionLabel = new System.Windows.Forms.Label();
            cancelButton = new System.Windows.Forms.Button();
            okButton = new System.Windows.Forms.Button();
            editorPanel = new System.Windows.Forms.Panel();
            endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            endByRadioButton = new System.Windows.Forms.RadioButton();
            noEndDateRadioButton = new System.Windows.Forms.RadioButton();
            label2 = new System.Windows.Forms.Label();
            startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            label1 = new System.Windows.Forms.Label();
            recurrenceDetailsGroupBox = new System.Windows.Forms.GroupBox();
            recurrenceRangeGroupBox = new System.Windows.Forms.GroupBox();
            helpButton = new System.Windows.Forms.Button();
            radioPanel.SuspendLayout();
            recurrenceDetailsGroupBox.SuspendLayout();
            recurrenceRangeGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // radioPanel
            // 
            radioPanel.Controls.Add(dailyRadioButton);
            radioPanel.Controls.Add(yearlyRadioButton);
            radioPanel.Controls.Add(monthlyRadioButton);
            radioPanel.Controls.Add(weeklyRadioButton);
            radioPanel.Controls.Add(noneRadioButton);
            radioPanel.Location = new System.Drawing.Point(13, 13);
            radioPanel.Name = "radioPanel";
            radioPanel.Size = new System.Drawing.Size(80, 231);
            radioPanel.TabIndex = 0;
            // 
            // dailyRadioButton
            // 
            dailyRadioButton.AutoSize = true;
            dailyRadioButton.Location = new System.Drawing.Point(4, 27);
            dailyRadioButton.Name = "dailyRadioButton";
            dailyRadioButton.Size = new System.Drawing.Size(48, 17);
            dailyRadioButton.TabIndex = 4;
            dailyRadioButton.TabStop = true;
            dailyRadioButton.Text = "Daily";
            dailyRadioButton.UseVisualStyleBackColor = true;
            dailyRadioButton.CheckedChanged += new System.EventHandler(dailyRadioButton_CheckedChanged);
            // 
            // yearlyRadioButton
            // 
            yearlyRadioButton.AutoSize = true;
            yearlyRadioButton.Location = new System.Drawing.Point(4, 96);
            yearlyRadioButton.Name = "yearlyRadioButton";
            yearlyRadioButton.Size = new System.Drawing.Size(54, 17);
            yearlyRadioButton.TabIndex = 3;
            yearlyRadioButton.TabStop = true;
            yearlyRadioButton.Text = "Yearly";
            yearlyRadioButton.UseVisualStyleBackColor = true;
            yearlyRadioButton.CheckedChanged += new System.EventHandler(yearlyRadioButton_CheckedChanged);
            // 
            // monthlyRadioButton
            // 
            monthlyRadioButton.AutoSize = true;
            monthlyRadioButton.Location = new System.Drawing.Point(4, 73);
            monthlyRadioButton.Name = "monthlyRadioButton";
            monthlyRadioButton.Size = new System.Drawing.Size(62, 17);
            monthlyRadioButton.TabIndex = 2;
            monthlyRadioButton.TabStop = true;
            monthlyRadioButton.Text = "Monthly";
            monthlyRadioButton.UseVisualStyleBackColor = true;
            monthlyRadioButton.CheckedChanged += new System.EventHandler(monthlyRadioButton_CheckedChanged);
            // 
            // weeklyRadioButton
            // 
            weeklyRadioButton.AutoSize = true;
            weeklyRadioButton.Location = new System.Drawing.Point(4, 50);
            weeklyRadioButton.Name = "weeklyRadioButton";
            weeklyRadioButton.Size = new System.Drawing.Size(61, 17);
            weeklyRadioButton.TabIndex = 1;
            weeklyRadioButton.TabStop = true;
            weeklyRadioButton.Text = "Weekly";
            weeklyRadioButton.UseVisualStyleBackColor = true;
            weeklyRadioButton.CheckedChanged += new System.EventHandler(weeklyRadioButton_CheckedChanged);
            // 
            // noneRadioButton
            // 
            noneRadioButton.AutoSize = true;
            noneRadioButton.Location = new System.Drawing.Point(4, 4);
            noneRadioButton.Name = "noneRadioButton";
            noneRadioButton.Size = new System.Drawing.Size(51, 17);
            noneRadioButton.TabIndex = 0;
            noneRadioButton.TabStop = true;
            noneRadioButton.Text = "None";
            noneRadioButton.UseVisualStyleBackColor = true;
            noneRadioButton.CheckedChanged += new System.EventHandler(noneRadioButton_CheckedChanged);
            // 
            // descriptionLabel
            // 
            descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            descriptionLabel.Location = new System.Drawing.Point(12, 252);
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.Size = new System.Drawing.Size(430, 17);
            descriptionLabel.TabIndex = 2;
            descriptionLabel.Text = "None";
            // 
            // cancelButton
            // 
            cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(366, 272);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 3;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(cancelButton_Click);
            // 
            // okButton
            // 
            okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            okButton.Location = new System.Drawing.Point(285, 272);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 4;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // editorPanel
            // 
            editorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            editorPanel.Location = new System.Drawing.Point(6, 19);
            editorPanel.Name = "editorPanel";
            editorPanel.Size = new System.Drawing.Size(330, 90);
            editorPanel.TabIndex = 5;
            // 
            // endDateTimePicker
            // 
            endDateTimePicker.Location = new System.Drawing.Point(86, 81);
            endDateTimePicker.Name = "endDateTimePicker";
            endDateTimePicker.Size = new System.Drawing.Size(200, 20);
            endDateTimePicker.TabIndex = 13;
            // 
            // endByRadioButton
            // 
            endByRadioButton.AutoSize = true;
            endByRadioButton.Location = new System.Drawing.Point(18, 83);
            endByRadioButton.Name = "endByRadioButton";
            endByRadioButton.Size = new System.Drawing.Size(62, 17);
            endByRadioButton.TabIndex = 12;
            endByRadioButton.TabStop = true;
            endByRadioButton.Text = "End By:";
            endByRadioButton.UseVisualStyleBackColor = true;
            endByRadioButton.CheckedChanged += new System.EventHandler(endByRadioButton_CheckedChanged);
            // 
            // noEndDateRadioButton
            // 
            noEndDateRadioButton.AutoSize = true;
            noEndDateRadioButton.Location = new System.Drawing.Point(18, 60);
            noEndDateRadioButton.Name = "noEndDateRadioButton";
            noEndDateRadioButton.Size = new System.Drawing.Size(87, 17);
            noEndDateRadioButton.TabIndex = 11;
            noEndDateRadioButton.TabStop = true;
            noEndDateRadioButton.Text = "No End Date";
            noEndDateRadioButton.UseVisualStyleBackColor = true;
            noEndDateRadioButton.CheckedChanged += new System.EventHandler(noEndDateRadioButton_CheckedChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 44);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(55, 13);
            label2.TabIndex = 10;
            label2.Text = "End Date:";
            // 
            // startDateTimePicker
            // 
            startDateTimePicker.Location = new System.Drawing.Point(70, 16);
            startDateTimePicker.Name = "startDateTimePicker";
            startDateTimePicker.Size = new System.Drawing.Size(200, 20);
            startDateTimePicker.TabIndex = 9;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 20);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(58, 13);
            label1.TabIndex = 8;
            label1.Text = "Start Date:";
            // 
            // recurrenceDetailsGroupBox
            // 
            recurrenceDetailsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            recurrenceDetailsGroupBox.Controls.Add(editorPanel);
            recurrenceDetailsGroupBox.Location = new System.Drawing.Point(100, 12);
            recurrenceDetailsGroupBox.Name = "recurrenceDetailsGroupBox";
            recurrenceDetailsGroupBox.Size = new System.Drawing.Size(342, 115);
            recurrenceDetailsGroupBox.TabIndex = 14;
            recurrenceDetailsGroupBox.TabStop = false;
            recurrenceDetailsGroupBox.Text = "Recurrence Details";
            // 
            // recurrenceRangeGroupBox
            // 
            recurrenceRangeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            recurrenceRangeGroupBox.Controls.Add(label1);
            recurrenceRangeGroupBox.Controls.Add(startDateTimePicker);
            recurrenceRangeGroupBox.Controls.Add(endDateTimePicker);
            recurrenceRangeGroupBox.Controls.Add(label2);
            recurrenceRangeGroupBox.Controls.Add(endByRadioButton);
            recurrenceRangeGroupBox.Controls.Add(noEndDateRadioButton);
            recurrenceRangeGroupBox.Location = new System.Drawing.Point(100, 133);
            recurrenceRangeGroupBox.Name = "recurrenceRangeGroupBox";
            recurrenceRangeGroupBox.Size = new System.Drawing.Size(342, 111);
            recurrenceRangeGroupBox.TabIndex = 15;
            recurrenceRangeGroupBox.TabStop = false;
            recurrenceRangeGroupBox.Text = "Recurrence Range";
            // 
            // helpButton
            // 
            helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            helpButton.Image = Activity_Scheduler.Properties.Resources.help;
            helpButton.Location = new System.Drawing.Point(256, 272);
            helpButton.Name = "helpButton";
            helpButton.Size = new System.Drawing.Size(23, 23);
            helpButton.TabIndex = 17;
            helpButton.UseVisualStyleBackColor = true;
            helpButton.Click += new System.EventHandler(helpButton_Click);
            // 
            // RecurrenceEditorForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(453, 307);
            Controls.Add(helpButton);
            Controls.Add(recurrenceRangeGroupBox);
            Controls.Add(recurrenceDetailsGroupBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            Controls.Add(descriptionLabel);
            Controls.Add(radioPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RecurrenceEditorForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Recurrence";
            HelpRequested += new System.Windows.Forms.HelpEventHandler(RecurrenceEditorForm_HelpRequested);
            radioPanel.ResumeLayout(false);
            radioPanel.PerformLayout();
            recurrenceDetailsGroupBox.ResumeLayout(false);
            recurrenceRangeGroupBox.ResumeLayout(false);
            recurrenceRangeGroupBox.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Creates a new instance of the recurrence editor dialog
        /// </summary>
        /// <param name="recurrence">The initial recurrence value</param>
        /// <param name="startDate">The start date of the activity being edited</param>
        public RecurrenceEditorForm(RecurrenceRelation recurrence, DateTime startDate)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            Icon = ImageManager.Instance.GetApplicationIcon();

            // Both fields must be set before any radio button is checked below, because checking
            // one runs its handler, which reads them to build the editor.
            date = startDate;
            this.recurrence = recurrence;

            // Update controls
            if (recurrence == null)
            {
                // Setting Checked raises CheckedChanged, so each branch also creates the matching
                // editor and refreshes the description.
                noneRadioButton.Checked = true;
            }
            else if (recurrence is WeeklyRecurrenceRelation)
            {
                weeklyRadioButton.Checked = true;
            }
            else if (recurrence is MonthlyRecurrenceRelation)
            {
                monthlyRadioButton.Checked = true;
            }
            else if (recurrence is WeekBasedMonthlyRecurrenceRelation)
            {
                // A week-based monthly relation shares the Monthly choice; the monthly editor
                // accepts both kinds.
                monthlyRadioButton.Checked = true;
            }
            else if (recurrence is YearlyRecurrenceRelation)
            {
                yearlyRadioButton.Checked = true;
            }
            else if (recurrence is DailyRecurrenceRelation)
            {
                dailyRadioButton.Checked = true;
            }

            // The description refreshed by the handler above used the pickers' default dates,
            // because the range had not yet been filled in.
            PopulateRangeInformation();

            // Rebuild now so the label reflects the restored start and end dates.
            UpdateDescription();
        }

        /// <summary>
        /// Gets the recurrence relation to use for this activity
        /// </summary>
        /// <returns>The recurrence rule to use for this activity</returns>
        public RecurrenceRelation GetRecurrenceRelation()
        {
            // The editor is null only while None is selected, so null here means no recurrence.
            if (currentEditor != null)
            {
                // Each call writes the range pickers into the editor's relation and returns that
                // same object.
                RecurrenceRelation newValue = currentEditor.GetRecurrence();
                StoreRangeInformation(newValue);
                return newValue;
            }
            return null;
        }

        /// <summary>
        /// Updates the description of the recurrence relation
        /// </summary>
        public void UpdateDescription()
        {
            // Update the description
            try
            {
                // This goes through GetRecurrenceRelation, so refreshing the label also stores the
                // range into the editor's relation.
                RecurrenceRelation relation = GetRecurrenceRelation();
                if (relation == null)
                    descriptionLabel.Text = "None";
                else descriptionLabel.Text = relation.ToString();
            }
            catch (Exception e)
            {
                // Any failure while building or formatting the relation leaves the dialog usable
                // and shows Error in place of the description.
                Console.WriteLine("Exception caught: " + e.Message + "\n" + e.StackTrace);
                descriptionLabel.Text = "Error";
            }
        }

        /// <summary>
        /// Populates range information
        /// </summary>
        private void PopulateRangeInformation()
        {
            if (recurrence != null)
            {
                startDateTimePicker.Value = recurrence.StartDate;

                // Checking a range radio button also runs its handler, which enables or disables
                // the end date picker.
                if (recurrence.UsesEndDate())
                {
                    endByRadioButton.Checked = true;
                    endDateTimePicker.Value = recurrence.EndDate;
                }
                else
                {
                    noEndDateRadioButton.Checked = true;
                    // With no end date, the end picker starts at the start date, so choosing End
                    // By later begins from that value.
                    endDateTimePicker.Value = recurrence.StartDate;
                }
            }
            else
            {
                // With no recurrence, both pickers start on the activity's date.
                noEndDateRadioButton.Checked = true;
                startDateTimePicker.Value = date;
                endDateTimePicker.Value = date;
            }
        }

        /// <summary>
        /// Stores the range information in the given recurrence relation
        /// </summary>
        /// <param name="relation">The RecurrenceRelation instance that contains the range information</param>
        private void StoreRangeInformation(RecurrenceRelation relation)
        {
            // The relation must not be null; the only caller passes the editor's result.
            relation.StartDate = startDateTimePicker.Value;

            // The end picker's value is ignored unless End By is chosen.
            if (noEndDateRadioButton.Checked)
            {
                relation.UseNoEndDate();
            }
            else relation.EndDate = endDateTimePicker.Value;
        }

        /// <summary>
        /// Destroys the current editor, if it exists
        /// </summary>
        private void DestroyCurrentEditor()
        {
            if (currentEditor != null)
            {
                // Already have an editor - destroy it and create the new one
                currentEditor.Dispose();
                // Disposing a control also removes it from its parent, so editorPanel holds at
                // most one editor; clearing the field keeps later calls off the disposed one.
                currentEditor = null;
            }
        }

        private void noneRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            DestroyCurrentEditor();

            // With no editor there is nothing to edit; SetupEditor enables both group boxes again.
            recurrenceDetailsGroupBox.Enabled = false;
            recurrenceRangeGroupBox.Enabled = false;

            UpdateDescription();
        }

        private void dailyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            DestroyCurrentEditor();

            // An existing relation is reused only when its type matches this choice; otherwise a
            // new one starts from the activity's date.
            if (recurrence != null && recurrence is DailyRecurrenceRelation)
            {
                currentEditor = new DailyRecurrenceEditor(recurrence as DailyRecurrenceRelation);
            }
            else currentEditor = new DailyRecurrenceEditor(date);

            SetupEditor();

            UpdateDescription();
        }

        private void weeklyRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            DestroyCurrentEditor();

            if (recurrence != null && recurrence is WeeklyRecurrenceRelation)
            {
                // Edit the current recurrence value
                currentEditor = new WeeklyRecurrenceEditor(recurrence as WeeklyRecurrenceRelation);
            }
            else
            {
                // Create new recurrence
                currentEditor = new WeeklyRecurrenceEditor(date);
            }

            SetupEditor();

            // Update description to reflect the change
            UpdateDescription();
        }

        private void monthlyRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            DestroyCurrentEditor();

            if (recurrence != null && recurrence is MonthlyRecurrenceRelation)
            {
                // Edit current recurrence instance
                currentEditor = new MonthlyRecurrenceEditor(recurrence as MonthlyRecurrenceRelation);
            }
            else if (recurrence != null && recurrence is WeekBasedMonthlyRecurrenceRelation)
            {
                // Edit current recurrence instance
                currentEditor = new MonthlyRecurrenceEditor(recurrence as WeekBasedMonthlyRecurrenceRelation);
            }
            else
            {
                // Create new recurrence editor
                currentEditor = new MonthlyRecurrenceEditor(date);
            }

            SetupEditor();

            // Update description to reflect the change
            UpdateDescription();
        }

        private void yearlyRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            DestroyCurrentEditor();

            recurrenceRangeGroupBox.Enabled = true;

            if (recurrence != null && recurrence is YearlyRecurrenceRelation)
            {
                // Edit current recurrence instance
                currentEditor = new YearlyRecurrenceEditor(recurrence as YearlyRecurrenceRelation);
            }
            else
            {
                // Create new recurrence editor instance
                currentEditor = new YearlyRecurrenceEditor(date);
            }

            SetupEditor();

            // Update description to reflect the change
            UpdateDescription();
        }

        private void SetupEditor()
        {
            recurrenceDetailsGroupBox.Enabled = true;
            recurrenceRangeGroupBox.Enabled = true;

            // This must run after currentEditor is assigned; the editor gets a reference back to
            // this form before it is shown in the panel.
            currentEditor.EditorForm = this;
            editorPanel.Controls.Add(currentEditor);
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a form shown modally closes it.
            DialogResult = DialogResult.OK;
        }

        private void noEndDateRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            endDateTimePicker.Enabled = false;
        }

        private void endByRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            endDateTimePicker.Enabled = true;
        }

        /// <summary>
        /// Shows the recurring activities help topic
        /// </summary>
        private void ShowHelp()
        {
            // The help button and F1 both open this same topic.
            HelpUtility.ShowHelpTopic(this, "RecurringActivities.htm");
        }

        private void helpButton_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        private void RecurrenceEditorForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            ShowHelp();
        }
    }
}
