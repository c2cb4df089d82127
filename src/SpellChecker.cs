/*
 * Runs Word's spelling checker over a string. One hidden Word instance is created on first use and
 * kept in a static field for later calls. Each call adds a scratch document, inserts the text,
 * records the error count, runs the interactive check, reads the text back and closes the document
 * unsaved.
 */
using System;
using System.Reflection;
using Microsoft.Office.Interop.Word;

namespace Activity_Scheduler
{
	public class SpellChecker
	{
		public struct SpellCheckResult
		{
			public string correctedText;
			public int errorCount;
		}

		static Microsoft.Office.Interop.Word.Application app;

		public static SpellCheckResult Check (string text)
		{
			if (app == null) {
				app = new ApplicationClass ();
				app.Visible = false;
			}
			object missing = Missing.Value;
			object visible = true;
			object next = Missing.Value;
			object noProofing = true;
			_Document document = app.Documents.Add (ref missing, ref missing, ref missing, ref visible);
			document.Words.First.InsertBefore (text);
			ProofreadingErrors errors = document.SpellingErrors;
			// Counted before CheckSpelling, so the result reports errors in the input rather than
			// those left after correction.
			int countOrig = errors.Count;
			document.CheckSpelling (ref next, ref noProofing, ref next, ref next, ref next, ref next, ref next, ref next,
			 ref next, ref next, ref next, ref next);
			app.Visible = false;
			object start = 0;
			// Stops one short to leave out the paragraph mark Word keeps at the end of a document.
			object end = document.Characters.Count - 1;
			string correctText = document.Range (ref start, ref end).Text;
			SpellCheckResult result = new SpellCheckResult ();
			result.errorCount = countOrig;
			result.correctedText = correctText;
			if (result.correctedText != null)
				result.correctedText = result.correctedText.Replace ("\r", "\r\n");
			object saveChanges = false;
			document.Close (ref saveChanges, ref next, ref next);
			Console.WriteLine ("# documents = " + app.Documents.Count);
			return result;
		}
	}
}
