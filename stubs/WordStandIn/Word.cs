// Plain stand-in for Microsoft Word, a host program that can't run here, which StyleGuard watches and edits
// through AppleScript. It holds one text document (see Document), or none, and answers on a local socket the scripts
// of the app's ScriptHelper, which the Apple side on Linux forwards (stubs/gsshim/AppleEvents.m tells the protocol: the
// script in, one JSON document out). Each script is known by its own wording and parameters and answered from the
// document as Word answers it; the edits are made in the document, and each prints one line. Any other script gets an
// AppleScript error, as Word gives for a command it does not understand.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

namespace WordStandIn
{
	public sealed class Word : IDisposable
	{
		/// <summary>One replacement of the app's "apply all", with the length change that follows it.</summary>
		private static readonly Regex ReplacementIfUnchanged = Form("set theRange to create range start {n} end {n} if (content of theRange is {s}) then "
			+ "set content of theRange to {s} end if set nTmp to count of characters set d to nTmp - n set n to nTmp copy {d} to the end of listDelta");

		private readonly Socket listener = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
		private readonly string socketPath;
		private readonly Document document;
		private readonly List<(Regex Form, Func<GroupCollection, JsonNode> Answer)> scripts;
		private bool stopped;

		/// <param name="file">The document, or null: no document open.</param>
		public Word(string file, string socketPath)
		{
			this.socketPath = socketPath;
			document = file == null ? null : new Document(file);
			scripts = Scripts();
		}

		/// <summary>The socket: the setting STYLEGUARD_WORD_SOCKET, else StyleGuard-Word.sock in the temporary folder.</summary>
		public static string SocketPath => Environment.GetEnvironmentVariable("STYLEGUARD_WORD_SOCKET") is { Length: > 0 } setting
			? setting : Path.Combine(Path.GetTempPath(), "StyleGuard-Word.sock");

		/// <summary>Starts listening and answers the scripts one by one on a background thread.</summary>
		public void Start()
		{
			// A socket left behind by a stand-in that was killed.
			File.Delete(socketPath);
			listener.Bind(new UnixDomainSocketEndPoint(socketPath));
			listener.Listen(16);
			new Thread(() =>
			{
				while (true)
				{
					Socket client;
					try
					{
						client = listener.Accept();
					}
					catch (Exception) when (stopped)
					{
						return;
					}
					try
					{
						Serve(client);
					}
					catch (IOException ex)
					{
						Console.WriteLine("connection: {0}", ex.Message);
					}
				}
			}) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			stopped = true;
			listener.Close();
			File.Delete(socketPath);
		}

		/// <summary>The answer to a script: {"result": descriptor or null} or {"error": {"number": n, "message": m}}.</summary>
		public JsonObject Answer(string script)
		{
			try
			{
				document?.Refresh();
				foreach ((Regex form, Func<GroupCollection, JsonNode> answer) in scripts)
				{
					Match match = form.Match(script);
					if (match.Success)
					{
						return new JsonObject { ["result"] = answer(match.Groups) };
					}
				}
				Console.WriteLine("not understood: {0}", Regex.Replace(script.Trim(), @"\s+", " "));
				throw new ScriptError(-1708, "The script is not one Microsoft Word understands.");
			}
			catch (Exception ex)
			{
				// Other failures, such as a file that can't be written, are AppleScript's general error.
				int number = ex is ScriptError error ? error.Number : -2700;
				return new JsonObject { ["error"] = new JsonObject { ["number"] = number, ["message"] = ex.Message } };
			}
		}

		/// <summary>Reads the script until the app shuts down its side; a connection that sends none only looks for Word.</summary>
		private void Serve(Socket client)
		{
			using (NetworkStream stream = new NetworkStream(client, true))
			{
				MemoryStream script = new MemoryStream();
				stream.CopyTo(script);
				if (script.Length > 0)
				{
					stream.Write(Encoding.UTF8.GetBytes(Answer(Encoding.UTF8.GetString(script.ToArray())).ToJsonString()));
				}
			}
		}

