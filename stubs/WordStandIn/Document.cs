// The document of the Microsoft Word stand-in (see Word): a UTF-8 text file, one paragraph a line, held as Word holds
// its text, each paragraph ending in a paragraph mark ('\r'), so that its offsets are Word's. It is read again when the
// file changes on disk (a person typing) and written back after every edit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace WordStandIn
{
	public sealed class Document
	{
		private DateTime readTime;
		private long readLength = -1;
		private int selectionStart;
		private int selectionEnd;

		public Document(string file)
		{
			FullName = Path.GetFullPath(file);
			Refresh();
		}

		public string FullName { get; }

		public string Name => Path.GetFileName(FullName);

		/// <summary>Word's path of a document: the folder it is in.</summary>
		public string Folder => Path.GetDirectoryName(FullName);

		public string Text { get; private set; }

		public int WordCount => Regex.Matches(Text, @"\S+").Count;

		public Dictionary<string, (int Start, int End)> Bookmarks { get; } = new Dictionary<string, (int Start, int End)>();

		public bool ShowBookmarks { get; set; }

		public bool ShowComments { get; set; }

		public int SelectionStart
		{
			get => selectionStart;
			set => selectionStart = Clamp(value);
		}

		public int SelectionEnd
		{
			get => selectionEnd;
			set => selectionEnd = Math.Max(selectionStart, Clamp(value));
		}

		/// <summary>Reads the file again if it changed on disk since it was last read or written.</summary>
		public void Refresh()
		{
			FileInfo file = new FileInfo(FullName);
			if (!file.Exists || (file.LastWriteTimeUtc == readTime && file.Length == readLength))
			{
				return;
			}
			string lines = File.ReadAllText(FullName).Replace("\r\n", "\n").Replace('\r', '\n');
			Text = (lines.EndsWith('\n') ? lines.Substring(0, lines.Length - 1) : lines).Replace('\n', '\r') + "\r";
			(readTime, readLength) = (file.LastWriteTimeUtc, file.Length);
			SelectionStart = selectionStart;
			SelectionEnd = selectionEnd;
			foreach (string name in Bookmarks.Keys.ToList())
			{
				Bookmarks[name] = (Clamp(Bookmarks[name].Start), Clamp(Bookmarks[name].End));
			}
			Console.WriteLine("read {0}: {1} paragraphs, {2} characters", Name, Paragraphs().Count, Text.Length);
		}

		/// <summary>Start and end of each paragraph, its mark included.</summary>
		public List<(int Start, int End)> Paragraphs()
		{
			List<(int Start, int End)> paragraphs = new List<(int Start, int End)>();
			for (int start = 0; start < Text.Length; start = paragraphs[paragraphs.Count - 1].End)
			{
				paragraphs.Add((start, Text.IndexOf('\r', start) + 1));
			}
			return paragraphs;
		}

		/// <summary>The paragraphs a range touches; for an empty range, the one it lies in.</summary>
		public IEnumerable<(int Start, int End)> ParagraphsIn(int start, int end)
		{
			return Paragraphs().Where(p => start < end ? p.Start < end && start < p.End : p.Start <= start && start < p.End);
		}

		public string Range(int start, int end)
		{
			(start, end) = (Clamp(start), Clamp(end));
			return end > start ? Text.Substring(start, end - start) : string.Empty;
		}

		/// <summary>
		/// Replaces a range's text and writes the file. The last paragraph mark stays, as in Word; the selection and the
		/// bookmarks after the range move with the text.
		/// </summary>
		public void Replace(int start, int end, string text)
		{
			(start, end) = (Clamp(start), Math.Max(Clamp(start), Clamp(end)));
			text = text.Replace("\r\n", "\r").Replace('\n', '\r');
			Text = Text.Substring(0, start) + text + Text.Substring(end);
			if (!Text.EndsWith('\r'))
			{
				Text += "\r";
			}
			int Shift(int position) => position >= end ? position + text.Length - (end - start) : Math.Min(position, start + text.Length);
			(selectionStart, selectionEnd) = (Clamp(Shift(selectionStart)), Clamp(Shift(selectionEnd)));
			foreach (string name in Bookmarks.Keys.ToList())
			{
				Bookmarks[name] = (Clamp(Shift(Bookmarks[name].Start)), Clamp(Shift(Bookmarks[name].End)));
			}
			File.WriteAllText(FullName, Text.Substring(0, Text.Length - 1).Replace('\r', '\n') + "\n");
			FileInfo file = new FileInfo(FullName);
			(readTime, readLength) = (file.LastWriteTimeUtc, file.Length);
		}

		/// <summary>Word's find in the selection, case ignored: selects the text found.</summary>
		public bool Find(string text)
		{
			int at = Range(selectionStart, selectionEnd).IndexOf(text, StringComparison.OrdinalIgnoreCase);
			if (at >= 0)
			{
				SelectionStart = selectionStart + at;
				SelectionEnd = SelectionStart + text.Length;
			}
			return at >= 0;
		}

		private int Clamp(int position)
		{
			return Math.Clamp(position, 0, Text.Length);
		}
	}
}
