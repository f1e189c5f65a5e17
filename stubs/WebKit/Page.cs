// Stands in for the WebKit framework on this host: reads a parsed page in reading order into what the stand-in's
// web view shows, lines of text and the elements a person can click.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using AngleSharp.Dom;

namespace WebKit
{
	/// <summary>
	/// One thing the web view shows: a line of text, or a button for an element whose click calls
	/// window.external.Name(arguments) or opens an http(s) link in a new window.
	/// </summary>
	internal sealed class PageItem
	{
		public string Text;

		/// <summary>
		/// The name the page calls on window.external, with its arguments as strings.
		/// </summary>
		public string Name;

		public List<string> Arguments;

		/// <summary>
		/// The link and the window it names, for a link that opens in a new window.
		/// </summary>
		public string Url;

		public string Target;

		public bool IsButton
		{
			get { return this.Name != null || this.Url != null; }
		}
	}

	/// <summary>
	/// The page as the web view shows it. Hidden elements (display:none), head, script and style show nothing;
	/// block elements start a new line; an element that calls window.external in its onclick or its
	/// javascript: link is one button titled with its text (else its value, else its image's alt text), and
	/// the clickable elements inside it are buttons of their own.
	/// </summary>
	internal static class Page
	{
		private static readonly Regex ExternalCall = new Regex(@"window\.external\.(\w+)\s*\(");

		private static readonly Regex Hidden = new Regex(@"display\s*:\s*none", RegexOptions.IgnoreCase);

		private static readonly Regex Spaces = new Regex(@"\s+");

		private static readonly HashSet<string> Skipped = new HashSet<string> { "head", "title", "script", "style", "template" };

		private static readonly HashSet<string> Blocks = new HashSet<string>
		{
			"address", "article", "blockquote", "br", "center", "dd", "div", "dl", "dt", "footer", "form", "h1", "h2", "h3",
			"h4", "h5", "h6", "header", "hr", "li", "ol", "p", "pre", "section", "table", "tr", "ul",
		};

		public static List<PageItem> Read(IDocument document)
		{
			var items = new List<PageItem>();
			var line = new StringBuilder();
			if (document.Body != null)
			{
				Walk(document.Body, items, line, true);
			}

			Flush(items, line);
			return items;
		}

		/// <summary>
		/// The call to window.external a script makes, or null when it makes none. String arguments lose
		/// their quotes and escapes; others are kept as written.
		/// </summary>
		public static PageItem ParseCall(string script)
		{
			var match = ExternalCall.Match(script ?? string.Empty);
			if (!match.Success)
			{
				return null;
			}

			var item = new PageItem { Name = match.Groups[1].Value, Arguments = new List<string>() };
			var i = match.Index + match.Length;
			while (i < script.Length && script[i] != ')')
			{
				if (script[i] == '\'' || script[i] == '"')
				{
					var quote = script[i++];
					var value = new StringBuilder();
					while (i < script.Length && script[i] != quote)
					{
						var c = script[i++];
						if (c == '\\' && i < script.Length)
						{
							c = script[i++];
							var digits = c == 'u' ? 4 : c == 'x' ? 2 : 0;
							if (digits > 0 && i + digits <= script.Length && int.TryParse(script.AsSpan(i, digits), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var code))
							{
								c = (char)code;
								i += digits;
							}
							else
							{
								c = c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c;
							}
						}

						value.Append(c);
					}

					i++;
					item.Arguments.Add(value.ToString());
				}
				else if (script[i] == ',' || char.IsWhiteSpace(script[i]))
				{
					i++;
				}
				else
				{
					var start = i;
					while (i < script.Length && script[i] != ',' && script[i] != ')')
					{
						i++;
					}

					item.Arguments.Add(script.Substring(start, i - start).Trim());
				}
			}

			return item;
		}

		private static void Walk(IElement element, List<PageItem> items, StringBuilder line, bool withText)
		{
			var clickable = Clickable(element);
			if (clickable != null)
			{
				Flush(items, line);
				clickable.Text = Title(element, clickable);
				items.Add(clickable);
				withText = false;
			}

			var block = Blocks.Contains(element.LocalName);
			if (block && withText)
			{
				Flush(items, line);
			}

			foreach (var child in element.ChildNodes)
			{
				if (child is IText text && withText)
				{
					line.Append(text.Data);
				}
				else if (child is IElement childElement && IsShown(childElement))
				{
					Walk(childElement, items, line, withText);
				}
			}

			if (block && withText)
			{
				Flush(items, line);
			}
			else if (withText && IsCell(element))
			{
				line.Append(' ');
			}
		}

		private static bool IsCell(IElement element)
		{
			return element.LocalName == "td" || element.LocalName == "th";
		}

		private static bool IsShown(IElement element)
		{
			return !Skipped.Contains(element.LocalName) && !Hidden.IsMatch(element.GetAttribute("style") ?? string.Empty);
		}

		/// <summary>
		/// The button an element is, or null: a window.external call in its onclick or javascript: link, or an
		/// http(s) link whose target is a window other than this one.
		/// </summary>
		private static PageItem Clickable(IElement element)
		{
			var href = element.LocalName == "a" ? element.GetAttribute("href") : null;
			var call = ParseCall(element.GetAttribute("onclick"));
			if (call == null && href != null && href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
			{
				call = ParseCall(Uri.UnescapeDataString(href.Substring("javascript:".Length)));
			}

			if (call != null)
			{
				return call;
			}

			var target = element.GetAttribute("target");
			if (href != null && !string.IsNullOrEmpty(target) && target != "_self" && target != "_parent" && target != "_top"
				&& (href.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || href.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
			{
				return new PageItem { Url = href, Target = target };
			}

			return null;
		}

		private static string Title(IElement element, PageItem item)
		{
			var text = new StringBuilder();
			AppendText(element, text);
			var title = Spaces.Replace(text.ToString(), " ").Trim();
			if (title.Length == 0)
			{
				title = element.GetAttribute("value") ?? element.QuerySelector("img[alt]")?.GetAttribute("alt") ?? string.Empty;
			}

			return title.Length > 0 ? title : item.Name ?? item.Url;
		}

		/// <summary>
		/// The shown text of an element, less that of the clickable elements inside it.
		/// </summary>
		private static void AppendText(IElement element, StringBuilder text)
		{
			foreach (var child in element.ChildNodes)
			{
				if (child is IText childText)
				{
					text.Append(childText.Data);
				}
				else if (child is IElement childElement && IsShown(childElement) && Clickable(childElement) == null)
				{
					AppendText(childElement, text);
					if (Blocks.Contains(childElement.LocalName) || IsCell(childElement))
					{
						text.Append(' ');
					}
				}
			}
		}

		private static void Flush(List<PageItem> items, StringBuilder line)
		{
			var text = Spaces.Replace(line.ToString(), " ").Trim();
			if (text.Length > 0)
			{
				items.Add(new PageItem { Text = text });
			}

			line.Clear();
		}
	}
}