		/// <summary>The scripts of ScriptHelper, each with what Word makes of it.</summary>
		private List<(Regex Form, Func<GroupCollection, JsonNode> Answer)> Scripts()
		{
			Document d = document;
			return new List<(Regex Form, Func<GroupCollection, JsonNode> Answer)>
			{
				(Form("tell application \"Microsoft Word\" exists active document end tell on error false end try"),
					g => Bool(d != null)),
				// A text file is not protected, tracks no revisions and holds none: no property adds to the first value.
				(Form("set rValue to {n} try tell application \"Microsoft Word\" if (exists active document) then set rValue to {n} "
					+ "if (protection type of active document is not no document protection) then set rValue to rValue + {n} end if "
					+ "if (track revisions of active document) then set rValue to rValue + {n} end if set nRevisions to count revisions of active document"),
					g => Long(d == null ? Int(g[1]) : Int(g[2]))),
				(Form("set n to {n} try tell application \"Microsoft Word\" if (exists active document) then set n to compute statistics of active document end if"),
					g => Long(d == null ? Int(g[1]) : d.WordCount)),
				(Form("set n to {n} try tell application \"Microsoft Word\" if (exists active document) then set textObject to text object of active document "
					+ "if (not missing value is textObject) then set n to count paragraphs of textObject end if"),
					g => Long(d == null ? Int(g[1]) : d.Paragraphs().Count)),
				(Form("set n to {n} try tell application \"Microsoft Word\" if (exists active document) then set n to count of characters of active document end if"),
					g => Long(d == null ? Int(g[1]) : d.Text.Length)),
				(Form("tell active document set max to end of content of text object set i to {n} set rangeStart to {n} set rangeEnd to {n} "
					+ "if (rangeEnd > max) then set rangeEnd to max repeat set theRange to create range start rangeStart end rangeEnd "
					+ "set allParas to every paragraph of theRange repeat with para in allParas set pstart to start of content of text object of para "
					+ "set pend to end of content of text object of para set ptext to content of text object of para if ({n} < (length of ptext)) then "
					+ "copy {n:i, s:pstart, e:pend, t:ptext} to the end of listPara end if set i to i + 1 end repeat if rangeEnd = max then exit repeat "
					+ "set rangeStart to pend set rangeEnd to rangeStart + {n}"),
					g => List(d == null ? [] : ParagraphList(Int(g[1]), Int(g[2]), Int(g[3]), Int(g[4]), Int(g[5])))),
				(Form("tell text object of active document set pstart to start of content of text object of paragraph {n} "
					+ "set pend to end of content of text object of paragraph {n} set ptext to content of text object of paragraph {n} end tell "
					+ "set newpara to {n:{n}, s:pstart, e:pend, t:ptext}"),
					g => d != null && 1 <= Int(g[1]) && Int(g[1]) <= d.Paragraphs().Count
						? Paragraph(Int(g[4]), d.Paragraphs()[Int(g[1]) - 1]) : throw ScriptError.Undefined("newpara")),
				(Form("tell active document set listDelta to {} set n to count of characters{*} set selection start of selection of active window to {n} "
					+ "set selection end of selection of active window to {n} execute find find object of selection of active window find text {s} "
					+ "end tell end if end tell listDelta"),
					g => d == null ? null : List(ReplaceAll(g[1].Value, Int(g[2]), Int(g[3]), Literal(g[4])))),
				(Form("tell active document set theRange to create range start {n} end {n} set content of theRange to {s} end tell"),
					g => Replace(Int(g[1]), Int(g[2]), Literal(g[3]))),
				(Form("tell active document set theRange to create range start {n} end {n} get content of theRange end tell"),
					g => d == null ? null : Text(d.Range(Int(g[1]), Int(g[2])))),
				(Form("if (exists active document) then selection start of selection of active window end if"),
					g => d == null ? null : Long(d.SelectionStart)),
				(Form("if (exists active document) then set selection start of selection of active window to {n} "
					+ "set selection end of selection of active window to {n} execute find find object of selection of active window find text {s} with match forward end if"),
					g => SelectAndFind(Int(g[1]), Int(g[2]), Literal(g[3]))),
				(Form("tell active document show bookmarks of view of active window end tell"),
					g => d == null ? null : Bool(d.ShowBookmarks)),
				(Form("tell active document show comments of view of active window end tell"),
					g => d == null ? null : Bool(d.ShowComments)),
				(Form("tell active document set show bookmarks of view of active window to {b} end tell"),
					g => Show("bookmarks", IsTrue(g[1]), v => d.ShowBookmarks = v)),
				(Form("tell active document set show comments of view of active window to {b} end tell"),
					g => Show("comments", IsTrue(g[1]), v => d.ShowComments = v)),
				(Form("if (exists active document) then select bookmark {s} of active document end if"),
					g => SelectBookmark(Literal(g[1]))),
				(Form("if (exists active document) then if not ((exists bookmark {s} of active document) and start of bookmark of bookmark {s} of active document = {n} "
					+ "and end of bookmark of bookmark {s} of active document = {n}) make new bookmark at active document "
					+ "with properties {name:{s}, start of bookmark:{n}, end of bookmark:{n}} end if end if"),
					g => d != null && d.Bookmarks.TryGetValue(Literal(g[1]), out var mark) && mark == (Int(g[3]), Int(g[5]))
						? null : AddBookmark(Literal(g[6]), Int(g[7]), Int(g[8]))),
				(Form("if ((exists active document) and (exists bookmark {s} of active document)) then delete bookmark {s} of active document end if"),
					g => d != null && d.Bookmarks.ContainsKey(Literal(g[1])) ? DeleteBookmark(Literal(g[2])) : null),
				// A window is named after its document.
				(Form("if ((exists window {s}) and (exists document of window {s}) and (exists bookmark {s} of document of window {s})) "
					+ "then delete bookmark {s} of document of window {s} end if"),
					g => d != null && d.Name == Literal(g[1]) && d.Name == Literal(g[2]) && d.Name == Literal(g[4]) && d.Bookmarks.ContainsKey(Literal(g[3]))
						&& d.Name == Literal(g[6]) ? DeleteBookmark(Literal(g[5])) : null),
				(Form("tell application \"Microsoft Word\" path of documents of windows end tell"),
					g => List(d == null ? [] : [Text(d.Folder)])),
				(Form("tell active document set theRange to create range start {n} end {n} make new Word comment at theRange with properties {comment text:{s}} end tell"),
					g => AddComment(Int(g[1]), Int(g[2]), Literal(g[3]))),
				(Form("if (exists active document) then name of active document end if"),
					g => d == null ? null : Text(d.Name)),
				(Form("if (exists active document) then path of active document end if"),
					g => d == null ? null : Text(d.Folder)),
				(Form("set listAttributes to {} try tell application \"Microsoft Word\" if (exists active document) then "
					+ "copy path of active document to the end of listAttributes copy name of active document to the end of listAttributes "
					+ "copy (count of characters of active document) to the end of listAttributes "
					+ "copy (compute statistics of active document) to the end of listAttributes end if"),
					g => List(d == null ? [] : [Text(d.Folder), Text(d.Name), Long(d.Text.Length), Long(d.WordCount)])),
				// A text file has no hyperlinks; with no document the list is never made.
				(Form("if (exists active document) then set listLinks to {} set allLinks to every hyperlink object of text object of active document"),
					g => d == null ? throw ScriptError.Undefined("listlinks") : List([])),
				// Nor tracked revisions, so no deletions: the count of revisions is 0, not above the script's value.
				(Form("set listDeletions to {} set dstartOld to {n} try tell application \"Microsoft Word\" if (exists active document) then "
					+ "tell active document if (count of revisions > {n}) then"),
					g => List([])),
			};
		}

