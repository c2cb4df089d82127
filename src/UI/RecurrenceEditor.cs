using System;
using System.Windows.Forms;

namespace Activity_Scheduler.UI
{
	/// <summary>
	/// The details of one kind of recurrence, shown inside RecurrenceEditorForm. Each editor works
	/// on a copy of the relation it is given, so Cancel leaves the original as it was.
	/// </summary>
	public abstract class RecurrenceEditor : UserControl
	{
		private RecurrenceEditorForm editorForm;

		public RecurrenceEditorForm EditorForm
		{
			get { return editorForm; }
			set { editorForm = value; }
		}

		/// <summary>
		/// The relation as the editor's fields now give it.
		/// </summary>
		public abstract RecurrenceRelation GetRecurrence();

		/// <summary>
		/// Every field's change event comes here, so the form's description follows it.
		/// </summary>
		protected void FieldChanged(object sender, EventArgs e)
		{
			if (editorForm != null)
				editorForm.UpdateDescription();
		}
	}
}
