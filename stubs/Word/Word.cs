// Stand-in for Microsoft Word's interop assembly: Word cannot run on this machine. It holds only
// the members that SpellChecker calls, and checks words against the system's word list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>Stand-in for Microsoft Word: the application.</summary>
	public class Application
	{
		private bool visible;
		private Documents documents = new Documents();

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public Documents Documents
		{
			get { return documents; }
		}
	}

	/// <summary>Stand-in for Microsoft Word: the class an application is created from.</summary>
	public class ApplicationClass : Application
	{
	}

	/// <summary>Stand-in for Microsoft Word: the open documents.</summary>
	public class Documents
	{
		private List<_Document> open = new List<_Document>();

		public int Count
		{
			get { return open.Count; }
		}

		public _Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
		{
			_Document document = new _Document(open);
			open.Add(document);
			return document;
		}
	}

	/// <summary>
	/// Stand-in for Microsoft Word: a document. Its text always ends in the paragraph mark "\r",
	/// and each line break is a "\r" as well.
	/// </summary>
	public class _Document
	{
		private static HashSet<string> dictionary;
		private List<_Document> open;
		internal string text = "\r";

		internal _Document(List<_Document> open)
		{
			this.open = open;
		}

		public Words Words
		{
			get { return new Words(this); }
		}

		public Characters Characters
		{
			get { return new Characters(text.Length); }
		}

		/// <summary>
		/// Counts the words that the word list at /usr/share/dict/words lacks, case ignored.
		/// </summary>
		public ProofreadingErrors SpellingErrors
		{
			get {
				if (dictionary == null)
					dictionary = new HashSet<string>(File.ReadAllLines("/usr/share/dict/words"), StringComparer.OrdinalIgnoreCase);
				int count = 0;
				foreach (Match word in Regex.Matches(text, @"[A-Za-z]+('[A-Za-z]+)?")) {
					if (!dictionary.Contains(word.Value))
						count++;
				}
				return new ProofreadingErrors(count);
			}
		}

		public Range Range(ref object Start, ref object End)
		{
			return new Range(this, (int) Start, (int) End);
		}

		/// <summary>
		/// Nobody can answer Word's spelling dialog here, so the text stays as it is.
		/// </summary>
		public void CheckSpelling(ref object CustomDictionary, ref object IgnoreUppercase, ref object AlwaysSuggest,
			ref object CustomDictionary2, ref object CustomDictionary3, ref object CustomDictionary4, ref object CustomDictionary5,
			ref object CustomDictionary6, ref object CustomDictionary7, ref object CustomDictionary8, ref object CustomDictionary9,
			ref object CustomDictionary10)
		{
		}

		public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			open.Remove(this);
		}
	}

	/// <summary>Stand-in for Microsoft Word: the words of a document.</summary>
	public class Words
	{
		private _Document document;

		internal Words(_Document document)
		{
			this.document = document;
		}

		public Range First
		{
			get { return new Range(document, 0, 0); }
		}
	}

	/// <summary>Stand-in for Microsoft Word: a stretch of a document's text.</summary>
	public class Range
	{
		private _Document document;
		private int start;
		private int end;

		internal Range(_Document document, int start, int end)
		{
			this.document = document;
			this.start = start;
			this.end = end;
		}

		public string Text
		{
			get { return document.text.Substring(start, end - start); }
		}

		public void InsertBefore(string Text)
		{
			Text = Text.Replace("\r\n", "\r").Replace("\n", "\r");
			document.text = document.text.Insert(start, Text);
			end += Text.Length;
		}
	}

	/// <summary>Stand-in for Microsoft Word: the spelling errors of a document.</summary>
	public class ProofreadingErrors
	{
		private int count;

		internal ProofreadingErrors(int count)
		{
			this.count = count;
		}

		public int Count
		{
			get { return count; }
		}
	}

	/// <summary>Stand-in for Microsoft Word: the characters of a document.</summary>
	public class Characters
	{
		private int count;

		internal Characters(int count)
		{
			this.count = count;
		}

		public int Count
		{
			get { return count; }
		}
	}
}