		/// <summary>
		/// The app's read of all paragraphs: windows of the document from the script's first range, each window's paragraphs
		/// numbered on from i, those longer than the script's length kept; the next window starts at the last one's end.
		/// </summary>
		private IEnumerable<JsonNode> ParagraphList(int i, int rangeStart, int rangeEnd, int minimumLength, int step)
		{
			int max = document.Text.Length;
			rangeEnd = Math.Min(rangeEnd, max);
			while (true)
			{
				int pend = rangeStart;
				foreach ((int Start, int End) paragraph in document.ParagraphsIn(rangeStart, rangeEnd).ToList())
				{
					if (minimumLength < paragraph.End - paragraph.Start)
					{
						yield return Paragraph(i, paragraph);
					}
					i++;
					pend = paragraph.End;
				}
				if (rangeEnd == max)
				{
					yield break;
				}
				rangeStart = pend;
				rangeEnd = Math.Min(rangeStart + step, max);
			}
		}

		private JsonNode Paragraph(int n, (int Start, int End) paragraph)
		{
			return Record(("n", Long(n)), ("s", Long(paragraph.Start)), ("e", Long(paragraph.End)), ("t", Text(document.Range(paragraph.Start, paragraph.End))));
		}

		/// <summary>
		/// The app's "apply all": each range replaced if its text is still the original (case ignored, as AppleScript
		/// compares), the length change after each as a one-item list; then the selection is set and the find selects the
		/// current match's new text.
		/// </summary>
		private List<JsonNode> ReplaceAll(string replacements, int selectionStart, int selectionEnd, string find)
		{
			List<JsonNode> deltas = new List<JsonNode>();
			int n = document.Text.Length;
			foreach (Match replacement in ReplacementIfUnchanged.Matches(replacements))
			{
				GroupCollection g = replacement.Groups;
				if (string.Equals(document.Range(Int(g[1]), Int(g[2])), Literal(g[3]), StringComparison.OrdinalIgnoreCase))
				{
					Replace(Int(g[1]), Int(g[2]), Literal(g[4]));
				}
				deltas.Add(List([Long(document.Text.Length - n)]));
				n = document.Text.Length;
			}
			SelectAndFind(selectionStart, selectionEnd, find);
			return deltas;
		}

		private JsonNode Replace(int start, int end, string text)
		{
			if (document != null)
			{
				Console.WriteLine("replace {0}-{1} {2} with {3}", start, end, Quote(document.Range(start, end)), Quote(text));
				document.Replace(start, end, text);
			}
			return null;
		}

		private JsonNode SelectAndFind(int start, int end, string text)
		{
			if (document != null)
			{
				document.SelectionStart = start;
				document.SelectionEnd = end;
				if (document.Find(text))
				{
					Console.WriteLine("select {0}-{1} {2}", document.SelectionStart, document.SelectionEnd, Quote(text));
				}
			}
			return null;
		}

		private JsonNode Show(string what, bool visible, Action<bool> set)
		{
			if (document != null)
			{
				set(visible);
				Console.WriteLine("show {0}: {1}", what, visible);
			}
			return null;
		}

		private JsonNode SelectBookmark(string name)
		{
			if (document != null)
			{
				if (!document.Bookmarks.TryGetValue(name, out var mark))
				{
					throw new ScriptError(-1728, "Can't get bookmark \"" + name + "\" of active document.");
				}
				(document.SelectionStart, document.SelectionEnd) = mark;
				Console.WriteLine("select bookmark {0} {1}-{2} {3}", name, mark.Start, mark.End, Quote(document.Range(mark.Start, mark.End)));
			}
			return null;
		}

		private JsonNode AddBookmark(string name, int start, int end)
		{
			if (document != null)
			{
				document.Bookmarks[name] = (start, end);
				Console.WriteLine("bookmark {0} {1}-{2} {3}", name, start, end, Quote(document.Range(start, end)));
			}
			return null;
		}

		private JsonNode DeleteBookmark(string name)
		{
			document.Bookmarks.Remove(name);
			Console.WriteLine("delete bookmark {0}", name);
			return null;
		}

		/// <summary>A text file has no room for comments: the comment is printed.</summary>
		private JsonNode AddComment(int start, int end, string comment)
		{
			if (document != null)
			{
				Console.WriteLine("comment {0}-{1} {2}: {3}", start, end, Quote(document.Range(start, end)), comment);
			}
			return null;
		}

		/// <summary>
		/// A script's wording as a pattern: a space stands for any white space, {n} for a number, {s} for a string literal,
		/// {b} for a boolean, {*} for any statements; case is ignored, as AppleScript ignores it.
		/// </summary>
		private static Regex Form(string wording)
		{
			return new Regex(string.Concat(Regex.Split(wording, @"(\{[nsb*]\}| )").Select(token => token switch
			{
				" " => @"\s+",
				"{n}" => @"(-?\d+)",
				"{s}" => "\"((?:[^\"\\\\]|\\\\.)*)\"",
				"{b}" => "(true|false)",
				"{*}" => @"([\s\S]*?)",
				_ => Regex.Escape(token),
			})), RegexOptions.IgnoreCase);
		}

		private static int Int(Group g)
		{
			return int.Parse(g.Value, CultureInfo.InvariantCulture);
		}

		private static bool IsTrue(Group g)
		{
			return bool.Parse(g.Value);
		}

		/// <summary>The text of a string literal: \" \\ \n \r \t as AppleScript reads them.</summary>
		private static string Literal(Group g)
		{
			return Regex.Replace(g.Value, @"\\(.)", m => m.Groups[1].Value switch
			{
				"n" => "\n",
				"r" => "\r",
				"t" => "\t",
				string c => c,
			}, RegexOptions.Singleline);
		}

		private static string Quote(string text)
		{
			return "\"" + text.Replace("\r", "\\r") + "\"";
		}

		private static JsonNode Text(string text) => new JsonObject { ["utxt"] = text };

		private static JsonNode Long(long value) => new JsonObject { ["long"] = value };

		private static JsonNode Bool(bool value) => new JsonObject { ["bool"] = value };

		private static JsonNode List(IEnumerable<JsonNode> items) => new JsonObject { ["list"] = new JsonArray(items.ToArray()) };

		private static JsonNode Record(params (string Label, JsonNode Value)[] fields) =>
			new JsonObject { ["reco"] = new JsonArray(fields.Select(f => (JsonNode)new JsonArray(f.Label, f.Value)).ToArray()) };

		private sealed class ScriptError : Exception
		{
			public ScriptError(int number, string message) : base(message)
			{
				Number = number;
			}

			public int Number { get; }

			public static ScriptError Undefined(string variable)
			{
				return new ScriptError(-2753, "The variable " + variable + " is not defined.");
			}
		}
	}
}
